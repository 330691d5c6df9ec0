/// <summary>
/// ゲーム全体の定数
/// </summary>
public class GlobalDefine
{
	/// アイテムID
	public enum ITEM_ID
	{
		ENERGY_3_MIN_QUEST_MANUAL	= 80000101,		//< 任務EN回復
		ENERGY_3_MIN_QUEST			= 80000102,		//< 任務EN回復(自己専用)
	}
}
