/*
 * Drives the quest result screen as three modes in main. First the result animation plays until it
 * ends or the screen is tapped. Then capital and exp count up over 40 frames, or jump to their
 * totals on a tap. Finally the buttons are shown and acted on. The end request sends the battle
 * result with the fetched ticket, and setEndResponse sorts the reply into the shared NextParam,
 * which is passed on to CompensationScene.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任務結果：quest_end_Q で戦闘結果を送り、精算（資金・経験値・レベルアップ・MVP・ロスト）を見せる。
/// ボタン 1:再挑戦 2:任務一覧 3:次へ（勝利は報酬画面 CompensationScene、敗北は據點）
/// </summary>
public class ResultScene2 : MenuScene.MenuSubScene
{
	/// <summary>ResultScene.NextParam（旧形）に、使用アイテム4枠・部隊・ロスト・フレンドの新形を足したもの</summary>
	public class NextParam : ResultScene.NextParam
	{
		/// <summary>
		/// new hides the base fields of the same name, so code reaching this object through a
		/// ResultScene.NextParam reference sees the base versions, not these.
		/// </summary>
		public new int[] m_itemID = new int[4];
		public bool m_firsttime_hardmode_win = false;
		public List<ResultObject2.ResultObjectForce> m_force = new List<ResultObject2.ResultObjectForce>();
		public new List<ResultObject2.ResultObjectLostOp> m_lost = new List<ResultObject2.ResultObjectLostOp>();
		public new List<ResultObject2.ResultObjectFriend> m_friend = new List<ResultObject2.ResultObjectFriend>();
	}

	const int COUNT_FRAME = 40;

	protected MenuScene m_manager;
	protected NextParam m_param;
	protected ValteRioTouchButton m_botton_1 = new ValteRioTouchButton();
	protected ValteRioTouchButton m_botton_2 = new ValteRioTouchButton();
	protected ValteRioTouchButton m_botton_3 = new ValteRioTouchButton();
	protected ValteRioTouchButton m_skip_push = new ValteRioTouchButton();
	/// <summary>0:結果アニメ 1:資金と経験値の加算 2:終了（ボタン有効）</summary>
	protected int m_effect_mode = 0;
	protected SpriteAnimeObject m_result_anim = new SpriteAnimeObject();
	protected int m_frame = 0;
	/// <summary>数え上げる経験値. 戦闘が draw_exp に入れた値（負けは 0）</summary>
	int m_exp;

	public ResultScene2(MenuScene manager)
	{
		m_manager = manager;
	}

	public ResultScene2(MenuScene manager, NextParam param)
	{
		m_manager = manager;
		m_param = param;
	}

	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, true, "※任務結果沒有反應。"),
			createEndThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
		};
	}

	// クエスト終了通信
	NetworkThreadObject createEndThread(bool dummy)
	{
		return new NetworkThreadObject(
			() => {
				PrilaLio.GameConnectProt.quest_end_Q request = m_param.m_request;
				request.user_id = LocalSaveData.getUserID();
				request.ticket_id = LocalSaveData.getTicketID();
				return request;
			},
			m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) => {
				// The ticket id is removed before the null check, so it is dropped even when the
				// reply carries nothing.
				LocalSaveData.deleteTicketID();
				if (r == null)
				{
					return;
				}
				setEndResponse((PrilaLio.GameConnectProt.quest_end_R)r);
			}),
			m_manager.createErrorCall(() => { }),
			dummy, 200, 0, true, "※結果顯示無存在的可能性。");
	}

	/// <summary>
	/// 報酬の振り分け：main_cord[0] と sub_cord（無料轉蛋券はまとめる）は報酬一覧、
	/// main_cord[1～] は取った宝箱の中身（金は前から、彩虹哈羅は後ろから、残りは哈羅）。資金は銀宝箱ぶんを除いて加える
	/// </summary>
	protected void setEndResponse(PrilaLio.GameConnectProt.quest_end_R res)
	{
		// Card 60000001 entries merge into one present whose value is their count and whose type
		// is the last one seen; three such entries become one present with value 3.
		List<PrilaLio.GameConnectProt.present_data> presents = new List<PrilaLio.GameConnectProt.present_data>();
		if (res.main_cord != null && res.main_cord.Length > 0)
		{
			presents.Add(res.main_cord[0]);
		}
		if (res.sub_cord != null)
		{
			PrilaLio.GameConnectProt.present_data ticket = new PrilaLio.GameConnectProt.present_data();
			ticket.card_id = 60000001;
			for (int i = 0; i < res.sub_cord.Length; i++)
			{
				if (res.sub_cord[i].card_id == 60000001)
				{
					ticket.type = res.sub_cord[i].type;
					ticket.value++;
				}
				else
				{
					presents.Add(res.sub_cord[i]);
				}
			}
			if (ticket.value > 0)
			{
				presents.Add(ticket);
			}
		}
		// Example: main_cord length 6 with get_container {1,3,0,1} gives gold indices 1 and 2 and
		// rainbow index 5. The silver count goes up by 1, and indices 3 and 4 become normal haro;
		// index 0 never enters these lists.
		int rainbowIndex = res.main_cord == null ? 0 : res.main_cord.Length - 1;
		int goldIndex = 1;
		for (int i = 0; i < m_param.m_get_container.Count; i++)
		{
			if (m_param.m_get_container[i] == 0)
			{
				m_param.m_silver_container++;
			}
			else if (m_param.m_get_container[i] == 1)
			{
				m_param.m_gold_container.Add(res.main_cord[goldIndex++].card_id);
			}
			else if (m_param.m_get_container[i] == 3)
			{
				m_param.m_rainbow_haro.Add(res.main_cord[rainbowIndex--].card_id);
			}
		}
		for (int i = goldIndex; i < rainbowIndex + 1; i++)
		{
			m_param.m_normal_haro.Add(res.main_cord[i].card_id);
		}

		m_param.m_info.capital = res.capital;
		// Integer arithmetic: capital 1200 with 2 silver containers gives 1200 / 12 * 2 = 200,
		// leaving 1000 credited. With no silver containers the share is 0.
		m_param.m_silver_container_capital = res.capital / (10 + m_param.m_silver_container) * m_param.m_silver_container;
		m_param.m_info.capital -= m_param.m_silver_container_capital;
		GlobalDatas.m_userdata.m_capital_before = GlobalDatas.m_userdata.m_capital;
		GlobalDatas.m_userdata.m_capital += m_param.m_info.capital;

		// 使った支給アイテムを一つずつ減らす
		for (int j = 0; j < m_param.m_itemID.Length; j++)
		{
			// Each non-zero slot decrements only the first matching stack. The same id in two
			// slots decrements that stack twice.
			for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
			{
				if (m_param.m_itemID[j] != 0 && GlobalDatas.m_userdata.m_items[i].id == m_param.m_itemID[j])
				{
					GlobalDatas.m_userdata.m_items[i].m_num--;
					break;
				}
			}
		}
		// 種別13,8,12は value が番号なのでカードIDにする
		for (int i = 0; i < presents.Count; i++)
		{
			// Types 13, 8 and 12 add value to a base id; for example, type 8 with value 5 becomes
			// card 50010005 with value 1. Other types keep card_id and value.
			int baseID = presents[i].type == 13 ? 50020000 : presents[i].type == 8 ? 50010000 : presents[i].type == 12 ? 50030000 : 0;
			if (baseID != 0)
			{
				presents[i].card_id = baseID + presents[i].value;
				presents[i].value = 1;
			}
		}
		m_param.m_presentsList = presents;
	}

	public override void init()
	{
		ValteRioSceneManager.setCameraOffset(0, 0, -100);
		m_result_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		m_result_anim.ChangeSeq((short)(m_param.m_win == 1 ? (m_param.m_gbreak ? 43 : 42) : 45));
		m_result_anim.m_pos.Set(0, 15, 10);
		setButton(m_botton_1, 630, 180, 44);	// 再挑戦
		setButton(m_botton_2, 630, 280, 16);	// 任務一覧
		setButton(m_botton_3, 630, 380, 26);	// 次へ
		// An invisible button covering the whole 720x480 screen, used only to detect the tap that
		// skips modes 0 and 1.
		m_skip_push.Text = string.Empty;
		m_skip_push.Width = 720;
		m_skip_push.Height = 480;
		m_skip_push.EnableTexture = false;
		m_skip_push.Pos = new Vector3(360, 240, -10);
		// A draw_exp of -1 falls back to m_info.exp. Both draw fields are then zeroed because main
		// reuses them as the counted-up values that draw shows.
		m_exp = m_param.draw_exp != -1 ? m_param.draw_exp : m_param.m_info.exp;
		m_param.draw_exp = 0;
		m_param.draw_capital = 0;
		m_effect_mode = 0;
	}

	void setButton(ValteRioTouchButton button, float x, float y, short seq)
	{
		SpriteAnimeObject obj = new SpriteAnimeObject();
		obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		obj.ChangeSeq(seq);
		button.setSpriteAnime(obj);
		button.Pos.Set(x, y, 0);
		button.noTouchIndex = seq;
		button.onTouchIndex = (short)(seq + 1);
		button.Width = 80;
		button.Height = 80;
		button.m_touchSe = 4;
	}

	public override void main(ValteRioInput input)
	{
		if (m_effect_mode == 0)
		{
			m_result_anim.Update();
			// Returning here keeps counting and buttons idle until the animation ends or is
			// skipped.
			if (m_result_anim.isEnd() || m_skip_push.isTouchUp(input))
			{
				m_effect_mode = 1;
				m_frame = 0;
			}
			return;
		}
		if (m_effect_mode == 1)
		{
			m_frame++;
			if (m_frame >= COUNT_FRAME || m_skip_push.isTouchUp(input))
			{
				m_frame = COUNT_FRAME;
				m_effect_mode = 2;
			}
			// Values grow linearly with the frame. Capital 1000 at frame 10 shows 1000 * 10 / 40 =
			// 250, and multiplying first keeps integer division from truncating to 0.
			m_param.draw_capital = m_param.m_info.capital * m_frame / COUNT_FRAME;
			m_param.draw_exp = m_exp * m_frame / COUNT_FRAME;
			return;
		}
		if (m_botton_3.isTouchUp(input))
		{
			if (m_param.m_win == 1)
			{
				m_manager.clearAddScene(new CompensationScene(m_manager, m_param));
			}
			else
			{
				m_manager.clearAddScene(new MainWindow(m_manager, false, true));
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			}
			return;
		}
		if (m_botton_1.isTouchUp(input))
		{
			// Retry reopens quest select on this quest's id, while button 2 opens it without an
			// id.
			m_manager.clearAddScene(new MainWindow(m_manager, false, true), new QuestSelectScene(m_manager, m_param.m_info.id));
			ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			return;
		}
		if (m_botton_2.isTouchUp(input))
		{
			m_manager.clearAddScene(new MainWindow(m_manager, false, true), new QuestSelectScene(m_manager));
			ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_quest.png", 0f, 0f, 720f, 480f, 0f, ValteRio.Math.Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
		m_result_anim.Draw();
		ValteRio2DManager.drawText(m_param.m_info.name, 360, 55, 0, Color.white, 10, 10, TextAnchor.UpperCenter);
		if (m_effect_mode == 0)
		{
			return;
		}
		ValteRio2DManager.drawText("CAPITAL  " + m_param.draw_capital, 40, 110, 0, Color.white, 11, 11, TextAnchor.UpperLeft);
		ValteRio2DManager.drawText("EXP  " + m_param.draw_exp, 40, 135, 0, Color.white, 11, 11, TextAnchor.UpperLeft);
		if (m_param.m_clearTime != null)
		{
			ValteRio2DManager.drawText("過關時間  " + m_param.m_clearTime.time.ToString("0.00"), 320, 110, 0, Color.white, 11, 11, TextAnchor.UpperLeft);
		}
		float y = 170;
		// Only units with MVP or a level-up get a row, each 22 pixels below the last. The
		// lost-parts line follows right after the last row.
		for (int i = 0; i < m_param.m_force.Count; i++)
		{
			ResultObject2.ResultObjectForce f = m_param.m_force[i];
			if (!f.mvp && !f.unit_lv_up && !f.chara_lv_up)
			{
				continue;
			}
			string text = "Lv" + f.unit_lv + (f.unit_lv_up ? " 機體等級提升" : "") + (f.chara_lv_up ? " 駕駛員等級提升" : "") + (f.mvp ? " MVP" : "");
			ValteRio2DManager.drawText(text, 40, y, 0, f.mvp ? Color.yellow : Color.white, 10, 10, TextAnchor.UpperLeft);
			y += 22;
		}
		if (m_param.m_lost.Count > 0)
		{
			ValteRio2DManager.drawText("遺失的零件 " + m_param.m_lost.Count + "個", 40, y, 0, Color.red, 10, 10, TextAnchor.UpperLeft);
		}
		if (m_effect_mode == 2)
		{
			m_botton_1.draw();
			m_botton_2.draw();
			m_botton_3.draw();
		}
	}

	public override void exit()
	{
		SpriteAnimetion.clear();
	}

	public override bool isDrawGuide()
	{
		return false;
	}
}
