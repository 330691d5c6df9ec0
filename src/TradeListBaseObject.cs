/*
 * One row of the trade list: a 500x95 touch button drawn from trade.bytes, the partner's
 * thumbnail, name, time, level and state text. The list places the row through m_pos, and draw
 * recomputes every position from it each frame. Touching works in two stages: isTouchUp reports
 * which kind of row was hit and, for the active row, starts a press animation; isTouchUpEnd turns
 * true once that animation, which only advances in draw, has finished.
 */
using UnityEngine;

/// <summary>
/// 交換一覧の一行(TradeListTop)：相手のプロフィール、交換の状態と日時
/// </summary>
class TradeListBaseObject
{
	//交換情報(m_friendInfo は相手)
	public TradeInfo m_tradeData = new TradeInfo();

	//プロフィール画像
	public ThumbnailObject m_thumbnailObj = new ThumbnailObject();

	//背景
	public ValteRioTouchButton m_base = new ValteRioTouchButton();

	/// <summary>
	/// Top-left of the row; upDate and draw derive every other position from it.
	/// </summary>
	public Vector2 m_pos = new Vector2();

	//選択中の行を押した時の演出
	SpriteAnimeObject m_touchAnim = null;

	//アクテビティ
	bool m_activity = false;

	//trade.bytes の交換カード(FriendListBaseObject のタグ10と同じ)
	const short SEQ_BASE = 3;

	/// <summary>
	/// 交換カード作成
	/// </summary>
	public static TradeListBaseObject createObject(FriendInfo friendInfo, int controlIndex, byte state, string time)
	{
		// When friendInfo.user_id is 0 the row keeps the default ThumbnailObject made at field
		// init, which has an empty path.
		TradeListBaseObject back = new TradeListBaseObject();
		back.m_tradeData.m_friendInfo = friendInfo;
		back.m_tradeData.m_controlIndex = controlIndex;
		back.m_tradeData.m_state = state;
		back.m_tradeData.m_time = time;

		//プロフィール画像
		if (friendInfo.user_id != 0)
			back.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(friendInfo.leader_id, false), false, 0);

		SpriteAnimeObject src = new SpriteAnimeObject();
		src.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		src.ChangeSeq(SEQ_BASE);
		back.m_base.Width = 500f;
		back.m_base.Height = 95f;
		back.m_base.setSpriteAnime(src, 0, 0, false, false);
		// Both indices share one sequence, so the card does not change look when pressed;
		// setActivityColor keeps them equal.
		back.m_base.noTouchIndex = back.m_base.onTouchIndex = SEQ_BASE;
		// z is -1 here; upDate sets 0, and draw sets it back to -1 every frame.
		back.m_base.Pos = new Vector3(0, 0, -1f);
		back.m_base.m_touchSe = 1;
		return back;
	}

	/// <summary>
	/// 状態の表示文字列
	/// </summary>
	public static string getStateText(byte state)
	{
		switch (state)
		{
		case 1: return "申請中";
		case 2: return "回答中";
		case 3: return "交換成立";
		case 7: return "收到申請";
		case 8: return "收到回答";
		}
		// States 4, 5, 6 and any other value without a case show the ended text.
		return "交換結束";
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void upDate()
	{
		// draw overwrites both positions with its own offsets, so these values hold only until the
		// next draw.
		m_thumbnailObj.m_pos = new Vector2(m_pos.x + 5f, m_pos.y + 5f);
		m_base.Pos = new Vector3(m_pos.x, m_pos.y, 0);
	}

	/// <summary>
	/// タッチアップ検出 0:なし 1:選択していない行 2:選択中の行(演出を始める)
	/// </summary>
	public byte isTouchUp(ValteRioInput input)
	{
		if (!m_base.isTouchUp(input))
			return 0;
		// A plain row returns 1 with no animation; only the active row starts the press effect.
		if (!m_activity)
			return 1;
		m_touchAnim = new SpriteAnimeObject();
		m_touchAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
		// Sequence 23 of trade.bytes, placed at the row's top-left.
		m_touchAnim.ChangeSeq(23);
		m_touchAnim.m_pos = new Vector3(m_pos.x, m_pos.y, 0);
		return 2;
	}

	/// <summary>
	/// 押した時の演出が終わったか(演出は draw で進む)
	/// </summary>
	public bool isTouchUpEnd()
	{
		// With no animation this is true at once; otherwise it stays false until draw has played
		// the animation to its end, then drops it.
		if (m_touchAnim != null && !m_touchAnim.isEnd())
			return false;
		m_touchAnim = null;
		return true;
	}

	/// <summary>
	/// タッチ検出
	/// </summary>
	public bool isTouch(float x, float y)
	{
		return m_base.isTouch(x, y);
	}

	/// <summary>
	/// アクティビティカラーに(交換カードは2つ前のシーケンス)
	/// </summary>
	public void setActivityColor(bool activity)
	{
		// Active rows use sequence SEQ_BASE - 2 = 1, inactive rows 3.
		short seq = (short)(activity ? SEQ_BASE - 2 : SEQ_BASE);
		m_base.m_object.ChangeSeq(seq);
		m_base.m_object.Update();
		m_base.noTouchIndex = m_base.onTouchIndex = seq;
		m_activity = activity;
	}

	/// <summary>
	/// 描画
	/// </summary>
	public void draw()
	{
		//背景
		m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1f);
		m_base.draw();

		//プロフィール画像
		m_thumbnailObj.m_pos = new Vector2(m_pos.x + 18f, m_pos.y + 5f);
		m_thumbnailObj.draw();

		//プレイヤー名
		FriendInfo info = m_tradeData.m_friendInfo;
		float width = ValteRio2DManager.getStringSafeSize_Width(info.name, 12, 385);
		// Each text is drawn black, offset a little down-right, then white on top, for a shadow.
		ValteRio2DManager.drawText(info.name, m_pos.x + 112, m_pos.y + 14, 0.0f, new Color(0, 0, 0), width, 12, TextAnchor.UpperLeft);
		ValteRio2DManager.drawText(info.name, m_pos.x + 110, m_pos.y + 12, 0.0f, new Color(1, 1, 1), width, 12, TextAnchor.UpperLeft);

		//日時
		ValteRio2DManager.drawText(m_tradeData.m_time, m_pos.x + 492, m_pos.y + 35, 0.0f, new Color(0, 0, 0), 10, 10, TextAnchor.UpperRight);
		ValteRio2DManager.drawText(m_tradeData.m_time, m_pos.x + 490, m_pos.y + 34, 0.0f, new Color(1, 1, 1), 10, 10, TextAnchor.UpperRight);

		//レベル/状態
		string state = getStateText(m_tradeData.m_state);
		ValteRio2DManager.drawText(info.level.ToString(), m_pos.x + 200, m_pos.y + 67, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
		ValteRio2DManager.drawText(info.level.ToString(), m_pos.x + 198, m_pos.y + 65, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperCenter);
		ValteRio2DManager.drawText(state, m_pos.x + 307, m_pos.y + 67, 0.0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
		ValteRio2DManager.drawText(state, m_pos.x + 305, m_pos.y + 65, 0.0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperCenter);

		//押した時の演出
		if (m_touchAnim != null)
		{
			// The press animation advances only here, so isTouchUpEnd relies on draw being called
			// each frame.
			m_touchAnim.Update();
			m_touchAnim.Draw();
		}
	}
}
