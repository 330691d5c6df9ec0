/// <summary>
/// 角色強化. ＭＳ強化と同じ画面で、角色を並べる
/// </summary>
public class StrengthenListChara : StrengthenListMS
{
	public enum START : int
	{
		FADE = 0,
		END,
	};

	public StrengthenListChara(MenuScene manager, START start) : base(manager)
	{
		// Reuses the whole MS screen and only switches the tag to characters.
		m_tag = StrengthenList.TAG.CHARA;
	}
}
