/*
 * Shows an opponent's force for a colosseum match and starts the battle. startConnect fetches that
 * force, and the detail view is built when the reply arrives, or at once if the force is already
 * filled. Until then main does nothing. The battle button runs storage, cost and ticket-count
 * checks and asks for confirmation. It then sends a ticket request followed by matchup_start; on
 * success, the scene switch is deferred to the next main through m_call.
 */
using System;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// G競技場の対戦相手の詳細. 相手の部隊を取って表示し、戦闘ボタンで MatchUpList と同じチェックの後
/// チケットと matchup_start を送って BattleSceneType2 へ移る. 戻るで外れる
/// </summary>
class MatchUpUserDetaile : MenuScene.MenuSubScene
{
	protected MenuScene m_manager;
	protected ColiseumObject.UserInfo m_info;
	/// <summary>
	/// Remaining time. Each main and restart subtracts the real time since m_startTime and then
	/// resets m_startTime, so time spent in other scenes is also deducted.
	/// </summary>
	protected TimeSpan m_time;
	private DateTime m_startTime = DateTime.Now;
	protected bool m_drawTime = true;
	/// <summary>
	/// When false, the battle button is neither drawn nor reacts to touches.
	/// </summary>
	protected bool m_battleOn = true;

	protected ForceBrigade.ForceDrawObject m_detail;
	protected ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
	protected ValteRioTouchButton m_battle = new ValteRioTouchButton();
	protected ValteRioTouchButton m_return = new ValteRioTouchButton();
	private CautionObject m_caution;
	/// <summary>
	/// Set by the battle-start success callback; main runs it before anything else.
	/// </summary>
	private MenuScene.addCallback m_call;

	public MatchUpUserDetaile(MenuScene manager, TimeSpan time, ColiseumObject.UserInfo info)
	{
		m_manager = manager;
		m_time = time;
		m_info = info;
	}

	public override bool isDrawEN()
	{
		return false;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] { createMatchUpForceThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) };
	}

	public override NetworkThreadObject[] returnConnect()
	{
		return null;
	}

	public override void init()
	{
		SpriteAnimeObject returnButton = new SpriteAnimeObject();
		returnButton.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		returnButton.ChangeSeq(4);
		m_return.setSpriteAnime(returnButton, 0, 0, false, false);
		m_return.Pos.Set(630, 380, 0);
		m_return.noTouchIndex = 4;
		m_return.onTouchIndex = 5;
		m_return.Width = 80;
		m_return.Height = 80;
		m_return.m_touchSe = 3;

		SpriteAnimeObject battle = new SpriteAnimeObject();
		battle.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		battle.ChangeSeq(4);
		m_battle.setSpriteAnime(battle, 0, 0, false, false);
		m_battle.Pos.Set(630, 80, 0);
		m_battle.noTouchIndex = 4;
		m_battle.onTouchIndex = 5;
		m_battle.Width = 80;
		m_battle.Height = 80;

		// 部隊は縦に長いので枠の中でスクロールさせる
		m_frame.drawBackSprite = false;
		m_frame.setWindowSize(580, 420, 580, 640);
		m_frame.m_pos.set(10, 50, 0);
		m_frame.addObject(new ValteRioCallBackObject(frame_main, frame_draw));

		// 部隊がもう入っていれば（チュートリアル）すぐに作る
		if (m_info.m_force.m_machine[6] != null)
		{
			createDetail();
		}
		MenuScene.m_instance.on_menu = false;
	}

	public override void restart()
	{
		m_time -= (DateTime.Now - m_startTime);
		m_startTime = DateTime.Now;
	}

	public override void main(ValteRioInput input)
	{
		m_time -= (DateTime.Now - m_startTime);
		m_startTime = DateTime.Now;
		// The order matters: a pending scene switch wins over an open caution, and input is
		// ignored until the detail view exists.
		if (m_call != null)
		{
			m_call();
			return;
		}
		if (m_caution != null)
		{
			m_caution.main(input);
			return;
		}
		if (m_detail == null)
		{
			return;
		}
		m_detail.update();

		// The back key acts like the return button and pops one scene.
		if (m_return.isTouchUp(input) || input.isBackKey())
		{
			m_manager.popScene(1);
		}
		else if (m_battleOn && m_battle.isTouchUp(input))
		{
			battle_func();
		}
		else
		{
			// The frame gets input only when neither button was released this frame.
			m_frame.main(input);
		}
	}

	public override void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_gcolo.png", 0, 0, 720, 480, 0, ValteRio.Math.Matrix44.identity(), 1, 1, 1, 1, 0, 0, 1, 1, false, false);
		ValteRio2DManager.drawText(m_info.m_name, 20, 10, 0, Color.white, 14, 14, TextAnchor.UpperLeft);
		ValteRio2DManager.drawText(ColosseumParam.getClassName(m_info.m_class), 300, 10, 0, Color.yellow, 12, 12, TextAnchor.UpperLeft);
		if (m_drawTime)
		{
			// Hours, minutes and seconds each pass through CLAMP with 99 and 0 before formatting,
			// and minutes and seconds are padded to two digits.
			ValteRio2DManager.drawText("剩餘時間 " + ValteRio.Math.Common.CLAMP(99, 0, (int)m_time.TotalHours) + ":" + string.Format("{0:00}", ValteRio.Math.Common.CLAMP(99, 0, m_time.Minutes)) + ":" + string.Format("{0:00}", ValteRio.Math.Common.CLAMP(99, 0, m_time.Seconds)), 710, 10, 0, Color.white, 11, 11, TextAnchor.UpperRight);
		}
		if (m_detail != null)
		{
			m_frame.draw();
		}
		if (m_battleOn)
		{
			m_battle.draw();
		}
		m_return.draw();
		if (m_caution != null)
		{
			m_caution.draw();
		}
	}

	protected void createDetail()
	{
		m_detail = ForceBrigade.ForceDrawObject.createObject(m_info);
		m_detail.m_pos = new ValteRio.Math.Vector2(0, 0);
	}

	private int frame_main(ValteRioInput input)
	{
		return 0;
	}

	/// <summary>
	/// Reached only through m_frame, which draw calls only once m_detail exists.
	/// </summary>
	private void frame_draw(ValteRio.Math.Vector3 scroll)
	{
		m_detail.draw();
	}

	/// <summary>
	/// 倉庫、COST、券の順に見て、通れば券の数を見せて確認する
	/// </summary>
	private void battle_func()
	{
		// Each failed check opens a single-button caution that clears itself; only after every
		// check passes does a yes/no confirmation appear.
		if (OverStorage.isAll())
		{
			m_caution = CautionObject.createCheckBoxObject(() => { m_caution = null; }, OverStorage.comment_all);
			return;
		}
		if (ForceBrigade.ErrorChecker.isCostError(LocalSaveData.m_selectForceOffset))
		{
			m_caution = CautionObject.createCheckBoxObject("搭載COST已經超過。", string.Empty, () => { m_caution = null; }, string.Empty);
			return;
		}
		if (GlobalDatas.m_userdata.m_coliseum <= 0)
		{
			m_caution = CautionObject.createCheckBoxObject("沒有G競技場券。", "OK", () => { m_caution = null; }, string.Empty);
			return;
		}
		m_caution = CautionObject.createYesNoObject(() =>
		{
			// The start query is built from getTicketID when its thread runs, not here, which is
			// why the ticket request is placed ahead of it.
			m_manager.connectStart(
				LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
				createBattleStartThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM));
		}, () =>
		{
			m_caution = null;
		},
		GameParameter.T("確定要使用Ｇ競技場券戰鬥嗎？\n券數：", 1, Color.black),
		GameParameter.T(GlobalDatas.m_userdata.m_coliseum.ToString(), 1, Color.blue),
		GameParameter.T(" >> ", 1, Color.black),
		GameParameter.T((GlobalDatas.m_userdata.m_coliseum - 1).ToString(), 1, Color.red));
	}

	private NetworkThreadObject createMatchUpForceThread(bool dummy)
	{
		return new NetworkThreadObject(() =>
		{
			return new get_matchup_force_Q()
			{
				user_id = m_info.m_id,
			};
		},
		m_manager.createSuccessCall((GssProtocolBase r) =>
		{
			// 返事がなければ（ダミー）自分の部隊から作る
			if (r == null)
			{
				m_info.m_force.setup();
			}
			else
			{
				m_info.m_force.initSeverData((get_matchup_force_R)r);
			}
			createDetail();
		}),
		m_manager.createErrorCall(() => { }), dummy);
	}

	private NetworkThreadObject createBattleStartThread(bool dummy)
	{
		return new NetworkThreadObject(() =>
		{
			return createMatchupStartQuery(m_info.m_id);
		},
		m_manager.createSuccessCall((GssProtocolBase r) =>
		{
			// 移るのは次の main で
			m_call = () =>
			{
				m_manager.clearAddScene(new BattleSceneType2(m_manager, m_info));
			};
			// The ticket is cleared on both success and error, so any later request must fetch a
			// new one.
			LocalSaveData.deleteTicketID();
		}),
		m_manager.createErrorCall(() =>
		{
			LocalSaveData.deleteTicketID();
			// Clearing the caution closes the confirmation so the player can try again.
			m_caution = null;
		}), dummy);
	}

	/// <summary>
	/// 今の部隊で matchup_start を作る（MatchUpList と同じ詰め方）. 0..5 が MS、6 が戦艦
	/// </summary>
	public static matchup_start_Q createMatchupStartQuery(int matchup_user_id)
	{
		int offset = LocalSaveData.m_selectForceOffset;
		matchup_start_Q queue = new matchup_start_Q();
		queue.user_id = LocalSaveData.getUserID();
		queue.matchup_user_id = matchup_user_id;
		queue.ticket_id = LocalSaveData.getTicketID();
		// Exactly one force entry is made, and it is filled through f.
		queue.make_force(1);
		queue.force_id = GlobalDatas.m_userdata.m_force_id[offset];
		queue.user_force_id = GlobalDatas.m_userdata.m_force_item_id[offset];
		colosseum_force_data f = queue.force[0];
		// Empty slots (ID 0 or below) are skipped and leave their array entries untouched, and the
		// first filled slot becomes the leader. For example, with slots 0 and 2 filled, leader_id
		// is slot 0's unit, unit_num is 2, and entries 1, 3, 4 and 5 keep their initial values.
		for (int i = 0; i < 6; i++)
		{
			MachineParameter param = MachineParameter.createObject(i, offset);
			if (param.m_unit.getID() <= 0)
			{
				continue;
			}
			if (f.leader_id == 0)
			{
				f.leader_id = param.m_unit.getID();
			}
			f.unit_ids[i] = param.m_unit.getID();
			// Levels are cast to byte, keeping only the low 8 bits.
			f.unit_level[i] = (byte)param.m_unit.getLevel();
			f.character_ids[i] = param.m_chara.getID();
			f.character_level[i] = (byte)param.m_chara.getLevel();
			f.option_part_ids[i] = param.m_part.getID();
			f.unit_num++;
			f.attack += param.getPower(null);
			// The first sub characters of slots 0 to 5 go to entries 9 to 14; the ship's three sub
			// characters use entries 6 to 8.
			f.character_ids[9 + i] = param.m_chara_sub1.getID();
		}
		MachineParameter ship = MachineParameter.createObject(6, offset);
		// The ship slot is read without an ID check, and its power is added to attack like the
		// units'.
		f.ship_id = ship.m_unit.getID();
		f.ship_level = (byte)ship.m_unit.getLevel();
		f.ship_character_id = ship.m_chara.getID();
		f.ship_character_level = (byte)ship.m_chara.getLevel();
		f.ship_option_part_id = ship.m_part.getID();
		f.attack += ship.getPower(null);
		f.character_ids[6] = ship.m_chara_sub1.getID();
		f.character_ids[7] = ship.m_chara_sub2.getID();
		f.character_ids[8] = ship.m_chara_sub3.getID();
		return queue;
	}
}
