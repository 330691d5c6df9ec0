/*
 * Shows one stage's detail screen and starts its battle. createObjectNormal or
 * createObjectRaidboss fills the quest panel (setupQuest) and the sortie force panel
 * (setupStatus), and _init hangs every element under one of the slide nodes, whose translate
 * animations carry the panels in and out. Each frame _main advances the elements and reads
 * touches. A start tap that passes isStartCheck plays the start effect with input locked by
 * m_wait; then startBattle lets the player pick a helper from the shared static m_friendList, and
 * connectStart hands MenuScene a ticket thread and a quest_start or raid_boss_start thread. A
 * success reply subtracts the EN and replaces the scene with a BattleScene, while a null reply or
 * an error clears m_wait so the screen takes input again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using static Guerrilla;

/// <summary>
/// ステージ詳細. 上にステージ、左に出撃する部隊、右にクエスト情報、下に報酬ボタン、右下に開始ボタン.
/// 開始ボタンで EN・倉庫・部隊をチェックし、助っ人を選んで quest_start（レイドは raid_boss_start）を送り、
/// 成功したらバトルへ移る. 戻りは各パネルが外へ抜けたところで終わる
/// </summary>
public class QuestDetailsObject : GGeneObjectInterface
{
	/// <summary>
	/// 助っ人の候補. 一度取ったら使い回し、バトルやフレンドの変更で null に戻して取り直す
	/// </summary>
	public static List<FriendData_Quest> m_friendList = null;

	/// <summary>
	/// 最後に取ったキャンペーン状態
	/// </summary>
	public static get_campaign_state_R m_campaignState = null;

	//親
	public ValteRio_Object info_Node	= new ValteRio_Object(new ValteRio.Math.Vector3(0, -60, 0), new ValteRio.Math.Vector3(1, 1, 1), 0);
	/// <summary>
	/// Each node is the parent of one panel. Its start position equals the first key of its
	/// animation in _init, so the panel starts where that animation begins: left_Node at -400
	/// matches qd_leftAnime's first key (-400, 0).
	/// </summary>
	public ValteRio_Object left_Node	= new ValteRio_Object(new ValteRio.Math.Vector3(-400, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0);
	public ValteRio_Object right_Node	= new ValteRio_Object(new ValteRio.Math.Vector3(720, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0);
	public ValteRio_Object upper_Node	= new ValteRio_Object(new ValteRio.Math.Vector3(0, -100, 0), new ValteRio.Math.Vector3(1, 1, 1), 0);
	public ValteRio_Object lower_Node	= new ValteRio_Object(new ValteRio.Math.Vector3(0, 480, 0), new ValteRio.Math.Vector3(1, 1, 1), 0);
	public ValteRio_Object start_Node	= new ValteRio_Object(new ValteRio.Math.Vector3(720, 380, 0), new ValteRio.Math.Vector3(1, 1, 1), 0);
	public ValteRio_Object logo_Node	= new ValteRio_Object(new ValteRio.Math.Vector3(720, 60, 0), new ValteRio.Math.Vector3(1, 1, 1), 0);
	public ValteRio_Object bg_Node		= new ValteRio_Object(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0);

	/// <summary>
	/// These are built in _init. setAnimeMode puts them in mode 0 when the screen is restored and
	/// mode 1 when another scene is added or the screen returns.
	/// </summary>
	public ValteRio_TransAnimeObject qd_infoAnime;
	public ValteRio_TransAnimeObject qd_leftAnime;
	public ValteRio_TransAnimeObject qd_rightAnime;
	public ValteRio_TransAnimeObject qd_upperAnime;
	public ValteRio_TransAnimeObject qd_lowerAnime;
	public ValteRio_TransAnimeObject qd_startAnime;
	public ValteRio_TransAnimeObject qd_logoAnime;
	public ValteRio_TransAnimeObject bg_Anime;

	//背景エフェクト
	public ValteRio_AnimeObject qd_bg = createAnime(0, 0, 20);

	//ステージ名
	public QuestOneObject stage;

	//左：部隊
	public ValteRio_AnimeObject qd_status = createAnime(20, 110, 21);
	/// <summary>
	/// The sprites start with the path "nopath"; setupStatus sets the real thumbnail paths.
	/// </summary>
	public ValteRio_Sprite qd_UnitLeader = createSprite(40, 150, 90);
	public ValteRio_Sprite qd_leader = createSprite(140, 150, 90);
	public ValteRio_Sprite qd_UnitOp = createSprite(240, 150, 60);
	public ValteRio_Sprite qd_UnitInfo = createSprite(40, 250, 120);
	public ValteRio_AnimeObject qd_group = createAnime(300, 120, 44);
	public ValteRio_TextObject qd_infomation = createText(30, 10, "部隊", TextAnchor.MiddleLeft);
	public ValteRio_TextObject qd_power = createText(180, 265, "0", TextAnchor.MiddleLeft);

	//右：クエスト情報
	public ValteRio_AnimeObject qd_questdata = createAnime(400, 110, 22);
	public ValteRio_AnimeObject qd_record = createAnime(420, 120, 5);
	public ValteRio_AnimeObject qd_item = createAnime(400, 290, 23);
	public ValteRio_AnimeObject qd_water = createAnime(640, 120, 24);
	public ValteRio_AnimeObject qd_space = createAnime(640, 120, 25);
	public ValteRio_AnimeObject qd_gound = createAnime(640, 120, 26);
	/// <summary>
	/// Digits are sequences of quest3.bytes: sequence 44 draws 0 and 44 + d draws the digit d.
	/// Neighbouring digits are 13 pixels apart.
	/// </summary>
	public ValteRio_AnimeObject qd_level_left = createAnime(560, 160, 44);
	public ValteRio_AnimeObject qd_level_right = createAnime(573, 160, 44);
	public ValteRio_AnimeObject qd_en_100 = createAnime(547, 195, 44);
	public ValteRio_AnimeObject qd_en_010 = createAnime(560, 195, 44);
	public ValteRio_AnimeObject qd_en_001 = createAnime(573, 195, 44);
	/// <summary>
	/// The nine play-count digits run from hundred-millions at x 469 to ones at x 573.
	/// </summary>
	public ValteRio_AnimeObject qd_playnum_100000000 = createAnime(469, 230, 44);
	public ValteRio_AnimeObject qd_playnum_010000000 = createAnime(482, 230, 44);
	public ValteRio_AnimeObject qd_playnum_001000000 = createAnime(495, 230, 44);
	public ValteRio_AnimeObject qd_playnum_000100000 = createAnime(508, 230, 44);
	public ValteRio_AnimeObject qd_playnum_000010000 = createAnime(521, 230, 44);
	public ValteRio_AnimeObject qd_playnum_000001000 = createAnime(534, 230, 44);
	public ValteRio_AnimeObject qd_playnum_000000100 = createAnime(547, 230, 44);
	public ValteRio_AnimeObject qd_playnum_000000010 = createAnime(560, 230, 44);
	public ValteRio_AnimeObject qd_playnum_000000001 = createAnime(573, 230, 44);
	public ValteRio_AnimeObject qd_right_effect = createAnime(560, 330, 27);
	public ValteRio_AnimeObject qd_left_effect = createAnime(420, 330, 27);
	public ValteRio_AnimeObject qd_hard = createAnime(420, 330, 28);
	/// <summary>
	/// createTouch doubles its arguments, so this is a 120 by 40 area. It is rooted at qd_hard, so
	/// it moves with the hard button.
	/// </summary>
	public ValteRio_UnityTouchState qd_hard_touch = createTouch(60, 20);

	//ゲリラの残り時間（ゲリラのステージのみ）
	public ValteRio_AnimeObject qd_time;
	/// <summary>
	/// These stay null unless setupQuest gets a Drawer for the stage; _main and _draw use m_time
	/// only while qd_time_flag is set.
	/// </summary>
	public ValteRio_AnimeObject qd_timebar1;
	public ValteRio_AnimeObject qd_timebar2;
	public ValteRio_AnimeObject qd_time000001;
	public ValteRio_AnimeObject qd_time000010;
	public ValteRio_AnimeObject qd_time000100;
	public ValteRio_AnimeObject qd_time001000;
	public ValteRio_AnimeObject qd_time010000;
	public ValteRio_AnimeObject qd_time100000;
	private Drawer m_time;

	//下：報酬・ボス
	public ValteRio_AnimeObject qd_lower = createAnime(40, 0, 29);
	public ValteRio_UnityTouchState qd_lower_touch = createTouch(80, 25);

	//開始ボタン
	public ValteRio_AnimeObject qd_start = createAnime(0, 0, 30);
	public ValteRio_AnimeObject qd_start_effect = createAnime(0, 0, 31);
	public ValteRio_UnityTouchState qd_start_touch = createTouch(80, 40);

	//シリーズのロゴ
	public ValteRio_Sprite qd_logo = new ValteRio_Sprite(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(0.5f, 0.5f, 1), 0, "tex/logo/logo_01.png", 216, 96, new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1), true);

	public EN_GP_Drawer m_enDrawer = new EN_GP_Drawer();

	/// <summary>
	/// The flags choose which optional elements _main updates and _draw draws. setupQuest sets
	/// them; qd_start_effect_flag is set by a start tap.
	/// </summary>
	public bool qd_time_flag;
	public bool qd_record_flag;
	public bool qd_start_effect_flag;
	public bool qd_water_flag;
	public bool qd_space_flag;
	public bool qd_ground_flag;
	public bool qd_level_left_flag;
	public bool qd_level_right_flag;
	public bool qd_en_100_flag;
	public bool qd_en_010_flag;
	public bool qd_en_001_flag;
	/// <summary>
	/// qd_playnum_1 gates the ones digit and qd_playnum_9 the hundred-millions digit.
	/// </summary>
	public bool qd_playnum_1;
	public bool qd_playnum_2;
	public bool qd_playnum_3;
	public bool qd_playnum_4;
	public bool qd_playnum_5;
	public bool qd_playnum_6;
	public bool qd_playnum_7;
	public bool qd_playnum_8;
	public bool qd_playnum_9;

	protected stage_info_base_param m_stage;
	protected bool m_clear;
	protected bool m_hard_clear;
	protected bool m_hardmode;
	/// <summary>
	/// The play count shown; on raid stages it is the participation num.
	/// </summary>
	protected int m_play;
	/// <summary>
	/// A zero-based force index: offset 0 is shown as 第1部隊.
	/// </summary>
	protected int m_forceOffset;

	//レイドボス
	protected bool m_raidboss;
	/// <summary>
	/// "0" is kept on normal stages, and only the raid start request sends it.
	/// </summary>
	protected string m_raidBossID = "0";
	protected get_raid_boss_detail_R m_raidDetail;
	protected get_raid_boss_participation_R m_participation;
	/// <summary>
	/// One entry per boss in the raid detail, empty when the detail is null. The start reply
	/// overwrites the HP values.
	/// </summary>
	protected List<QuestInfoObject> m_bossList;

	//開始の手続き中（助っ人選択・通信）は入力を受けない
	protected bool m_wait;
	/// <summary>
	/// Kept so the selection callback can close the panel it belongs to.
	/// </summary>
	private QuestFriendSelect m_friendSelect;

	//- 生成 -----------------------------------------------------------

	public static QuestDetailsObject createObjectNormal(stage_info_base_param p, bool clear, int play, bool newf, bool hard_clear)
	{
		QuestDetailsObject obj = new QuestDetailsObject();
		// setupQuest runs before setupStatus. The force comes from the offset last chosen in
		// LocalSaveData.
		obj.setupQuest(p, clear, play, newf, hard_clear);
		obj.setupStatus(LocalSaveData.m_selectForceOffset);
		return obj;
	}

	/// <summary>
	/// レイドボスのステージ. detail と participation は取れなかったとき null
	/// </summary>
	public static QuestDetailsObject createObjectRaidboss(stage_info_base_param p, get_raid_boss_detail_R detail, get_raid_boss_participation_R participation, string raid_boss_id)
	{
		QuestDetailsObject obj = new QuestDetailsObject();
		obj.m_raidboss = true;
		obj.m_raidBossID = raid_boss_id;
		obj.m_raidDetail = detail;
		obj.m_participation = participation;
		obj.m_bossList = new List<QuestInfoObject>();
		// Without a detail the boss list stays empty, so the battle gets no boss info and the info
		// panel gets an empty list.
		if (detail != null)
		{
			for (int i = 0; i < detail.num; i++)
			{
				obj.m_bossList.Add(new QuestInfoObject(i, detail));
			}
		}
		// Raids pass clear and hard_clear as false, so m_clear stays false and the hard toggle is
		// neither drawn nor tappable.
		obj.setupQuest(p, false, participation != null ? participation.num : 0, false, false);
		obj.setupStatus(LocalSaveData.m_selectForceOffset);
		return obj;
	}

	/// <summary>
	/// ステージの表示を作る
	/// </summary>
	public void setupQuest(stage_info_base_param p, bool clear, int play, bool newf, bool hard_clear)
	{
		m_stage = p;
		m_clear = clear;
		m_play = play;
		m_hard_clear = hard_clear;

		// p.id is parsed as an int: the last three digits give the stage number and the rest picks
		// the logo. Example: id "12005" gives stage 5 and tex/logo/logo_12.png. A non-numeric id
		// makes int.Parse throw.
		stage = QuestOneObject.createObject(p.name, int.Parse(p.id) % 1000, clear, newf, true, string.Empty, p.en, p, hard_clear);
		stage.QuestObject.pos.set(160, 20, 0);
		stage.QuestObject.root = upper_Node;
		qd_logo.path = "tex/logo/logo_" + (int.Parse(p.id) / 1000).ToString("00") + ".png";

		// 地形
		qd_space_flag = p.location == BattleSortieData.sortieType.AIR_AREA;
		qd_ground_flag = p.location == BattleSortieData.sortieType.GROUND_AREA;
		qd_water_flag = p.location == BattleSortieData.sortieType.SEA_AREA;

		// レベル・EN は 44 からの数字. 上の桁は要るときだけ
		qd_level_left_flag = p.level >= 10;
		qd_level_right_flag = true;
		qd_level_left.anim.ChangeSeq((short)(44 + p.level % 100 / 10));
		qd_level_right.anim.ChangeSeq((short)(44 + p.level % 10));
		// Three EN digits: en 45 hides the hundreds digit and shows 4 and 5; en 5 shows only 5.
		qd_en_100_flag = p.en >= 100;
		qd_en_010_flag = p.en >= 10;
		qd_en_001_flag = true;
		qd_en_100.anim.ChangeSeq((short)(44 + p.en % 1000 / 100));
		qd_en_010.anim.ChangeSeq((short)(44 + p.en % 100 / 10));
		qd_en_001.anim.ChangeSeq((short)(44 + p.en % 10));

		// 挑戦人数. 9桁まで、上の 0 は出さない
		ValteRio_AnimeObject[] digits = { qd_playnum_000000001, qd_playnum_000000010, qd_playnum_000000100, qd_playnum_000001000, qd_playnum_000010000, qd_playnum_000100000, qd_playnum_001000000, qd_playnum_010000000, qd_playnum_100000000 };
		bool[] flags = new bool[9];
		int n = play;
		for (int i = 0; i < 9; i++)
		{
			// A digit shows if it is the ones digit or if value remains at or above its place.
			// Trace with play 1203: n is 1203, 120, 12, 1, then 0, so digits 0 to 3 show and the
			// rest hide. The inner 0 of 120 still shows because n > 0. Play 0 shows a single 0,
			// and digits past the ninth are dropped.
			flags[i] = i == 0 || n > 0;
			digits[i].anim.ChangeSeq((short)(44 + n % 10));
			n /= 10;
		}
		qd_playnum_1 = flags[0]; qd_playnum_2 = flags[1]; qd_playnum_3 = flags[2];
		qd_playnum_4 = flags[3]; qd_playnum_5 = flags[4]; qd_playnum_6 = flags[5];
		qd_playnum_7 = flags[6]; qd_playnum_8 = flags[7]; qd_playnum_9 = flags[8];

		// クリアの記録（ハードクリアは別の絵）
		qd_record_flag = clear || hard_clear;
		// Sequence 73 is the hard-clear record and 5 the normal one. The record is hidden when
		// neither clear is set.
		qd_record.anim.ChangeSeq((short)(hard_clear ? 73 : 5));

		// ゲリラなら残り時間
		m_time = Connect.getObject(p.id, 420, 80);
		// A null Drawer means the stage has no timer; this flag is the only guard on m_time
		// elsewhere.
		qd_time_flag = m_time != null;
		if (qd_time_flag)
		{
			qd_time = m_time.qd_time;
			qd_timebar1 = m_time.qd_timebar1;
			qd_timebar2 = m_time.qd_timebar2;
			qd_time000001 = m_time.qd_time000001;
			qd_time000010 = m_time.qd_time000010;
			qd_time000100 = m_time.qd_time000100;
			qd_time001000 = m_time.qd_time001000;
			qd_time010000 = m_time.qd_time010000;
			qd_time100000 = m_time.qd_time100000;
			// qd_time is hung under right_Node so the timer slides with the quest panel.
			qd_time.root = right_Node;
		}
	}

	/// <summary>
	/// 出撃する部隊の表示を作る. 先頭の MS とパイロット、パーツ、戦艦と総戦闘力
	/// </summary>
	public void setupStatus(int offset)
	{
		m_forceOffset = offset;
		// Slot 0 is the leader and slot 6 the ship; the thumbnails and the power loop use these
		// two slots.
		MachineParameter leader = MachineParameter.createObject(0, offset);
		MachineParameter ship = MachineParameter.createObject(6, offset);
		// ID 0 marks an empty slot. The leader's unit, pilot and part thumbnails then use ID 3,
		// while the ship path takes its ID unchanged.
		qd_UnitLeader.path = GameParameter.createUnitThumbnailPath(leader.m_unit.getID() == 0 ? 3 : leader.m_unit.getID(), false);
		qd_leader.path = GameParameter.createCharaThumbnailPath(leader.m_chara.getID() == 0 ? 3 : leader.m_chara.getID(), false, false);
		qd_UnitOp.path = GameParameter.createOptionPartThumbnailPath(leader.m_part.getID() == 0 ? 3 : leader.m_part.getID());
		qd_UnitInfo.path = GameParameter.createShipThumbnailPath(ship.m_unit.getID(), false);

		int power = 0;
		// Sums the power of slots 0 to 6 and skips every slot whose unit ID is 0; the loop reuses
		// the leader and ship objects built above.
		for (int i = 0; i < 7; i++)
		{
			MachineParameter m = i == 0 ? leader : (i == 6 ? ship : MachineParameter.createObject(i, offset));
			if (m.m_unit.getID() == 0)
			{
				continue;
			}
			power += m.getPower(null);
		}
		qd_power.text = "戰鬥力 " + power;
		qd_infomation.text = "第" + (offset + 1) + "部隊";
		// Only one digit is drawn, so offset 9 shows sequence 44, the digit 0.
		qd_group.anim.ChangeSeq((short)(44 + (offset + 1) % 10));
	}

	//- GGeneObjectInterface -------------------------------------------

	public override void _init()
	{
		qd_infoAnime = createTrans(info_Node, new Vector3(0, -60, 0), new Vector3(0, 0, 0));
		qd_leftAnime = createTrans(left_Node, new Vector3(-400, 0, 0), new Vector3(0, 0, 0));
		qd_rightAnime = createTrans(right_Node, new Vector3(720, 0, 0), new Vector3(0, 0, 0));
		qd_upperAnime = createTrans(upper_Node, new Vector3(0, -100, 0), new Vector3(0, 0, 0));
		qd_lowerAnime = createTrans(lower_Node, new Vector3(0, 480, 0), new Vector3(0, 400, 0));
		qd_startAnime = createTrans(start_Node, new Vector3(720, 180, 0), new Vector3(320, 180, 0));	//開始ボタンはチュートリアルの指(TutorialStageCheck: 360,200)の先を中心に
		qd_logoAnime = createTrans(logo_Node, new Vector3(720, 60, 0), new Vector3(560, 60, 0));
		// The background slides from x 0 to -60 over 120 frames; _main reverses it at each end.
		bg_Anime = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1, bg_Node, 0, new float[] { 0, 120 }, new Vector3[] { new Vector3(0, 0, 0), new Vector3(-60, 0, 0) });

		qd_bg.root = bg_Node;
		qd_infomation.root = info_Node;
		m_enDrawer.init();
		m_enDrawer.EN_GP.root = info_Node;
		m_enDrawer.EN_GP.pos.set(470, 3, 0);

		ValteRio_Object[] left = { qd_status, qd_UnitLeader, qd_leader, qd_UnitOp, qd_UnitInfo, qd_group, qd_power };
		foreach (ValteRio_Object o in left)
		{
			o.root = left_Node;
		}
		ValteRio_Object[] right = { qd_questdata, qd_record, qd_item, qd_water, qd_space, qd_gound, qd_level_left, qd_level_right, qd_en_100, qd_en_010, qd_en_001,
			qd_playnum_100000000, qd_playnum_010000000, qd_playnum_001000000, qd_playnum_000100000, qd_playnum_000010000, qd_playnum_000001000, qd_playnum_000000100, qd_playnum_000000010, qd_playnum_000000001,
			qd_right_effect, qd_left_effect, qd_hard };
		foreach (ValteRio_Object o in right)
		{
			o.root = right_Node;
		}
		// Touch areas are rooted under their sprites, so they follow the sprite and the node's
		// slide.
		qd_hard_touch.root = qd_hard;
		qd_lower.root = lower_Node;
		qd_lower_touch.root = qd_lower;
		qd_start.root = start_Node;
		qd_start_effect.root = start_Node;
		qd_start_touch.root = start_Node;
		qd_logo.root = logo_Node;

		// 最初のキーの位置に合わせてから始める
		foreach (ValteRio_TransAnimeObject a in getAnimeList())
		{
			a.speed = 0;
			a.update();
			a.speed = 1;
		}
	}

	public override void _inOutAnimetion()
	{
		// Advances the seven panel animations one step. bg_Anime is not in getAnimeList; _main
		// runs it.
		foreach (ValteRio_TransAnimeObject a in getAnimeList())
		{
			a.update();
		}
	}

	public override bool _isInOutAnimetionEnd()
	{
		// The transition ends only when every panel animation reports its end.
		foreach (ValteRio_TransAnimeObject a in getAnimeList())
		{
			if (!a.isEnd())
			{
				return false;
			}
		}
		return true;
	}

	public override void _restoreAnimeStartFunc()
	{
		setAnimeMode(0);
		// Clearing m_wait here lets a screen coming back from helper selection or a failed start
		// take touches again.
		m_wait = false;
		base._restoreAnimeStartFunc();
	}

	public override void _addSceneAnimeStartFunc()
	{
		setAnimeMode(1);
		base._addSceneAnimeStartFunc();
	}

	public override void _returnAnimeStartFunc()
	{
		setAnimeMode(1);
		base._returnAnimeStartFunc();
	}

	public override bool isGMenuButton()
	{
		// The global menu button stays off while a start is in progress.
		return !m_wait && base.isGMenuButton();
	}

	public override void _main(ValteRioInput input)
	{
		qd_UnitLeader.main(null);
		qd_questdata.main(null);
		qd_lower.main(null);

		bg_Anime.update();
		// 背景は端まで行ったら向きを変えて回り続ける
		if (bg_Anime.isEnd())
		{
			// Clearing end and flipping mode sends the background back, so it slides between 0 and
			// -60 for as long as the screen runs.
			bg_Anime.end = false;
			bg_Anime.mode = bg_Anime.mode == 1 ? 0 : 1;
		}
		qd_bg.main(null);
		// The stage panel gets a new empty input, so it never reacts to the player's touches.
		stage.main(new ValteRioInput());

		if (qd_time_flag)
		{
			m_time.main();
		}
		qd_status.main(null);
		qd_item.main(null);
		qd_start.main(null);
		qd_right_effect.main(null);
		qd_left_effect.main(null);
		qd_infomation.main(null);
		m_enDrawer.main(null);
		if (qd_record_flag)
		{
			qd_record.main(null);
		}
		qd_group.main(null);

		if (qd_start_effect_flag)
		{
			qd_start_effect.main(null);
			// 開始の演出が終わってから手続きに入る
			if (qd_start_effect.isEnd())
			{
				// The flag is cleared and the effect reset before startBattle, so the start runs
				// once; the return skips touch handling for this frame.
				qd_start_effect_flag = false;
				qd_start_effect.reset();
				startBattle();
				return;
			}
		}

		qd_leader.main(null);
		qd_UnitInfo.main(null);
		qd_UnitOp.main(null);

		// While waiting, the animations keep running but no touch is read.
		if (m_wait)
		{
			return;
		}

		// ハードはクリア済みのステージだけ選べる
		if (m_clear && !m_raidboss)
		{
			qd_hard.main(null);
			if (qd_hard_touch.isTouchUp(input))
			{
				// Toggles hard mode: sequence 32 marks it on and 28 off. _draw then draws the
				// stage in mode 1 with the right effect, and the start request sends hardmode 1.
				m_hardmode = !m_hardmode;
				qd_hard.anim.ChangeSeq((short)(m_hardmode ? 32 : 28));
				ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				return;
			}
		}

		if (qd_lower_touch.isTouchUp(input))
		{
			ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			// The reward panel is added on top, and this screen stays below it.
			MenuScene.m_instance.addGGeneObject(createInfomation());
			return;
		}

		if (qd_start_touch.isTouchUp(input))
		{
			// m_wait is set only after every check passes. A failed check shows its notice and
			// leaves the screen usable.
			if (isStartCheck())
			{
				qd_start_effect_flag = true;
				m_wait = true;
				ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			}
		}
	}

	public override void _draw()
	{
		qd_bg.draw();
		stage.draw(m_hardmode ? 1 : 0);
		qd_logo.draw();

		qd_status.draw();
		qd_UnitLeader.draw();
		qd_leader.draw();
		qd_UnitOp.draw();
		qd_UnitInfo.draw();
		qd_group.draw();
		qd_power.draw();
		qd_infomation.draw();
		m_enDrawer.draw();

		qd_questdata.draw();
		if (qd_record_flag)		qd_record.draw();
		qd_item.draw();
		if (qd_water_flag)		qd_water.draw();
		if (qd_space_flag)		qd_space.draw();
		if (qd_ground_flag)		qd_gound.draw();
		if (qd_level_left_flag)	qd_level_left.draw();
		if (qd_level_right_flag)	qd_level_right.draw();
		if (qd_en_100_flag)		qd_en_100.draw();
		if (qd_en_010_flag)		qd_en_010.draw();
		if (qd_en_001_flag)		qd_en_001.draw();
		if (qd_playnum_9)		qd_playnum_100000000.draw();
		if (qd_playnum_8)		qd_playnum_010000000.draw();
		if (qd_playnum_7)		qd_playnum_001000000.draw();
		if (qd_playnum_6)		qd_playnum_000100000.draw();
		if (qd_playnum_5)		qd_playnum_000010000.draw();
		if (qd_playnum_4)		qd_playnum_000001000.draw();
		if (qd_playnum_3)		qd_playnum_000000100.draw();
		if (qd_playnum_2)		qd_playnum_000000010.draw();
		if (qd_playnum_1)		qd_playnum_000000001.draw();
		if (qd_time_flag)		m_time.draw();
		if (m_clear && !m_raidboss)
		{
			qd_hard.draw();
		}
		if (m_hardmode)
		{
			qd_right_effect.draw();
		}
		else
		{
			qd_left_effect.draw();
		}

		qd_lower.draw();
		qd_start.draw();
		if (qd_start_effect_flag)
		{
			qd_start_effect.draw();
		}
	}

	public override string getGuidanceText()
	{
		if (m_raidboss)
		{
			return "確認魔王的資訊後、按下開始鍵出擊。";
		}
		return "確認任務的內容後、按下開始鍵出擊。";
	}

	//- 開始の手続き -----------------------------------------------------

	/// <summary>
	/// EN、倉庫、部隊の順に見て、足りなければその知らせを出して false
	/// </summary>
	public bool isStartCheck()
	{
		// The checks run in order and stop at the first failure, so at most one notice appears.
		// Example: stage EN 10 with 8 EN held shows EnShortage2 and skips the storage and force
		// checks.
		if (GlobalDatas.m_userdata.LoaclPoint < m_stage.en)
		{
			MenuScene.m_instance.addGGeneObject(new EnShortage2(MenuScene.m_instance));
			return false;
		}
		if (OverStorage.isAll())
		{
			CautionObject2Quest.createAddObject(null, OverStorage.comment_all);
			return false;
		}
		if (ForceBrigade.ErrorChecker.isError(m_forceOffset))
		{
			CautionObject2Quest.createAddObject(null, ValteRioFontSystem.ValteRioStringData.createObject(ForceBrigade.ErrorChecker.getErrorString(m_forceOffset), 1, Color.white));
			return false;
		}
		return true;
	}

	/// <summary>
	/// 助っ人がいれば選ばせてから、いなければそのまま開始を送る
	/// </summary>
	private void startBattle()
	{
		// With no helper list, or an empty one, the start is sent at once with a default
		// FriendData_Quest.
		if (m_friendList == null || m_friendList.Count == 0)
		{
			connectStart(new FriendData_Quest());
			return;
		}
		m_friendSelect = QuestFriendSelect.createObject(m_friendList, m_stage.location, (int index) =>
		{
			// The selection panel is closed first. A negative index sends a default
			// FriendData_Quest in place of a listed helper.
			m_friendSelect.returnFunc();
			connectStart(index >= 0 ? m_friendList[index] : new FriendData_Quest());
		});
		MenuScene.m_instance.addGGeneObject(m_friendSelect);
	}

	private void connectStart(FriendData_Quest friend)
	{
		// The ticket thread comes first, and the start request reads LocalSaveData.getTicketID()
		// inside its builder lambda, so it needs the ticket to be stored before that lambda runs.
		MenuScene.m_instance.connectStart(
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			m_raidboss ? createRaidBossStartThread(friend, NetworkSetting.IS_DUMMY_CONNECT_RAIDBASS) : createQuestStartThread(friend, NetworkSetting.IS_DUMMY_CONNECT_QUEST));
	}

	private NetworkThreadObject createQuestStartThread(FriendData_Quest friend, bool dummy)
	{
		return new NetworkThreadObject(
		() =>
		{
			// Built in a lambda, so the user, ticket and current EN are read when the thread runs,
			// not when it is created.
			return new quest_start_Q()
			{
				user_id = LocalSaveData.getUserID(),
				ticket_id = LocalSaveData.getTicketID(),
				use_en = m_stage.en,
				stage_id = m_stage.id,
				now_en = (short)GlobalDatas.m_userdata.LoaclPoint,
				hardmode = (byte)(m_hardmode ? 1 : 0),
			};
		},
		MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
		{
			// The ticket is deleted on success, on a null reply and on an error, so each start
			// needs a new ticket.
			LocalSaveData.deleteTicketID();
			// A null reply unlocks the screen and stays here without subtracting EN.
			if (r == null)
			{
				m_wait = false;
				return;
			}
			quest_start_R ret = (quest_start_R)r;
			BattleScene.NextParam param = createNextParam(friend, ret.battle_master);
			param.type = BattleScene.NextParam.BATTLE_STAGE_TYPE.Normal_Stage;
			param.farst_play = !m_clear;
			// Stage IDs of 63000 and above count as special quests: "63001" gives true and "62999"
			// false.
			param.m_isSpQuest = int.Parse(m_stage.id) >= 63000;
			param.m_isHardMode = m_hardmode;
			// The first hard play is one with hard mode on where the stage has not been
			// hard-cleared before.
			param.m_isFirstTime_HardMode = m_hardmode && !m_hard_clear;
			// Only the first container_num indexes of the reply are copied.
			for (int i = 0; i < ret.container_num; i++)
			{
				param.m_container.Add(ret.container_index[i]);
			}
			goBattle(param);
		}),
		MenuScene.m_instance.createErrorCall(() =>
		{
			LocalSaveData.deleteTicketID();
			m_wait = false;
		}), dummy);
	}

	private NetworkThreadObject createRaidBossStartThread(FriendData_Quest friend, bool dummy)
	{
		return new NetworkThreadObject(
		() =>
		{
			return new raid_boss_start_Q()
			{
				user_id = LocalSaveData.getUserID(),
				ticket_id = LocalSaveData.getTicketID(),
				raid_boss_id = m_raidBossID,
				use_en = m_stage.en,
				stage_id = m_stage.id,
				item_id = 0,
				now_en = (short)GlobalDatas.m_userdata.LoaclPoint,
			};
		},
		MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
		{
			LocalSaveData.deleteTicketID();
			if (r == null)
			{
				m_wait = false;
				return;
			}
			raid_boss_start_R ret = (raid_boss_start_R)r;
			BattleScene.NextParam param = createNextParam(friend, ret.battle_master);
			param.type = BattleScene.NextParam.BATTLE_STAGE_TYPE.Raid_Boss;
			param.m_raidBossID = m_raidBossID;
			// 0 でないとレイドとして組まれる. ボスの種類（1:一般 2:大物）をそのまま使う
			param.m_battleIndex = m_raidDetail != null ? m_raidDetail.raid_boss_type : (byte)1;
			// ボスの HP は開始時のサーバーの値で
			for (int i = 0; i < m_bossList.Count; i++)
			{
				QuestInfoObject.baseInfo info = m_bossList[i].m_info;
				// The reply can hold fewer HP values than there are bosses; a boss past ret.num
				// keeps the HP read from the detail.
				if (i < ret.num)
				{
					info.m_hp_now = ret.hp[i];
				}
				param.m_raidbossInfo.Add(info);
			}
			// 結果画面からやり直すときのステージ
			LocalSaveData.m_raidbossStageID = m_raidBossID;
			LocalSaveData.m_raidbossStageIndex = m_stage.id;
			// Written to the file before the scene changes, so the restart data outlives this
			// screen.
			LocalSaveData.save_file();
			goBattle(param);
		}),
		MenuScene.m_instance.createErrorCall(() =>
		{
			LocalSaveData.deleteTicketID();
			m_wait = false;
		}), dummy);
	}

	/// <summary>
	/// 開始の返事からバトルの引数を作る. 配置は陣営（camp）ごとのまとまりにする
	/// </summary>
	protected BattleScene.NextParam createNextParam(FriendData_Quest friend, battle_base_param[] master)
	{
		BattleScene.NextParam param = new BattleScene.NextParam();
		param.m_stage = m_stage;
		param.m_friend = friend;
		param.eventSkip = LocalSaveData.battleEventSkip;
		param.m_battleInfo = createBattleInfo(master);
		return param;
	}

	public static List<List<battle_base_param>> createBattleInfo(battle_base_param[] master)
	{
		// Groups units by camp in order of first appearance and keeps the order inside each camp.
		// Example: camps A, B, A give [[A1, A3], [B2]]. An empty master gives an empty list.
		List<List<battle_base_param>> list = new List<List<battle_base_param>>();
		List<string> camps = new List<string>();
		for (int i = 0; i < master.Length; i++)
		{
			int index = camps.IndexOf(master[i].camp);
			if (index < 0)
			{
				camps.Add(master[i].camp);
				list.Add(new List<battle_base_param>());
				index = list.Count - 1;
			}
			list[index].Add(master[i]);
		}
		return list;
	}

	private void goBattle(BattleScene.NextParam param)
	{
		// EN is taken off locally only here, after a successful reply and just before
		// clearAddScene swaps this screen for the battle.
		GlobalDatas.m_userdata.LoaclPoint = GlobalDatas.m_userdata.LoaclPoint - m_stage.en;
		MenuScene.m_instance.clearAddScene(new BattleScene(MenuScene.m_instance, param));
	}

	/// <summary>
	/// 報酬（レイドはボスと参加者も）のパネル
	/// </summary>
	private QuestInfomationObject createInfomation()
	{
		// Copies the first remuneration_num rewards; Array.Copy throws if remuneration_array is
		// shorter.
		int[] rem = new int[m_stage.remuneration_num];
		Array.Copy(m_stage.remuneration_array, rem, rem.Length);
		// The panel always gets a list: an empty one when no helpers have been fetched.
		List<FriendData_Quest> guest = m_friendList != null ? m_friendList : new List<FriendData_Quest>();
		if (!m_raidboss)
		{
			return QuestInfomationObject.createObject(rem, null, null, guest, null);
		}
		// getPhaseTime is passed as a delegate, so the panel can ask for the elapsed time each
		// time it needs it.
		return QuestInfomationObject.createObject(rem, m_participation, m_bossList, guest, getPhaseTime);
	}

	/// <summary>
	/// レイドのフェーズが始まってからの時間. 開始時刻は14桁（yyyyMMddHHmmss）
	/// </summary>
	private TimeSpan getPhaseTime()
	{
		DateTime start;
		// A missing detail or a time string that is not exactly 14 digits in this format gives
		// TimeSpan.Zero.
		if (m_raidDetail == null || !DateTime.TryParseExact(m_raidDetail.time, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
		{
			return TimeSpan.Zero;
		}
		// Current time minus the phase start; a start in the future gives a negative span.
		return GameParameter.getTimeNow() - start;
	}

	//- 通信 -------------------------------------------------------------

	/// <summary>
	/// 助っ人の候補. リストがあるうちは取らない
	/// </summary>
	public static NetworkThreadObject createFriendLeaderThread(bool dummy)
	{
		// null means the list is cached and there is nothing to fetch, so callers must accept a
		// null thread.
		if (m_friendList != null)
		{
			return null;
		}
		return new NetworkThreadObject(
		() =>
		{
			return new get_friend_leader_Q()
			{
				user_id = LocalSaveData.getUserID(),
			};
		},
		MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
		{
			if (r == null)
			{
				return;
			}
			get_friend_leader_R mr = (get_friend_leader_R)r;
			// On a failure result m_friendList stays null, so the next call fetches again.
			if (mr.success != (int)Defines.FRIEND_LEADER_RESULT.SUCCESS)
			{
				return;
			}
			List<FriendData_Quest> list = new List<FriendData_Quest>();
			for (int i = 0; i < mr.num; i++)
			{
				// ID 0 は空き
				if (mr.friend_id[i] == 0)
				{
					continue;
				}
				FriendData_Quest a = new FriendData_Quest();
				a.m_friend_id = mr.friend_id[i];
				a.m_leader_id = mr.unit_id_array[i];
				a.m_leader_level = mr.unit_level_array[i];
				a.m_op_id = mr.unit_op_array[i];
				a.m_chara_id = mr.character_id_array[i];
				a.m_chara_level = mr.character_level_array[i];
				a.m_friend_name = mr.friend_name[i];
				a.m_subseat_chara_id = mr.sub_character_id_array[i];
				list.Add(a);
			}
			// Set only after the whole list is built. If every slot is empty, this is an empty
			// list that is not null: it stops further fetches, and startBattle then starts without
			// a helper.
			m_friendList = list;
		}),
		MenuScene.m_instance.createErrorCall(() =>
		{
		}), dummy);
	}

	/// <summary>
	/// No cache check: each call fetches again and replaces m_campaignState, and a null reply keeps
	/// the previous value.
	/// </summary>
	public static NetworkThreadObject createStaticCampaignStateThread(bool dummy)
	{
		return new NetworkThreadObject(
		() =>
		{
			return new get_campaign_state_Q()
			{
				user_id = LocalSaveData.getUserID(),
				flag = 0,
			};
		},
		MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
		{
			if (r == null)
			{
				return;
			}
			m_campaignState = (get_campaign_state_R)r;
		}),
		MenuScene.m_instance.createErrorCall(() =>
		{
		}), dummy);
	}

	//- 内部 -------------------------------------------------------------

	private ValteRio_TransAnimeObject[] getAnimeList()
	{
		// A new array on each call, holding the seven panel animations; bg_Anime is left out.
		return new ValteRio_TransAnimeObject[] { qd_infoAnime, qd_leftAnime, qd_rightAnime, qd_upperAnime, qd_lowerAnime, qd_startAnime, qd_logoAnime };
	}

	private void setAnimeMode(int mode)
	{
		foreach (ValteRio_TransAnimeObject a in getAnimeList())
		{
			a.mode = mode;
			// end is cleared so that _isInOutAnimetionEnd stays false until the new run finishes.
			a.end = false;
		}
	}

	private static ValteRio_TransAnimeObject createTrans(ValteRio_Object target, Vector3 from, Vector3 to)
	{
		// Two keys 20 frames apart, played once, so each panel slides for 20 frames.
		return new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1, target, 0, new float[] { 0, 20 }, new Vector3[] { from, to });
	}

	private static ValteRio_AnimeObject createAnime(float x, float y, int seq)
	{
		// Every element made here plays one sequence of quest3.bytes; seq picks which one.
		return new ValteRio_AnimeObject(new ValteRio.Math.Vector3(x, y, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), seq, 1, true);
	}

	private static ValteRio_Sprite createSprite(float x, float y, float size)
	{
		return new ValteRio_Sprite(new ValteRio.Math.Vector3(x, y, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "nopath", size, size, new Color(1, 1, 1, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(1, 1), true);
	}

	private static ValteRio_TextObject createText(float x, float y, string text, TextAnchor anchor)
	{
		return new ValteRio_TextObject(new ValteRio.Math.Vector3(x, y, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, text, new Color(1, 1, 1, 1), new Vector2(10, 10), anchor);
	}

	private static ValteRio_UnityTouchState createTouch(float w, float h)
	{
		// The polygon spans (0,0) to (w*2, h*2), so the arguments are half sizes: createTouch(80,
		// 40) covers 160 by 80.
		return new ValteRio_UnityTouchState(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, new Vector2(w, h), -1,
			new Vector2(0, 0), new Vector2(w * 2, 0), new Vector2(w * 2, h * 2), new Vector2(0, h * 2));
	}

	/// <summary>
	/// EN と GP の表示. EN_GP を動かすと全体が動く
	/// </summary>
	public class EN_GP_Drawer
	{
		/// <summary>
		/// The other parts are rooted here in init, so moving EN_GP moves the whole display.
		/// </summary>
		public ValteRio_Object EN_GP = new ValteRio_Object(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0);
		public ValteRio_AnimeObject en_base = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), 12, 1, true);
		public ValteRio_TextObject en_text = new ValteRio_TextObject(new ValteRio.Math.Vector3(60, 14, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "EN", new Color(1, 1, 1, 1), new Vector2(10, 10), TextAnchor.MiddleLeft);
		public ValteRio_TextObject gp_text = new ValteRio_TextObject(new ValteRio.Math.Vector3(60, 36, 0), new ValteRio.Math.Vector3(1, 1, 1), 0, "GP", new Color(1, 1, 1, 1), new Vector2(10, 10), TextAnchor.MiddleLeft);

		public void init()
		{
			en_base.root = EN_GP;
			en_text.root = EN_GP;
			gp_text.root = EN_GP;
			// Runs update once so the texts are filled before the first draw.
			update();
		}

		public void main(ValteRioInput input)
		{
			en_base.main(input);
			update();
		}

		public void draw()
		{
			en_base.draw();
			en_text.draw();
			gp_text.draw();
		}

		// EN は回復中の値、GP は桁区切り
		private void update()
		{
			// main calls this every frame, so the EN and GP texts follow changes while the screen
			// is open.
			en_text.text = "EN " + (int)GlobalDatas.m_userdata.LoaclPoint + "/" + (int)GlobalDatas.m_userdata.m_maxEN;
			gp_text.text = "GP " + GameParameter.MoneyValueConvert(GlobalDatas.m_userdata.m_money);
		}
	}
}
