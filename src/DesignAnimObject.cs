/// <summary>
/// 設計演出. 素材の2枚が左右から寄って光り、設計したカードが現れる
/// </summary>
public class DesignAnimObject : DevelopAnimObject
{
	protected string m_beforePath2;

	/// <summary>
	/// id1 and id3 go to the base as the before and after cards. id2 is the second material card.
	/// </summary>
	public DesignAnimObject(int id1, int id2, int id3) : base(id1, id3)
	{
		m_beforePath2 = GameParameter.getCordPath(id2);
		m_text = "設計完成！";
	}

	// 2枚が左右の 180 離れたところから中央へ寄る
	protected override void drawBefore(float rate)
	{
		// At rate 0 the cards sit 180 to the left and right, at 0.5 they sit 90 out, and at 1 they
		// overlap at the centre.
		drawCard(m_beforePath, 1f, -180f * (1f - rate));
		drawCard(m_beforePath2, 1f, 180f * (1f - rate));
	}
}
