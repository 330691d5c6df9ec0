/// <summary>
/// ゲーム全体の定義
/// </summary>
public class GameManager
{
	/// <summary>
	/// 戦場の種類（クエストのlocation。BattleMath.RightnessTypeの添字と同じ並び）
	/// </summary>
	public enum BATTLE_FIELD_TYPE
	{
		NONE	= 0,
		SKY		= 1,	// 宇宙
		GROUND	= 2,	// 地上
		AQUA	= 3,	// 水中
	}
}
