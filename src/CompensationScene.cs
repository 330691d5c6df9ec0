/*
 * Shows mission rewards. init turns the special reward IDs (rainbow haro, gold container, then
 * normal haro) and the present list into cards stacked 110 apart in a scrolling frame. If any
 * reward exists, ResultAnimetionObject plays for the top one first. main then waits for the result
 * animation, changes its sequence and slides the cards in one at a time through cord_move. When
 * the next card would fall below 480, a scroll is queued and the sequence pauses until a
 * full-screen tap. The next button skips the rest mid-effect, and after the effect ends it
 * switches to MainWindow with BGM 2.
 */
using System.Collections.Generic;

/// <summary>
/// 任務過關獎勵：宝箱の中身（特別報酬）と任務報酬のカードを順に流し込む。最初に一番上の報酬をカード演出で見せる。
/// 次へで據點に戻る
/// </summary>
public class CompensationScene : MenuScene.MenuSubScene
{
	protected MenuScene m_manager;
	protected ResultScene.NextParam m_param;
	protected ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
	protected ResultAnimetionObject m_resultAnimObj;
	protected SpriteAnimeObject m_result_anim;
	protected ValteRioTouchButton m_nextButton = new ValteRioTouchButton();
	protected ValteRioTouchButton m_skip_push = new ValteRioTouchButton();
	protected List<ResultObject.ResultObjectBase> m_specialCord = new List<ResultObject.ResultObjectBase>();
	protected List<ResultObject.ResultObjectBase> m_itemCord = new List<ResultObject.ResultObjectBase>();
	/// <summary>
	/// 0 means waiting for the result animation, 1 means sliding cards in, 2 means finished
	/// normally and 4 means set by effect_all_end.
	/// </summary>
	protected byte m_effect_index;
	/// <summary>
	/// Set by cord_move when a scroll is queued. Only the full-screen tap clears it.
	/// </summary>
	protected bool m_effect_lock;
	protected bool m_effect_end;

	ResultObject.StageDrawObjectBase m_stageInfo;
	SpriteAnimeObject m_ber = new SpriteAnimeObject();
	SpriteAnimeObject m_berText = new SpriteAnimeObject();
	SpriteAnimeObject m_guideBer = new SpriteAnimeObject();
	/// <summary>
	/// 0 means idle, 1 means a scroll was requested and 2 means scrolling.
	/// </summary>
	byte m_scroll_mode;
	float m_scroll_from;
	float m_scroll_addY;
	int m_scroll_frame;

	public CompensationScene(MenuScene manager, ResultScene.NextParam param)
	{
		m_manager = manager;
		m_param = param;
	}

	/// <summary>カードIDの範囲で種類を決める（4千万～キャラ、3千万～機體、2千万～戰艦、他はアイテム）</summary>
	public static PrilaLio.GameConnectProt.present_data createPresent(int card_id)
	{
		PrilaLio.GameConnectProt.present_data p = new PrilaLio.GameConnectProt.present_data();
		p.card_id = card_id;
		p.value = 1;
		// The thresholds are checked from the top down. For example, 40000005 gives 3, 35000000
		// gives 1, 20000001 gives 2 and 1234 gives 4.
		p.type = (byte)(card_id >= 40000000 ? 3 : card_id >= 30000000 ? 1 : card_id >= 20000000 ? 2 : 4);
		return p;
	}

	static ResultObject.ResultObjectBase createCord(PrilaLio.GameConnectProt.present_data p)
	{
		// Both the type and the ID range must agree; any other combination falls through to the
		// item card.
		if (p.type == 3 && p.card_id >= 40000000)
		{
			return new ResultObject.ResultCharaObject(p.card_id, false, false, false, 1, 0);
		}
		if (p.type == 1 && p.card_id >= 30000000)
		{
			return new ResultObject.ResultUnitObject(p.card_id, false, false, false, 1, 0);
		}
		if (p.type == 2 && p.card_id >= 20000000)
		{
			return new ResultObject.ResultShipObject(p.card_id, false, false, false, 1, 0);
		}
		return new ResultObject.ResultOpItemObject(PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(p)));
	}

	void addCord(List<ResultObject.ResultObjectBase> list, PrilaLio.GameConnectProt.present_data p)
	{
		// Null entries and card_id 0 are skipped, so they take no slot in the layout.
		if (p == null || p.card_id == 0)
		{
			return;
		}
		ResultObject.ResultObjectBase obj = createCord(p);
		// Each card starts off-screen at x -720, at its block top plus index × 110. For example,
		// with 2 special cards the third item card lands at 250 + 220 + 50 + 220 = 740.
		obj.setPos(-720f, getBlockY(list) + list.Count * 110);
		obj.init();
		list.Add(obj);
	}

	/// <summary>ブロックの先頭（案内バーの下）：特別報酬が250から、任務報酬はその下に50空けて</summary>
	float getBlockY(List<ResultObject.ResultObjectBase> list)
	{
		if (list == m_specialCord || m_specialCord.Count == 0)
		{
			return 250f;
		}
		return 250f + m_specialCord.Count * 110 + 50;
	}

	public override void init()
	{
		m_result_anim = new SpriteAnimeObject();
		m_result_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		m_result_anim.ChangeSeq((short)(m_param.m_gbreak ? 43 : 42));
		m_result_anim.m_pos.Set(0f, 15f, 10f);
		m_result_anim.Update();

		SpriteAnimeObject next = new SpriteAnimeObject();
		next.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		next.ChangeSeq(26);
		m_nextButton.setSpriteAnime(next, 0f, 0f, false, false);
		m_nextButton.Pos.Set(630f, 380f, 0f);
		m_nextButton.noTouchIndex = 26;
		m_nextButton.onTouchIndex = 27;
		m_nextButton.Width = 80f;
		m_nextButton.Height = 80f;
		m_nextButton.m_touchSe = 4;

		// The stage number is the mission ID / 1000. int.Parse throws if the ID is not numeric.
		m_stageInfo = new ResultObject.ResultCompensation(m_param.m_info.name, int.Parse(m_param.m_info.id) / 1000, int.Parse(m_param.m_info.id), m_param.m_info.location);

		List<int> special = new List<int>();
		special.AddRange(m_param.m_rainbow_haro);
		special.AddRange(m_param.m_gold_container);
		special.AddRange(m_param.m_normal_haro);
		for (int i = 0; i < special.Count; i++)
		{
			// All special cards must be added before the item cards, because the item block's Y
			// position reads m_specialCord.Count.
			addCord(m_specialCord, createPresent(special[i]));
		}
		if (m_param.m_presentsList != null)
		{
			for (int i = 0; i < m_param.m_presentsList.Count; i++)
			{
				addCord(m_itemCord, m_param.m_presentsList[i]);
			}
		}
		// 一番上の報酬をカード演出で見せる（レアリティ3以上は派手な演出）
		PrilaLio.GameConnectProt.present_data top = special.Count > 0 ? createPresent(special[0]) :
			(m_itemCord.Count > 0 ? m_param.m_presentsList.Find(p => p != null && p.card_id != 0) : null);
		if (top != null)
		{
			int rarity = PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(top)).m_rarity;
			m_resultAnimObj = new ResultAnimetionObject(top.card_id, rarity >= 3);
		}

		// The content height is the item block top plus 110 per item card plus 50. For example, 2
		// special cards and no items give 520 + 0 + 50 = 570.
		m_frame.setWindowSize(720f, 480f, 720f, getBlockY(m_itemCord) + m_itemCord.Count * 110 + 50);
		m_frame.addObject(new ValteRioCallBackObject(new ValteRioCallBackObject.MainCallBack(main_frame), new ValteRioCallBackObject.DrawCallBack(draw_frame)));
		m_frame.drawBackSprite = false;
		m_frame.drawScrollBerHeight = false;
		m_frame.drawScrollBerWidth = false;

		m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_berText.copy(m_ber);
		m_ber.ChangeSeq(0);
		m_berText.ChangeSeq(52);
		m_ber.m_pos.Set(0f, 0f, -1f);
		m_berText.m_pos.Set(0f, 0f, -1f);
		m_ber.Update();
		m_berText.Update();
		m_guideBer.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
		m_guideBer.ChangeSeq(11);

		m_skip_push.Text = string.Empty;
		m_skip_push.Width = 720f;
		m_skip_push.Height = 480f;
		m_skip_push.EnableTexture = false;
		m_skip_push.Pos = new UnityEngine.Vector3(360f, 240f, -10f);
	}

	public override void main(ValteRioInput input)
	{
		// While the card animation plays, nothing else runs, not even the frame.
		if (m_resultAnimObj != null)
		{
			m_resultAnimObj.main(input);
			if (m_resultAnimObj.isEnd())
			{
				m_resultAnimObj = null;
			}
			return;
		}
		if (m_effect_end)
		{
			if (m_nextButton.isTouchUp(input))
			{
				m_manager.clearAddScene(new MainWindow(m_manager, false, true));
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
				return;
			}
		}
		else
		{
			// A mid-effect press lays out every card at once, and setting m_effect_end makes the
			// next press leave the scene.
			if (m_nextButton.isTouchUp(input))
			{
				effect_all_end();
				m_effect_end = true;
				return;
			}
			// Checked after the next button, so the next button wins. The tap also skips the wait
			// on the result animation and releases a pending scroll lock.
			if (m_skip_push.isTouchUp(input))
			{
				m_effect_index = 1;
				m_effect_lock = false;
				return;
			}
			if (m_effect_index == 0)
			{
				// 結果アニメの後に報酬の見出しへ
				if (m_result_anim.isEnd())
				{
					m_result_anim.ChangeSeq(m_param.m_gbreak ? (short)52 : (short)44);
					m_effect_index = 1;
				}
			}
			else if (m_effect_index == 1 && !m_effect_lock && !frame_scroll_move() && specialCord_move() && itemCord_move())
			{
				// Reached only when no lock is held, no scroll is running and both lists report
				// done. Because && short-circuits, item cards start moving only after every
				// special card has finished.
				m_effect_index = 2;
				m_effect_end = true;
			}
		}
		// The frame updates every frame except while the card animation plays and on frames that
		// return early.
		m_frame.main(input);
	}

	/// <summary>演出を飛ばして全カードを並べ、一番下までスクロールする</summary>
	public void effect_all_end()
	{
		// 4 matches neither the 0 nor the 1 branch in main. The caller sets m_effect_end.
		m_effect_index = 4;
		m_scroll_mode = 0;
		// Scrolls to the bottom, or stays at 0 when the content fits within 480.
		m_frame.m_scroll.set(0f, m_frame.HeightMax <= 480f ? 0f : m_frame.HeightMax - 480f, 0f);
		for (int i = 0; i < m_specialCord.Count; i++)
		{
			m_specialCord[i].setMoveMode(3);
		}
		for (int i = 0; i < m_itemCord.Count; i++)
		{
			m_itemCord[i].setMoveMode(3);
		}
	}

	/// <summary>スクロール中は true（20フレームで m_scroll_addY 動かす）</summary>
	public bool frame_scroll_move()
	{
		// The first call only records the start position, and the movement begins on the next
		// call.
		if (m_scroll_mode == 1)
		{
			m_scroll_from = m_frame.m_scroll.y;
			m_scroll_frame = 0;
			m_scroll_mode = 2;
			return true;
		}
		if (m_scroll_mode == 2)
		{
			m_scroll_frame++;
			// The movement is linear over 20 frames. For example, an addY of 120 from 0 reaches 30
			// at frame 5.
			m_frame.m_scroll.set(0f, m_scroll_from + m_scroll_addY * m_scroll_frame / 20f, 0f);
			if (m_scroll_frame >= 20)
			{
				m_scroll_mode = 0;
			}
			return true;
		}
		return false;
	}

	public bool specialCord_move()
	{
		return cord_move(m_specialCord);
	}

	public bool itemCord_move()
	{
		return cord_move(m_itemCord);
	}

	/// <summary>カードを一枚ずつ滑り込ませる。全部終わったら true。次のカードが画面外ならスクロールを予約し、タップ待ちにする</summary>
	bool cord_move(List<ResultObject.ResultObjectBase> list)
	{
		// Mode 3 means done. Mode 0 starts the next slide and returns false, so only one card
		// moves at a time.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].getMoveMode() == 3)
			{
				continue;
			}
			if (list[i].getMoveMode() == 0)
			{
				list[i].moveset(0f, 0f, 38);
				return false;
			}
			if (!list[i].move())
			{
				return false;
			}
			list[i].setMoveMode(3);
			// The next card is out of view when its bottom minus the scroll reaches 480. For
			// example, posY 470 at scroll 0 gives 580, so addY = 470 + 110 - 480 + 20 = 120,
			// leaving its bottom 20 above the edge.
			if (i < list.Count - 1 && list[i + 1].getPosY() + 110f - m_frame.m_scroll.y >= 480f)
			{
				m_scroll_mode = 1;
				m_scroll_addY = list[i + 1].getPosY() + 110f - 480f + 20f - m_frame.m_scroll.y;
				m_effect_lock = true;
			}
			return false;
		}
		return true;
	}

	public override void draw()
	{
		if (m_resultAnimObj != null)
		{
			m_resultAnimObj.draw();
			return;
		}
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_quest.png", 0f, 0f, 720f, 480f, 0f, ValteRio.Math.Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
		m_frame.draw();
		m_nextButton.draw();
	}

	public override void exit()
	{
		// Clears the shared SpriteAnimetion state when the scene is left.
		SpriteAnimetion.clear();
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public int main_frame(ValteRioInput input)
	{
		return 0;
	}

	public void draw_frame(ValteRio.Math.Vector3 pos)
	{
		m_ber.Draw();
		m_berText.Draw();
		m_stageInfo.draw();
		ValteRio2DManager.drawText(m_param.m_info.name, 360f, 55f, 12f, UnityEngine.Color.white, 10f, 10f, UnityEngine.TextAnchor.UpperCenter);
		// The result animation advances here in the frame's draw callback, while main only checks
		// whether it has ended.
		m_result_anim.Update();
		m_result_anim.Draw();
		if (m_specialCord.Count > 0)
		{
			// Each guide bar is drawn in the 50-unit gap above its block.
			m_guideBer.drawSetSequenceAndTime(20, 0f, ValteRio.Math.Matrix44.createTranslate(0f, getBlockY(m_specialCord) - 50f, 0f));
			for (int i = 0; i < m_specialCord.Count; i++)
			{
				m_specialCord[i].draw();
			}
		}
		if (m_itemCord.Count > 0)
		{
			m_guideBer.drawSetSequenceAndTime(19, 0f, ValteRio.Math.Matrix44.createTranslate(0f, getBlockY(m_itemCord) - 50f, 0f));
			for (int i = 0; i < m_itemCord.Count; i++)
			{
				m_itemCord[i].draw();
			}
		}
	}
}
