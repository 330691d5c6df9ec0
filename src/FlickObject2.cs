/*
 * Runs a strip of event banners. create loads one sprite per sequence number; main slides the
 * strip in from the left and reads taps and flicks; main2 advances a flick once it has started;
 * draw renders the centre banner and, during a flick, the incoming one. bannerMove and
 * bannerMoveAdd are shared between these. main ignores input while bannerMove is non-zero, so
 * main2 must run every frame for a flick to finish. After endMode the strip slides back out, and
 * isEndCheck reports when it is fully gone.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 基地トップのイベントバナー. FlickObject と同じく左右のフリックで入れ替え、タップで選ぶ.
/// 左から滑って登場し、endMode で左へ退場する. バナーはアニメのシーケンス番号で見分ける
/// </summary>
internal class FlickObject2
{
	//イベントの種類ごとのシーケンス(MainWindow が選ぶ番号)
	static readonly short[] RAID_BOSS_SEQ = { 30, 36, 37, 38, 49, 50, 51 };
	const short SP_QUEST_SEQ = 44;
	const short GUERRILLA_QUEST_SEQ = 52;
	//登場・退場の距離とフレーム数
	const float INOUT_DISTANCE = 240f;
	const float INOUT_FRAME = 15f;

	public int m_sizeX = 202;
	public int m_sizeY = 55;
	/// <summary>
	/// m_sizeX divided by m_speed is the slide per frame, so a flick takes about m_speed frames.
	/// </summary>
	public int m_speed = 15;
	public Vector3 m_pos = new Vector3(0f, 0f, 0f);
	public int bannerIndex;
	public ValteRioTouchButton m_bannerTouch = new ValteRioTouchButton();
	private List<SpriteAnimeObject> m_bannerAnimObj = new List<SpriteAnimeObject>();
	private List<short> m_seq = new List<short>();
	// 0:止まっている 1:右へ 2:左へ
	private byte bannerMove;
	private float bannerMoveAdd;
	private bool fasetTouch;
	private float lastTouchX;
	// 登場・退場のずれ(0 で所定の位置)
	private float m_inout = -INOUT_DISTANCE;
	private bool m_endMode;

	/// <summary>
	/// seq の順にバナーを作る(最初が真ん中)
	/// </summary>
	public void create(Vector3 pos, int sX, int sY, string path, short[] seq)
	{
		m_pos = pos;
		m_sizeX = sX;
		m_sizeY = sY;
		bannerIndex = 0;
		m_bannerTouch.Width = m_sizeX;
		m_bannerTouch.Height = m_sizeY;
		m_bannerTouch.base_x = 0;
		m_bannerTouch.base_y = 0;
		m_bannerTouch.Pos.Set(pos.x, pos.y, 0);
		m_bannerTouch.m_touchSe = 4;
		m_bannerAnimObj.Clear();
		m_seq = new List<short>(seq);
		for (int i = 0; i < seq.Length; i++)
		{
			SpriteAnimeObject sprite = new SpriteAnimeObject();
			sprite.LoadFromFile(path);
			sprite.ChangeSeq(seq[i]);
			m_bannerAnimObj.Add(sprite);
		}
		resetAction();
	}

	/// <summary>
	/// 登場からやり直す
	/// </summary>
	public void resetAction()
	{
		m_endMode = false;
		m_inout = -INOUT_DISTANCE;
		bannerMove = 0;
		bannerMoveAdd = 0f;
		fasetTouch = false;
	}

	public void endMode()
	{
		m_endMode = true;
	}

	/// <summary>
	/// endMode の後、画面の外まで退場したら true
	/// </summary>
	public bool isEndCheck()
	{
		return m_endMode && m_inout <= -INOUT_DISTANCE;
	}

	short getSeq()
	{
		// With no banners this returns -1, which matches none of the event kinds.
		return m_seq.Count > 0 ? m_seq[bannerIndex] : (short)-1;
	}

	public bool isRaidBoss()
	{
		return System.Array.IndexOf(RAID_BOSS_SEQ, getSeq()) >= 0;
	}

	public bool isSpQuest()
	{
		return getSeq() == SP_QUEST_SEQ;
	}

	public bool isGuerrillaQuest()
	{
		return getSeq() == GUERRILLA_QUEST_SEQ;
	}

	/// <summary>
	/// 登場・退場を進め、止まっている時にタップされたら true(plusTouch が false ならフリックだけ)
	/// </summary>
	public bool main(ValteRioInput input, bool plusTouch)
	{
		float step = INOUT_DISTANCE / INOUT_FRAME;
		if (m_endMode)
		{
			m_inout = Mathf.Max(-INOUT_DISTANCE, m_inout - step);
			return false;
		}
		if (m_inout < 0f)
		{
			m_inout = Mathf.Min(0f, m_inout + step);
			return false;
		}
		if (bannerMove != 0)
		{
			return false;
		}
		// Taps are checked before flicks. A drag that began on the banner keeps being tracked
		// through fasetTouch even after the finger leaves it.
		if (plusTouch && m_bannerTouch.isTouchUp(input))
		{
			return true;
		}
		if (m_bannerAnimObj.Count > 1 && (fasetTouch || m_bannerTouch.isTouch(input.getTouchPos())))
		{
			onTouchcheck(input);
		}
		return false;
	}

	/// <summary>
	/// 入れ替えを1フレーム進める. 入れ替えが終わったフレームだけ 1
	/// </summary>
	public int main2()
	{
		if (bannerMove == 0)
		{
			return 0;
		}
		// With the defaults, 202 / 15 adds about 13.5 pixels a frame until the full banner width
		// is covered.
		bannerMoveAdd += m_sizeX / (float)m_speed;
		if (bannerMoveAdd < m_sizeX)
		{
			return 0;
		}
		// 右へ滑ると左のバナーが真ん中に来る
		int count = m_bannerAnimObj.Count;
		// Example with 3 banners at index 0: a right flick gives (0 + 2) % 3 = 2, and a left flick
		// gives 1.
		bannerIndex = bannerMove == 1 ? (bannerIndex + count - 1) % count : (bannerIndex + 1) % count;
		bannerMove = 0;
		bannerMoveAdd = 0f;
		return 1;
	}

	// 20px より大きく横に動かして離したら入れ替えを始める
	void onTouchcheck(ValteRioInput input)
	{
		switch (input.getState(0))
		{
		case ValteRioInput.InputTouchState.INPUT_STATE_TOUCH:
			lastTouchX = input.getTouchPos().x;
			fasetTouch = true;
			break;
		case ValteRioInput.InputTouchState.INPUT_STATE_UP:
			// A release within 20 pixels of the press only ends the tracking and leaves the banner
			// where it is.
			if (fasetTouch)
			{
				float move = input.getTouchPos().x - lastTouchX;
				fasetTouch = false;
				if (move > 20f)
				{
					bannerMove = 1;
				}
				else if (move < -20f)
				{
					bannerMove = 2;
				}
			}
			break;
		}
	}

	/// <summary>
	/// 真ん中のバナーと、入れ替え中は次のバナーを描く. flag はバナーの後ろの深度を手前に消すか
	/// </summary>
	public void draw(bool flag)
	{
		if (m_bannerAnimObj.Count == 0)
		{
			return;
		}
		float x = m_pos.x + m_inout;
		float slide = bannerMove == 1 ? bannerMoveAdd : (bannerMove == 2 ? -bannerMoveAdd : 0f);
		// Depth is cleared only over the banner's rectangle: to 500 when flag is set and to -500
		// otherwise.
		ValteRio2DManager.clearDepth(x, m_pos.y, x + m_sizeX, m_pos.y + m_sizeY, flag ? 500 : -500);
		drawBanner(bannerIndex, x + slide);
		if (bannerMove != 0)
		{
			int count = m_bannerAnimObj.Count;
			int next = bannerMove == 1 ? (bannerIndex + count - 1) % count : (bannerIndex + 1) % count;
			// The incoming banner sits one width away on the side the strip is moving from, so
			// both banners slide together.
			drawBanner(next, x + slide + (bannerMove == 1 ? -m_sizeX : m_sizeX));
		}
	}

	void drawBanner(int index, float x)
	{
		SpriteAnimeObject sprite = m_bannerAnimObj[index];
		sprite.m_pos = new Vector3(x, m_pos.y, 0f);
		// Update is called here, so banner animations advance only on frames when they are drawn.
		sprite.Update();
		sprite.Draw();
	}
}
