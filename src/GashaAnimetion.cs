/*
 * Plays gasha result animations drawn with the 2D manager. The base class shows one card and plays
 * a sound on its first frame. After WAIT_FRAME frames it turns a tap release into a call to next.
 * Subclasses override next to step through further stages and draw to show them, and isEnd reports
 * when the last stage has been tapped.
 */
using UnityEngine;
using ValteRio.Math;

/// <summary>
/// 転蛋ページの「animation,gashaDirection」命令で、隠した webview の代わりに流す演出.
/// 一枚(GashaAnimetion)、複数枚(MultiGashaAnimetion)、再編成(RebuildGashaAnimetion)、新Type(NewTypeAnimetion)、
/// Seed(SeedGashaAnimetion). どれも出てから少し待ち、タップで次へ(戻るキーは WebMenu が残りを飛ばす)
/// </summary>
class GashaAnimetion : WebviewAnimInterface
{
	// 出てからタップを受けるまでのフレーム
	protected const int WAIT_FRAME = 30;

	protected int m_cardID;
	protected bool m_rare;
	protected int m_count;
	protected bool m_end;

	public GashaAnimetion(int cardID, bool rare)
	{
		m_cardID = cardID;
		m_rare = rare;
	}

	public virtual void main(ValteRioInput input)
	{
		if (m_count == 0)
		{
			// m_count is 0 only on the first frame, so the sound plays once; subclasses reset it
			// to 1 so later stages stay silent.
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(m_rare ? 33 : 2), 0);
		}
		m_count++;
		// m_count is raised before this test, so the first tap that counts is on the 31st frame.
		if (m_count > WAIT_FRAME && input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP)
		{
			next();
		}
	}

	// タップで終わる. 複数枚は次のカードへ
	protected virtual void next()
	{
		m_end = true;
	}

	public virtual void draw()
	{
		drawBack();
		drawCard(m_cardID, 210, 20, 1.0f);
		if (m_rare)
		{
			ValteRio2DManager.drawText("RARE", 360, 40, -2, Color.yellow, 20, 20, TextAnchor.MiddleCenter);
		}
	}

	public bool isEnd()
	{
		return m_end;
	}

	protected static void drawBack()
	{
		ValteRio2DManager.drawSprite(string.Empty, 0, 0, 720, 480, 10, 0, 0, 0, 1, 0, 0, 1, 1);
	}

	/// <summary>
	/// カードの絵. ID の範囲で選ぶ(40000000 台はキャラ、30000000 台はMS、ほかは戦艦)
	/// </summary>
	protected static void drawCard(int id, float x, float y, float scale)
	{
		// Chooses the path by ID range: 40000001 uses the character path, 30000005 the unit path
		// and 1200 the ship path.
		string path = id > 40000000 ? GameParameter.createCharaCardPath(id)
			: id > 30000000 ? GameParameter.createUnitCardPath(id)
			: GameParameter.createShipCardPath(id);
		ValteRio2DManager.drawSprite(path, 0, 0, 300.0f, 440.0f, 0,
			Matrix44.createScale(scale, scale, 1.0f) * Matrix44.createTranslate(x, y, 0),
			0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1.0f, 1.0f, false, false);
	}
}

/// <summary>
/// 複数枚. 一枚ずつ見せてから全部を並べる
/// </summary>
class MultiGashaAnimetion : GashaAnimetion
{
	int[] m_cardIDs;
	int m_index;

	/// <summary>
	/// Reads cardIDs[0] for the first card, so the array must hold at least one ID.
	/// </summary>
	public MultiGashaAnimetion(int[] cardIDs) : base(cardIDs[0], false)
	{
		m_cardIDs = cardIDs;
	}

	protected override void next()
	{
		m_index++;
		m_count = 1;
		// With n cards, taps 1 to n-1 step through the cards, tap n shows the grid (index equals
		// n) and tap n+1 ends.
		if (m_index > m_cardIDs.Length)
		{
			m_end = true;
		}
		else if (m_index < m_cardIDs.Length)
		{
			m_cardID = m_cardIDs[m_index];
		}
	}

	public override void draw()
	{
		if (m_index < m_cardIDs.Length)
		{
			base.draw();
			ValteRio2DManager.drawText((m_index + 1) + "/" + m_cardIDs.Length, 700, 460, -2, Color.white, 12, 12, TextAnchor.LowerRight);
			return;
		}
		// 最後は5枚ずつ2段に並べる
		drawBack();
		for (int i = 0; i < m_cardIDs.Length; i++)
		{
			// A 300x440 card at 0.45 is 135x198, so columns 135 apart touch. The seventh card (i
			// 6) is in column 1, row 1, at (165, 245).
			drawCard(m_cardIDs[i], 30 + (i % 5) * 135, 20 + (i / 5) * 225, 0.45f);
		}
	}
}

/// <summary>
/// 再編成. 元のカードを見せてから、できた5枚を並べる
/// </summary>
class RebuildGashaAnimetion : GashaAnimetion
{
	int[] m_results;
	bool m_showResults;

	public RebuildGashaAnimetion(int cardID, int[] results) : base(cardID, false)
	{
		m_results = results;
	}

	protected override void next()
	{
		if (m_showResults)
		{
			m_end = true;
			return;
		}
		m_showResults = true;
		// The first tap switches to the results and restarts the wait without playing the sound
		// again; the next tap ends.
		m_count = 1;
	}

	public override void draw()
	{
		if (!m_showResults)
		{
			base.draw();
			return;
		}
		drawBack();
		for (int i = 0; i < m_results.Length; i++)
		{
			drawCard(m_results[i], 30 + i * 135, 130, 0.45f);
		}
	}
}

/// <summary>
/// 新Type のカードが付いた時
/// </summary>
class NewTypeAnimetion : GashaAnimetion
{
	public NewTypeAnimetion(int cardID) : base(cardID, true)
	{
	}

	public override void draw()
	{
		base.draw();
		ValteRio2DManager.drawText("新Type", 360, 460, -2, Color.cyan, 16, 16, TextAnchor.LowerCenter);
	}
}

/// <summary>
/// Seed チケットが付いた時. 日数と(2つ目があれば)ランク
/// </summary>
class SeedGashaAnimetion : GashaAnimetion
{
	int m_day;
	int m_rank;

	/// <summary>
	/// Card 0 is never drawn because draw is overridden; passing true still picks the rare sound.
	/// </summary>
	public SeedGashaAnimetion(int day, int rank) : base(0, true)
	{
		m_day = day;
		m_rank = rank;
	}

	public override void draw()
	{
		drawBack();
		ValteRio2DManager.drawText("Seed", 360, 180, -2, Color.green, 24, 24, TextAnchor.MiddleCenter);
		ValteRio2DManager.drawText(m_day + "天", 360, 240, -2, Color.white, 16, 16, TextAnchor.MiddleCenter);
		if (m_rank > 0)
		{
			ValteRio2DManager.drawText("Rank " + m_rank, 360, 280, -2, Color.white, 16, 16, TextAnchor.MiddleCenter);
		}
	}
}
