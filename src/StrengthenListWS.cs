/// <summary>
/// 戰艦強化. ＭＳ強化と同じ画面で、戦艦を並べる
/// </summary>
public class StrengthenListWS : StrengthenListMS
{
	public enum START : int
	{
		FADE = 0,
		END,
	};

	public StrengthenListWS(MenuScene manager, START start) : base(manager)
	{
		// Selects the warship tag once the base constructor has run, so the inherited list works
		// on warships.
		m_tag = StrengthenList.TAG.WS;
	}
}
