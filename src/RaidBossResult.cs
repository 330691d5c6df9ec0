/*
 * Shows the result screen after a raid boss battle as a menu sub-scene. startConnect returns a
 * chain of network threads: end the battle on the server, check the boss event state, load boss
 * details, load connection and relief flags, and load friend info. Their success callbacks fill
 * m_raid_state, m_event_end, m_connection, m_relief, the boss info rows and the remaining time,
 * and init reads those fields to pick a layout and buttons, so those callbacks shape everything
 * init builds. main then runs a frame-by-frame effect keyed on m_effect_index: the result
 * animation, a capital count-up, an exp count-up, then reward card groups sliding in one after
 * another with scrolling. After that, buttons move to other scenes or start a relief request
 * chain.
 */
using System;
using System.Collections.Generic;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using ValteRio;
using ValteRio.Math;
using UnityEngine;
using Vector2 = ValteRio.Math.Vector2;
using Vector3 = ValteRio.Math.Vector3;
using Vector4 = ValteRio.Math.Vector4;

/// <summary>
/// Layout and effects branch on m_raid_state: 1 and 2 show reward card groups, 0 shows boss info
/// with force and relief buttons, and 3 (forced when m_event_end is 1) skips the effect entirely.
/// </summary>
public class RaidBossResult : MenuScene.MenuSubScene
{
	/// <summary>
	/// Used to push or replace scenes, start network threads and wrap their success and error
	/// callbacks.
	/// </summary>
	private MenuScene m_manager;

	/// <summary>
	/// Battle outcome handed in by the caller: win and guard-break flags, stage info, reward card
	/// lists, display overrides for exp and capital (-1 means use m_info), and the raid boss
	/// request reused by every thread here.
	/// </summary>
	protected ResultScene.NextParam m_param;

	/// <summary>
	/// Built in init; main and effect_all_end call update(exp, capital) on it as the counters
	/// advance.
	/// </summary>
	private ResultObject.StageDrawObjectBase m_stageInfo;

	/// <summary>
	/// Card groups are stacked top to bottom in the order mvp, level up, friend, lost; each add
	/// method offsets a new card by the counts of the groups above it.
	/// </summary>
	private List<ResultObject.ResultObjectBase> m_lostCord = new List<ResultObject.ResultObjectBase>();

	private List<ResultObject.ResultObjectBase> m_updateCord = new List<ResultObject.ResultObjectBase>();

	private List<ResultObject.ResultObjectBase> m_friendCord = new List<ResultObject.ResultObjectBase>();

	private List<ResultObject.ResultObjectBase> m_mvpCord = new List<ResultObject.ResultObjectBase>();

	/// <summary>
	/// Shown only in states 0 and 3; opens ForceBrigade.
	/// </summary>
	private ValteRioTouchButton m_forceButton = new ValteRioTouchButton();

	/// <summary>
	/// Its art and effect depend on m_relief and m_connection: 0/0 sends a relief request,
	/// otherwise it opens RaidBossDetailsScene.
	/// </summary>
	private ValteRioTouchButton m_reliefButton = new ValteRioTouchButton();

	/// <summary>
	/// In states 1 and 2 it leads to RaidBossEntrantResult; otherwise it requests campaign state
	/// and returns to the web menu. While effects run it skips them.
	/// </summary>
	private ValteRioTouchButton m_nextButton = new ValteRioTouchButton();

	/// <summary>
	/// Scrollable window whose content is drawn by draw_frame; init sets its content height from
	/// the card and row counts.
	/// </summary>
	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();

	/// <summary>
	/// Title bar; m_berText is a copy of it with its own sequence, switched to 53 once a relief
	/// request finishes or no friends are found.
	/// </summary>
	private SpriteAnimeObject m_ber = new SpriteAnimeObject();

	private SpriteAnimeObject m_berText = new SpriteAnimeObject();

	protected SpriteAnimeObject m_result_anim;

	protected SpriteAnimeObject m_time_anim;

	protected SpriteAnimeObject m_exp_anim;

	protected SpriteAnimeObject m_capital_anim;

	/// <summary>
	/// Header strip drawn above each card group and the boss and relief lists, with a different
	/// sequence per group.
	/// </summary>
	protected SpriteAnimeObject m_guideBer = new SpriteAnimeObject();

	/// <summary>
	/// While non-null, main hands all input to it and does nothing else; each caution clears this
	/// field in its own callback.
	/// </summary>
	private CautionObject m_caution;

	/// <summary>
	/// Effect step: 0 result animation, 1 capital count-up, 2 exp count-up, 3 card groups, 4
	/// finished.
	/// </summary>
	protected byte m_effect_index;

	/// <summary>
	/// Set when a card group needs a scroll or another group follows; step 3 then waits until a tap
	/// on m_skip_push clears it.
	/// </summary>
	protected bool m_effect_lock;

	protected bool m_effect_end;

	/// <summary>
	/// 0 idle, 1 a scroll of m_scroll_addY was requested, 2 the scroll animation is running.
	/// </summary>
	private byte m_scroll_mode;

	/// <summary>
	/// Scroll y at the start of a scroll animation; the animated offset is added to it each frame.
	/// </summary>
	private float m_scroll_saveY;

	private float m_scroll_addY;

	/// <summary>
	/// Counted-up values shown by m_stageInfo; they start at 0 and end at the target from m_param.
	/// </summary>
	private int m_exp;

	private int m_capital;

	/// <summary>
	/// Shared by the frame scroll and the group header slides; frame_scroll_move runs first in step
	/// 3 and returns early while it scrolls, so the group steps do not update it in the same frame.
	/// </summary>
	protected ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();

	/// <summary>
	/// Its x is animated from 0 to 720 over 20 frames; a sliding header is drawn at -720 plus this
	/// x, so it moves in from the left edge.
	/// </summary>
	private RaidBossResult.TransObject m_effect_pos = new RaidBossResult.TransObject();

	/// <summary>
	/// Its y is animated from 0 to m_scroll_addY and added to m_scroll_saveY to scroll the frame.
	/// </summary>
	private RaidBossResult.TransObject m_frame_pos = new RaidBossResult.TransObject();

	/// <summary>
	/// Invisible button covering the whole screen; each tap on it advances the effect by one step.
	/// </summary>
	protected ValteRioTouchButton m_skip_push = new ValteRioTouchButton();

	private bool effect_endflag;

	private bool m_se_play;

	/// <summary>
	/// Frames to wait before the guard-break result replays its sound effect; counting does not
	/// start until this reaches 0.
	/// </summary>
	private int m_se_time = 40;

	/// <summary>
	/// Header state per group (0 mvp, 1 level up, 2 friend, 3 lost): 0 hidden, 1 sliding in, 2
	/// shown with its cards drawn.
	/// </summary>
	private byte[] m_guideBer_mode = new byte[4];

	/// <summary>
	/// 0 shows the boss info rows in state 0; 1 shows the relief target rows after a relief request
	/// completes.
	/// </summary>
	private byte m_screen_change;

	/// <summary>
	/// Set to 0 while a connection started from this scene is running; main returns at once until a
	/// callback sets it back to 1.
	/// </summary>
	private byte m_connect_end = 1;

	/// <summary>
	/// Both come from raid_connection_R and are read by the relief button and its touch handling.
	/// </summary>
	private byte m_connection;

	private byte m_relief;

	/// <summary>
	/// 1 when the state check returns flag 4; init then forces state 3, and the timer and buttons
	/// are hidden.
	/// </summary>
	private byte m_event_end;

	/// <summary>
	/// Taken from raid_boss_end_R.state; it also selects the stage state passed to ResultRaidBoss
	/// in init.
	/// </summary>
	private byte m_raid_state;

	/// <summary>
	/// Boss rows shown in state 0; the relief rows below are shown instead once m_screen_change is
	/// 1.
	/// </summary>
	private List<QuestInfoObject> m_raid_boss_infoObj = new List<QuestInfoObject>();

	private List<QuestInfoObject> m_relief_infoObj = new List<QuestInfoObject>();

	/// <summary>
	/// Stored by the end callback and passed on to RaidBossEntrantResult when next is pressed in
	/// states 1 and 2.
	/// </summary>
	private PrilaLio.GameConnectProt.raid_boss_end_R m_raid_boss_end_info = new PrilaLio.GameConnectProt.raid_boss_end_R();

	/// <summary>
	/// Remaining time, 3 hours until the detail response replaces it; main subtracts real elapsed
	/// time while the timer is active.
	/// </summary>
	private TimeSpan m_time = new TimeSpan(3, 0, 0);

	/// <summary>
	/// Last moment main subtracted elapsed time, so each frame subtracts only the time since the
	/// previous frame.
	/// </summary>
	private DateTime m_startTime;

	/// <summary>
	/// Only stores its arguments; no resources are loaded until init.
	/// </summary>
	public RaidBossResult(MenuScene manager, ResultScene.NextParam param)
	{
		m_manager = manager;
		m_param = param;
	}

	/// <summary>
	/// With the dummy flag set, fills every result field from in-code values and returns no
	/// threads; otherwise returns the thread chain, whose order matters because later requests and
	/// init read what earlier callbacks store.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS)
		{
			m_raid_boss_end_info = new PrilaLio.GameConnectProt.raid_boss_end_R();
			m_raid_boss_end_info.mvp_name = new string[5]
			{
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			};
			m_raid_boss_end_info.mvp_unit_id = new int[5];
			m_raid_boss_end_info.mvp_user_id = new int[5];
			m_raid_boss_end_info.mvp_battle_num = new int[5];
			m_raid_boss_end_info.mvp_damage = new int[5];
			m_raid_boss_end_info.mvp_name = new string[5]
			{
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			};
			m_raid_boss_end_info.mvp_unit_id = new int[5];
			m_raid_boss_end_info.mvp_battle_num = new int[5];
			m_raid_boss_end_info.mvp_damage = new int[5];
			m_raid_boss_end_info.mvp_unit_level = new short[5];
			m_raid_boss_end_info.participation_name = new string[5]
			{
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			};
			m_raid_boss_end_info.participation_unit_id = new int[5];
			m_raid_boss_end_info.participation_user_id = new int[5];
			m_raid_boss_end_info.participation_battle_num = new int[5];
			m_raid_boss_end_info.participation_damage = new int[5];
			m_raid_boss_end_info.participation_unit_level = new short[5];
			// Three participants are filled below, indices 0 to 2 of the five slots.
			m_raid_boss_end_info.participation_num = 3;
			m_raid_boss_end_info.discoverer_name = "協助者１號機";
			m_raid_boss_end_info.discoverer_unit_id = 30000101;
			m_raid_boss_end_info.discoverer_battle_num = 10;
			m_raid_boss_end_info.discoverer_damage = 10;
			m_raid_boss_end_info.discoverer_unit_level = 1;
			m_raid_boss_end_info.mvp_name[0] = "協助者１號機";
			m_raid_boss_end_info.mvp_unit_id[0] = 30000201;
			m_raid_boss_end_info.mvp_battle_num[0] = 2;
			m_raid_boss_end_info.mvp_damage[0] = 12345;
			m_raid_boss_end_info.mvp_unit_level[0] = 2;
			m_raid_boss_end_info.mvp_name[1] = "協助者２號機";
			m_raid_boss_end_info.mvp_unit_id[1] = 30000301;
			m_raid_boss_end_info.mvp_battle_num[1] = 2;
			m_raid_boss_end_info.mvp_damage[1] = 12345;
			m_raid_boss_end_info.mvp_unit_level[1] = 3;
			m_raid_boss_end_info.participation_name[0] = "立刻消失吧！";
			m_raid_boss_end_info.participation_unit_id[0] = 30000401;
			m_raid_boss_end_info.participation_battle_num[0] = 1;
			m_raid_boss_end_info.participation_damage[0] = 111111;
			m_raid_boss_end_info.participation_unit_level[0] = 4;
			m_raid_boss_end_info.participation_name[1] = "立刻消失吧！！";
			m_raid_boss_end_info.participation_unit_id[1] = 30000501;
			m_raid_boss_end_info.participation_battle_num[1] = 2;
			m_raid_boss_end_info.participation_damage[1] = 222222;
			m_raid_boss_end_info.participation_unit_level[1] = 4;
			m_raid_boss_end_info.participation_name[2] = "立刻消失吧！！！";
			m_raid_boss_end_info.participation_unit_id[2] = 30000601;
			m_raid_boss_end_info.participation_battle_num[2] = 3;
			m_raid_boss_end_info.participation_damage[2] = 333333;
			m_raid_boss_end_info.participation_unit_level[2] = 4;
			present_data present = new present_data();
			present.type = 3;
			present.lv = 1;
			present.text = "test";
			present.value = 1;
			present.time = "3";
			present.id = "0";
			present.card_id = 40000101;
			m_raid_boss_end_info.mvp_user_id[0] = 0;
			m_raid_boss_end_info.mvp_num = 0;
			m_raid_boss_end_info.mvp_cord[0] = present;
			m_raid_boss_end_info.discoverer_user_id = 0;
			m_raid_boss_end_info.discoverer_cord[0] = present;
			m_raid_boss_end_info.participation_user_id[0] = (int)GlobalDatas.m_userdata.m_userID;
			m_raid_boss_end_info.participation_cord[0] = present;
			get_raid_boss_detail_R detail = new get_raid_boss_detail_R();
			detail.num = 0;
			detail.hp_now = new int[5];
			detail.hp_max = new int[5];
			detail.unit_id = new int[5];
			detail.unit_level = new short[5];
			detail.charcter_id = new int[5];
			detail.charcter_level = new short[5];
			detail.option_part_id = new int[5];
			detail.num = 3;
			detail.hp_now[0] = 100;
			detail.hp_max[0] = 100;
			detail.unit_id[0] = 20000101;
			detail.unit_level[0] = 10;
			detail.charcter_id[0] = 40000501;
			detail.charcter_level[0] = 5;
			detail.option_part_id[0] = 0;
			detail.hp_now[1] = 12345678;
			detail.hp_max[1] = 12345678;
			detail.unit_id[1] = 30000101;
			detail.unit_level[1] = 9;
			detail.charcter_id[1] = 40000101;
			detail.charcter_level[1] = 10;
			detail.option_part_id[1] = 10000001;
			detail.hp_now[2] = 1234;
			detail.hp_max[2] = 1234;
			detail.unit_id[2] = 30000201;
			detail.unit_level[2] = 3;
			detail.charcter_id[2] = 0;
			detail.charcter_level[2] = 0;
			detail.option_part_id[2] = 0;
			// Boss rows are rebuilt from scratch; rows are spaced 110 apart starting at y 300,
			// though draw_frame repositions them every frame.
			m_raid_boss_infoObj.Clear();
			for (int i = 0; i < detail.num; i++)
			{
				QuestInfoObject bossInfo = new QuestInfoObject(i, detail);
				bossInfo.m_pos = new Vector2(10f, 300 + i * 110);
				m_raid_boss_infoObj.Add(bossInfo);
			}
			relief_request_R relief = new relief_request_R();
			relief.num = 0;
			relief.name = new string[5]
			{
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			};
			relief.attack = new int[5];
			relief.break_num = new int[5];
			relief.unit_id = new int[5];
			relief.colosseum_level = new int[5];
			relief.force_num = new short[5];
			relief.level = new short[5];
			relief.num = 4;
			relief.name[0] = "支援①";
			relief.attack[0] = 2000;
			relief.break_num[0] = 20;
			relief.unit_id[0] = 30000101;
			relief.colosseum_level[0] = 1;
			relief.force_num[0] = 2;
			relief.level[0] = 10;
			relief.name[1] = "支援②";
			relief.attack[1] = 3000;
			relief.break_num[1] = 2;
			relief.unit_id[1] = 30000201;
			relief.colosseum_level[1] = 2;
			relief.force_num[1] = 4;
			relief.level[1] = 30;
			relief.name[2] = "支援③";
			relief.attack[2] = 4000;
			relief.break_num[2] = 10;
			relief.unit_id[2] = 30000301;
			relief.colosseum_level[2] = 3;
			relief.force_num[2] = 2;
			relief.level[2] = 10;
			relief.name[3] = "支援④";
			relief.attack[3] = 10000;
			relief.break_num[3] = 20;
			relief.unit_id[3] = 30000101;
			relief.colosseum_level[3] = 4;
			relief.force_num[3] = 1;
			relief.level[3] = 9;
			// Same row layout as the boss rows: index 3 lands at 300 + 3 * 110 = 630.
			m_relief_infoObj.Clear();
			for (int j = 0; j < relief.num; j++)
			{
				QuestInfoObject reliefInfo = new QuestInfoObject(j, relief);
				reliefInfo.m_pos = new Vector2(10f, 300 + j * 110);
				m_relief_infoObj.Add(reliefInfo);
			}
			// These values select the reward layout in init: state 1 with a win, relief already
			// used and no connection.
			m_connect_end = 1;
			m_event_end = 0;
			m_raid_state = 1;
			m_param.m_win = 1;
			m_relief = 1;
			m_connection = 0;
			return null;
		}
		// A ticket-fetch thread comes before each of the two requests that send
		// LocalSaveData.getTicketID(), and both of those success callbacks delete the stored
		// ticket. The end thread must run first because its callback sets m_raid_state.
		if (m_param.m_win == 1)
		{
			return new NetworkThreadObject[6]
			{
				LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS, null, true, "※任務結果沒有反應。"),
				createEndThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
				LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS, null, true, "※任務結果沒有反應。"),
				createRaidbossStatecheckThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
				createRaidBossConnectionThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
				createEndCall()
			};
		}
		// A loss also loads boss details, which replace the boss rows and the remaining time, and
		// the player's own friend counts.
		return new NetworkThreadObject[8]
		{
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS, null, true, "※任務結果沒有反應。"),
			createEndThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS, null, true, "※任務結果沒有反應。"),
			createRaidbossStatecheckThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
			createRaidBossDetaileThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
			createRaidBossConnectionThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
			createLoadFriendInfo(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS),
			createEndCall()
		};
	}

	/// <summary>
	/// Places the card at x -720 and y 350 plus 110 per mvp card already added. In state 2 it adds
	/// 40, or 100 once the event has ended; for example, the third card in state 2 with the event
	/// running lands at 40 + 350 + 220 = 610.
	/// </summary>
	private void addMvp_Object(ResultObject.ResultObjectBase obj)
	{
		float offsetY = 0f;
		if (m_raid_state == 2)
		{
			if (m_event_end == 1)
			{
				offsetY = 100f;
			}
			else
			{
				offsetY = 40f;
			}
		}
		// setPos runs before init on the card and before the card joins the list, so Count is the
		// number of earlier cards.
		obj.setPos(-720f, offsetY + 350f + (float)(m_mvpCord.Count * 110));
		obj.init();
		m_mvpCord.Add(obj);
	}

	/// <summary>
	/// Must be called after all mvp cards are added, because it stacks below them. With 2 mvp cards
	/// in state 1, the first level-up card lands at 350 + 220 + 0 + 50 = 620, the 50 being the gap
	/// after a non-empty group.
	/// </summary>
	private void addLvUp_Object(ResultObject.ResultObjectBase obj)
	{
		float offsetY = 0f;
		if (m_raid_state == 2)
		{
			if (m_event_end == 1)
			{
				offsetY = 100f;
			}
			else
			{
				offsetY = 40f;
			}
		}
		// The 50-pixel gap is added only when the mvp group is non-empty, so empty groups take no
		// space.
		obj.setPos(-720f, offsetY + 350f + (float)(m_mvpCord.Count * 110) + (float)(m_updateCord.Count * 110) + ((m_mvpCord.Count <= 0) ? 0 : 50));
		obj.init();
		m_updateCord.Add(obj);
	}

	/// <summary>
	/// Stacks below the mvp and level-up groups, with a 50 gap after each non-empty one; call it
	/// only after both are filled.
	/// </summary>
	private void addFriend_Object(ResultObject.ResultObjectBase obj)
	{
		float offsetY = 0f;
		if (m_raid_state == 2)
		{
			if (m_event_end == 1)
			{
				offsetY = 100f;
			}
			else
			{
				offsetY = 40f;
			}
		}
		obj.setPos(-720f, offsetY + 350f + (float)(m_mvpCord.Count * 110) + (float)(m_updateCord.Count * 110) + (float)(m_friendCord.Count * 110) + ((m_mvpCord.Count <= 0) ? 0 : 50) + ((m_updateCord.Count <= 0) ? 0 : 50));
		obj.init();
		m_friendCord.Add(obj);
	}

	/// <summary>
	/// Last group: its y adds every earlier group's cards and gaps, so it must be filled after mvp,
	/// level up and friend.
	/// </summary>
	private void addLost_Object(ResultObject.ResultObjectBase obj)
	{
		float offsetY = 0f;
		if (m_raid_state == 2)
		{
			if (m_event_end == 1)
			{
				offsetY = 100f;
			}
			else
			{
				offsetY = 40f;
			}
		}
		obj.setPos(-720f, offsetY + 350f + (float)(m_mvpCord.Count * 110) + (float)(m_updateCord.Count * 110) + (float)(m_friendCord.Count * 110) + (float)(m_lostCord.Count * 110) + ((m_mvpCord.Count <= 0) ? 0 : 50) + ((m_updateCord.Count <= 0) ? 0 : 50) + ((m_friendCord.Count <= 0) ? 0 : 50));
		obj.init();
		m_lostCord.Add(obj);
	}

	/// <summary>
	/// Builds buttons and animations for the current m_raid_state, creates the stage panel, stacks
	/// the reward cards and sizes the scroll frame. It relies on the connection callbacks having
	/// already set the state fields.
	/// </summary>
	public override void init()
	{
		ValteRioSceneManager.setCameraOffset(0f, 0f, -100f);
		// Once the event has ended, the reward effect is dropped and state 3 is used whatever the
		// server returned.
		if (m_event_end == 1)
		{
			m_raid_state = 3;
		}
		if (m_raid_state == 1 || m_raid_state == 2)
		{
			SpriteAnimeObject nextAnime = new SpriteAnimeObject();
			nextAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			nextAnime.ChangeSeq(26);
			m_nextButton.setSpriteAnime(nextAnime);
			m_nextButton.Pos.Set(630f, 380f, 0f);
			m_nextButton.noTouchIndex = 26;
			m_nextButton.onTouchIndex = 27;
			m_nextButton.Width = 80f;
			m_nextButton.Height = 80f;
			m_nextButton.m_touchSe = 4;
			m_result_anim = new SpriteAnimeObject();
			m_result_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
			// Result banner sequence 43 for a guard break, 42 otherwise; main later switches it to
			// 52 or 44 once it finishes.
			m_result_anim.ChangeSeq((short)(m_param.m_gbreak ? 43 : 42));
			m_result_anim.m_pos.Set(0f, 15f, 10f);
		}
		else if (m_raid_state == 0)
		{
			SpriteAnimeObject nextAnime = new SpriteAnimeObject();
			nextAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			nextAnime.ChangeSeq(26);
			m_nextButton.setSpriteAnime(nextAnime);
			m_nextButton.Pos.Set(630f, 380f, 0f);
			m_nextButton.noTouchIndex = 26;
			m_nextButton.onTouchIndex = 27;
			m_nextButton.Width = 80f;
			m_nextButton.Height = 80f;
			m_nextButton.m_touchSe = 4;
			m_result_anim = new SpriteAnimeObject();
			m_result_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
			m_result_anim.ChangeSeq(45);
			m_result_anim.m_pos.Set(0f, 15f, 10f);
		}
		else
		{
			// State 3, or any value other than 0 to 2: all three buttons are set up at once and
			// m_effect_end is set, so no effect plays.
			SpriteAnimeObject forceAnime = new SpriteAnimeObject();
			forceAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
			forceAnime.ChangeSeq(20);
			m_forceButton.setSpriteAnime(forceAnime);
			m_forceButton.Pos.Set(630f, 200f, 0f);
			m_forceButton.noTouchIndex = 20;
			m_forceButton.onTouchIndex = 21;
			m_forceButton.Width = 80f;
			m_forceButton.Height = 80f;
			m_forceButton.m_touchSe = 1;
			SpriteAnimeObject reliefAnime = new SpriteAnimeObject();
			reliefAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			// Art 18/19 marks the case where a tap sends a relief request (m_relief 0 and
			// m_connection 0); every other case uses 22/23 and opens the details scene.
			if (m_relief == 0)
			{
				if (m_connection == 0)
				{
					reliefAnime.ChangeSeq(18);
					m_reliefButton.setSpriteAnime(reliefAnime);
					m_reliefButton.noTouchIndex = 18;
					m_reliefButton.onTouchIndex = 19;
				}
				else
				{
					reliefAnime.ChangeSeq(22);
					m_reliefButton.setSpriteAnime(reliefAnime);
					m_reliefButton.noTouchIndex = 22;
					m_reliefButton.onTouchIndex = 23;
				}
			}
			else
			{
				reliefAnime.ChangeSeq(22);
				m_reliefButton.setSpriteAnime(reliefAnime);
				m_reliefButton.noTouchIndex = 22;
				m_reliefButton.onTouchIndex = 23;
			}
			m_reliefButton.Pos.Set(630f, 290f, 0f);
			m_reliefButton.Width = 80f;
			m_reliefButton.Height = 80f;
			m_reliefButton.m_touchSe = 4;
			SpriteAnimeObject nextAnime = new SpriteAnimeObject();
			nextAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			nextAnime.ChangeSeq(16);
			m_nextButton.setSpriteAnime(nextAnime);
			m_nextButton.Pos.Set(630f, 380f, 0f);
			m_nextButton.noTouchIndex = 16;
			m_nextButton.onTouchIndex = 17;
			m_nextButton.Width = 80f;
			m_nextButton.Height = 80f;
			m_nextButton.m_touchSe = 4;
			m_effect_end = true;
			m_result_anim = new SpriteAnimeObject();
			m_result_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
			m_result_anim.ChangeSeq(45);
			m_result_anim.m_pos.Set(0f, 15f, 10f);
		}
		// State to stage-state mapping: 0 and 3 give 3, 1 gives 1, 2 gives 4. State 2 also forces
		// m_win to 1.
		uint stageState = 0u;
		if (m_raid_state == 0)
		{
			stageState = 3u;
		}
		if (m_raid_state == 1)
		{
			stageState = 1u;
		}
		if (m_raid_state == 2)
		{
			stageState = 4u;
			m_param.m_win = 1;
		}
		if (m_raid_state == 3)
		{
			stageState = 3u;
		}
		// The stage id string is parsed as an integer and divided by 1000 for the second argument,
		// so "12034" gives 12; int.Parse throws on a non-numeric id. A draw_capital of -1 means
		// show the stage's own capital.
		m_stageInfo = new ResultObject.ResultRaidBoss(m_param.m_info.name, int.Parse(m_param.m_info.id) / 1000, int.Parse(m_param.m_info.id), 0, 0, (byte)stageState, m_param.m_win, m_param.m_itemID, m_param.m_gbreak, (m_param.draw_capital == -1) ? m_param.m_info.capital : m_param.draw_capital, m_event_end);
		ValteRioDebugLogSystem.debugLog("MVP num:" + m_param.m_mvp.Count);
		ValteRioDebugLogSystem.debugLog("LvUp num:" + m_param.m_levelup.Count);
		ValteRioDebugLogSystem.debugLog("Friend num:" + m_param.m_friend.Count);
		ValteRioDebugLogSystem.debugLog("Lost num:" + m_param.m_lost.Count);
		// Groups are added in this order because each add method offsets by the counts of the
		// groups before it.
		if (m_raid_state == 1 || m_raid_state == 2)
		{
			if (m_param.m_mvp != null)
			{
				foreach (ResultObject.ResultObjectBase item in m_param.m_mvp)
				{
					addMvp_Object(item);
				}
			}
			if (m_param.m_levelup != null)
			{
				foreach (ResultObject.ResultObjectBase item in m_param.m_levelup)
				{
					addLvUp_Object(item);
				}
			}
			if (m_param.m_friend != null)
			{
				foreach (ResultObject.ResultObjectBase item in m_param.m_friend)
				{
					addFriend_Object(item);
				}
			}
			if (m_param.m_lost != null)
			{
				foreach (ResultObject.ResultObjectBase item in m_param.m_lost)
				{
					addLost_Object(item);
				}
			}
		}
		else
		{
			if (m_param.m_mvp != null)
			{
				foreach (ResultObject.ResultObjectBase item in m_param.m_mvp)
				{
					addMvp_Object(item);
				}
			}
			if (m_param.m_levelup != null)
			{
				foreach (ResultObject.ResultObjectBase item in m_param.m_levelup)
				{
					addLvUp_Object(item);
				}
			}
			if (m_param.m_friend != null)
			{
				foreach (ResultObject.ResultObjectBase item in m_param.m_friend)
				{
					addFriend_Object(item);
				}
			}
			if (m_param.m_lost != null)
			{
				foreach (ResultObject.ResultObjectBase item in m_param.m_lost)
				{
					addLost_Object(item);
				}
			}
		}
		m_guideBer.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
		m_guideBer.ChangeSeq(11);
		if (m_raid_state == 1 || m_raid_state == 2)
		{
			// Content height is 350, plus 20 (or 100 once the event has ended), plus 110 per card
			// and 50 per non-empty group. For example, 2 mvp cards and 1 friend card give 350 + 20
			// + 220 + 110 + 50 + 50 = 800, which can scroll 320 past the 480 view.
			int extraHeight = ((m_event_end != 0) ? 100 : 20);
			m_frame.setWindowSize(720f, 480f, 720f, 350 + extraHeight + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + m_friendCord.Count * 110 + m_lostCord.Count * 110 + ((m_mvpCord.Count <= 0) ? 0 : 50) + ((m_updateCord.Count <= 0) ? 0 : 50) + ((m_friendCord.Count <= 0) ? 0 : 50) + ((m_lostCord.Count <= 0) ? 0 : 50));
		}
		else if (m_raid_state == 0)
		{
			int extraHeight = ((m_event_end != 0) ? 100 : 20);
			// State 0 uses a base of 513 and also counts the boss info rows and their gap.
			m_frame.setWindowSize(720f, 480f, 720f, 513 + extraHeight + m_raid_boss_infoObj.Count * 110 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + m_friendCord.Count * 110 + m_lostCord.Count * 110 + ((m_raid_boss_infoObj.Count <= 0) ? 0 : 50) + ((m_mvpCord.Count <= 0) ? 0 : 50) + ((m_updateCord.Count <= 0) ? 0 : 50) + ((m_friendCord.Count <= 0) ? 0 : 50) + ((m_lostCord.Count <= 0) ? 0 : 50));
		}
		else
		{
			// State 3 content fits the 480-high view exactly, so effect_all_end computes a scroll
			// of 0.
			m_frame.setWindowSize(720f, 480f, 720f, 480f);
		}
		// The frame calls draw_frame for its content; main_frame handles no input and returns 0.
		m_frame.addObject(new ValteRioCallBackObject(main_frame, draw_frame));
		m_frame.drawBackSprite = false;
		m_frame.drawScrollBerHeight = false;
		m_frame.drawScrollBerWidth = false;
		m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		// The text layer copies the loaded title animation and then plays its own sequence on top
		// of the bar.
		m_berText.copy(m_ber);
		m_ber.ChangeSeq(0);
		m_berText.ChangeSeq(50);
		m_ber.m_pos.Set(0f, 0f, -1f);
		m_berText.m_pos.Set(0f, 0f, -1f);
		m_ber.Update();
		m_berText.Update();
		// Sized to the full 720 by 480 screen and placed at its centre coordinates with texture
		// drawing off, so it catches a tap anywhere.
		m_skip_push = new ValteRioTouchButton();
		m_skip_push.Text = string.Empty;
		m_skip_push.Width = 720f;
		m_skip_push.Height = 480f;
		m_skip_push.EnableTexture = false;
		m_skip_push.Pos = new UnityEngine.Vector3(m_skip_push.Width / 2f, m_skip_push.Height / 2f, -10f);
		m_skip_push.ImageColor = new Color(0f, 0f, 0f, 1f);
		m_exp_anim = new SpriteAnimeObject();
		m_exp_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		m_exp_anim.ChangeSeq(47);
		// In states 2 and 3 the count-up labels sit 50 lower than in the other states.
		if (m_raid_state == 2 || m_raid_state == 3)
		{
			m_exp_anim.m_pos.Set(0f, 65f, 0f);
		}
		else
		{
			m_exp_anim.m_pos.Set(0f, 15f, 0f);
		}
		m_capital_anim = new SpriteAnimeObject();
		m_capital_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		m_capital_anim.ChangeSeq(46);
		if (m_raid_state == 2 || m_raid_state == 3)
		{
			m_capital_anim.m_pos.Set(0f, 65f, 0f);
		}
		else
		{
			m_capital_anim.m_pos.Set(0f, 15f, 0f);
		}
		m_time_anim = new SpriteAnimeObject();
		m_time_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		m_time_anim.ChangeSeq(51);
		m_time_anim.m_pos.Set(0f, 100f, 0f);
		// Starts the countdown reference for the remaining-time display used in main.
		m_startTime = DateTime.Now;
	}

	/// <summary>
	/// Handles input and advances the effect once per frame. The order of checks matters: a pending
	/// connection, then the caution dialog, then the state-0/3 buttons, then the next and skip
	/// taps, then the automatic effect steps, and finally the frame's own input.
	/// </summary>
	public override void main(ValteRioInput input)
	{
		if (m_connect_end == 0)
		{
			return;
		}
		if (m_caution != null)
		{
			m_caution.main(input);
			return;
		}
		// The timer and the force and relief buttons are active only after effects, in states 0
		// and 3, while the event is still running.
		if (m_effect_end && (m_raid_state == 0 || m_raid_state == 3) && m_event_end == 0)
		{
			// Subtracts real time since the last frame instead of a fixed step, so the countdown
			// keeps pace whatever the frame rate.
			m_time -= DateTime.Now - m_startTime;
			m_startTime = DateTime.Now;
			// Clamps to zero once no component is positive, so the display stops at 0:00:00
			// instead of going negative.
			if (m_time.Hours <= 0 && m_time.Minutes <= 0 && m_time.Seconds <= 0)
			{
				m_time = new TimeSpan(0, 0, 0);
			}
			if (m_forceButton.isTouchUp(input))
			{
				m_manager.addSubScene(new ForceBrigade(m_manager, false, m_param.m_info.location, true));
				return;
			}
			if (m_reliefButton.isTouchUp(input))
			{
				// When time has run out, any tap on relief shows a caution whose OK replaces the
				// scene stack with MainWindow.
				if (m_time.Hours <= 0 && m_time.Minutes <= 0 && m_time.Seconds <= 0)
				{
					m_caution = CautionObject.createCheckBoxObject("時間已到。\n返回據點ＴＯＰ。", "OK", delegate
					{
						m_caution = null;
						m_manager.clearAddScene(new MainWindow(m_manager, false, true));
						ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
					});
					return;
				}
				if (m_relief == 0)
				{
					if (m_connection == 0)
					{
						// While the relief list is showing, this branch ignores the tap.
						if (m_screen_change != 0)
						{
							return;
						}
						// Blocks main until the relief connection chain sets m_connect_end back to
						// 1.
						m_connect_end = 0;
						connect_reliefRequest();
						return;
					}
					else
					{
						m_manager.clearAddScene(new MainWindow(m_manager, false, true), new RaidBossDetailsScene(m_manager, m_param.m_info, new PrilaLio.GameConnectProt.stage_save_data(), m_param.m_raidBossID, false));
						ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
					}
				}
				// After a relief request, createEndCall2 sets m_relief to 1, so the next tap on
				// relief takes this path to the details scene.
				if (m_relief == 1)
				{
					m_manager.clearAddScene(new MainWindow(m_manager, false, true), new RaidBossDetailsScene(m_manager, m_param.m_info, new PrilaLio.GameConnectProt.stage_save_data(), m_param.m_raidBossID, false));
					ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
				}
				return;
			}
		}
		if (m_effect_end)
		{
			if (m_nextButton.isTouchUp(input))
			{
				if (m_raid_state == 1 || m_raid_state == 2)
				{
					// States 1 and 2 hand the stored end response to RaidBossEntrantResult.
					m_manager.clearAddScene(new RaidBossEntrantResult(m_manager, m_raid_boss_end_info, m_param));
				}
				else
				{
					// Other states block input and request the campaign state; its callback later
					// switches to the web menu.
					m_connect_end = 0;
					m_manager.connectStart(createCampaignStateThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
					ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
				}
				return;
			}
		}
		else if (!m_effect_end)
		{
			// Pressing next during the effect jumps straight to the final layout through
			// effect_all_end.
			if (m_nextButton.isTouchUp(input))
			{
				effect_all_end();
				m_effect_end = true;
				if (m_raid_state == 1 || m_raid_state == 2)
				{
					SpriteAnimeObject nextAnime = new SpriteAnimeObject();
					nextAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
					nextAnime.ChangeSeq(26);
					m_nextButton.setSpriteAnime(nextAnime);
					m_nextButton.noTouchIndex = 26;
					m_nextButton.onTouchIndex = 27;
				}
				else
				{
					SpriteAnimeObject forceAnime = new SpriteAnimeObject();
					forceAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
					forceAnime.ChangeSeq(20);
					m_forceButton.setSpriteAnime(forceAnime);
					m_forceButton.Pos.Set(630f, 200f, 0f);
					m_forceButton.noTouchIndex = 20;
					m_forceButton.onTouchIndex = 21;
					m_forceButton.Width = 80f;
					m_forceButton.Height = 80f;
					m_forceButton.m_touchSe = 1;
					SpriteAnimeObject reliefAnime = new SpriteAnimeObject();
					reliefAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
					if (m_relief == 0)
					{
						if (m_connection == 0)
						{
							reliefAnime.ChangeSeq(18);
							m_reliefButton.setSpriteAnime(reliefAnime);
							m_reliefButton.noTouchIndex = 18;
							m_reliefButton.onTouchIndex = 19;
						}
						else
						{
							reliefAnime.ChangeSeq(22);
							m_reliefButton.setSpriteAnime(reliefAnime);
							m_reliefButton.noTouchIndex = 22;
							m_reliefButton.onTouchIndex = 23;
						}
					}
					else
					{
						reliefAnime.ChangeSeq(22);
						m_reliefButton.setSpriteAnime(reliefAnime);
						m_reliefButton.noTouchIndex = 22;
						m_reliefButton.onTouchIndex = 23;
					}
					m_reliefButton.Pos.Set(630f, 290f, 0f);
					m_reliefButton.Width = 80f;
					m_reliefButton.Height = 80f;
					m_reliefButton.m_touchSe = 4;
					SpriteAnimeObject nextAnime = new SpriteAnimeObject();
					nextAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
					nextAnime.ChangeSeq(16);
					m_nextButton.setSpriteAnime(nextAnime);
					m_nextButton.Pos.Set(630f, 380f, 0f);
					m_nextButton.noTouchIndex = 16;
					m_nextButton.onTouchIndex = 17;
					m_nextButton.Width = 80f;
					m_nextButton.Height = 80f;
					m_nextButton.m_touchSe = 4;
					// effect_all_end scrolled to the bottom; states 0 and 3 reset to the top so
					// the boss rows and buttons start in view.
					m_frame.m_scroll.set(0f, 0f, 0f);
				}
				return;
			}
			else if (m_skip_push.isTouchUp(input))
			{
				m_effect_index++;
				if (m_effect_index == 1)
				{
					return;
				}
				if (m_effect_index == 2)
				{
					m_capital = ((m_param.draw_capital == -1) ? m_param.m_info.capital : m_param.draw_capital);
					m_stageInfo.update(0, m_capital);
				}
				else if (m_effect_index == 3)
				{
					m_exp = ((m_param.draw_exp == -1) ? m_param.m_info.exp : m_param.draw_exp);
					m_stageInfo.update(m_exp, m_capital);
				}
				else if (m_effect_index >= 3)
				{
					m_effect_index = 3;
					if (m_effect_lock)
					{
						m_effect_lock = false;
					}
				}
				return;
			}
		}
		if (!m_effect_end)
		{
			if (m_effect_index == 0)
			{
				// Step 0 waits for the result animation to end and moves on by itself only on a
				// win; on a loss only taps advance it.
				if (m_result_anim.isEnd() && m_param.m_win == 1)
				{
					m_result_anim.ChangeSeq((short)(m_param.m_gbreak ? 52 : 44));
					m_effect_index = 1;
					if (m_param.m_gbreak)
					{
						// Both cases play sound 51 at once; a guard break also sets a 40-frame
						// delay before it plays again.
						ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(51), 0);
						m_se_play = true;
						m_se_time = 40;
					}
					else
					{
						ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(51), 0);
						m_se_play = true;
						m_se_time = 0;
					}
				}
				return;
			}
			else if (m_effect_index == 1)
			{
				// While the guard-break delay runs, counting waits; when the delay reaches 0 the
				// sound plays again with argument 1.
				if (m_param.m_gbreak && m_se_time > 0)
				{
					m_se_time--;
					if (m_se_time <= 0)
					{
						m_se_time = 0;
						ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(51), 1);
					}
				}
				else
				{
					ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(40), 2);
					// Capital rises by one 120th of the target per frame, at least 1. A target of
					// 600 rises 5 a frame and takes 120 frames; a target of 50 rises 1 a frame and
					// takes 50.
					int capitalTarget = ((m_param.draw_capital == -1) ? m_param.m_info.capital : m_param.draw_capital);
					int capitalStep = capitalTarget / 120;
					m_capital += ((capitalStep < 1) ? 1 : capitalStep);
					// Overshoot is clamped to the target before moving to step 2, and all sound
					// effects stop there.
					if (m_capital >= capitalTarget)
					{
						m_capital = capitalTarget;
						m_effect_index = 2;
						ValteRioSceneManager.m_soundManager.stopSeAll();
					}
					m_stageInfo.update(0, m_capital);
				}
				return;
			}
			else if (m_effect_index == 2)
			{
				ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(40), 2);
				// Same stepping as capital: one 120th of the target per frame, at least 1, clamped
				// at the end.
				int expTarget = ((m_param.draw_exp == -1) ? m_param.m_info.exp : m_param.draw_exp);
				int expStep = expTarget / 120;
				m_exp += ((expStep < 1) ? 1 : expStep);
				if (m_exp >= expTarget)
				{
					m_exp = expTarget;
					m_effect_index = 3;
					ValteRioSceneManager.m_soundManager.stopSeAll();
				}
				m_stageInfo.update(m_exp, m_capital);
				return;
			}
			else if (m_effect_index == 3)
			{
				// States 0 and 3 have no card groups to animate, so step 3 jumps straight to the
				// final layout.
				if (m_raid_state == 0 || m_raid_state == 3)
				{
					skipSetScreen();
					return;
				}
				else
				{
					if (m_effect_lock)
					{
						return;
					}
					// Short-circuit order runs one thing per frame: a pending scroll first, then
					// the groups in order. Each group method returns false while it still
					// animates, which stops the later groups from starting.
					if (frame_scroll_move() || !mvpCord_move() || !updateCord_move() || !friendCord_move() || !lostCord_move())
					{
						return;
					}
					// All groups are finished: mark the effect done and set the final buttons.
					m_effect_index = 4;
					m_effect_end = true;
					effect_all_end();
					if (m_raid_state == 1 || m_raid_state == 2)
					{
						// A win shows next with sequence 26 from halo.bytes; a loss uses sequence
						// 2 from halo2.bytes.
						if (m_param.m_win == 1)
						{
							SpriteAnimeObject winAnime = new SpriteAnimeObject();
							winAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
							winAnime.ChangeSeq(26);
							m_nextButton.setSpriteAnime(winAnime);
							m_nextButton.noTouchIndex = 26;
							m_nextButton.onTouchIndex = 27;
						}
						else
						{
							SpriteAnimeObject loseAnime = new SpriteAnimeObject();
							loseAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
							loseAnime.ChangeSeq(2);
							m_nextButton.setSpriteAnime(loseAnime);
							m_nextButton.noTouchIndex = 2;
							m_nextButton.onTouchIndex = 3;
						}
					}
					else
					{
						SpriteAnimeObject forceAnime = new SpriteAnimeObject();
						forceAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
						forceAnime.ChangeSeq(20);
						m_forceButton.setSpriteAnime(forceAnime);
						m_forceButton.Pos.Set(630f, 200f, 0f);
						m_forceButton.noTouchIndex = 20;
						m_forceButton.onTouchIndex = 21;
						m_forceButton.Width = 80f;
						m_forceButton.Height = 80f;
						m_forceButton.m_touchSe = 1;
						SpriteAnimeObject reliefAnime = new SpriteAnimeObject();
						reliefAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
						if (m_relief == 0)
						{
							if (m_connection == 0)
							{
								reliefAnime.ChangeSeq(18);
								m_reliefButton.setSpriteAnime(reliefAnime);
								m_reliefButton.noTouchIndex = 18;
								m_reliefButton.onTouchIndex = 19;
							}
							else
							{
								reliefAnime.ChangeSeq(22);
								m_reliefButton.setSpriteAnime(reliefAnime);
								m_reliefButton.noTouchIndex = 22;
								m_reliefButton.onTouchIndex = 23;
							}
						}
						else
						{
							reliefAnime.ChangeSeq(22);
							m_reliefButton.setSpriteAnime(reliefAnime);
							m_reliefButton.noTouchIndex = 22;
							m_reliefButton.onTouchIndex = 23;
						}
						m_reliefButton.Pos.Set(630f, 290f, 0f);
						m_reliefButton.Width = 80f;
						m_reliefButton.Height = 80f;
						m_reliefButton.m_touchSe = 4;
						SpriteAnimeObject nextAnime = new SpriteAnimeObject();
						nextAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
						nextAnime.ChangeSeq(16);
						m_nextButton.setSpriteAnime(nextAnime);
						m_nextButton.Pos.Set(630f, 380f, 0f);
						m_nextButton.noTouchIndex = 16;
						m_nextButton.onTouchIndex = 17;
						m_nextButton.Width = 80f;
						m_nextButton.Height = 80f;
						m_nextButton.m_touchSe = 4;
						m_frame.m_scroll.set(0f, 0f, 0f);
					}
				}
			}
		}
		// Reached only in frames where no earlier branch returned, such as after effects end or
		// while step 3 waits on a lock.
		m_frame.main(input);
	}

	/// <summary>
	/// Forces the final values and layout. In states 1 and 2 it only swaps the next button's art;
	/// otherwise it sets up the force, relief and next buttons and scrolls to the top.
	/// </summary>
	public void skipSetScreen()
	{
		effect_all_end();
		m_effect_end = true;
		if (m_raid_state == 1 || m_raid_state == 2)
		{
			SpriteAnimeObject winAnime = new SpriteAnimeObject();
			winAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
			winAnime.ChangeSeq(26);
			m_nextButton.setSpriteAnime(winAnime);
			m_nextButton.noTouchIndex = 26;
			m_nextButton.onTouchIndex = 27;
			return;
		}
		SpriteAnimeObject forceAnime = new SpriteAnimeObject();
		forceAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		forceAnime.ChangeSeq(20);
		m_forceButton.setSpriteAnime(forceAnime);
		m_forceButton.Pos.Set(630f, 200f, 0f);
		m_forceButton.noTouchIndex = 20;
		m_forceButton.onTouchIndex = 21;
		m_forceButton.Width = 80f;
		m_forceButton.Height = 80f;
		m_forceButton.m_touchSe = 1;
		SpriteAnimeObject reliefAnime = new SpriteAnimeObject();
		reliefAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		if (m_relief == 0)
		{
			if (m_connection == 0)
			{
				reliefAnime.ChangeSeq(18);
				m_reliefButton.setSpriteAnime(reliefAnime);
				m_reliefButton.noTouchIndex = 18;
				m_reliefButton.onTouchIndex = 19;
			}
			else
			{
				reliefAnime.ChangeSeq(22);
				m_reliefButton.setSpriteAnime(reliefAnime);
				m_reliefButton.noTouchIndex = 22;
				m_reliefButton.onTouchIndex = 23;
			}
		}
		else
		{
			reliefAnime.ChangeSeq(22);
			m_reliefButton.setSpriteAnime(reliefAnime);
			m_reliefButton.noTouchIndex = 22;
			m_reliefButton.onTouchIndex = 23;
		}
		m_reliefButton.Pos.Set(630f, 290f, 0f);
		m_reliefButton.Width = 80f;
		m_reliefButton.Height = 80f;
		m_reliefButton.m_touchSe = 4;
		SpriteAnimeObject nextAnime = new SpriteAnimeObject();
		nextAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		nextAnime.ChangeSeq(16);
		m_nextButton.setSpriteAnime(nextAnime);
		m_nextButton.Pos.Set(630f, 380f, 0f);
		m_nextButton.noTouchIndex = 16;
		m_nextButton.onTouchIndex = 17;
		m_nextButton.Width = 80f;
		m_nextButton.Height = 80f;
		m_nextButton.m_touchSe = 4;
		m_frame.m_scroll.set(0f, 0f, 0f);
	}

	/// <summary>
	/// Puts every counter and group in its finished state: index 4, final exp and capital, all
	/// headers shown and every card in move mode 3, which the group methods treat as done.
	/// </summary>
	public void effect_all_end()
	{
		m_effect_index = 4;
		int exp = ((m_param.draw_exp == -1) ? m_param.m_info.exp : m_param.draw_exp);
		int capital = ((m_param.draw_capital == -1) ? m_param.m_info.capital : m_param.draw_capital);
		m_stageInfo.update(exp, capital);
		m_scroll_mode = 0;
		// Scrolls to the bottom of the content: a HeightMax of 800 gives 320, and any height of
		// 480 or less gives 0.
		float scrollY = ((!(m_frame.HeightMax <= 480f)) ? (m_frame.HeightMax - 480f) : 0f);
		m_frame.m_scroll.set(0f, scrollY, 0f);
		m_guideBer_mode[0] = 2;
		m_guideBer_mode[1] = 2;
		m_guideBer_mode[2] = 2;
		m_guideBer_mode[3] = 2;
		for (int i = 0; i < m_mvpCord.Count; i++)
		{
			m_mvpCord[i].setMoveMode(3);
		}
		for (int j = 0; j < m_updateCord.Count; j++)
		{
			m_updateCord[j].setMoveMode(3);
		}
		for (int k = 0; k < m_friendCord.Count; k++)
		{
			m_friendCord[k].setMoveMode(3);
		}
		for (int l = 0; l < m_lostCord.Count; l++)
		{
			m_lostCord[l].setMoveMode(3);
		}
	}

	/// <summary>
	/// Returns true while a scroll is starting or running, which holds back the card groups in
	/// main. Mode 1 starts a 20-frame animation of m_frame_pos from 0 to m_scroll_addY and saves
	/// the current scroll. Mode 2 applies saved + animated y, so 100 + 150 ends at 250.
	/// </summary>
	public bool frame_scroll_move()
	{
		if (m_scroll_mode == 1)
		{
			setAnimetionObject_pos(m_frame_pos, 0f, 0f, 0f, 20, 0f, m_scroll_addY, 0f);
			m_scroll_mode = 2;
			m_scroll_saveY = m_frame.m_scroll.y;
			return true;
		}
		if (m_scroll_mode == 2)
		{
			m_animManager.update();
			m_frame.m_scroll.set(0f, m_scroll_saveY + m_frame_pos.m_pos.y, 0f);
			if (m_animManager.isAllEnd())
			{
				m_frame.m_scroll.set(0f, m_scroll_saveY + m_frame_pos.m_pos.y, 0f);
				m_scroll_mode = 0;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true once the mvp group is finished or empty. Otherwise one stage runs per call: the
	/// header slides in over 20 frames, then each card in turn is started with moveset and waited
	/// on with move(), and only after that is the card marked done (mode 3).
	/// </summary>
	public bool mvpCord_move()
	{
		if (m_mvpCord.Count == 0)
		{
			return true;
		}
		// The last card is marked done only after all earlier ones, so checking it alone tells
		// whether the group is finished.
		if (m_mvpCord[m_mvpCord.Count - 1].getMoveMode() == 3)
		{
			return true;
		}
		if (m_guideBer_mode[0] == 0)
		{
			m_effect_pos.m_pos.x = 0f;
			setAnimetionObject_pos(m_effect_pos, 0f, 0f, 0f, 20, 720f, 0f, 0f);
			m_guideBer_mode[0] = 1;
			return false;
		}
		if (m_guideBer_mode[0] == 1)
		{
			m_animManager.update();
			if (m_animManager.isAllEnd())
			{
				m_guideBer_mode[0] = 2;
			}
			return false;
		}
		for (int i = 0; i < m_mvpCord.Count; i++)
		{
			if (m_mvpCord[i].getMoveMode() == 3)
			{
				continue;
			}
			if (m_mvpCord[i].getMoveMode() == 0)
			{
				m_mvpCord[i].moveset(0f, 0f, 2);
				return false;
			}
			if (!m_mvpCord[i].move())
			{
				return false;
			}
			// If the next card's bottom (y + 110) reaches the 480 view height, a scroll of that
			// overflow plus 20 is requested and the effect locks until a tap. A next card at y 460
			// asks for 460 + 110 - 480 + 20 = 110.
			if (i < m_mvpCord.Count - 1 && m_mvpCord[i + 1].getPosY() + 110f >= 480f)
			{
				m_scroll_mode = 1;
				m_scroll_addY = m_mvpCord[i + 1].getPosY() + 110f - 480f + 20f;
				m_effect_lock = true;
			}
			m_mvpCord[i].setMoveMode(3);
		}
		// If a later group exists, its header y is computed the same way draw_frame places it. If
		// the header's bottom (y + 55) reaches 480, a scroll bringing it 20 above the edge, minus
		// the current scroll, is queued. The lock is set either way, so the next group waits for a
		// tap.
		if (m_updateCord.Count >= 1 || m_friendCord.Count >= 1 || m_lostCord.Count >= 1)
		{
			// With 2 mvp cards the level-up header sits at 300 + 220 + 50 = 570, so 570 + 55 - 480
			// + 20 = 165 is requested, less the current scroll.
			float guideY = 300 + m_mvpCord.Count * 110 + ((m_mvpCord.Count <= 0) ? 0 : 50);
			if (m_guideBer_mode[1] == 0 && guideY + 55f >= 480f)
			{
				m_scroll_mode = 1;
				m_scroll_addY = guideY + 55f - 480f + 20f - m_frame.m_scroll.y;
			}
			m_effect_lock = true;
		}
		return true;
	}

	/// <summary>
	/// Same staging as mvpCord_move for the level-up group. When its header finishes sliding in
	/// below an mvp group, it also scrolls by one 110-pixel row.
	/// </summary>
	public bool updateCord_move()
	{
		if (m_updateCord.Count == 0)
		{
			return true;
		}
		if (m_updateCord[m_updateCord.Count - 1].getMoveMode() == 3)
		{
			return true;
		}
		if (m_guideBer_mode[1] == 0)
		{
			m_effect_pos.m_pos.x = 0f;
			setAnimetionObject_pos(m_effect_pos, 0f, 0f, 0f, 20, 720f, 0f, 0f);
			m_guideBer_mode[1] = 1;
			return false;
		}
		if (m_guideBer_mode[1] == 1)
		{
			m_animManager.update();
			if (m_animManager.isAllEnd())
			{
				m_guideBer_mode[1] = 2;
				if (m_mvpCord.Count >= 1)
				{
					m_scroll_mode = 1;
					m_scroll_addY = 110f;
				}
			}
			return false;
		}
		for (int i = 0; i < m_updateCord.Count; i++)
		{
			if (m_updateCord[i].getMoveMode() == 3)
			{
				continue;
			}
			if (m_updateCord[i].getMoveMode() == 0)
			{
				m_updateCord[i].moveset(0f, 0f, 33);
				return false;
			}
			if (!m_updateCord[i].move())
			{
				return false;
			}
			if (i < m_updateCord.Count - 1 && m_updateCord[i + 1].getPosY() + 110f >= 480f)
			{
				m_scroll_mode = 1;
				// Subtracts the current scroll, so the request is the remaining distance rather
				// than an absolute position.
				m_scroll_addY = m_updateCord[i + 1].getPosY() + 110f - 480f + 20f - m_frame.m_scroll.y;
				m_effect_lock = true;
			}
			m_updateCord[i].setMoveMode(3);
		}
		// Looks ahead to the friend header using the heights of the mvp and level-up groups plus
		// their gaps.
		if (m_friendCord.Count >= 1 || m_lostCord.Count >= 1)
		{
			float guideY = 300 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + ((m_mvpCord.Count <= 0) ? 0 : 50) + ((m_updateCord.Count <= 0) ? 0 : 50);
			if (m_guideBer_mode[2] == 0 && guideY + 55f >= 480f)
			{
				m_scroll_mode = 1;
				m_scroll_addY = guideY + 55f - 480f + 20f - m_frame.m_scroll.y;
			}
			m_effect_lock = true;
		}
		return true;
	}

	/// <summary>
	/// Same staging for the friend group; the one-row scroll after its header runs when either
	/// earlier group is non-empty.
	/// </summary>
	public bool friendCord_move()
	{
		if (m_friendCord.Count == 0)
		{
			return true;
		}
		if (m_friendCord[m_friendCord.Count - 1].getMoveMode() == 3)
		{
			return true;
		}
		if (m_guideBer_mode[2] == 0)
		{
			m_effect_pos.m_pos.x = 0f;
			setAnimetionObject_pos(m_effect_pos, 0f, 0f, 0f, 20, 720f, 0f, 0f);
			m_guideBer_mode[2] = 1;
			return false;
		}
		if (m_guideBer_mode[2] == 1)
		{
			m_animManager.update();
			if (m_animManager.isAllEnd())
			{
				m_guideBer_mode[2] = 2;
				if (m_mvpCord.Count >= 1 || m_updateCord.Count >= 1)
				{
					m_scroll_mode = 1;
					m_scroll_addY = 110f;
				}
			}
			return false;
		}
		for (int i = 0; i < m_friendCord.Count; i++)
		{
			if (m_friendCord[i].getMoveMode() == 3)
			{
				continue;
			}
			if (m_friendCord[i].getMoveMode() == 0)
			{
				m_friendCord[i].moveset(0f, 0f, 2);
				return false;
			}
			if (!m_friendCord[i].move())
			{
				return false;
			}
			if (i < m_friendCord.Count - 1 && m_friendCord[i + 1].getPosY() + 110f >= 480f)
			{
				m_scroll_mode = 1;
				m_scroll_addY = m_friendCord[i + 1].getPosY() + 110f - 480f + 20f - m_frame.m_scroll.y;
				m_effect_lock = true;
			}
			m_friendCord[i].setMoveMode(3);
		}
		// Only the lost group can follow; its header y adds all three earlier groups and their
		// gaps.
		if (m_lostCord.Count >= 1)
		{
			float guideY = 300 + m_mvpCord.Count * 110 + m_updateCord.Count * 110 + m_friendCord.Count * 110 + ((m_mvpCord.Count <= 0) ? 0 : 50) + ((m_updateCord.Count <= 0) ? 0 : 50) + ((m_friendCord.Count <= 0) ? 0 : 50);
			if (m_guideBer_mode[3] == 0 && guideY + 55f >= 480f)
			{
				m_scroll_mode = 1;
				m_scroll_addY = guideY + 55f - 480f + 20f - m_frame.m_scroll.y;
			}
			m_effect_lock = true;
		}
		return true;
	}

	/// <summary>
	/// Same staging for the last group. It needs no look-ahead, since nothing follows it.
	/// </summary>
	public bool lostCord_move()
	{
		if (m_lostCord.Count == 0)
		{
			return true;
		}
		if (m_lostCord[m_lostCord.Count - 1].getMoveMode() == 3)
		{
			return true;
		}
		if (m_guideBer_mode[3] == 0)
		{
			m_effect_pos.m_pos.x = 0f;
			setAnimetionObject_pos(m_effect_pos, 0f, 0f, 0f, 20, 720f, 0f, 0f);
			m_guideBer_mode[3] = 1;
			return false;
		}
		if (m_guideBer_mode[3] == 1)
		{
			m_animManager.update();
			if (m_animManager.isAllEnd())
			{
				m_guideBer_mode[3] = 2;
				if (m_mvpCord.Count >= 1 || m_updateCord.Count >= 1 || m_friendCord.Count >= 1)
				{
					m_scroll_mode = 1;
					m_scroll_addY = 110f;
				}
			}
			return false;
		}
		for (int i = 0; i < m_lostCord.Count; i++)
		{
			if (m_lostCord[i].getMoveMode() == 3)
			{
				continue;
			}
			if (m_lostCord[i].getMoveMode() == 0)
			{
				m_lostCord[i].moveset(0f, 0f, 33);
				return false;
			}
			if (!m_lostCord[i].move())
			{
				return false;
			}
			if (i < m_lostCord.Count - 1 && m_lostCord[i + 1].getPosY() + 110f >= 480f)
			{
				m_scroll_mode = 1;
				m_scroll_addY = m_lostCord[i + 1].getPosY() + 110f - 480f + 20f - m_frame.m_scroll.y;
				m_effect_lock = true;
			}
			m_lostCord[i].setMoveMode(3);
		}
		return true;
	}

	public override void fiexdMain()
	{
	}

	/// <summary>
	/// The relief and force buttons are drawn only in state 0 with the event running and effects
	/// done; the caution is drawn last so it sits on top.
	/// </summary>
	public override void draw()
	{
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_quest.png", 0f, 0f, 720f, 480f, 0f, Matrix44.identity());
		m_frame.draw();
		m_nextButton.draw();
		if (m_raid_state == 0 && m_event_end == 0 && m_effect_end)
		{
			m_reliefButton.draw();
			m_forceButton.draw();
		}
		if (m_caution != null)
		{
			m_caution.draw();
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

	public int main_frame(ValteRioInput input)
	{
		return 0;
	}

	/// <summary>
	/// Draws the frame contents, called by m_frame with the frame offset. In states 1 and 2 each
	/// group's header is hidden in mode 0, slides with m_effect_pos in mode 1 and is fixed in mode
	/// 2; its cards are drawn only in mode 2.
	/// </summary>
	public void draw_frame(Vector3 pos)
	{
		m_ber.Draw();
		m_berText.Draw();
		m_stageInfo.draw();
		if (m_raid_state == 1 || m_raid_state == 2)
		{
			// Pushes the groups down by 40 in state 2 while the event runs, or 100 once it has
			// ended, matching the offsets used by the add methods.
			float achievement_pos = 0f;
			m_result_anim.Update();
			if (m_event_end == 0)
			{
				// The stage name strip appears once the result animation has finished its first
				// step.
				if (m_effect_index != 0)
				{
					ValteRio2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 30f, 0f, Matrix44.createTranslate(0f, 50f, 11f), 0f, 0f, 0f, 1f, 0f, 0f);
					ValteRio2DManager.drawText(m_param.m_info.name, 360f, 55f, 12f, Color.white, 10f, 10f, TextAnchor.UpperCenter);
				}
				m_result_anim.Draw();
				if (m_raid_state == 2)
				{
					achievement_pos = 40f;
				}
			}
			else if (m_raid_state == 2)
			{
				achievement_pos = 100f;
			}
			if (m_mvpCord.Count > 0)
			{
				if (m_guideBer_mode[0] != 0)
				{
					m_guideBer.drawSetSequenceAndTime(30, 0f, Matrix44.createTranslate((m_guideBer_mode[0] == 2) ? 0f : (-720f + m_effect_pos.m_pos.x), 300f + achievement_pos, 0f));
				}
				if (m_guideBer_mode[0] == 2)
				{
					for (int i = 0; i < m_mvpCord.Count; i++)
					{
						m_mvpCord[i].draw();
					}
				}
			}
			if (m_updateCord.Count > 0)
			{
				float updateY = 0f;
				// Header y follows the same stacking as addLvUp_Object minus 50, so each header
				// sits 50 above its first card.
				updateY = 300f + achievement_pos + (float)(m_mvpCord.Count * 110) + ((m_mvpCord.Count <= 0) ? 0 : 50);
				if (m_guideBer_mode[1] != 0)
				{
					m_guideBer.drawSetSequenceAndTime(11, 0f, Matrix44.createTranslate((m_guideBer_mode[1] == 2) ? 0f : (-720f + m_effect_pos.m_pos.x), updateY, 0f));
				}
				if (m_guideBer_mode[1] == 2)
				{
					for (int j = 0; j < m_updateCord.Count; j++)
					{
						m_updateCord[j].draw();
					}
				}
			}
			if (m_friendCord.Count > 0)
			{
				float friendY = 0f;
				friendY = 300f + achievement_pos + (float)(m_mvpCord.Count * 110) + (float)(m_updateCord.Count * 110) + ((m_mvpCord.Count <= 0) ? 0 : 50) + ((m_updateCord.Count <= 0) ? 0 : 50);
				if (m_guideBer_mode[2] != 0)
				{
					m_guideBer.drawSetSequenceAndTime(12, 0f, Matrix44.createTranslate((m_guideBer_mode[2] == 2) ? 0f : (-720f + m_effect_pos.m_pos.x), friendY, 0f));
				}
				if (m_guideBer_mode[2] == 2)
				{
					for (int k = 0; k < m_friendCord.Count; k++)
					{
						m_friendCord[k].draw();
					}
				}
			}
			if (m_lostCord.Count > 0)
			{
				float lostY = 0f;
				lostY = 300f + achievement_pos + (float)(m_mvpCord.Count * 110) + (float)(m_updateCord.Count * 110) + (float)(m_friendCord.Count * 110) + ((m_mvpCord.Count <= 0) ? 0 : 50) + ((m_updateCord.Count <= 0) ? 0 : 50) + ((m_friendCord.Count <= 0) ? 0 : 50);
				if (m_guideBer_mode[3] != 0)
				{
					m_guideBer.drawSetSequenceAndTime(27, 0f, Matrix44.createTranslate((m_guideBer_mode[3] == 2) ? 0f : (-720f + m_effect_pos.m_pos.x), lostY, 0f));
				}
				if (m_guideBer_mode[3] == 2)
				{
					for (int l = 0; l < m_lostCord.Count; l++)
					{
						m_lostCord[l].draw();
					}
				}
			}
		}
		if (m_raid_state == 0)
		{
			if (m_event_end == 0)
			{
				m_result_anim.Update();
				m_result_anim.Draw();
			}
			if (m_effect_end)
			{
				if (m_event_end == 0)
				{
					ValteRio2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 30f, 0f, Matrix44.createTranslate(0f, 50f, 11f), 0f, 0f, 0f, 1f, 0f, 0f);
					ValteRio2DManager.drawText(m_param.m_info.name, 360f, 55f, 12f, Color.white, 10f, 10f, TextAnchor.UpperCenter);
					m_time_anim.Update();
					m_time_anim.Draw();
					// Each text is drawn twice: first in black shifted 2 pixels right and down as
					// a shadow, then in colour on top.
					ValteRio2DManager.drawText("逃走為止 ", 167f, 315f, 10f, Color.black, 14f, 14f, TextAnchor.UpperLeft);
					ValteRio2DManager.drawText("逃走為止 ", 165f, 313f, 10f, Color.white, 14f, 14f, TextAnchor.UpperLeft);
					// Hours are printed unpadded and minutes and seconds with two digits, so 1 h 5
					// min 9 s shows as 1:05:09.
					ValteRio2DManager.drawText(m_time.Hours + ":" + string.Format("{0:00}", m_time.Minutes) + ":" + string.Format("{0:00}", m_time.Seconds), 337f, 315f, 10f, Color.black, 14f, 14f, TextAnchor.UpperLeft);
					ValteRio2DManager.drawText(m_time.Hours + ":" + string.Format("{0:00}", m_time.Minutes) + ":" + string.Format("{0:00}", m_time.Seconds), 335f, 313f, 10f, Color.yellow, 14f, 14f, TextAnchor.UpperLeft);
				}
				if (m_screen_change == 0)
				{
					float offsetY = 0f;
					m_guideBer.drawSetSequenceAndTime(28, 0f, Matrix44.createTranslate(0f, 260f + offsetY + 100f, 0f));
					// The heading shows the level of the first boss row and is skipped when there
					// are no rows.
					if (m_raid_boss_infoObj.Count != 0 && m_raid_boss_infoObj[0] != null)
					{
						ValteRio2DManager.drawText("【Lv" + m_raid_boss_infoObj[0].m_level + "】襲擊Boss資訊", 282f, 280f + offsetY + 100f, 0f, Color.black, 14f, 14f, TextAnchor.MiddleCenter);
						ValteRio2DManager.drawText("【Lv" + m_raid_boss_infoObj[0].m_level + "】襲擊Boss資訊", 280f, 278f + offsetY + 100f, 0f, Color.yellow, 14f, 14f, TextAnchor.MiddleCenter);
					}
					for (int i = 0; i < m_raid_boss_infoObj.Count; i++)
					{
						// Rows are repositioned every frame at 410 + 110 per row, overriding the
						// positions set by the connection callbacks.
						m_raid_boss_infoObj[i].m_pos = new Vector2(10f, (float)(310 + i * 110) + offsetY + 100f);
						m_raid_boss_infoObj[i].update();
						m_raid_boss_infoObj[i].draw();
					}
					if (m_friendCord.Count > 0)
					{
						float friendY = 0f;
						// In state 0 the friend cards are laid out again each frame below the boss
						// rows: with 3 rows the header is at 360 + 330 + 50 = 740 and the cards
						// start 50 lower, at 790.
						friendY = 360f + offsetY + (float)(m_raid_boss_infoObj.Count * 110) + ((m_raid_boss_infoObj.Count <= 0) ? 0 : 50);
						m_guideBer.drawSetSequenceAndTime(12, 0f, Matrix44.createTranslate(0f, friendY, 0f));
						for (int friendIndex = 0; friendIndex < m_friendCord.Count; friendIndex++)
						{
							m_friendCord[friendIndex].setPos(-720f, friendY + 50f + (float)friendIndex * 110f);
							m_friendCord[friendIndex].draw();
						}
					}
					if (m_lostCord.Count > 0)
					{
						float lostY = 0f;
						lostY = 360f + offsetY + (float)(m_raid_boss_infoObj.Count * 110) + (float)(m_friendCord.Count * 110) + ((m_raid_boss_infoObj.Count <= 0) ? 0 : 50) + ((m_friendCord.Count <= 0) ? 0 : 50);
						m_guideBer.drawSetSequenceAndTime(27, 0f, Matrix44.createTranslate(0f, lostY, 0f));
						for (int lostIndex = 0; lostIndex < m_lostCord.Count; lostIndex++)
						{
							m_lostCord[lostIndex].setPos(-720f, lostY + 50f + (float)lostIndex * 110f);
							m_lostCord[lostIndex].draw();
						}
					}
				}
				else
				{
					// After a relief request, the relief target rows replace the boss list and are
					// drawn with draw4, 110 apart starting at 410.
					m_guideBer.drawSetSequenceAndTime(28, 0f, Matrix44.createTranslate(0f, 360f, 0f));
					ValteRio2DManager.drawText("對以下使用者發出支援請求", 282f, 380f, 0f, Color.black, 14f, 14f, TextAnchor.MiddleCenter);
					ValteRio2DManager.drawText("對以下使用者發出支援請求", 280f, 378f, 0f, Color.yellow, 14f, 14f, TextAnchor.MiddleCenter);
					for (int j = 0; j < m_relief_infoObj.Count; j++)
					{
						m_relief_infoObj[j].m_pos = new Vector2(10f, 410 + j * 110);
						m_relief_infoObj[j].update();
						m_relief_infoObj[j].draw4();
					}
				}
			}
		}
		// The capital label shows only during step 1 and the exp label only during step 2.
		if (m_effect_index == 1)
		{
			m_capital_anim.Update();
			m_capital_anim.Draw();
		}
		else if (m_effect_index == 2)
		{
			m_exp_anim.Update();
			m_exp_anim.Draw();
		}
	}

	/// <summary>
	/// Queues a non-looping animation on m_animManager that starts at (px, py, pz) and reaches (ex,
	/// ey, ez) at the given frame. Its values are pushed into the linked TransObject, which the
	/// callers read as the current offset.
	/// </summary>
	private void setAnimetionObject_pos(TransObject pos, float px, float py, float pz, int frame, float ex, float ey, float ez)
	{
		ValteRioAnimetionObject resAnimetionObject = new ValteRioAnimetionObject(new Vector4(px, py, pz, 1f), new Vector4(0f, 0f, 0f, 0f), new Vector4(1f, 1f, 1f, 1f), new Vector4(0.5f, 0.5f, 0.5f, 1f));
		resAnimetionObject.addTransAnim(new ValteRioAnimetionObject.KeyState(frame, new Vector4(ex, ey, ez, 0f)));
		resAnimetionObject.m_linkObject = pos;
		resAnimetionObject.isLoop = false;
		m_animManager.addObject(new ValteRioAnimObjManager.ListObject(resAnimetionObject, true));
		m_animManager.linkUpdate();
	}

	/// <summary>
	/// Ends the battle on the server, filling the stored raid boss request with the user and ticket
	/// ids. On success it updates the user's capital, stores the full response and sets
	/// m_raid_state from it. A null or unsuccessful response leaves every field unchanged.
	/// </summary>
	private NetworkThreadObject createEndThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => {
			PrilaLio.GameConnectProt.raid_boss_end_Q raid_boss_end_Q = m_param.m_requestRaidBoss;
			raid_boss_end_Q.user_id = LocalSaveData.getUserID();
			raid_boss_end_Q.ticket_id = LocalSaveData.getTicketID();
			return raid_boss_end_Q;
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.raid_boss_end_R raid_boss_end_R = (PrilaLio.GameConnectProt.raid_boss_end_R)r;
			if (raid_boss_end_R.success != 1)
			{
				return;
			}
			// The old total is kept in m_capital_before before the capital carried by the request
			// is added.
			GlobalDatas.m_userdata.m_capital_before = GlobalDatas.m_userdata.m_capital;
			GlobalDatas.m_userdata.m_capital += m_param.m_requestRaidBoss.capital;
			for (int k = 0; k < raid_boss_end_R.mvp_num; k++)
			{
				ValteRioDebugLogSystem.debugLog("MVP user_id：" + raid_boss_end_R.mvp_user_id);
			}
			ValteRioDebugLogSystem.debugLog("發現者 user_id：" + raid_boss_end_R.discoverer_unit_id);
			for (int l = 0; l < raid_boss_end_R.participation_num; l++)
			{
				ValteRioDebugLogSystem.debugLog("参加者 user_id：" + raid_boss_end_R.participation_unit_id);
			}
			ValteRioDebugLogSystem.debugLog("獎勵卡片Check------------");
			if (raid_boss_end_R.discoverer_cord[0] != null)
			{
				ValteRioDebugLogSystem.debugLog("發現者獎勵：" + raid_boss_end_R.discoverer_cord[0].card_id);
			}
			if (raid_boss_end_R.participation_cord[0] != null)
			{
				ValteRioDebugLogSystem.debugLog("参加者獎勵：" + raid_boss_end_R.participation_cord[0].card_id);
			}
			if (raid_boss_end_R.mvp_cord[0] != null)
			{
				ValteRioDebugLogSystem.debugLog("MVP獎勵：" + raid_boss_end_R.mvp_cord[0].card_id);
			}
			ValteRioDebugLogSystem.debugLog("------------------------------");
			m_raid_boss_end_info = raid_boss_end_R;
			// This is the value that init and main later branch on.
			m_raid_state = raid_boss_end_R.state;
			LocalSaveData.deleteTicketID();
		}), m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, true, "※結果顯示無存在的可能性。");
	}

	/// <summary>
	/// Asks whether the boss event is still running. The ticket is deleted before anything else,
	/// even for a null response. Flag 4 sets m_event_end to 1, flags 0 to 3 set it to 0, and any
	/// other value leaves it as it was; a failed cast is swallowed by the catch.
	/// </summary>
	private NetworkThreadObject createRaidbossStatecheckThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.raid_boss_state_check_Q
		{
			user_id = LocalSaveData.getUserID(),
			ticket_id = LocalSaveData.getTicketID(),
			raid_boss_id = m_param.m_requestRaidBoss.raid_boss_id
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			LocalSaveData.deleteTicketID();
			try
			{
				if (r == null)
				{
					return;
				}
				PrilaLio.GameConnectProt.raid_boss_state_check_R raid_boss_state_check_R = (PrilaLio.GameConnectProt.raid_boss_state_check_R)r;
				if (raid_boss_state_check_R.flag == 0)
				{
					m_event_end = 0;
				}
				if (raid_boss_state_check_R.flag == 1)
				{
					m_event_end = 0;
				}
				if (raid_boss_state_check_R.flag == 2)
				{
					m_event_end = 0;
				}
				if (raid_boss_state_check_R.flag == 3)
				{
					m_event_end = 0;
				}
				if (raid_boss_state_check_R.flag == 4)
				{
					m_event_end = 1;
				}
			}
			catch (Exception)
			{
			}
		}), m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, true, "※結果顯示無存在的可能性。");
	}

	/// <summary>
	/// Loads the boss detail: it rebuilds the boss rows and sets the remaining time from the
	/// response.
	/// </summary>
	private NetworkThreadObject createRaidBossDetaileThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_raid_boss_detail_Q
		{
			user_id = LocalSaveData.getUserID(),
			raid_boss_id = m_param.m_requestRaidBoss.raid_boss_id
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.get_raid_boss_detail_R get_raid_boss_detail_R = (PrilaLio.GameConnectProt.get_raid_boss_detail_R)r;
			if (get_raid_boss_detail_R.success != 1)
			{
				return;
			}
			m_raid_boss_infoObj.Clear();
			for (int i = 0; i < get_raid_boss_detail_R.num; i++)
			{
				QuestInfoObject questInfoObject = new QuestInfoObject(i, get_raid_boss_detail_R);
				questInfoObject.m_pos = new Vector2(10f, 520 + i * 110);
				m_raid_boss_infoObj.Add(questInfoObject);
			}
			// The time string is read as HHMMSS from its first six characters, so "012530" gives 1
			// h 25 min 30 s. int.Parse throws on shorter or non-numeric text, and this callback
			// has no catch of its own.
			char[] value = get_raid_boss_detail_R.time.ToCharArray();
			int hours = int.Parse(new string(value, 0, 2));
			int minutes = int.Parse(new string(value, 2, 2));
			int seconds = int.Parse(new string(value, 4, 2));
			m_time = new TimeSpan(hours, minutes, seconds);
		}), m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, true, "※結果顯示無存在的可能性。");
	}

	/// <summary>
	/// Stores the connection and check values that select the relief button's behaviour and art;
	/// nothing changes unless success is 1.
	/// </summary>
	private NetworkThreadObject createRaidBossConnectionThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.raid_connection_Q
		{
			user_id = LocalSaveData.getUserID(),
			raid_boss_id = m_param.m_requestRaidBoss.raid_boss_id
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.raid_connection_R raid_connection_R = (PrilaLio.GameConnectProt.raid_connection_R)r;
			if (raid_connection_R.success != 1)
			{
				return;
			}
			m_connection = raid_connection_R.connection;
			m_relief = raid_connection_R.check;
		}), m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, true, "※結果顯示無存在的可能性。");
	}

	/// <summary>
	/// Loads the user's save data and hands the first entry to createDataToServer; any exception,
	/// including from a bad cast or an empty array, is swallowed.
	/// </summary>
	private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.load_save_data_Q
		{
			user_id = LocalSaveData.getUserID()
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			try
			{
				if (r != null)
				{
					PrilaLio.GameConnectProt.load_save_data_R load_save_data_R = (PrilaLio.GameConnectProt.load_save_data_R)r;
					GlobalDatas.m_userdata.createDataToServer(load_save_data_R.save_data[0]);
				}
			}
			catch (Exception)
			{
			}
		}), m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Requests friend info for the user's own id and copies friend_max and friend_num from the
	/// first entry; an empty array leaves them unchanged.
	/// </summary>
	private NetworkThreadObject createLoadFriendInfo(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_info_Q
		{
			user_id = LocalSaveData.getUserID(),
			friend_id_array = new int[1]
			{
				LocalSaveData.getUserID()
			},
			num = 1
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			try
			{
				if (r == null)
				{
					return;
				}
				PrilaLio.GameConnectProt.get_friend_info_R get_friend_info_R = (PrilaLio.GameConnectProt.get_friend_info_R)r;
				if (get_friend_info_R.friend_array.Length == 0)
				{
					return;
				}
				GlobalDatas.m_userdata.m_friend_max = get_friend_info_R.friend_array[0].friend_max;
				GlobalDatas.m_userdata.m_friend_num = get_friend_info_R.friend_array[0].friend_num;
			}
			catch (Exception)
			{
			}
		}), m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, true, "※結果顯示無存在的可能性。");
	}

	/// <summary>
	/// Final thread with no request: its success callback deletes the ticket and saves global data,
	/// swallowing any exception from the save.
	/// </summary>
	private NetworkThreadObject createEndCall()
	{
		return new NetworkThreadObject(() => null, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			LocalSaveData.deleteTicketID();
			try
			{
				GlobalDatas.saveFunc();
			}
			catch (Exception)
			{
			}
		}), m_manager.createErrorCall(delegate
		{
		}), true, 0, 0, false, string.Empty);
	}

	/// <summary>
	/// Starts the relief request flow. With the dummy flag set, it switches straight to the relief
	/// list layout, sized 450 plus 110 per row. Otherwise it chains a ticket fetch, the friend list
	/// request and a closing thread; the ticket fetch's callback sets m_connect_end back to 1.
	/// </summary>
	private void connect_reliefRequest()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS)
		{
			m_connect_end = 1;
			m_relief = 1;
			m_screen_change = 1;
			m_frame.setWindowSize(720f, 480f, 720f, 450 + m_relief_infoObj.Count * 110);
			m_frame.m_scroll.set(0f, 0f, 0f);
			SpriteAnimeObject reliefAnime = new SpriteAnimeObject();
			reliefAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			reliefAnime.ChangeSeq(22);
			m_reliefButton.setSpriteAnime(reliefAnime);
			m_reliefButton.Pos.Set(630f, 290f, 0f);
			m_reliefButton.noTouchIndex = 22;
			m_reliefButton.onTouchIndex = 23;
		}
		else
		{
			m_manager.connectStart(LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS, delegate
			{
				m_connect_end = 1;
			}, false, string.Empty), createFriendThread(NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS), NetworkThread.createDummeyThread(m_manager, null));
		}
	}

	/// <summary>
	/// Checks that the user has friends before asking for relief. With friends it queues the relief
	/// request; with none it shows a caution, marks relief as used and swaps the button and title
	/// art. On null, failure or error it deletes the ticket and unblocks main.
	/// </summary>
	private NetworkThreadObject createFriendThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_friend_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				LocalSaveData.deleteTicketID();
				m_connect_end = 1;
				return;
			}
			PrilaLio.GameConnectProt.get_friend_list_R get_friend_list_R = (PrilaLio.GameConnectProt.get_friend_list_R)r;
			if (get_friend_list_R.success == 0)
			{
				LocalSaveData.deleteTicketID();
				m_connect_end = 1;
				return;
			}
			if (get_friend_list_R.num > 0)
			{
				m_manager.addConnectObject(creatRreliefrequestThread(dummy));
				return;
			}
			m_caution = CautionObject.createCheckBoxObject("沒有發現好友。", "OK", delegate
			{
				m_caution = null;
			});
			LocalSaveData.deleteTicketID();
			m_connect_end = 1;
			m_relief = 1;
			SpriteAnimeObject reliefAnime = new SpriteAnimeObject();
			reliefAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			reliefAnime.ChangeSeq(22);
			m_reliefButton.setSpriteAnime(reliefAnime);
			m_reliefButton.Pos.Set(630f, 290f, 0f);
			m_reliefButton.noTouchIndex = 22;
			m_reliefButton.onTouchIndex = 23;
			m_berText.ChangeSeq(53);
			m_berText.Update();
		}), m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			m_connect_end = 1;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Sends the relief request and fills m_relief_infoObj with one row per entry, then queues
	/// createEndCall2 to finish. A failure deletes the ticket and unblocks main.
	/// </summary>
	private NetworkThreadObject creatRreliefrequestThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.relief_request_Q
		{
			user_id = LocalSaveData.getUserID(),
			ticket_id = LocalSaveData.getTicketID(),
			raid_boss_id = m_param.m_requestRaidBoss.raid_boss_id
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			try
			{
				if (r == null)
				{
					LocalSaveData.deleteTicketID();
					m_connect_end = 1;
					return;
				}
				PrilaLio.GameConnectProt.relief_request_R relief_request_R = (PrilaLio.GameConnectProt.relief_request_R)r;
				m_raid_boss_infoObj.Clear();
				for (int i = 0; i < relief_request_R.num; i++)
				{
					QuestInfoObject questInfoObject = new QuestInfoObject(i, relief_request_R);
					questInfoObject.m_pos = new Vector2(10f, 300 + i * 110);
					m_relief_infoObj.Add(questInfoObject);
				}
				m_manager.addConnectObject(createEndCall2());
			}
			catch (Exception)
			{
				LocalSaveData.deleteTicketID();
				m_connect_end = 1;
			}
		}), m_manager.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			m_connect_end = 1;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Finishes the relief request: it deletes the ticket, saves, unblocks main, marks relief as
	/// used and shows the relief list. The frame is resized to 450 plus 110 per row (4 rows give
	/// 890) and scrolled to the top.
	/// </summary>
	private NetworkThreadObject createEndCall2()
	{
		return new NetworkThreadObject(() => null, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			LocalSaveData.deleteTicketID();
			try
			{
				GlobalDatas.saveFunc();
			}
			catch (Exception)
			{
			}
			m_connect_end = 1;
			m_relief = 1;
			m_screen_change = 1;
			m_frame.setWindowSize(720f, 480f, 720f, 450 + m_relief_infoObj.Count * 110);
			SpriteAnimeObject reliefAnime = new SpriteAnimeObject();
			reliefAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			reliefAnime.ChangeSeq(22);
			m_reliefButton.setSpriteAnime(reliefAnime);
			m_reliefButton.Pos.Set(630f, 290f, 0f);
			m_reliefButton.noTouchIndex = 22;
			m_reliefButton.onTouchIndex = 23;
			m_berText.ChangeSeq(53);
			m_berText.Update();
			m_frame.m_scroll.set(0f, 0f, 0f);
		}), m_manager.createErrorCall(delegate
		{
		}), true, 0, 0, false, string.Empty);
	}

	/// <summary>
	/// Requests the campaign state and swaps a null response for an empty one. The scene change to
	/// MainWindow plus WebMenu is queued on ValteRioSceneManager.m_callBack instead of being made
	/// inside this callback. On error it only unblocks main.
	/// </summary>
	private NetworkThreadObject createCampaignStateThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.get_campaign_state_Q
		{
			user_id = LocalSaveData.getUserID(),
			flag = 0
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				r = new PrilaLio.GameConnectProt.get_campaign_state_R();
			}
			PrilaLio.GameConnectProt.get_campaign_state_R temp = (PrilaLio.GameConnectProt.get_campaign_state_R)r;
			ValteRioSceneManager.m_callBack.Add(delegate
			{
				int raidBossEventID = 0;
				raidBossEventID = GameEventObject.createObject(temp).getRaidBossEventID();
				m_manager.clearAddScene(new MainWindow(m_manager, false, true), new WebMenu(false, m_manager, NetworkConnectList.RAID_BOSS, raidBossEventID));
			});
		}), m_manager.createErrorCall(delegate
		{
			m_connect_end = 1;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Link target for setAnimetionObject_pos: it receives the animated vector in updateAnim, and
	/// the scroll and header slide code reads it through m_pos.
	/// </summary>
	public class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface
	{
		public Vector3 m_pos = default(Vector3);

		public void updateAnim(ValteRioAnimetionObject obj)
		{
			m_pos = obj.getValteRioVector3(0);
		}
	}
}
