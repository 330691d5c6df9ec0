/*
 * Shows the quest result screen, tying together a network reply, a staged reward effect and the
 * next scene. startConnect returns a ticket request and a quest-end request, and the quest-end
 * success callback splits the server's reward cards into container and haro lists, adjusts capital
 * and rewrites presents in m_param. init then builds animations, buttons and a scrollable frame
 * from m_param and places the row objects of four sections. main steps the effect through
 * m_effect_index (0 result animation, 1 capital count, 2 exp count, 3 section reveals, 4 done) and
 * then handles the next and replay buttons. Section progress is kept in m_guideBer_mode, slides
 * and scrolls share m_animManager, and draw_frame reads the same state to draw the frame contents.
 */
using System;
using System.Collections.Generic;
using PrilaLio;

/**
 * Result 結果画面.
 * @file ResultScene.cs
 * @brief Result 結果画面.
 * @date 2013.11.4
 */
public class ResultScene : MenuScene.MenuSubScene
{	
	
	// #方法定義

	protected List<ResultObject.ResultObjectBase> m_lostCord = new List<ResultObject.ResultObjectBase>();
	/// <summary>
	/// Each list holds the row objects already placed in one section; the add*_Object methods read
	/// these Counts to stack rows, so later sections depend on the earlier lists being filled
	/// first.
	/// </summary>
	protected List<ResultObject.ResultObjectBase> m_updateCord = new List<ResultObject.ResultObjectBase>();
	protected List<ResultObject.ResultObjectBase> m_friendCord = new List<ResultObject.ResultObjectBase>();
	protected List<ResultObject.ResultObjectBase> m_mvpCord = new List<ResultObject.ResultObjectBase>();

	// #選択狀態管理

	protected MenuScene m_manager;
	/// <summary>
	/// The quest-end callback writes reward data into this object, and a win passes the same
	/// instance on to CompensationScene.
	/// </summary>
	protected NextParam m_param; /**< 次シーン遷移パラメータ */

	/// <summary>
	/// Only stores the two references; all loading and layout happen in init.
	/// </summary>
	public ResultScene (MenuScene manager, NextParam param)
	{
		m_manager = manager;
		m_param = param;
	}
	
	/// <summary>
	/// The ticket thread is listed before the quest-end thread, whose setup reads the stored ticket
	/// id; both use the quest dummy-connect setting.
	/// </summary>
	public override NetworkThreadObject[] startConnect ()
	{
		// クエスト情報取得
		NetworkThreadObject[] async_threads;
		async_threads = new NetworkThreadObject[] {	
			LocalSaveData.createGetTicketThread (m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, true, "※任務結果沒有反應。") ,
			createEndThread (NetworkSetting.IS_DUMMY_CONNECT_QUEST) ,
		};
		return async_threads;
	}

	// クエスト終了通信
	private NetworkThreadObject createEndThread (bool dummy = true)
	{
		// Setup builds the request, the success callback turns the response into display data in
		// m_param, and the error callback does nothing.
		return new NetworkThreadObject (
			new NetworkThreadObject.connectSetup (() => {
				// Starts from m_param.m_request so fields filled before this scene go out
				// unchanged; only the user and ticket ids are set here.
				PrilaLio.GameConnectProt.quest_end_Q request = m_param.m_request;
				request.user_id = LocalSaveData.getUserID ();
				request.ticket_id = LocalSaveData.getTicketID ();
				return request;
			}),
			m_manager.createSuccessCall (new NetworkThreadObject.connectSuccess ((PrilaLio.GameConnect.GssProtocolBase r) => {
				// The stored ticket id is deleted as soon as a success arrives, before the
				// response is read.
				LocalSaveData.deleteTicketID ();
				PrilaLio.GameConnectProt.quest_end_R res = (PrilaLio.GameConnectProt.quest_end_R)r;
				if (m_param.m_presentsList == null) {
					m_param.m_presentsList = new List<PrilaLio.GameConnectProt.present_data> ();
				}
				// presents is rebuilt from the response and replaces m_param.m_presentsList at the
				// end; main_cord[0] is always its first entry.
				List<PrilaLio.GameConnectProt.present_data> presents = new List<PrilaLio.GameConnectProt.present_data> ();
				presents.Add (res.main_cord [0]);
				if (res.sub_cord != null) {
					// 無料ガチャチケットをまとめる
					byte ticketType = 0;
					int ticketNum = 0;
					// First pass counts sub_cord entries with card id 60000001 and keeps the type
					// of the last one seen; for example, three such entries give ticketNum 3.
					for (int i = 0; i < res.sub_cord.Length; i++) {
						if (res.sub_cord [i].card_id == 60000001) {
							ticketType = res.sub_cord [i].type;
							ticketNum++;
						}
					}
					PrilaLio.GameConnectProt.present_data ticket = new PrilaLio.GameConnectProt.present_data ();
					ticket.type = ticketType;
					ticket.card_id = 60000001;
					ticket.value = ticketNum;
					ValteRioDebugLogSystem.debugLog ("免費轉蛋券數量：" + ticketNum);
					// Second pass copies every other sub_cord entry in order, so the merged entry
					// lands after all of them.
					for (int i = 0; i < res.sub_cord.Length; i++) {
						if (res.sub_cord [i].card_id != 60000001) {
							presents.Add (res.sub_cord [i]);
						}
					}
					// The merged entry is added only when at least one was counted, so a
					// zero-count entry never appears.
					if (ticketNum > 0) {
						presents.Add (ticket);
					}
				}
				// main_cord is consumed from both ends: index 0 is already in presents, gold ids
				// are taken from index 1 upward, rainbow ids from the last index downward, and
				// whatever lies between becomes normal haro.
				int rainbowIndex = 0;
				if (res.main_cord != null) {
					rainbowIndex = res.main_cord.Length - 1;
				}
				int goldIndex = 1;
				// Each m_get_container code is read in order: 0 only counts a silver container, 1
				// takes the next gold id, 3 takes the next rainbow id from the end, and any other
				// code consumes nothing.
				for (int i = 0; i < m_param.m_get_container.Count; i++) {
					if (m_param.m_get_container [i] == 0) {
						m_param.m_silver_container++;
					} else if (m_param.m_get_container [i] == 1) {
						m_param.m_gold_container.Add (res.main_cord [goldIndex].card_id);
						goldIndex++;
					} else if (m_param.m_get_container [i] == 3) {
						m_param.m_rainbow_haro.Add (res.main_cord [rainbowIndex].card_id);
						rainbowIndex--;
					}
				}
				// Example: a main_cord of 6 entries and m_get_container {1, 0, 3, 1} leave
				// goldIndex 3 and rainbowIndex 4, so indexes 3 and 4 become normal haro.
				for (int i = goldIndex; i < rainbowIndex + 1; i++) {
					m_param.m_normal_haro.Add (res.main_cord [i].card_id);
				}
				// m_info.capital first holds the full reward from the response; the user's
				// previous capital is saved before it changes.
				m_param.m_info.capital = res.capital;
				GlobalDatas.m_userdata.m_capital_before = GlobalDatas.m_userdata.m_capital;
				ValteRioDebugLogSystem.debugLog ("現在CAPITAL：" + GlobalDatas.m_userdata.m_capital);
				ValteRioDebugLogSystem.debugLog ("獎勵CAPITAL（酬勞・寶箱反應完成）：" + res.capital);
				// With no silver container the whole reward is added to the user's capital at
				// once.
				if (m_param.m_silver_container == 0) {
					ValteRioDebugLogSystem.debugLog ("銀寶箱取得無");
					GlobalDatas.m_userdata.m_capital += m_param.m_info.capital;
					m_param.m_silver_container_capital = 0;
				} else {
					// Otherwise a share is held back per silver container, with integer division.
					// Example: 1000 capital and 2 silver give 1000 / 12 = 83, times 2 = 166, so
					// the user gains 834 now, m_info.capital becomes 834 and 166 goes to
					// m_silver_container_capital.
					int divisor = 10 + m_param.m_silver_container;
					ValteRioDebugLogSystem.debugLog ("num:" + divisor);
					int silverCapital = m_param.m_info.capital / divisor;
					silverCapital *= m_param.m_silver_container;
					ValteRioDebugLogSystem.debugLog ("銀寶箱取得有\u3000個數：" + m_param.m_silver_container + "\u3000酬勞CAPITAL：" + silverCapital);
					GlobalDatas.m_userdata.m_capital += m_param.m_info.capital - silverCapital;
					m_param.m_info.capital = m_param.m_info.capital - silverCapital;
					m_param.m_silver_container_capital = silverCapital;
				}
				m_param.m_presentsList = presents;
				// Decrements the count of the first owned item whose id equals m_itemID; nothing
				// changes when none matches.
				for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++) {
					if (GlobalDatas.m_userdata.m_items [i].id == m_param.m_itemID) {
						GlobalDatas.m_userdata.m_items [i].m_num--;
						break;
					}
				}
				// Types 13, 8 and 12 carry a number in value; it is added to a per-type base to
				// form card_id and value is reset to 1. Example: type 8 with value 5 becomes
				// card_id 50010005, value 1.
				for (int i = 0; i < m_param.m_presentsList.Count; i++) {
					if (m_param.m_presentsList [i].type == 13) {
						m_param.m_presentsList [i].card_id = 50020000 + m_param.m_presentsList [i].value;
						m_param.m_presentsList [i].value = 1;
					} else if (m_param.m_presentsList [i].type == 8) {
						m_param.m_presentsList [i].card_id = 50010000 + m_param.m_presentsList [i].value;
						m_param.m_presentsList [i].value = 1;
					} else if (m_param.m_presentsList [i].type == 12) {
						m_param.m_presentsList [i].card_id = 50030000 + m_param.m_presentsList [i].value;
						m_param.m_presentsList [i].value = 1;
					}
				}
			})),
			m_manager.createErrorCall (new MenuScene.addCallback (() => {
			})),
			dummy, 200, 0, true, "※結果顯示無存在的可能性。");
	}

	// セーブデータ読み込み通信
	private NetworkThreadObject createLoadSaveDataThread (bool dummy = true)
	{
		// Requests save data for the current user; on success the first save_data entry goes to
		// createDataToServer, a null response returns early and any exception thrown while reading
		// is caught and ignored.
		return new NetworkThreadObject (
			new NetworkThreadObject.connectSetup (() => {
				return new PrilaLio.GameConnectProt.load_save_data_Q () { user_id = LocalSaveData.getUserID () };
			}),
			m_manager.createSuccessCall (new NetworkThreadObject.connectSuccess ((PrilaLio.GameConnect.GssProtocolBase r) => {
				try {
					if (r == null) {
						return;
					}
					PrilaLio.GameConnectProt.load_save_data_R res = (PrilaLio.GameConnectProt.load_save_data_R)r;
					GlobalDatas.m_userdata.createDataToServer (res.save_data [0]);
				} catch (Exception) {
				}
			})),
			m_manager.createErrorCall (new MenuScene.addCallback (() => {
			})),
			dummy, 200, 0, false, string.Empty);
	}
	
	// リストに結果アイテムを加える

	private void addMvp_Object (ResultObject.ResultObjectBase obj, float offsetY = 0)
	{
		// Rows stack downward from offsetY + 350 at x -720, 110 per row already in the list; for
		// example, the third mvp row with offsetY 250 sits at y 820.
		obj.setPos (-720,offsetY + 350 + m_mvpCord.Count * 110);
		obj.init ();
		m_mvpCord.Add (obj);
	}
	private void addLvUp_Object (ResultObject.ResultObjectBase obj, float offsetY = 0)
	{
		// Level-up rows start below all mvp rows, with a 50 gap when the mvp section is non-empty;
		// e.g. 2 mvp rows and offsetY 0 put the first level-up row at 350 + 220 + 50 = 620.
		obj.setPos (-720,offsetY + 350 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + (m_mvpCord.Count > 0 ? 50 : 0));
		obj.init ();
		m_updateCord.Add (obj);
	}
	private void addFriend_Object (ResultObject.ResultObjectBase obj, float offsetY = 0)
	{
		// Friend rows add the heights of the mvp and level-up rows plus a 50 gap for each of those
		// sections that is non-empty.
		obj.setPos (-720,offsetY + 350 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + m_friendCord.Count * 110 + (m_mvpCord.Count > 0 ? 50 : 0) + (m_updateCord.Count > 0 ? 50 : 0));
		obj.init ();
		m_friendCord.Add (obj);
	}
	private void addLost_Object (ResultObject.ResultObjectBase obj, float offsetY = 0)
	{
		// Lost rows come last, below the three earlier sections and their gaps.
		obj.setPos (-720,offsetY + 350 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + m_friendCord.Count * 110 + m_lostCord.Count * 110 + (m_mvpCord.Count > 0 ? 50 : 0) + (m_updateCord.Count > 0 ? 50 : 0) + (m_friendCord.Count > 0 ? 50 : 0));
		obj.init ();
		m_lostCord.Add (obj);
	}
	
	/// <summary>
	/// True when any of the four container counts is non-zero; this decides whether 150 of height
	/// is reserved and whether the container section runs.
	/// </summary>
	private bool isContainerGet ()
	{
		if (m_param.m_silver_container > 0) {
			return true;
		}
		if (m_param.m_gold_container.Count > 0) {
			return true;
		}
		if (m_param.m_normal_haro.Count > 0) {
			return true;
		}
		if (m_param.m_rainbow_haro.Count > 0) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gives x for the icon drawn at this index in draw_frame, packing icons left to right at 30,
	/// 180, 330 and 480 by skipping kinds with a zero count. Example: silver 0, gold 2, normal 0,
	/// rainbow 1 puts index 1 at 30 and index 3 at 180.
	/// </summary>
	private float getContainerPos (int index)
	{
		if (index == 0) {
			return 30;
		} else if (index == 1) {
			// silver
			if (m_param.m_silver_container == 0) {
				return 30;
			}
			return 180;
		} else if (index == 2) {
			// gold
			if (m_param.m_silver_container == 0 && m_param.m_gold_container.Count == 0) {
				return 30;
			} else if (m_param.m_silver_container > 0 && m_param.m_gold_container.Count > 0) {
				return 330;
			}
			return 180;
		} else if (index == 3) {
			// normal
			if (m_param.m_silver_container == 0 && m_param.m_gold_container.Count == 0 && m_param.m_normal_haro.Count == 0) {
				return 30;
			} else if (m_param.m_silver_container > 0 && m_param.m_gold_container.Count > 0 && m_param.m_normal_haro.Count > 0) {
				return 480;
			} else if (m_param.m_silver_container > 0 && m_param.m_gold_container.Count > 0 && m_param.m_normal_haro.Count == 0) {
				return 330;
			} else if (m_param.m_silver_container > 0 && m_param.m_gold_container.Count == 0 && m_param.m_normal_haro.Count > 0) {
				return 330;
			} else if (m_param.m_silver_container == 0 && m_param.m_gold_container.Count > 0 && m_param.m_normal_haro.Count > 0) {
				return 330;
			}
			return 180;
		}
		return 30;
	}

	/**
	 * 初期化.
	 */
	public override void init ()
	{
		// Dumps the reward data already in m_param to the debug log before any display object is
		// built.
		ValteRioDebugLogSystem.debugLog ("-------- 掉落獲得道具 --------");
		for (int i = 0; i < m_param.m_presentsList.Count; i++) {
			ValteRioDebugLogSystem.debugLog ("任務獎勵 id：" + m_param.m_presentsList [i].card_id + " type:" + m_param.m_presentsList [i].type);
		}
		ValteRioDebugLogSystem.debugLog ("銀寶箱 num：" + m_param.m_silver_container);
		for (int i = 0; i < m_param.m_gold_container.Count; i++) {
			ValteRioDebugLogSystem.debugLog ("金寶箱 id：" + m_param.m_gold_container [i]);
		}
		for (int i = 0; i < m_param.m_normal_haro.Count; i++) {
			ValteRioDebugLogSystem.debugLog ("哈羅 id：" + m_param.m_normal_haro [i]);
		}
		for (int i = 0; i < m_param.m_rainbow_haro.Count; i++) {
			ValteRioDebugLogSystem.debugLog ("彩虹哈羅 id：" + m_param.m_rainbow_haro [i]);
		}
		ValteRioDebugLogSystem.debugLog ("--------------------------------------");

		ValteRioSceneManager.setCameraOffset (0, 0, -100);

		// A win (m_win == 1) shows result sequence 43 with m_gbreak and 42 without; any other
		// value shows 45. Both branches set up the next button the same way.
		if (m_param.m_win == 1) {
			SpriteAnimeObject cancelObj = new SpriteAnimeObject ();
			cancelObj.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			cancelObj.ChangeSeq (26); // cancel button (no touch)
			m_nextButton.setSpriteAnime (cancelObj);
			m_nextButton.Pos.Set (630, 380, 0);
			m_nextButton.noTouchIndex = 26; // cancel button (no touch)
			m_nextButton.onTouchIndex = 27; // cancel button (on touch)
			m_nextButton.Width = 80;
			m_nextButton.Height = 80;
			m_nextButton.m_touchSe = 4;

			// 結果表示
			m_result_anim = new SpriteAnimeObject ();
			m_result_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
			m_result_anim.ChangeSeq ((short)(m_param.m_gbreak == true ? 43 : 42));
			m_result_anim.m_pos.Set (0, 15, 10);
		} else {
			SpriteAnimeObject cancelObj = new SpriteAnimeObject ();
			cancelObj.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			cancelObj.ChangeSeq (26); // cancel button (no touch)
			m_nextButton.setSpriteAnime (cancelObj);
			m_nextButton.Pos.Set (630, 380, 0);
			m_nextButton.noTouchIndex = 26; // cancel button (no touch)
			m_nextButton.onTouchIndex = 27; // cancel button (on touch)
			m_nextButton.Width = 80;
			m_nextButton.Height = 80;
			m_nextButton.m_touchSe = 4;

			// 結果表示
			m_result_anim = new SpriteAnimeObject ();
			m_result_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
			m_result_anim.ChangeSeq (45);
			m_result_anim.m_pos.Set (0, 15, 10);
		}
		// The replay button is set up for every result, but draw and main use it only after the
		// effects end on a non-win.
		SpriteAnimeObject restartObj = new SpriteAnimeObject ();
		restartObj.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		restartObj.ChangeSeq (44); // restart button (no touch)
		m_replayButton.setSpriteAnime (restartObj);
		m_replayButton.Pos.Set (630, 280, 0);
		m_replayButton.noTouchIndex = 44; // restart button (no touch)
		m_replayButton.onTouchIndex = 45; // restart button (on touch)
		m_replayButton.Width = 80;
		m_replayButton.Height = 80;
		m_replayButton.m_touchSe = 4;

		// m_guideBer is loaded once here; draw_frame draws it with a different sequence for each
		// section header.
		m_guideBer.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
		m_guideBer.ChangeSeq (11); // すこしずつ指南書獲得中...
		m_cleartime_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/quest2.bytes");
		m_cleartime_anim.ChangeSeq (33); // クリアタイム
		m_newrecord_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/quest2.bytes");
		m_newrecord_anim.ChangeSeq (34); // NEW RECORD

		// ステージ情報
		m_stageInfo = new ResultObject.ResultStageObject (
			m_param.m_info.name, 
			int.Parse (m_param.m_info.id) / 1000,
			int.Parse (m_param.m_info.id),
			0,
			0,
			m_param.m_win,
			m_param.m_win,
			m_param.m_itemID,
			m_param.m_gbreak,
			m_param.m_info.capital
		);
		// Container animations exist only for kinds with a non-zero count; draw_frame tests these
		// fields for null to decide which icons to draw.
		if (m_param.m_silver_container > 0) {
			m_container_silver_anim = new SpriteAnimeObject ();
			m_container_silver_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container01_a.bytes");
			m_container_silver_anim.ChangeSeq (0);
		}
		if (m_param.m_gold_container.Count > 0) {
			m_container_gold_anim = new SpriteAnimeObject ();
			m_container_gold_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container02_a.bytes");
			m_container_gold_anim.ChangeSeq (0);
		}
		if (m_param.m_normal_haro.Count > 0) {
			m_container_normal_anim = new SpriteAnimeObject ();
			m_container_normal_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container03_a.bytes");
			m_container_normal_anim.ChangeSeq (0);
		}
		if (m_param.m_rainbow_haro.Count > 0) {
			m_container_rainbow_anim = new SpriteAnimeObject ();
			m_container_rainbow_anim.LoadFromFile (GameResourcesRoot.UNIT_PATH + "anim/container04_a.bytes");
			m_container_rainbow_anim.ChangeSeq (0);
		}

		// 報酬品
		float offsetY = 0;

		// Reserves 100 for the clear-time block and 150 for the container block; draw_frame adds
		// the same two amounts, so headers and rows stay aligned.
		if (m_param.m_clearTime != null) {
			offsetY += 100;
		}
		if (isContainerGet () == true) {
			offsetY += 150;
		}

		// Sections are added in this order because each add method places its row after the rows
		// of the earlier lists; a null list is skipped.
		if (m_param.m_mvp != null) {
			foreach (var item in m_param.m_mvp) {
				addMvp_Object (item, offsetY);
			}
		}
		if (m_param.m_levelup != null) {
			foreach (var item in m_param.m_levelup) {
				addLvUp_Object (item, offsetY);
			}
		}
		if (m_param.m_friend != null) {
			foreach (var item in m_param.m_friend) {
				addFriend_Object (item, offsetY);
			}
		}
		if (m_param.m_lost != null) {
			foreach (var item in m_param.m_lost) {
				addLost_Object (item, offsetY);
			}
		}
		// Content height ends at the bottom of the last row plus a 50 gap per non-empty section;
		// e.g. offsetY 250 with 2 mvp rows and 1 lost row gives 250 + 350 + 330 + 100 = 1030.
		m_frame.setWindowSize (720, 480, 720, offsetY + 350 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + m_friendCord.Count * 110 + m_lostCord.Count * 110 + ((m_updateCord.Count > 0) ? 50 : 0) + ((m_mvpCord.Count > 0) ? 50 : 0) + ((m_friendCord.Count > 0) ? 50 : 0) + ((m_lostCord.Count > 0) ? 50 : 0));
		// draw_frame is registered as the frame's draw callback, so everything inside the
		// scrolling area is drawn there rather than in draw.
		m_frame.addObject (new ValteRioCallBackObject (new ValteRioCallBackObject.MainCallBack (main_frame), new ValteRioCallBackObject.DrawCallBack (draw_frame)));

		m_frame.drawBackSprite = false;
		m_frame.drawScrollBerHeight = false;
		m_frame.drawScrollBerWidth = false;

		m_ber.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		// m_berText is copied from m_ber after loading, then the two are set to sequences 0 and
		// 13.
		m_berText.copy (m_ber);
		m_ber.ChangeSeq (0); // バー
		m_berText.ChangeSeq (13); // タイトル名

		m_ber.m_pos.Set (0, 0, -1f);
		m_berText.m_pos.Set (0, 0, -1f);
		m_ber.Update ();
		m_berText.Update ();

		// skip push
		m_skip_push = new ValteRioTouchButton ();
		m_skip_push.Text = string.Empty;
		// The skip target covers the whole 720 by 480 screen with no texture; during the effects a
		// tap on it advances the stage in main.
		m_skip_push.Width = 720;
		m_skip_push.Height = 480;
		m_skip_push.EnableTexture = false;
		m_skip_push.Pos = new UnityEngine.Vector3(m_skip_push.Width / 2, m_skip_push.Height / 2, -10);
		m_skip_push.ImageColor = new UnityEngine.Color(0, 0, 0, 1);

		// The exp and capital animations are drawn only while m_effect_index is 2 and 1,
		// respectively.
		m_exp_anim = new SpriteAnimeObject ();
		m_exp_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		m_exp_anim.ChangeSeq (47);
		m_exp_anim.m_pos.Set (0, 15, 0);
		m_capital_anim = new SpriteAnimeObject ();
		m_capital_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		m_capital_anim.ChangeSeq (46);
		m_capital_anim.m_pos.Set (0, 15, 0);

		// Stage 0 waits for the result animation; main drives the stages from here.
		m_effect_index = 0;
	}

	/**
	 * メイン.
	 */
	public override void main (ValteRioInput input)
	{
		// スキップボタン押下判定
		if (m_effect_end == true) {
			// Once the effects have ended, the next button leaves the scene: a win goes to
			// CompensationScene with the same m_param, anything else marks stage info not to
			// update, returns to MainWindow and switches BGM.
			if (m_nextButton.isTouchUp (input) == true) {
				if (m_effect_end == false) {
					return;
				}
				// シーン遷移
				if (m_param.m_win == 1) {
						m_manager.clearAddScene (new MenuScene.MenuSubScene[] { new CompensationScene (m_manager, m_param) });
				} else {
					m_stageInfo.setnotupdate (true);
					m_manager.clearAddScene (new MenuScene.MenuSubScene[] { new MainWindow (m_manager, false, true) });
					ValteRioSceneManager.m_soundManager.playBGM (GameParameter.createBGMPath (2));
				}
				return;
			} else if (m_param.m_win != 1 && m_replayButton.isTouchUp (input) == true) {
				// Restart
				m_manager.clearAddScene (new MenuScene.MenuSubScene[] { 
						new GameStateCheck (m_manager, true, true, true, delegate {
							// GameStateCheck gets a delegate returning the scenes to push, quest
							// select and then StageCheck for the same stage id; replay is
							// reachable only when m_win is not 1.
							return new MenuScene.MenuSubScene[] { 
								new QuestSelectScene (m_manager), // ステージ選択シーン
								new StageCheck (m_manager, m_param.m_info.id), // ステージ難易度選択
							};
						}),
					});
				ValteRioSceneManager.m_soundManager.playBGM (GameParameter.createBGMPath (2));
				return;
			}
		} else if (m_effect_end == false) {
			// During the effects the next button skips them: effect_all_end jumps to the final
			// state and the button art is swapped, the same swap the stage 3 branch does at the
			// natural end.
			if (m_nextButton.isTouchUp (input) == true) {
				// 即行き時
				m_effect_end = true;
				effect_all_end ();
				if (m_param.m_win == 1) {
					SpriteAnimeObject cancelObj = new SpriteAnimeObject ();
					cancelObj.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
					cancelObj.ChangeSeq (26); // cancel button (no touch)
					m_nextButton.setSpriteAnime (cancelObj);
					m_nextButton.noTouchIndex = 26; // cancel button (no touch)
					m_nextButton.onTouchIndex = 27; // cancel button (on touch)
				} else {
					SpriteAnimeObject cancelObj = new SpriteAnimeObject ();
					cancelObj.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
					cancelObj.ChangeSeq (2); // cancel button (no touch)
					m_nextButton.setSpriteAnime (cancelObj);
					m_nextButton.noTouchIndex = 2; // cancel button (no touch)
					m_nextButton.onTouchIndex = 3; // cancel button (on touch)
				}
				return;
			} else if (m_skip_push.isTouchUp (input) == true) {
				// Each tap advances one stage: 0 to 1 skips the wait for the result animation, 2
				// sets capital to its final value, 3 sets exp as well; beyond that the index is
				// held at 3 and a pending m_effect_lock is cleared, letting the reveals continue.
				m_effect_index++;
				if (m_effect_index == 1) {
					return;
				} else if (m_effect_index == 2) {
					m_capital = m_param.m_info.capital;
					m_stageInfo.update (0, m_capital);
					return;
				} else if (m_effect_index == 3) {
					m_exp = m_param.m_info.exp;
					m_stageInfo.update (m_exp, m_capital);
					return;
				} else if (m_effect_index >= 3) {
					m_effect_index = 3;
					if (m_effect_lock == true) {
						m_effect_lock = false;
					}
				}
				return;
			}
		}

		// Only one stage step runs per frame, and each branch returns before the frame's own main
		// is called, except at stage 3 on the frame the effects end.
		if (m_effect_end == false) {
			//演出実行
			if (m_effect_index == 0) {
				// Only a win leaves stage 0 when the animation ends; any other result stays at 0
				// until a tap moves it on, after which the counts run as usual.
				if (m_result_anim.isEnd () == true) {
					if (m_param.m_win == 1) {
						// Changes to sequence 52 with m_gbreak and 44 without; with m_gbreak, se
						// 51 plays again after a 40-frame delay in stage 1.
						m_result_anim.ChangeSeq ((short)(m_param.m_gbreak == true ? 52 : 44));
						m_effect_index = 1;
						if (m_param.m_gbreak == true) {
							ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (51), 0);
							m_se_play = true;
							m_se_time = 40;
						} else {
							ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (51), 0);
							m_se_play = true;
							m_se_time = 0;
						}
					}
				}
				return;
			} else if (m_effect_index == 1) {
				// With m_gbreak, stage 1 first counts m_se_time down, one per frame, playing se 51
				// again when it hits zero, and the count-up starts only after that.
				if (m_param.m_gbreak == true) {
					if (m_se_time > 0) {
						m_se_time--;
						if (m_se_time <= 0) {
							m_se_time = 0;
							ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (51), 1);
						}
						return;
					}
				}
				ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (40), 2);

				// Capital rises by total / 120 per frame, at least 1, and is clamped to the total.
				// Example: 1000 gives steps of 8 and finishes after 125 frames; a total of 0
				// finishes on the first frame.
				int count_c = m_param.m_info.capital / 120;
				m_capital += count_c < 1 ? 1 : count_c;
				if (m_capital >= m_param.m_info.capital) {
					m_capital = m_param.m_info.capital;
					m_effect_index = 2;
					ValteRioSceneManager.m_soundManager.stopSeAll ();

				}
				m_stageInfo.update (0, m_capital);
				return;
			} else if (m_effect_index == 2) {
				ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (40), 2);

				// Exp uses the same step rule, and reaching the total moves on to the reveals.
				int count = m_param.m_info.exp / 120;
				m_exp += count < 1 ? 1 : count;
				if (m_exp >= m_param.m_info.exp) {
					m_exp = m_param.m_info.exp;
					m_effect_index = 3;
					ValteRioSceneManager.m_soundManager.stopSeAll ();
				}
				m_stageInfo.update (m_exp, m_capital);
				return;
			} else if (m_effect_index == 3) {
				// A pending lock halts the reveals until a tap clears it, and it is checked before
				// the scroll, so a scroll requested together with the lock starts only after that
				// tap.
				if (m_effect_lock == true) {
					return;
				}

				// frame_scroll_move returns true while busy, whereas the section functions return
				// false while busy; both make main wait this frame.
				if (frame_scroll_move () == true) {
					return;
				}
				if (time_move () == false) {
					return;
				}
				if (container_move () == false) {
					return;
				}
				if (mvpCord_move () == false) {
					return;
				}
				if (updateCord_move () == false) {
					return;
				}
				if (friendCord_move () == false) {
					return;
				}
				if (lostCord_move () == false) {
					return;
				}
				// Every section has finished, so the effects end as they would after a skip, and
				// the next button art is swapped.
				m_effect_index = 4;
				m_effect_end = true;
				effect_all_end ();
				if (m_param.m_win == 1) {
					SpriteAnimeObject cancelObj = new SpriteAnimeObject ();
					cancelObj.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
					cancelObj.ChangeSeq (26); // cancel button (no touch)
					m_nextButton.setSpriteAnime (cancelObj);
					m_nextButton.noTouchIndex = 26; // cancel button (no touch)
					m_nextButton.onTouchIndex = 27; // cancel button (on touch)
				} else {
					SpriteAnimeObject cancelObj = new SpriteAnimeObject ();
					cancelObj.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
					cancelObj.ChangeSeq (2); // cancel button (no touch)
					m_nextButton.setSpriteAnime (cancelObj);
					m_nextButton.noTouchIndex = 2; // cancel button (no touch)
					m_nextButton.onTouchIndex = 3; // cancel button (on touch)
				}
			}
		}
		// メインフレーム
		m_frame.main (input);
	}

	/// <summary>
	/// Effect stage 0 to 4, shared by main, draw_frame and effect_all_end; draw_frame shows the
	/// name bar at any non-zero value.
	/// </summary>
	protected byte m_effect_index;
	/// <summary>
	/// 0 idle, 1 scroll requested, 2 scrolling; section functions set 1 together with
	/// m_scroll_addY.
	/// </summary>
	private byte m_scroll_mode;
	/// <summary>
	/// Scroll y recorded when a scroll starts; the animated offset is added to it.
	/// </summary>
	private float m_scroll_saveY;
	/// <summary>
	/// Distance of the next requested scroll.
	/// </summary>
	private float m_scroll_addY;

	/// <summary>
	/// Puts every effect at its final state: final numbers, frame scrolled to the bottom, all
	/// headers at their end modes and every row in move mode 3.
	/// </summary>
	public void effect_all_end ()
	{
		// 一瞬で演出終了
		m_effect_index = 4; // 演出終了
		m_stageInfo.update (m_param.m_info.exp, m_param.m_info.capital);
		m_scroll_mode = 0;
		// Example: HeightMax 1030 scrolls to 550; a height of 480 or less stays at 0.
		float end_frameY = m_frame.HeightMax <= 480 ? 0f : m_frame.HeightMax - 480;
		m_frame.m_scroll.set (0, end_frameY);

		// Headers 0 to 4 (mvp, level-up, friend, lost, clear time) end at 2; the container header
		// ends at 3 because its section has an extra slide step.
		m_guideBer_mode [0] = 2;
		m_guideBer_mode [1] = 2;
		m_guideBer_mode [2] = 2;
		m_guideBer_mode [3] = 2;
		m_guideBer_mode [4] = 2;
		m_guideBer_mode [5] = 3;

		for (int i = 0; i < m_mvpCord.Count; i++) {
			m_mvpCord [i].setMoveMode (3);
		}
		for (int i = 0; i < m_updateCord.Count; i++) {
			m_updateCord [i].setMoveMode (3);
		}
		for (int i = 0; i < m_friendCord.Count; i++) {
			m_friendCord [i].setMoveMode (3);
		}
		for (int i = 0; i < m_lostCord.Count; i++) {
			m_lostCord [i].setMoveMode (3);
		}
	}

	/// <summary>
	/// Mode 1 starts a 20-frame animation of m_frame_pos from 0 to m_scroll_addY and records the
	/// start scroll; mode 2 applies start + offset each frame until the animation manager reports
	/// all ended.
	/// </summary>
	public bool frame_scroll_move ()
	{
		if (m_scroll_mode == 1) {
			setAnimetionObject_pos (m_frame_pos, 0, 0, 0, 20, 0, m_scroll_addY, 0);
			m_scroll_mode = 2;
			m_scroll_saveY = m_frame.m_scroll.y;
			return true;
		}
		if (m_scroll_mode == 2) {
			m_animManager.update ();
			m_frame.m_scroll.set (0, m_scroll_saveY + m_frame_pos.m_pos.y);
			if (m_animManager.isAllEnd () == true) {
				m_frame.m_scroll.set (0, m_scroll_saveY + m_frame_pos.m_pos.y);
				m_scroll_mode = 0;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns true when there is no clear time or its slide is done. Mode 0 starts a 20-frame
	/// slide of m_effect_pos x from 0 to 720, mode 1 waits, then mode 2 requests a 110 scroll and
	/// locks until a tap.
	/// </summary>
	public bool time_move ()
	{
		if (m_param.m_clearTime == null) {
			return true;
		}
		if (m_guideBer_mode [4] == 0) {
			m_effect_pos.m_pos.x = 0;
			setAnimetionObject_pos (m_effect_pos, 0, 0, 0, 20, 720, 0, 0);
			m_guideBer_mode [4] = 1;
			return false;
		} else if (m_guideBer_mode [4] == 1) {
			m_animManager.update ();
			if (m_animManager.isAllEnd () == true) {
				m_guideBer_mode [4] = 2;
				m_scroll_mode = 1;
				m_scroll_addY = 110;
				m_effect_lock = true;
			}
			return false;
		}
		return true;
	}
	private bool m_container_move_end = false;
	/// <summary>
	/// Two slides run here: mode 1 brings in the header, mode 2 the icons (draw_frame draws them
	/// from mode 2 on), then mode 3 requests a 110 scroll and locks. The tail below runs once,
	/// guarded by m_container_move_end.
	/// </summary>
	public bool container_move ()
	{
		if (isContainerGet () == false) {
			return true;
		}
		if (m_container_move_end == true) {
			return true;
		}
		if (m_guideBer_mode [5] == 0) {
			m_effect_pos.m_pos.x = 0;
			setAnimetionObject_pos (m_effect_pos, 0, 0, 0, 20, 720, 0, 0);
			m_guideBer_mode [5] = 1;
			ValteRioSceneManager.m_soundManager.playSe (GameParameter.createSePath (2), 0);
			return false;
		} else if (m_guideBer_mode [5] == 1) {
			m_animManager.update ();
			if (m_animManager.isAllEnd () == true) {
				m_guideBer_mode [5] = 2;
				m_effect_pos.m_pos.x = 0;
				setAnimetionObject_pos (m_effect_pos, 0, 0, 0, 20, 720, 0, 0);
			}
			return false;
		} else if (m_guideBer_mode [5] == 2) {
			m_animManager.update ();
			if (m_animManager.isAllEnd () == true) {
				m_guideBer_mode [5] = 3;
				m_scroll_mode = 1;
				m_scroll_addY = (m_param.m_clearTime == null ? 110 : 110);
				m_effect_lock = true;
			}
			return false;
		}
		if( (m_mvpCord.Count >= 1) || (m_updateCord.Count >= 1) || (m_friendCord.Count >= 1) || (m_lostCord.Count >= 1) ){
			float offsetY = 0;
			if (m_param.m_clearTime != null) {
				offsetY += 100;
			}
			// Example: a clear time and 2 mvp rows give 100 + 300 + 220 + 50 = 670; since 725
			// reaches 480 while header 1 is still at mode 0, a scroll of 725 - 480 + 20 minus the
			// current scroll y is requested.
			offsetY += 300 + m_mvpCord.Count * 110 + ((m_mvpCord.Count > 0) ? 50 : 0);
			if( (m_guideBer_mode[1] == 0) && ((offsetY+55) >= 480) ){
				m_scroll_mode = 1;
				m_scroll_addY = offsetY + 55 - 480 + 20 - m_frame.m_scroll.y;
			}
			m_container_move_end = true;
		}
		return true;
	}
	/// <summary>
	/// Returns true when empty or when the last row is in mode 3. Otherwise the header slides in
	/// first, then rows play one at a time: a mode 0 row gets moveset and the function returns, and
	/// a row whose move is unfinished makes it return.
	/// </summary>
	public bool mvpCord_move ()
	{
		if (m_mvpCord.Count == 0) {
			return true;
		}
		if (m_mvpCord [m_mvpCord.Count - 1].getMoveMode () == 3) {
			return true;
		}
		if (m_guideBer_mode [0] == 0) {
			m_effect_pos.m_pos.x = 0;
			setAnimetionObject_pos (m_effect_pos, 0, 0, 0, 20, 720, 0, 0);
			m_guideBer_mode [0] = 1;
			return false;
		} else if (m_guideBer_mode [0] == 1) {
			m_animManager.update ();
			if (m_animManager.isAllEnd () == true) {
				m_guideBer_mode [0] = 2;
			}
			return false;
		}
		for (int i = 0; i < m_mvpCord.Count; i++) {
			if (m_mvpCord [i].getMoveMode () == 3) {
				continue;
			}
			if (m_mvpCord [i].getMoveMode () == 0) {
				m_mvpCord [i].moveset (0, 0, 2);
				return false;
			}
			if (m_mvpCord [i].move () == false) {
				return false;
			}
			// When the next row's y + 110 reaches 480, a scroll of that row's y + 110 - 480 + 20,
			// minus the current scroll y, is requested and the reveals lock.
			if (i < m_mvpCord.Count - 1) {
				if ((m_mvpCord [i + 1].getPosY () + 110) >= 480) {
					m_scroll_mode = 1;
					m_scroll_addY = m_mvpCord [i + 1].getPosY () + 110 - 480 + 20 - m_frame.m_scroll.y;
					m_effect_lock = true;
				}
			}
			// A finished row is marked 3 and the loop moves on in the same frame, so the next row
			// starts its move at once.
			m_mvpCord [i].setMoveMode (3);
		}
		// When later sections exist, the reveals always lock here, so a tap is needed before the
		// next section begins.
		if( (m_updateCord.Count >= 1) || (m_friendCord.Count >= 1) || (m_lostCord.Count >= 1) ){
			float offsetY = 0;
			if (m_param.m_clearTime != null) {
				offsetY += 100;
			}
			if (isContainerGet () == true) {
				offsetY += 150;
			}
			offsetY += 300 + m_mvpCord.Count * 110 + ((m_mvpCord.Count > 0) ? 50 : 0);
			if( (m_guideBer_mode[2] == 0) && ((offsetY+55) >= 480) ){
				m_scroll_mode = 1;
				m_scroll_addY = offsetY + 55 - 480 + 20 - m_frame.m_scroll.y;
			}
			m_effect_lock = true;
		}
		return true;
	}
	public bool updateCord_move ()
	{
		if (m_updateCord.Count == 0) {
			return true;
		}
		if (m_updateCord [m_updateCord.Count - 1].getMoveMode () == 3) {
			return true;
		}
		// Header slide as in the other sections; when it ends after mvp rows, a 110 scroll is
		// requested.
		if (m_guideBer_mode [1] == 0) {
			m_effect_pos.m_pos.x = 0;
			setAnimetionObject_pos (m_effect_pos, 0, 0, 0, 20, 720, 0, 0);
			m_guideBer_mode [1] = 1;
			return false;
		} else if (m_guideBer_mode [1] == 1) {
			m_animManager.update ();
			if (m_animManager.isAllEnd () == true) {
				m_guideBer_mode [1] = 2;
				if( m_mvpCord.Count >= 1 ){
					m_scroll_mode = 1;
					m_scroll_addY = 110;
				}
			}
			return false;
		}
		for (int i = 0; i < m_updateCord.Count; i++) {
			if (m_updateCord [i].getMoveMode () == 3) {
				continue;
			}
			if (m_updateCord [i].getMoveMode () == 0) {
				m_updateCord [i].moveset (0, 0, 33);
				return false;
			}
			if (m_updateCord [i].move () == false) {
				return false;
			}
			if (i < m_updateCord.Count - 1) {
				if ((m_updateCord [i + 1].getPosY () + 110) >= 480) {
					m_scroll_mode = 1;
					m_scroll_addY = m_updateCord [i + 1].getPosY () + 110 - 480 + 20 - m_frame.m_scroll.y;
					m_effect_lock = true;
				}
			}
			m_updateCord [i].setMoveMode (3);
		}
		// Same tail as mvpCord_move, with level-up rows and their gap added to the offset.
		if( (m_friendCord.Count >= 1) || (m_lostCord.Count >= 1) ){
			float offsetY = 0;
			if (m_param.m_clearTime != null) {
				offsetY += 100;
			}
			if (isContainerGet () == true) {
				offsetY += 150;
			}
			offsetY += 300 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + ((m_mvpCord.Count > 0) ? 50 : 0) + ((m_updateCord.Count > 0) ? 50 : 0);
			if( (m_guideBer_mode[2] == 0) && ((offsetY+55) >= 480) ){
				m_scroll_mode = 1;
				m_scroll_addY = offsetY + 55 - 480 + 20 - m_frame.m_scroll.y;
			}
			m_effect_lock = true;
		}
		return true;
	}
	public bool friendCord_move ()
	{
		if (m_friendCord.Count == 0) {
			return true;
		}
		if (m_friendCord [m_friendCord.Count - 1].getMoveMode () == 3) {
			return true;
		}
		// When the header ends after mvp or level-up rows, a 110 scroll is requested.
		if (m_guideBer_mode [2] == 0) {
			m_effect_pos.m_pos.x = 0;
			setAnimetionObject_pos (m_effect_pos, 0, 0, 0, 20, 720, 0, 0);
			m_guideBer_mode [2] = 1;
			return false;
		} else if (m_guideBer_mode [2] == 1) {
			m_animManager.update ();
			if (m_animManager.isAllEnd () == true) {
				m_guideBer_mode [2] = 2;
				if( m_mvpCord.Count >= 1 || m_updateCord.Count >= 1 ){
					m_scroll_mode = 1;
					m_scroll_addY = 110;
				}
			}
			return false;
		}
		for (int i = 0; i < m_friendCord.Count; i++) {
			if (m_friendCord [i].getMoveMode () == 3) {
				continue;
			}
			if (m_friendCord [i].getMoveMode () == 0) {
				m_friendCord [i].moveset (0, 0, 2);
				return false;
			}
			if (m_friendCord [i].move () == false) {
				return false;
			}
			// After each friend row, the scroll check uses the y of the first lost row.
			if( m_lostCord.Count >= 1 ){
				if ((m_lostCord [0].getPosY () + 110) >= 480) {
					m_scroll_mode = 1;
					m_scroll_addY = m_lostCord [0].getPosY () + 110 - 480 + 20 - m_frame.m_scroll.y;
					m_effect_lock = true;
				}
			}
			m_friendCord [i].setMoveMode (3);
		}
		// Only the lost section can follow, so the offset adds the heights of every earlier row
		// section.
		if( (m_lostCord.Count >= 1) ){
			float offsetY = 0;
			if (m_param.m_clearTime != null) {
				offsetY += 100;
			}
			if (isContainerGet () == true) {
				offsetY += 150;
			}
			offsetY += 300 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + m_friendCord.Count * 110 + ((m_mvpCord.Count > 0) ? 50 : 0) + ((m_updateCord.Count > 0) ? 50 : 0) + ((m_friendCord.Count > 0) ? 50 : 0);
			if( (m_guideBer_mode[2] == 0) && ((offsetY+55) >= 480) ){
				m_scroll_mode = 1;
				m_scroll_addY = offsetY + 55 - 480 + 20 - m_frame.m_scroll.y;
			}
			m_effect_lock = true;
		}
		return true;
	}
	public bool lostCord_move ()
	{
		if (m_lostCord.Count == 0) {
			return true;
		}
		if (m_lostCord [m_lostCord.Count - 1].getMoveMode () == 3) {
			return true;
		}
		// Last section: after its rows nothing else is requested, and main then finishes the
		// effects.
		if (m_guideBer_mode [3] == 0) {
			m_effect_pos.m_pos.x = 0;
			setAnimetionObject_pos (m_effect_pos, 0, 0, 0, 20, 720, 0, 0);
			m_guideBer_mode [3] = 1;
			return false;
		} else if (m_guideBer_mode [3] == 1) {
			m_animManager.update ();
			if (m_animManager.isAllEnd () == true) {
				m_guideBer_mode [3] = 2;
				if( m_mvpCord.Count >= 1 || m_updateCord.Count >= 1 || m_friendCord.Count >= 1 ){
					m_scroll_mode = 1;
					m_scroll_addY = 110;
				}
			}
			return false;
		}
		for (int i = 0; i < m_lostCord.Count; i++) {
			if (m_lostCord [i].getMoveMode () == 3) {
				continue;
			}
			if (m_lostCord [i].getMoveMode () == 0) {
				m_lostCord [i].moveset (0, 0, 2);
				return false;
			}
			if (m_lostCord [i].move () == false) {
				return false;
			}
			if (i < m_lostCord.Count - 1) {
				if ((m_lostCord [i + 1].getPosY () + 110) >= 480) {
					m_scroll_mode = 1;
					m_scroll_addY = m_lostCord [i + 1].getPosY () + 110 - 480 + 20 - m_frame.m_scroll.y;
					m_effect_lock = true;
				}
			}
			m_lostCord [i].setMoveMode (3);
		}
		return true;
	}

	public override void fiexdMain ()
	{
	}

	// 遷移パラメータ
	public class NextParam : ValteRioSceneManager.NextParamInterface
	{
		public byte m_win; /**< !=0勝利 */
		/// <summary>
		/// Name, id, capital and exp for display; capital is overwritten by the quest-end callback
		/// with the amount left after the silver share.
		/// </summary>
		public PrilaLio.GameConnectProt.stage_info_base_param m_info;
		// #任務情報
		public PrilaLio.GameConnectProt.quest_end_Q m_request = new PrilaLio.GameConnectProt.quest_end_Q ();
		public PrilaLio.GameConnectProt.raid_boss_end_Q m_requestRaidBoss = new PrilaLio.GameConnectProt.raid_boss_end_Q (); /**< Raid Boss Single結果送信 */

		// #レイドバトル情報
		public List<RaidBossState> m_raidBossState = new List<RaidBossState> (); /**< レイドバトル詳細ステータス */
		public string m_raidBossID = "0";

		public bool[] m_break = new bool[ 7];
		public short[] m_unitbreakNum = new short[7];
		public List<PrilaLio.GameConnectProt.present_data> m_presentsList = new List<PrilaLio.GameConnectProt.present_data> ();
		public int m_itemID;
		public bool m_gbreak;
		public int draw_exp = -1;
		public int draw_capital = -1;
		public SpTime m_clearTime;
		public bool m_new_record;
		/// <summary>
		/// Container codes in the order they were obtained; the quest-end callback reads them to
		/// fill the four lists below.
		/// </summary>
		public List<int> m_get_container = new List<int> ();
		/// <summary>
		/// Incremented by the quest-end callback, so a non-zero starting value also counts in the
		/// silver share.
		/// </summary>
		public int m_silver_container = 0;
		public List<int> m_gold_container = new List<int> ();
		public List<int> m_normal_haro = new List<int> ();
		public List<int> m_rainbow_haro = new List<int> ();
		/// <summary>
		/// Capital held back for silver containers by the quest-end callback; 0 when none was
		/// obtained.
		/// </summary>
		public int m_silver_container_capital;

		/// <summary>
		/// Row objects handed in by the caller; init places each one in its section, and a null
		/// list is skipped.
		/// </summary>
		public List<ResultObject.ResultObjectBase> m_mvp = new List<ResultObject.ResultObjectBase> ();
		public List<ResultObject.ResultObjectBase> m_levelup = new List<ResultObject.ResultObjectBase> ();
		public List<ResultObject.ResultObjectBase> m_friend = new List<ResultObject.ResultObjectBase> ();
		public List<ResultObject.ResultObjectBase> m_lost = new List<ResultObject.ResultObjectBase> ();

		public class SpTime
		{
			/// <summary>
			/// Seconds; draw_frame truncates to two decimals, e.g. 12.345 is drawn as 12.34.
			/// </summary>
			public float time = 999;
		}

		// #レイドバトル結果ステータス
		public class RaidBossState
		{
			public int damage;
			public string pos_pod = string.Empty;
		}
	}
	
	/// <summary>
	/// Receives animation output: updateAnim stores vector 0 of the animation in m_pos, which
	/// draw_frame and frame_scroll_move read as the current slide or scroll offset.
	/// </summary>
	public class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
	{
		// アニメーション適用パラメータ一時保存
		public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3 ();

		// # ValteRioAnimetionObject.ValteRioAnimObjLinkInterface

		public void updateAnim (ValteRioAnimetionObject obj)
		{
			m_pos = obj.getValteRioVector3 (0);
		}	
	}

	// # 描画
	
	public override void draw ()
	{
		// Background first, then the frame, which calls draw_frame for its contents, then the
		// buttons; the replay button is drawn under the same conditions main uses to test it.
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_quest.png", 0f, 0f, 720f, 480f, 0f, ValteRio.Math.Matrix44.identity(), 1f, 1f, 1f, 1f,
			0f, 0f, 1f, 1f, false, false);

		m_frame.draw ();

		m_nextButton.draw ();
		if (m_effect_end == true) {
			if (m_param.m_win != 1) {
				m_replayButton.draw ();
			}
		}
	}
	
	/**
	 * 解放.
	 */
	public override void exit ()
	{
		SpriteAnimetion.clear ();
	}
	
	// # バナー関連

	/**
	 * バナー描画の可能、不可.
	 */
	public override bool isDrawGuide ()
	{
		return false;
	}

	// # ウィンドウコールバック
	
	/**
	 * ウィンドウメイン.
	 */
	public int main_frame (ValteRioInput input)
	{
		// Does no work inside the frame; all input is handled in main.
		return 0;
	}
	
	public void draw_frame (ValteRio.Math.Vector3 pos)
	{
		m_ber.Draw ();
		m_berText.Draw ();
		m_stageInfo.draw ();
		if (m_effect_index != 0) {
			// From stage 1 on, a 720 by 30 bar is drawn at y 50, with the stage name centered over
			// it.
			ValteRio2DManager.drawSprite ("", 0, 0, 720, 30, 0, ValteRio.Math.Matrix44.createTranslate (0, 50, 1), 0, 0, 0, 1, 0, 0, 1, 1, false, false);
			ValteRio2DManager.drawText (m_param.m_info.name, 360, 55, 2, UnityEngine.Color.white, 10, 10, UnityEngine.TextAnchor.UpperCenter);
		}
		m_result_anim.Update ();
		m_result_anim.Draw ();
		if (m_effect_index == 1) {
			m_capital_anim.Update ();
			m_capital_anim.Draw ();
		} else if (m_effect_index == 2) {
			m_exp_anim.Update ();
			m_exp_anim.Draw ();
		}

		// offsetY is rebuilt with the same 100 and 150 steps as init; each header sits at offsetY
		// + 300 plus earlier sections, 50 above where its first row starts.
		float offsetY = 0;
		if (m_param.m_clearTime != null) {
			if (m_guideBer_mode [4] != 0) {
				// Clear Time
				int clearTime = (int)(m_param.m_clearTime.time * 100);
				// In mode 1 the x is -720 + slide x + 360, reaching 360 when the slide reaches
				// 720; mode 2 fixes it at 360.
				ValteRio2DManager.drawText (((float)clearTime / 100f).ToString () + "秒", (m_guideBer_mode [4] == 2 ? 360 : -720 + m_effect_pos.m_pos.x + 360), 352, 0, new UnityEngine.Color (1, 1, 1), 12, 12, UnityEngine.TextAnchor.MiddleCenter);
				m_cleartime_anim.Update ();
				m_cleartime_anim.Draw (ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [4] == 2 ? 122 : -720 + m_effect_pos.m_pos.x + 122), 300, 0));
				if (m_param.m_new_record == true) {
					m_newrecord_anim.Update ();
					m_newrecord_anim.Draw (ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [4] == 2 ? 410 : -720 + m_effect_pos.m_pos.x + 410), 336, 0));
				}
			}
			offsetY += 100;
		}
		if (isContainerGet () == true) {
			if (m_guideBer_mode [5] != 0) {
				// The header slides while mode is 1; icons appear from mode 2, slide with the
				// second animation and are fixed once mode 3 is reached.
				m_guideBer.drawSetSequenceAndTime (32, 0, ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [5] >= 2 ? 0 : -720 + m_effect_pos.m_pos.x), offsetY + 300, 0));
			}
			if (m_guideBer_mode [5] >= 2) {
				if (m_container_silver_anim != null) {
					m_container_silver_anim.Update ();
					// Silver, gold, normal and rainbow use indexes 0 to 3 of getContainerPos, and
					// each count is drawn 50 to the right of its icon.
					m_container_silver_anim.Draw (ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [5] == 3 ? getContainerPos (0) : -720 + m_effect_pos.m_pos.x + getContainerPos (0)), offsetY + 386, 0));
					ValteRio2DManager.drawText ("×" + m_param.m_silver_container, m_guideBer_mode [5] == 3 ? getContainerPos (0) + 50 : -720 + m_effect_pos.m_pos.x + getContainerPos (0) + 50, offsetY + 402, 0, new UnityEngine.Color (1, 1, 1), 12, 12, UnityEngine.TextAnchor.MiddleLeft);
				}
				if (m_container_gold_anim != null) {
					m_container_gold_anim.Update ();
					m_container_gold_anim.Draw (ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [5] == 3 ? getContainerPos (1) : -720 + m_effect_pos.m_pos.x + getContainerPos (1)), offsetY + 386, 0));
					ValteRio2DManager.drawText ("×" + m_param.m_gold_container.Count, m_guideBer_mode [5] == 3 ? getContainerPos (1) + 50 : -720 + m_effect_pos.m_pos.x + getContainerPos (1) + 50, offsetY + 402, 0, new UnityEngine.Color (1, 1, 1), 12, 12, UnityEngine.TextAnchor.MiddleLeft);
				}
				if (m_container_normal_anim != null) {
					m_container_normal_anim.Update ();
					m_container_normal_anim.Draw (ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [5] == 3 ? getContainerPos (2) : -720 + m_effect_pos.m_pos.x + getContainerPos (2)), offsetY + 386, 0));
					ValteRio2DManager.drawText ("×" + m_param.m_normal_haro.Count, m_guideBer_mode [5] == 3 ? getContainerPos (2) + 50 : -720 + m_effect_pos.m_pos.x + getContainerPos (2) + 50, offsetY + 402, 0, new UnityEngine.Color (1, 1, 1), 12, 12, UnityEngine.TextAnchor.MiddleLeft);
				}
				if (m_container_rainbow_anim != null) {
					m_container_rainbow_anim.Update ();
					m_container_rainbow_anim.Draw (ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [5] == 3 ? getContainerPos (3) : -720 + m_effect_pos.m_pos.x + getContainerPos (3)), offsetY + 386, 0));
					ValteRio2DManager.drawText ("×" + m_param.m_rainbow_haro.Count, m_guideBer_mode [5] == 3 ? getContainerPos (3) + 50 : -720 + m_effect_pos.m_pos.x + getContainerPos (3) + 50, offsetY + 402, 0, new UnityEngine.Color (1, 1, 1), 12, 12, UnityEngine.TextAnchor.MiddleLeft);
				}
			}
			offsetY += 150;
		}
		if (m_mvpCord.Count > 0) {
			if (m_guideBer_mode [0] != 0) {
				// Headers follow the same rule everywhere: they slide while their mode is 1, are
				// fixed at 2, and their rows are drawn only from 2 on.
				m_guideBer.drawSetSequenceAndTime (30, 0, ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [0] == 2 ? 0 : -720 + m_effect_pos.m_pos.x), offsetY + 300, 0));
			}
			if (m_guideBer_mode [0] == 2) {
				for (int i = 0; i < m_mvpCord.Count; i++) {
					m_mvpCord [i].draw ();
				}
			}
		}

		if (m_updateCord.Count > 0) {
			float offsetY_tmp = 0;
			// Example: offsetY 250 with 2 mvp rows puts the level-up header at 250 + 300 + 220 +
			// 50 = 820.
			offsetY_tmp = offsetY + 300 + m_mvpCord.Count * 110 + ((m_mvpCord.Count > 0) ? 50 : 0);
			if (m_guideBer_mode [1] != 0) {
				m_guideBer.drawSetSequenceAndTime (11, 0, ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [1] == 2 ? 0 : -720 + m_effect_pos.m_pos.x), offsetY_tmp, 0));
			}
			if (m_guideBer_mode [1] == 2) {
				for (int i = 0; i < m_updateCord.Count; i++) {
					m_updateCord [i].draw ();
				}
			}
		}

		if (m_friendCord.Count > 0) {
			float offsetY_tmp = 0;
			offsetY_tmp = offsetY + 300 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + ((m_mvpCord.Count > 0) ? 50 : 0) + ((m_updateCord.Count > 0) ? 50 : 0);
			if (m_guideBer_mode [2] != 0) {
				m_guideBer.drawSetSequenceAndTime (12, 0, ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [2] == 2 ? 0 : -720 + m_effect_pos.m_pos.x), offsetY_tmp, 0));
			}
			if (m_guideBer_mode [2] == 2) {
				for (int i = 0; i < m_friendCord.Count; i++) {
					m_friendCord [i].draw ();
				}
			}
		}
		if (m_lostCord.Count > 0) {
			float offsetY_tmp = 0;
			offsetY_tmp = offsetY + 300 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + m_friendCord.Count * 110 + ((m_mvpCord.Count > 0) ? 50 : 0) + ((m_updateCord.Count > 0) ? 50 : 0) + ((m_friendCord.Count > 0) ? 50 : 0);
			if (m_guideBer_mode [3] != 0) {
				m_guideBer.drawSetSequenceAndTime (27, 0, ValteRio.Math.Matrix44.createTranslate ((m_guideBer_mode [3] == 2 ? 0 : -720 + m_effect_pos.m_pos.x), offsetY_tmp, 0));
			}
			if (m_guideBer_mode [3] == 2) {
				for (int i = 0; i < m_lostCord.Count; i++) {
					m_lostCord [i].draw ();
				}
			}
		}
	}

	// # ユーティリティー

	private void setAnimetionObject_pos (TransObject pos, float px, float py, float pz, int frame, float ex, float ey, float ez)
	{
		// Queues one non-looping translation from (px, py, pz) to (ex, ey, ez) over frame frames,
		// linked to pos so the manager writes each step into pos.m_pos. Slides and scrolls share
		// m_animManager, and callers wait on isAllEnd, so any running animation holds them all
		// back.
		ValteRioAnimetionObject effectAnim = new ValteRioAnimetionObject (new ValteRio.Math.Vector4 (px, py, pz, 1), new ValteRio.Math.Vector4 (0, 0, 0, 0), new ValteRio.Math.Vector4 (1, 1, 1, 1), new ValteRio.Math.Vector4 (0.5f, 0.5f, 0.5f, 1));
		effectAnim.addTransAnim (new ValteRioAnimetionObject.KeyState (frame, new ValteRio.Math.Vector4 (ex, ey, ez, 0)));
		effectAnim.m_linkObject = pos;
		effectAnim.isLoop = false;
		m_animManager.addObject (new ValteRioAnimObjManager.ListObject (effectAnim, true));
		m_animManager.linkUpdate ();
	}

	protected ValteRioTouchButton m_nextButton = new ValteRioTouchButton ();
	protected ValteRioTouchButton m_replayButton = new ValteRioTouchButton ();
	protected ValteRioWindowFrame m_frame = new ValteRioWindowFrame (); // スクロールバーつきのウィンドウ
	
	// 背景
	protected SpriteAnimeObject m_ber = new SpriteAnimeObject ();
	protected SpriteAnimeObject m_berText = new SpriteAnimeObject ();
	protected SpriteAnimeObject m_guideBer = new SpriteAnimeObject ();
	protected SpriteAnimeObject m_cleartime_anim = new SpriteAnimeObject ();
	protected SpriteAnimeObject m_newrecord_anim = new SpriteAnimeObject ();

	protected SpriteAnimeObject m_result_anim = new SpriteAnimeObject ();
	protected SpriteAnimeObject m_useful = new SpriteAnimeObject ();
	protected SpriteAnimeObject m_exp_anim = new SpriteAnimeObject ();
	protected SpriteAnimeObject m_capital_anim = new SpriteAnimeObject ();
	/// <summary>
	/// These four stay null unless init finds a non-zero count for their kind.
	/// </summary>
	protected SpriteAnimeObject m_container_silver_anim;
	protected SpriteAnimeObject m_container_gold_anim;
	protected SpriteAnimeObject m_container_normal_anim;
	protected SpriteAnimeObject m_container_rainbow_anim;

	protected ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager (); /**< アニメ管理 */

	private TransObject m_effect_pos = new TransObject ();
	private TransObject m_frame_pos = new TransObject ();
	/// <summary>
	/// Progress per header: 0 mvp, 1 level-up, 2 friend, 3 lost, 4 clear time, 5 containers; 0 not
	/// started, 1 sliding, 2 shown, with 3 as the container end.
	/// </summary>
	private byte[] m_guideBer_mode = new byte[6]{ 0, 0, 0, 0, 0, 0 };

	// #ボタン処理指定
	protected ValteRioTouchButton m_skip_push = new ValteRioTouchButton ();

	/// <summary>
	/// Set by the sections when they need a pause; only a tap on m_skip_push clears it.
	/// </summary>
	protected bool m_effect_lock;
	/// <summary>
	/// True once the effects have ended, by skip or by the natural end; it switches main to the
	/// next and replay handling.
	/// </summary>
	protected bool m_effect_end;
	/// <summary>
	/// Values shown so far during the count-up; the skip paths set them to the final amounts.
	/// </summary>
	protected int m_exp;
	protected int m_capital;

	private bool m_se_play;
	/// <summary>
	/// Frames left before se 51 plays again; the stage 0 branch sets it to 40 or 0.
	/// </summary>
	private int m_se_time = 40;

	protected ResultObject.StageDrawObjectBase m_stageInfo; /**< ステージ表示情報 */

}
