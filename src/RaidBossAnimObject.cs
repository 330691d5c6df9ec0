/// <summary>
/// レイドボス出現演出. ファイルが無ければ（null）何もせず終わる. タッチで飛ばせる
/// </summary>
public class RaidBossAnimObject
{
	private SpriteAnimeObject m_anim;
	private bool m_end;

	public RaidBossAnimObject(string file)
	{
		if (file == null)
		{
			m_end = true;
			return;
		}
		m_anim = new SpriteAnimeObject();
		m_anim.LoadFromFile(file);
		m_anim.ChangeSeq(0);
		m_anim.Update();
	}

	public void main(ValteRioInput input)
	{
		if (m_end)
		{
			return;
		}
		m_anim.Update();
		// Either the sequence finishing or a touch release ends it. Once m_end is set, neither
		// main nor draw touches m_anim again, so a null file never needs an animation object.
		if (m_anim.isEnd() || input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
		{
			m_end = true;
		}
	}

	public bool isEnd()
	{
		return m_end;
	}

	public void draw()
	{
		if (m_anim != null && !m_end)
		{
			m_anim.Draw();
		}
	}
}
