/*
 * Runs the main menu sub-scene of a MenuScene. restart builds the state for each visit: the
 * operator speech choice, drifting unit sprites on five lanes, the event banner flick, and the
 * info and flea-market side buttons. Each frame, main passes input through a fixed priority of
 * overlays, and draw paints the same pieces. Network work is split into thread factories:
 * startConnect returns the first batch, and their success callbacks write into GlobalDatas,
 * LocalSaveData and this object's fields, with some queuing follow-up requests through
 * m_manager.addConnectObject. createCheckResourceThread either sets m_load for a download scene or
 * queues the second batch (login bonus, events, base state, EX raid). Results such as m_ifow,
 * m_ex_check and m_load are only acted on by the next main call.
 */
using System;
using System.Collections.Generic;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using ValteRio;
using ValteRio.Math;
using static ValteRioCpkManager;
using static ValteRioFontSystem;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// Many fields are written by the success callbacks of the request factories below and read by
/// restart, main and draw.
/// </summary>
internal class MainWindow : MenuScene.MenuSubScene {
	/// <summary>
	/// Owning scene; every sub-scene, connect object and caution created here goes through it.
	/// </summary>
	public MenuScene m_manager;

	private ValteRioWebviewObject m_view;

	/// <summary>
	/// Static, so the performance list outlives any one MainWindow; createPerfomanseListThread
	/// reuses it instead of refetching once m_loadPerformanceFlag is false.
	/// </summary>
	public static List<PerformanceWindow.PerformanceListObject> m_list;

	/// <summary>
	/// Static fetch switch: it stays true until a non-null get_performance_list response arrives,
	/// so a null response makes the next round ask again.
	/// </summary>
	public static bool m_loadPerformanceFlag = true;

	/// <summary>
	/// Set from present_flag by the base-info and user-info callbacks; restart reads it to decide
	/// whether m_halobox exists.
	/// </summary>
	private bool m_presentsflag;

	/// <summary>
	/// Cursor into m_list for the next message; nextPerformanceMessage wraps it to 0 after the last
	/// entry.
	/// </summary>
	private int m_massageNo;

	protected FadeObject m_fader;

	protected NumberObject m_numberobj;

	protected SpriteAnimeObject m_baseExpObj;

	protected LoginBonusObject m_loginBonus = null;

	private HaloBoxObject m_halobox;

	private DateTime m_startTime;

	private NetworkThreadObject m_threadObject;

	private bool debug_test;

	private MessageChecker.Result m_result;

	protected int m_nowFriendNum;

	protected int m_friendMax;

	private bool m_isRaidBoss;

	private bool m_isSpQuest;

	private bool m_isGuerrillaQuest;

	/// <summary>
	/// Operator speech choice picked in restart; 98 and 99 are forced by words in m_manager.test,
	/// and onApplicationPause resets it to 0.
	/// </summary>
	private byte m_isSerif;

	private bool m_isSerif_flag;

	private int m_serif_time;

	private int m_friend_request_num;

	private SpriteAnimeObject m_touch_button_anim;

	public bool loadSaveDataFlag;

	public SpriteAnimeObject m_trade_anim;

	public SpriteAnimeObject m_exhibit_anim;

	public SpriteAnimeObject m_bid_anim;

	/// <summary>
	/// Raid boss event ID taken from the campaign state; passed to WebMenu when the raid banner is
	/// tapped.
	/// </summary>
	public int m_event_id;

	/// <summary>
	/// True when createCheckResourceThread queued at least one CPK download; main then hands
	/// m_loaderInfo to LoadSaveDataScene, and draw and the setup block in restart are skipped.
	/// </summary>
	public bool m_load;

	/// <summary>
	/// Non-null only when the EX raid check returned a nonzero flag; main then replaces the scene
	/// with RaidBossAppearance.
	/// </summary>
	public ex_raid_boss_check_R m_ex_check;

	/// <summary>
	/// Store check polled on every main call; main goes no further until its run returns true.
	/// </summary>
	private AndroidStoreManager.GooglePlay_CheckObject checker;

	private CautionObject m_cauton;

	/// <summary>
	/// Information popup built from get_top_info; main passes it to addGGeneObject once, clears it
	/// and ends that frame.
	/// </summary>
	private InfomationObjectWrapper m_ifow;

	private InfoButtonObject infoButton;

	private FleaMarketButtonObject fleaButton;

	/// <summary>
	/// Friend-request line built by the user-info callback; restart hands it to
	/// GMenu_MainWindow.setComments, and it is null when there are no requests.
	/// </summary>
	private string tempComment;

	protected SpriteAnimeObject[] m_actionicon = new SpriteAnimeObject[1] { new SpriteAnimeObject() };

	protected bool[] m_actioniconflag = new bool[1];

	/// <summary>
	/// MenuButtonPos, MenuButtonPushArea, m_menuButtonAnimObj and m_menuButtonObj each have 16
	/// entries and are index-aligned: entry n of each belongs to the same button.
	/// </summary>
	public Vector3[] MenuButtonPos = new Vector3[16]
	{
		new Vector3(0f, 0f, -1f),
		new Vector3(190f, 335f, 0f),
		new Vector3(55f, 10f, 0f),
		new Vector3(520f, 10f, 0f),
		new Vector3(10f, 330f, 0f),
		new Vector3(10f, 362f, 0f),
		new Vector3(630f, 10f, 0f),
		new Vector3(630f, 105f, 0f),
		new Vector3(630f, 200f, 0f),
		new Vector3(630f, 295f, 0f),
		new Vector3(5f, 395f, 0f),
		new Vector3(100f, 395f, 0f),
		new Vector3(530f, 395f, 0f),
		new Vector3(625f, 395f, 0f),
		new Vector3(195f, 385f, 0f),
		new Vector3(360f, 385f, 0f)
	};

	public Vector2[] MenuButtonPushArea = new Vector2[16]
	{
		new Vector2(100f, 100f),
		new Vector2(330f, 45f),
		new Vector2(190f, 35f),
		new Vector2(40f, 40f),
		new Vector2(168f, 28f),
		new Vector2(168f, 28f),
		new Vector2(80f, 80f),
		new Vector2(80f, 80f),
		new Vector2(80f, 80f),
		new Vector2(80f, 80f),
		new Vector2(88f, 56f),
		new Vector2(88f, 58f),
		new Vector2(88f, 58f),
		new Vector2(88f, 58f),
		new Vector2(160f, 64f),
		new Vector2(160f, 64f)
	};

	public FlickObject2 m_eventFlick = new FlickObject2();

	protected SpriteAnimeObject[] m_menuButtonAnimObj = new SpriteAnimeObject[16]
	{
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
		new SpriteAnimeObject()
	};

	protected ValteRioTouchButton[] m_menuButtonObj = new ValteRioTouchButton[16]
	{
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton(),
		new ValteRioTouchButton()
	};

	private SpriteAnimeObject m_presentsicon = new SpriteAnimeObject();

	/// <summary>
	/// Shown by drawMessage until nextPerformanceMessage replaces it with a performance name.
	/// </summary>
	private string messageText = "現在沒有可以顯示的成就";

	/// <summary>
	/// Download jobs for sound and graphic CPKs, filled by createCheckResourceThread; main passes
	/// them to a ValteRioCpkLoader when m_load is set.
	/// </summary>
	private List<ValteRioCpkLoader.CpkLoaderObject> m_loaderInfo = new List<ValteRioCpkLoader.CpkLoaderObject>();

	private bool m_drawGuide = true;

	private TimeSpan m_intervalTime = TimeSpan.FromSeconds(60.0);

	private ValteRioTouchButton m_ope_touch = new ValteRioTouchButton();

	private SpriteAnimeObject m_serif_base = new SpriteAnimeObject();

	private BaseTopOperatorObject m_operatorObj = new BaseTopOperatorObject();

	private ValteRioTouchButton m_all_screen = new ValteRioTouchButton();

	private SpriteAnimeObject m_friend_request_anim = new SpriteAnimeObject();

	private float m_friend_alpha = 1f;

	private float m_friend_alpha_add = -0.02f;

	public SpriteAnimeObject m_en_anim = new SpriteAnimeObject();

	public InfomationObject m_infomation = new InfomationObject();

	private float m_point = -3f;

	private float m_point_add = 0.2f;

	/// <summary>
	/// Font size kept between drawMessage calls, which only shrink it; nextPerformanceMessage sets
	/// it back to 12 for each new text.
	/// </summary>
	public float m_fontSize = 12f;

	/// <summary>
	/// Records which event banner was tapped: 20 raid boss, 21 special quest, 22 guerrilla quest.
	/// </summary>
	public int m_nextIndex = -1;

	/// <summary>
	/// Replaced by the campaign-state callback; restart reads it to choose banners, and two later
	/// request builders read it when they run.
	/// </summary>
	public GameEventObject m_gameEvent = new GameEventObject();

	/// <summary>
	/// m_unitAnimObj and m_animpos are parallel lists: element k of each is the same drifting unit,
	/// so they are added to and cleared together.
	/// </summary>
	protected List<SpriteAnimeObject> m_unitAnimObj = new List<SpriteAnimeObject>();

	private List<UnitAnim> m_animpos = new List<UnitAnim>();

	/// <summary>
	/// Lane occupancy for the five unit lanes: -1 means free, any other value is the index of the
	/// unit using it.
	/// </summary>
	private int[] m_moveline = new int[5];

	/// <summary>
	/// Passing loading as true arms loadSaveDataFlag, so the next startConnect includes one
	/// load_save_data request.
	/// </summary>
	public MainWindow(MenuScene scene, bool web, bool loading = false) {
		m_manager = scene;
		m_presentsflag = false;
		ValteRioDebugLogSystem.debugLog("MainWindow init load flag = " + loading);
		if (loading) {
			loadSaveDataFlag = true;
		}
	}

	/// <summary>
	/// Runs the empty update check and then restart, so the first entry and later returns share one
	/// setup path.
	/// </summary>
	public override void init() {
		mainmenuUpdataCheck();
		restart();
	}

	/// <summary>
	/// Rebuilds the state for each visit. The menu-bar setup, the end callback and both side
	/// buttons are redone on every call. The block under !m_load is skipped while downloads are
	/// pending, because main leaves this scene on its next call. If a login bonus object exists,
	/// on_menu is turned off so the bar ignores input until the bonus finishes.
	/// </summary>
	public override void restart() {
		MenuScene.m_instance.on_menu = true;
		MenuScene.m_instance.setShadow(yn: false);
		MenuScene.m_instance.setBackMode(yn: false);
		MenuScene.m_instance.setup_GMenuMainWindow();
		MenuScene.m_instance.g_menu.m_endCallback = endCallback;
		infoButton = InfoButtonObject.createObject();
		fleaButton = FleaMarketButtonObject.createObject();
		// If creating the login bonus throws, the error is logged, m_loginBonus keeps its previous
		// value and the rest of restart still runs.
		try {
			m_loginBonus = LoginBonusObject.createObject();
			if (m_loginBonus != null) {
				MenuScene.m_instance.on_menu = false;
			}
		} catch (Exception e) {
			ValteRioDebugLogSystem.debugLogError(e);
		}
		GMenu_MainWindow.setComments(new string[1] { tempComment });
		if (!m_load) {
			m_fader = FadeObject.createObject(FadeObject.FADE_TYPE_IN, 30, 0f, 0f, 0f);
			checker = new AndroidStoreManager.GooglePlay_CheckObject();
			checker.run(m_manager);
			bvy = 0;
			// Speech pick: getRandum over the operator's speech count plus one, then +1. Case 1
			// becomes 2 when (maxEN - LoaclPoint) * 3 is 0, that is when the two values are equal.
			// Case 11 is lowered by getRandum(5)+1.
			m_isSerif = (byte)(GameParameter.getRandum(DataBaseOperator.getInfo(LocalSaveData.operator_id).m_serifList.Count + 1) + 1);
			if (m_isSerif == 1 && (GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3 == 0) {
				m_isSerif = 2;
			}
			if (m_isSerif == 11) {
				m_isSerif = (byte)(m_isSerif - (byte)(GameParameter.getRandum(5) + 1));
			}
			// IndexOf > 0 means a match at position 0 does not count; when m_manager.test comes
			// from the base-info or user-info callbacks it starts with the sound text and a space,
			// so words from the server text sit at index 1 or later.
			if (m_manager.test.IndexOf(SpecialWordDataBase.getWord(1)) > 0) {
				m_isSerif = 98;
			} else if (m_manager.test.IndexOf(SpecialWordDataBase.getWord(2)) > 0) {
				m_isSerif = 99;
			}
			// Starting value of the speech timer; onApplicationPause zeroes it along with the
			// speech state.
			m_serif_time = 300;
			m_isSerif_flag = true;
			m_operatorObj = BaseTopOperatorObject.create();
			m_operatorObj.restart();
			// The gift box exists only if an earlier response set present_flag; otherwise
			// m_halobox stays null, and every use checks for that.
			m_halobox = (m_presentsflag ? HaloBoxObject.create() : null);
			m_infomation.init(true);
			// m_trade_anim is cleared first, so it is rebuilt on every restart; m_exhibit_anim and
			// m_bid_anim are only created while still null and otherwise keep their earlier
			// instance.
			m_trade_anim = null;
			if (m_manager.test.Length > 0) {
				if (m_manager.test.IndexOf(SpecialWordDataBase.getWord(3)) > 0 && m_trade_anim == null) {
					m_trade_anim = new SpriteAnimeObject();
					m_trade_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
					m_trade_anim.ChangeSeq(42);
					m_trade_anim.m_pos.Set(100f, 360f, 0f);
					m_trade_anim.Update();
				}
				if (m_manager.test.IndexOf(SpecialWordDataBase.getWord(1)) > 0 && m_exhibit_anim == null) {
					m_exhibit_anim = new SpriteAnimeObject();
					m_exhibit_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
					m_exhibit_anim.ChangeSeq(39);
					m_exhibit_anim.m_pos.Set(530f, 350f, 0f);
					m_exhibit_anim.Update();
				}
				if (m_manager.test.IndexOf(SpecialWordDataBase.getWord(2)) > 0 && m_bid_anim == null) {
					m_bid_anim = new SpriteAnimeObject();
					m_bid_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
					m_bid_anim.ChangeSeq(40);
					m_bid_anim.m_pos.Set(578f, 350f, 0f);
					m_bid_anim.Update();
				}
			}
			m_unitAnimObj.Clear();
			m_animpos.Clear();
			// All lanes are freed before units are placed, and each unit below claims one of the
			// five.
			m_moveline = new int[5] { -1, -1, -1, -1, -1 };
			int numBase = LocalSaveData.m_selectForceOffset;
			// Up to six force slots are checked and at most five units are shown. A slot is
			// skipped when its unit ID is 0 or less or when getRandum(3) returns 1. The loop stops
			// once five sprites exist, matching the five lanes.
			for (int i = 0; i < 6; i++) {
				if (MachineParameter.createObject(i, numBase).m_unit.getID() <= 0 || GameParameter.getRandum(3) == 1) {
					continue;
				}
				if (m_unitAnimObj.Count >= 5) {
					break;
				}
				SpriteAnimeObject item = new SpriteAnimeObject();
				// The graphic ID picks the ship art unless it is 0 or 30000000, in which case the
				// unit ID is used.
				string shipPath = GameParameter.createBattleUnitShipPath((MachineParameter.createObject(i, numBase).m_unit.getGraphicID() != 0 && MachineParameter.createObject(i, numBase).m_unit.getGraphicID() != 30000000) ? MachineParameter.createObject(i, numBase).m_unit.getGraphicID() : MachineParameter.createObject(i, numBase).m_unit.getID());
				item.LoadFromFile(shipPath);
				UnitAnim structIn = default(UnitAnim);
				// Direction is 2 when getRandum(2) is nonzero, else 1; the same value is the
				// animation sequence passed to ChangeSeq below.
				structIn.m_direction = ((GameParameter.getRandum(2) != 0) ? ((short)2) : ((short)1));
				structIn.m_speed = (float)GameParameter.getRandum(5) + 1f;
				structIn.m_id = MachineParameter.createObject(i, numBase).m_unit.getID();
				// Lane pick: a random lane is tried while the counter runs from 5 down to 0, which
				// gives six tries, and after that the lanes are scanned in order for free ones.
				int num2 = 5;
				do {
					int num3 = GameParameter.getRandum(5);
					if (m_moveline[num3] == -1) {
						m_moveline[num3] = i;
						structIn.m_line = num3;
						break;
					}
					num2--;
					if (num2 < 0) {
						for (int j = 0; j < 5; j++) {
							if (m_moveline[j] == -1) {
								m_moveline[j] = i;
								structIn.m_line = j;
							}
						}
						break;
					}
				}
				while (true);
				// Direction 1 starts off the left edge at x -200 and moves right; direction 2
				// starts at x 920 and moves left. y is 90 + 60 × lane, so lanes 0 to 4 sit at y
				// 90, 150, 210, 270 and 330.
				item.m_pos.Set(structIn.m_direction == 1 ? (-200) : 920, 90 + 60 * structIn.m_line, 0f);
				item.m_scale.Set(1f, 1f, 1f);
				item.m_dir.Set(0f, 0f, 0f);
				m_animpos.Add(structIn);
				item.ChangeSeq(structIn.m_direction);
				item.Update();
				m_unitAnimObj.Add(item);
			}
			// Raid banner animation by boss state. State 0 gives 51 for a guerrilla raid, 30 for a
			// bonus raid and 49 otherwise; state 1 gives 36 for a bonus raid, else 50; states 2
			// and 3 give 37 and 38. Any other state leaves 0, which adds no raid banner.
			short raidbossID = 0;
			if (m_gameEvent.isRaidBoss()) {
				if (m_gameEvent.getRaidoBossState() == 0) {
					if (m_gameEvent.isGuerrillaRaid()) {
						raidbossID = 51;
					} else if (m_gameEvent.isBonusRaidBoss()) {
						raidbossID = 30;
					} else {
						raidbossID = 49;
					}
				} else if (m_gameEvent.getRaidoBossState() == 1) {
					raidbossID = ((!m_gameEvent.isBonusRaidBoss()) ? ((short)50) : ((short)36));
				} else if (m_gameEvent.getRaidoBossState() == 2) {
					if (raidbossID != 37) {
						raidbossID = 37;
					}
				} else if (m_gameEvent.getRaidoBossState() == 3 && raidbossID != 38) {
					raidbossID = 38;
				}
			}
			short questAnim = 0;
			if (m_gameEvent.isQuestEvent()) {
				m_isSpQuest = true;
				questAnim = 44;
			} else {
				m_isSpQuest = false;
			}
			short uricaAnim = 0;
			if (m_gameEvent.isGuerrillaQuest()) {
				m_isGuerrillaQuest = true;
				uricaAnim = 52;
			} else {
				m_isGuerrillaQuest = false;
			}
			// The flick stays null unless at least one event is active. Its entries come in the
			// fixed order raid, special quest, guerrilla quest, and main and draw both check it
			// for null.
			m_eventFlick = null;
			if (raidbossID != 0 || m_isSpQuest || m_isGuerrillaQuest) {
				List<short> list2 = new List<short>();
				if (raidbossID != 0) {
					list2.Add(raidbossID);
				}
				if (m_isSpQuest) {
					list2.Add(questAnim);
				}
				if (m_isGuerrillaQuest) {
					list2.Add(uricaAnim);
				}
				m_eventFlick = new FlickObject2();
				m_eventFlick.create(new Vector3(10f, 120f, 0f), 202, 55, GameResourcesRoot.MENU_PATH + "data/anim/main.bytes", list2.ToArray());
			}
		}
	}

	private void mainmenuUpdataCheck() { }

	private bool networkUpdate() {
		return true;
	}

	/// <summary>
	/// Blocks until the thread in m_threadObject ends, if one is set, before the scene is popped.
	/// </summary>
	public override void popFunc() {
		if (m_threadObject != null) {
			m_threadObject.waitThread();
		}
	}

	/// <summary>
	/// Each step can end the frame with return, so their order sets the priority: pending info
	/// popup, pending download scene, open caution, store check, login bonus, EX raid scene. Only
	/// after those does ordinary input reach the buttons, banners and operator. g_endflag starts
	/// from the bar's flick state and is cleared by anything that is waiting, so the
	/// return-to-title prompt only appears when nothing else holds the input.
	/// </summary>
	public override void main(ValteRioInput input) {
		MenuScene.m_instance.on_menu = true;
		bool g_endflag = MenuScene.m_instance.g_menu.isFlick();
		if (m_ifow != null) {
			MenuScene.m_instance.addGGeneObject(m_ifow);
			m_ifow = null;
			return;
		}
		if (m_load) {
			m_manager.clearAddScene(new LoadSaveDataScene(m_manager, new ValteRioCpkLoader(m_loaderInfo.ToArray())));
			return;
		}
		if (m_cauton != null) {
			m_cauton.main(input);
			return;
		}
		if (checker == null || !checker.run(m_manager)) {
			return;
		}
		// Login bonus and EX raid are only handled while no GGene object with this instance's hash
		// code is up.
		if (!MenuScene.m_instance.isGGeneCodeObject(GetHashCode())) {
			if (m_loginBonus != null) {
				MenuScene.m_instance.on_menu = false;
				m_loginBonus.main(input);
				if (m_loginBonus.isEnd()) {
					m_loginBonus = null;
					MenuScene.m_instance.on_menu = true;
				}
				return;
			}
			if (m_ex_check != null) {
				m_manager.clearAddScene(new RaidBossAppearance(m_manager, m_ex_check));
				return;
			}
		}
		// If either one is still pending while such an object is open, the frame stops here and
		// the rest waits for it.
		if (m_loginBonus != null || m_ex_check != null) {
			return;
		}
		// An empty ValteRioInput swallows touches, and clearing g_endflag stops the back-to-title
		// prompt. infoButton runs first, so while it waits fleaButton gets no input.
		if (MenuScene.m_instance.g_menu.isEndMode()) {
			g_endflag = false;
			input = new ValteRioInput();
		}
		infoButton.main(input);
		if (infoButton.isWait()) {
			g_endflag = false;
			input = new ValteRioInput();
		}
		fleaButton.main(input);
		if (fleaButton.isWait()) {
			g_endflag = false;
			input = new ValteRioInput();
		}
		if (m_eventFlick != null) {
			m_eventFlick.main2();
			// Banner taps are ignored while a menu object is open, but main2 still runs every
			// frame to animate the banner.
			if (!MenuScene.m_instance.g_menu.isMenuObject() && m_eventFlick.main(input, plusTouch: true)) {
				if (m_eventFlick.isRaidBoss()) {
					// The raid and special quest taps return at once after pushing WebMenu; the
					// guerrilla branch pushes QuestSelectScene and carries on with the rest of the
					// frame.
					m_nextIndex = 20;
					m_touch_button_anim = new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
					m_touch_button_anim.ChangeSeq(33);
					m_touch_button_anim.m_pos.Set(10f, 120f, 0f);
					m_manager.addSubScene(new WebMenu(false, m_manager, NetworkConnectList.RAID_BOSS, m_event_id));
					return;
				} else if (m_eventFlick.isSpQuest()) {
					m_nextIndex = 21;
					m_touch_button_anim = new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
					m_touch_button_anim.ChangeSeq(33);
					m_touch_button_anim.m_pos.Set(10f, 120f, 0f);
					m_manager.addSubScene(new WebMenu(false, m_manager, NetworkConnectList.SP_QUEST, (int)m_gameEvent.getQuestEventID()));
					return;
				} else if (m_eventFlick.isGuerrillaQuest()) {
					m_nextIndex = 22;
					m_touch_button_anim = new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
					m_touch_button_anim.ChangeSeq(33);
					m_touch_button_anim.m_pos.Set(10f, 120f, 0f);
					QuestSelectScene scene = new QuestSelectScene(m_manager, true, "63000");
					m_manager.addSubScene(scene);
				}
			}
		}
		if (!MenuScene.m_instance.g_menu.isMenuObject() && m_operatorObj != null) {
			m_operatorObj.main(input);
		}
		if (!MenuScene.m_instance.g_menu.isMenuObject() && m_halobox != null) {
			m_halobox.main(input);
			// When the gift box finishes, the presents list is pushed as a sub-scene. While the
			// gift box waits, later steps get an empty input and the title prompt is suppressed.
			if (m_halobox.isEnd()) {
				m_manager.addSubScene(new PresentsList(m_manager));
			}
			if (m_halobox.isWait()) {
				g_endflag = false;
				input = new ValteRioInput();
			}
		}
		// After returning from another screen, the bar is set back to the main-window layout, the
		// banner, gift box and operator are reset, and the end callback is attached again; the
		// title prompt is skipped that frame.
		if (!MenuScene.m_instance.g_menu.isMainWindow()) {
			MenuScene.m_instance.g_menu.setup_mainwindow();
			if (m_eventFlick != null) {
				m_eventFlick.resetAction();
			}
			if (m_halobox != null) {
				m_halobox.reset();
			}
			if (m_operatorObj != null) {
				m_operatorObj.reset();
			}
			MenuScene.m_instance.g_menu.m_endCallback = endCallback;
			g_endflag = false;
		}
		// The prompt's yes action replaces the scene with GameTitle; backKey is cleared so the
		// same key press is not handled again.
		if (g_endflag) {
			CautionObjectYesNo.createAddObject(delegate {
				m_manager.clearAddScene(new GameTitle(m_manager));
				m_cauton = null;
			}, null, new ValteRioStringData[1]
			{
				ValteRioStringData.createObject("確定回到首頁嗎？", 1f, Color.white)
			});
			input.backKey = false;
		} else if (m_loginBonus == null && m_unitAnimObj.Count > 0) {
			for (int k = 0; k < m_unitAnimObj.Count; k++) {
				// m_pos is copied, changed and assigned back as a whole, because
				// UnityEngine.Vector3 is a struct.
				Vector3 tempPos = m_unitAnimObj[k].m_pos;
				// Direction 1 adds speed to x and direction 2 subtracts it. A unit placed at
				// exactly -200 or 920 has already moved at least 1 pixel inward before the edge
				// test below, so a fresh unit is not recycled at once.
				tempPos.x += ((m_animpos[k].m_direction == 1) ? m_animpos[k].m_speed : ((0f - m_animpos[k].m_speed)));
				m_unitAnimObj[k].m_pos = tempPos;
				m_unitAnimObj[k].Update();
				// A unit strictly between x -200 and 920 keeps moving; one at or past either edge
				// is recycled.
				if (!(m_unitAnimObj[k].m_pos.x >= 920f) && !(m_unitAnimObj[k].m_pos.x <= -200f)) {
					continue;
				}
				// Recycling frees the old lane first, so the unit may draw the same lane again,
				// and then runs the same lane search as restart.
				m_moveline[m_animpos[k].m_line] = -1;
				// UnitAnim is a struct, so this copy is edited and written back to m_animpos[k];
				// assigning a field of m_animpos[k] directly would not compile for a List element.
				UnitAnim tempStruck = m_animpos[k];
				int num = 5;
				do {
					int num2 = GameParameter.getRandum(5);
					if (m_moveline[num2] == -1) {
						m_moveline[num2] = k;
						tempStruck.m_line = num2;
						break;
					}
					num--;
					if (num < 0) {
						for (int j = 0; j < 5; j++) {
							if (m_moveline[j] == -1) {
								m_moveline[j] = k;
								tempStruck.m_line = j;
							}
						}
						break;
					}
				}
				while (true);
				// Direction flips, so the unit re-enters from the edge it left. For example, a
				// unit that reached x 920 moving right becomes direction 2, is set at x 920 on its
				// new lane, moves left from the next frame, and gets a new speed of
				// getRandum(5)+1.
				tempStruck.m_direction = ((tempStruck.m_direction != 1) ? ((short)1) : ((short)2));
				m_unitAnimObj[k].m_pos.Set(tempStruck.m_direction == 1 ? (-200) : 920, 90 + 60 * tempStruck.m_line, 0f);
				tempStruck.m_speed = (float)GameParameter.getRandum(5) + 1f;
				m_animpos[k] = tempStruck;
				m_unitAnimObj[k].ChangeSeq(m_animpos[k].m_direction);
			}
		}
	}

	/// <summary>
	/// The menu bar may act only while none of the gift box, the info button and the flea-market
	/// button is waiting on its tap effect.
	/// </summary>
	public override bool isGMenuAction() {
		if (m_halobox != null && m_halobox.isWait()) {
			return false;
		}
		if (infoButton.isWait()) {
			return false;
		}
		if (fleaButton.isWait()) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Runs when the bar changes mode; in end mode it starts each piece's exit and installs
	/// m_endAnimeCallback. That callback drives every piece with an empty input so the exits play
	/// without taps. It returns true only when each non-null piece passes its end check and both
	/// side buttons report isEnd.
	/// </summary>
	public void endCallback() {
		if (MenuScene.m_instance.g_menu.isEndMode()) {
			if (m_operatorObj != null) {
				m_operatorObj.endMode();
			}
			if (m_eventFlick != null) {
				m_eventFlick.endMode();
			}
			if (m_halobox != null) {
				m_halobox.endMode();
			}
			infoButton.setEndMode();
			fleaButton.setEndMode();
			MenuScene.m_instance.m_endAnimeCallback = delegate {
				if (m_eventFlick != null) {
					m_eventFlick.main(new ValteRioInput(), plusTouch: true);
				}
				if (m_halobox != null) {
					m_halobox.main(new ValteRioInput());
				}
				if (m_operatorObj != null) {
					m_operatorObj.main(new ValteRioInput());
				}
				infoButton.main(new ValteRioInput());
				fleaButton.main(new ValteRioInput());
				return (m_operatorObj == null || m_operatorObj.isEndCheck()) && (m_halobox == null || m_halobox.isEndCheck()) && (m_eventFlick == null || m_eventFlick.isEndCheck()) && infoButton.isEnd() && fleaButton.isEnd();
			};
		}
	}

	/// <summary>
	/// Nothing is drawn while a download is pending. Draw order is background, store check, units,
	/// operator, banner, tap highlight, gift box and then the two side buttons, so later items
	/// paint over earlier ones. Everything after the store check is hidden while a login bonus is
	/// shown.
	/// </summary>
	public override void draw() {
		if (m_load) {
			return;
		}
		drawMain(new ValteRio.Math.Vector3(0f, 0f, 0f));
		if (checker != null) {
			checker.draw();
		}
		if (m_loginBonus == null) {
			if (m_unitAnimObj.Count > 0) {
				for (int j = 0; j < m_unitAnimObj.Count; j++) {
					m_unitAnimObj[j].Draw();
				}
			}
			if (m_operatorObj != null) {
				m_operatorObj.draw();
			}
			if (m_eventFlick != null) {
				m_eventFlick.draw(flag: false);
			}
			// The tap highlight's animation is advanced here in draw, since main only creates it.
			if (m_touch_button_anim != null) {
				m_touch_button_anim.Update();
				m_touch_button_anim.Draw();
			}
			if (m_halobox != null) {
				m_halobox.draw();
			}
			infoButton.draw();
			fleaButton.draw();
		}
		// The login bonus screen is flushed and depth-cleared over the full 720×480 area, covered
		// by a full-screen sprite, and then drawn on top.
		if (!MenuScene.m_instance.isGGeneCodeObject(GetHashCode()) && m_loginBonus != null) {
			ValteRio2DManager.sendBuffer();
			ValteRio2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
			ValteRio2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 50f, 0f, 0f, 0f, 0.75f, 0f, 0f, 1f, 1f);
			m_loginBonus.draw();
		}
		if (m_cauton != null) {
			m_cauton.draw();
		}
	}

	public void drawMain(ValteRio.Math.Vector3 scroll) {
		// The home-base image is drawn at 360×240 and scaled 2×, which fills 720×480.
		ValteRio2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0f, 0f, 360f, 240f, 0f, Matrix44.createScale(2f, 2f, 1f) * Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, flipX: false, flipY: false);
	}

	public void drawMessage() {
		// getStringSafeSize_Width fits the text into a width of 320 starting from the current
		// size; because the size is kept, it only gets smaller until the next message resets it.
		m_fontSize = ValteRio2DManager.getStringSafeSize_Width(messageText, m_fontSize, 320f);
		ValteRio2DManager.drawText(messageText, 195f, 345f, 0f, new Color(1f, 1f, 1f), m_fontSize, m_fontSize);
	}

	/// <summary>
	/// On resume (flag false) an app version check and a base-info request are queued; on pause the
	/// speech state is cleared.
	/// </summary>
	public override void onApplicationPause(bool flag) {
		if (!flag) {
			m_manager.addWaitConnectObject(createAppVersionThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE), createBaseInfoeThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
		}
		if (flag) {
			m_serif_time = 0;
			m_isSerif = 0;
			m_isSerif_flag = false;
		}
	}

	public override void exit() { }

	public override bool isDrawEN() {
		return false;
	}

	public override bool isDrawGuide() {
		return m_drawGuide;
	}

	public override NetworkThreadObject[] startConnect() {
		// A new InfomationObject is made for each connect round. The array always has 13 slots,
		// and the load-save-data slot is null unless loadSaveDataFlag was set. The resource-check
		// callback queues the second batch of requests.
		m_infomation = new InfomationObject();
		return new NetworkThreadObject[13]
		{
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			createBaseTopRefurbishmentThread(false),
			NetworkThread.createloadMasterUnitThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			NetworkThread.createloadMasterShipThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			NetworkThread.createloadMasterCharacterThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			NetworkThread.createloadMasterOpThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			NetworkThread.createloadMasterItemThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			createBaseTopLoadUserInfoThread(false),
			createCheckResourceThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			createGetFriendNum(false),
			GMenu_MainWindow.createTimeThread(false),
			NetworkThread.createDummeyThread(m_manager)
		};
	}

	public override NetworkThreadObject[] returnConnect() {
		// Coming back to this scene issues the same requests as the first entry.
		return startConnect();
	}

	/// <summary>
	/// アプリのバージョン確認. 新しい版があれば get_top_info と同じ確認を出してバージョンアップへ
	/// </summary>
	private static NetworkThreadObject createAppVersionThread(MenuScene manager, bool dummy = true) {
		return new NetworkThreadObject(() => new app_version_check_Q {
			current_version = GameResourcesRoot.GAME_VERSION,
			os_type = DeviceMemory.getTermType()
		}, manager.createSuccessCall(delegate(GssProtocolBase r) {
			// A version_flag of 1 shows a one-button caution whose action clears it and switches
			// to VersionUpScene; a null response or any other flag does nothing.
			if (r == null || ((app_version_check_R)r).version_flag != 1) {
				return;
			}
			manager.m_cautionObject = CautionObject.createCheckBoxObject("有新版本可進行更新。", string.Empty, delegate {
				manager.m_cautionObject = null;
				manager.clearAddScene(new VersionUpScene(manager));
			});
		}), manager.createErrorCall(delegate {
		}), dummy);
	}

	private NetworkThreadObject createBaseInfoeThread(bool dummy = true) {
		return new NetworkThreadObject(() => new get_bases_info_Q
		{
			user_id = LocalSaveData.getUserID(),
		},
		m_manager.createSuccessCall(delegate (GssProtocolBase r) {
			// A null response is replaced by a locally built response with fixed flags and text,
			// so the rest of the callback always has data to read.
			if (r == null) {
				r = new get_bases_info_R {
					new_flag = 0,
					present_flag = 1,
					reid_boss_flag = 1,
					text = "測試文字列、現在沒有進行通訊"
				};
			}
			get_bases_info_R responce = (get_bases_info_R)r;
			m_presentsflag = responce.present_flag == 1;
			m_actioniconflag[0] = responce.new_flag == 1;
			GameParameter.checkSoundText(2);
			m_manager.test = GameParameter.m_soundText + " " + responce.text;
			m_friend_request_num = 0;
			if (responce.text != null && responce.text.Length > 0) {
				try {
					// Friend-request count: the text is cut to start at the marker word, or
					// emptied if the word is missing. ASCII digits are then collected up to the
					// first '件' and appended to "0". Example: marker followed by "12件" gives
					// "012", parsed as 12; no marker gives "0", so 0. char.CompareTo is ordinal,
					// so full-width digits are skipped. Too many digits make int.Parse throw, and
					// the catch sets 0.
					int num = responce.text.IndexOf(SpecialWordDataBase.getWord(4));
					if (num == -1) {
						num = responce.text.Length;
					}
					string text = responce.text.Remove(0, num);
					string text2 = "0";
					foreach (char c in text) {
						if (c == '件') {
							break;
						}
						if (0 <= c.CompareTo('0') && c.CompareTo('9') <= 0) {
							text2 += char.ToString(c);
						}
					}
					m_friend_request_num = ValteRio.Math.Common.CLAMP(99, 0, int.Parse(text2));
				} catch (Exception) {
					m_friend_request_num = 0;
				}
			}
			m_isRaidBoss = ((responce.reid_boss_flag == 1) ? true : false);
		}), m_manager.createErrorCall(delegate {
		}), dummy);
	}

	private NetworkThreadObject createCampaignStateThread(bool dummy = true) {
		return new NetworkThreadObject(() => new get_campaign_state_Q {
			user_id = LocalSaveData.getUserID(),
			flag = 1
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			if (r == null) {
				get_campaign_state_R tmpBase = new get_campaign_state_R();
				r = tmpBase;
			}
			// A null response becomes an empty get_campaign_state_R, so a GameEventObject is still
			// built. The new object replaces m_gameEvent and is shared with
			// GMenu_MainMenu.eventInfo, and its raid event ID is cached for the banner's WebMenu.
			get_campaign_state_R responce = (get_campaign_state_R)r;
			GameEventObject item = GameEventObject.createObject(responce);
			m_event_id = item.getRaidBossEventID();
			m_gameEvent = item;
			GMenu_MainMenu.eventInfo = item;
		}), m_manager.createErrorCall(delegate {
		}), dummy);
	}

	private NetworkThreadObject createLoadFriendInfo(bool dummy = true) {
		return new NetworkThreadObject(() => new get_friend_info_Q {
			user_id = LocalSaveData.getUserID(),
			friend_id_array = new int[1] {
				LocalSaveData.getUserID()
			},
			num = 1
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			try {
				if (r == null) {
					return;
				}
				get_friend_info_R responce = (get_friend_info_R)r;
				// Only the first entry is read; the request sends the user's own ID as its only
				// friend. The byte casts keep only the low 8 bits of counts above 255, and any
				// exception is swallowed.
				if (responce.friend_array.Length != 0) {
					m_friendMax = responce.friend_array[0].friend_max;
					m_nowFriendNum = responce.friend_array[0].friend_num;
					GlobalDatas.m_userdata.m_friend_max = (byte)m_friendMax;
					GlobalDatas.m_userdata.m_friend_num = (byte)m_nowFriendNum;
				}
			} catch (Exception) { }
		}), m_manager.createErrorCall(delegate {
		}), dummy);
	}

	private NetworkThreadObject createPerfomanseListThread(bool dummy = true) {
		// Once the list is loaded, no request is made: the cached static list is filtered again,
		// and null is returned for this connect slot.
		if (!m_loadPerformanceFlag) {
			reCreatePerformanceList();
			return null;
		}
		return new NetworkThreadObject(() => new get_performance_list_Q {
			user_id = LocalSaveData.getUserID()
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			// A null response uses the list from createDummeyObjects and leaves
			// m_loadPerformanceFlag true, so the next round asks the server again.
			if (r == null) {
				m_list = PerformanceWindow.PerformanceListObject.createDummeyObjects();
				reCreatePerformanceList();
			} else {
				get_performance_list_R responce = (get_performance_list_R)r;
				m_list = PerformanceWindow.PerformanceListObject.createObjects(responce);
				m_loadPerformanceFlag = false;
				reCreatePerformanceList();
			}
		}), m_manager.createErrorCall(delegate {
		}), dummy);
	}

	/// <summary>
	/// The first pass works from index 7 on: an entry without m_flag is kept only if the entry
	/// before it has m_flag. The second pass drops every flagged entry, and then a random start
	/// index is chosen. Example with 10 entries where only index 7 is flagged: 7 survives the first
	/// pass, 8 stays because 7 is flagged, and 9 is dropped. The second pass drops 7, leaving old
	/// entries 0–6 and 8. With none flagged, only the first seven remain.
	/// </summary>
	protected void reCreatePerformanceList() {
		for (int k = 0; k < m_list.Count; k++) {
			if (k <= 6 || m_list[k].m_flag) {
				continue;
			}
			if (k > 0) {
				if (!m_list[k - 1].m_flag) {
					m_list.RemoveAt(k);
					k--;
				}
			} else {
				m_list.RemoveAt(k);
				k--;
			}
		}
		for (int j = 0; j < m_list.Count; j++) {
			if (m_list[j].m_flag) {
				m_list.RemoveAt(j);
				j--;
			}
		}
		// With an empty list no index is chosen, and messageText keeps its previous text.
		if (m_list.Count > 0) {
			m_massageNo = GameParameter.getRandum(m_list.Count);
			nextPerformanceMessage();
		}
	}

	/// <summary>
	/// Shows the entry at m_massageNo, then advances and wraps to 0 after the last, so messages
	/// cycle from the random start.
	/// </summary>
	protected void nextPerformanceMessage() {
		if (m_list.Count > 0) {
			messageText = m_list[m_massageNo].m_name;
			m_massageNo++;
			m_fontSize = 12f;
			if (m_list.Count <= m_massageNo) {
				m_massageNo = 0;
			}
		}
	}

	private NetworkThreadObject createBaseInfoThread(bool dummy = true) {
		return new NetworkThreadObject(() => new get_base_state_Q {
			user_id = LocalSaveData.getUserID()
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			// A null response is replaced by a response with fixed storage and level values.
			// base_level is cast to byte for m_colonyLevel.
			if (r == null) {
				r = new get_base_state_R {
					base_level = 1,
					en_max = 100,
					friend_max = 10,
					unit_storage = 30,
					ship_storage = 10,
					option_part_storage = 30,
					character_storage = 20
				};
			}
			get_base_state_R responce = (get_base_state_R)r;
			GlobalDatas.m_userdata.m_char_storage = responce.character_storage;
			GlobalDatas.m_userdata.m_unit_storage = responce.unit_storage;
			GlobalDatas.m_userdata.m_op_storage = responce.option_part_storage;
			GlobalDatas.m_userdata.m_ship_storage = responce.ship_storage;
			GlobalDatas.m_userdata.m_colonyLevel = (byte)responce.base_level;
			GlobalDatas.m_userdata.m_maxEN = responce.en_max;
		}), m_manager.createErrorCall(delegate {
		}), dummy);
	}

	/// <summary>
	/// Always sends version "000000". A num of 0 means nothing to fetch. Otherwise sound CPKs are
	/// compared through the server's RSDF file and graphic CPKs through version_list; missing files
	/// become download jobs and obsolete ones are deleted. m_load becomes true when any job exists,
	/// and only when nothing is pending is the second connect batch queued.
	/// </summary>
	private NetworkThreadObject createCheckResourceThread(bool dummy = true) {
		return new NetworkThreadObject(() => new resource_version_check_Q {
			current_version = "000000"
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			if (r == null) {
				return;
			}
			resource_version_check_R responce = (resource_version_check_R)r;
			int num2 = 0;
			for (int j = 0; j < responce.num; j++) {
				int result;
				try {
					result = int.Parse(responce.version_list[j]);
				} catch (Exception) {
					continue;
				}
				if (result > num2) {
					num2 = result;
				}
			}
			if (responce.num == 0) {
				m_load = false;
			} else {
				// The server URL list becomes the resource base path before any download URL is
				// built, so the create…Url calls below depend on this order.
				NetworkConnectList.resource_base_path = responce.url_list;
				RSDFReader rSDFReader = new RSDFReader();
				rSDFReader.readRSDFToServer(NetworkConnectList.createSoundVersionFileUrl());
				List<string> loadList = rSDFReader.getLoadList(LocalSaveData.m_soundCpkManager);
				for (int num3 = 0; num3 < loadList.Count; num3++) {
					// The delegate given to each job records the CPK's name, size and version in
					// the sound CPK manager.
					m_loaderInfo.Add(new ValteRioCpkLoader.CpkLoaderObject(NetworkConnectList.createDownLoadSoundCpkUrlPath(loadList[num3]), NetworkConnectList.createDownLoadSoundCpkUrlPathDir(loadList[num3]), LocalSaveData.m_soundCpkManager.getCpkFullPath(loadList[num3]), loadList[num3], LocalSaveData.m_soundCpkManager.createCpkName(loadList[num3]), delegate(string name, int size, string v) {
						LocalSaveData.m_soundCpkManager.addCpk_Version(name, size, v);
					}));
				}
				LocalSaveData.m_soundCpkManager.deleteCpk(rSDFReader.getDeleteList());
				// A new reader handles graphics; its load list comes from comparing the graphic
				// manager against version_list rather than reading a file URL.
				rSDFReader = new RSDFReader();
				rSDFReader.readRSDFToServer(LocalSaveData.m_graphicCpkManager, responce.version_list);
				loadList = rSDFReader.getLoadList(LocalSaveData.m_graphicCpkManager);
				for (int num3 = 0; num3 < loadList.Count; num3++) {
					m_loaderInfo.Add(new ValteRioCpkLoader.CpkLoaderObject(NetworkConnectList.createDownLoadCpkUrlPath(loadList[num3]), NetworkConnectList.createDownLoadCpkUrlPathDir(loadList[num3]), LocalSaveData.m_graphicCpkManager.getCpkFullPath(loadList[num3]), loadList[num3], LocalSaveData.m_graphicCpkManager.createCpkName(loadList[num3]), delegate(string name, int size, string v) {
						LocalSaveData.m_graphicCpkManager.addCpk_Version(name, size, v);

					}));
				}
				LocalSaveData.m_graphicCpkManager.deleteCpk(rSDFReader.getDeleteList());
				m_load = m_loaderInfo.Count > 0;
			}
			// A null response returned earlier, so this chain runs only after a real answer with
			// nothing to download. createConnects may return null, which leaves two null slots.
			// The ticket and EX raid builders read m_gameEvent through lambdas, so they use
			// whatever event is current when they run rather than when they are queued.
			if (!m_load) {
				NetworkThreadObject[] array = LoginBonusObject.createConnects(GlobalDatas.m_userdata.getTimeDate());
				m_manager.addConnectObject(array != null ? array[0] : null, array != null ? array[1] : null, createPerfomanseListThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE), createCampaignStateThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE), createBaseInfoThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE), Guerrilla.Connect.createConnectObject(m_manager), LocalSaveData.createGetTicketThread3(m_manager, () => m_gameEvent.isExRaidBossCheck(), NetworkSetting.IS_DUMMY_CONNECT_TITLE), createEXRaidBossThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
			}
		}), m_manager.createErrorCall(delegate {
		}), dummy);
	}

	/// <summary>
	/// Sends the login check with the current ticket; on success the ticket is deleted and the time
	/// passed in is stored as the login-check time.
	/// </summary>
	private NetworkThreadObject createLoginCheckThread(bool dummy, DateTime time) {
		string termIDTemp = LocalSaveData.getTermID();
		// This factory blocks its own thread: the su check is queued on
		// ValteRioSceneManager.m_callBack and polled every 10 ms. It only continues once that queue
		// has been run. A positive check adds 10 to os_type.
		return new NetworkThreadObject(() => {
			bool rootError = false;
			bool wait = true;
			ValteRioSceneManager.m_callBack.Add(delegate {
				if (DeviceMemory.checkAndroidSUCommand()) {
					rootError = true;
				}
				wait = false;
			});
			while (wait) {
				System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(10.0));
			}
			user_login_check_Q user_login_check_Q2 = new user_login_check_Q();
			user_login_check_Q2.user_id = LocalSaveData.getUserID();
			user_login_check_Q2.os_type = (rootError ? (byte)(DeviceMemory.getTermType() + 10) : DeviceMemory.getTermType());
			user_login_check_Q2.term_id = termIDTemp;
			user_login_check_Q2.ticket_id = LocalSaveData.getTicketID();
			return user_login_check_Q2;
		}, m_manager.createSuccessCall(delegate {
			LocalSaveData.deleteTicketID();
			LocalSaveData.updateLoginCheckTime(time);
		}), m_manager.createErrorCall(delegate {
		}), dummy);
	}

	private NetworkThreadObject createLoadSaveDataThread(bool dummy = true) {
		ValteRioDebugLogSystem.debugLog("MainWindow createLoadSaveDataThread flag = " + loadSaveDataFlag);
		// The request is made once per arming: the flag is cleared before the request is built, so
		// later rounds return null here until loadSaveDataFlag is set again.
		if (!loadSaveDataFlag) {
			ValteRioDebugLogSystem.debugLog("MainWindow createLoadSaveDataThread return");
			return null;
		}
		loadSaveDataFlag = false;
		return new NetworkThreadObject(() => new load_save_data_Q {
			user_id = LocalSaveData.getUserID()
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			try {
				if (r != null) {
					load_save_data_R responce2 = (load_save_data_R)r;
					// Only the first save_data entry is applied; an empty array throws, and the
					// catch ignores it.
					GlobalDatas.m_userdata.createDataToServer(responce2.save_data[0]);
				}
			} catch (Exception) { }
		}), m_manager.createErrorCall(delegate {
		}), dummy);
	}

	private NetworkThreadObject createEXRaidBossThread(bool dummy = true) {
		// The query is built only if the event needs an EX raid check; otherwise the builder
		// yields null.
		NetworkThreadObject networkThreadObject = new NetworkThreadObject(() => (m_gameEvent.isExRaidBossCheck()) ? new ex_raid_boss_check_Q {
			user_id = LocalSaveData.getUserID(),
			ticket_id = LocalSaveData.getTicketID()
		} : null, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			try {
				// The ticket is deleted before the null check, so even an empty result uses it up.
				LocalSaveData.deleteTicketID();
				if (r == null) {
					return;
				}
				ex_raid_boss_check_R responce = (ex_raid_boss_check_R)r;
				if (responce.flag != 0) {
					m_ex_check = responce;
				}
			} catch (Exception) { }
		}), m_manager.createErrorCall(delegate {
		}), dummy);
		// Error number 3212 is listed in m_skipErrorNumber for this request.
		networkThreadObject.m_skipErrorNumber = new List<int>();
		networkThreadObject.m_skipErrorNumber.Add(3212);
		return networkThreadObject;
	}

	/// <summary>
	/// Builds the query on the worker and waits for the su check the same way as
	/// createLoginCheckThread, sending the app and master versions. On success it deletes the
	/// ticket, may show the update caution, raises master_version when the server's is higher, and
	/// syncs the clock. It then queues a ticket plus login check when one is due and leaves the
	/// info popup in m_ifow for main. The error path deletes the ticket too.
	/// </summary>
	private NetworkThreadObject createBaseTopRefurbishmentThread(bool dummy = true) {
		string termIDTemp = LocalSaveData.getTermID();
		NetworkThreadObject networkThreadObject = new NetworkThreadObject(() => {
			get_top_info_Q get_top_info_Q2 = new get_top_info_Q();
			get_top_info_Q2.user_id = LocalSaveData.getUserID();
			get_top_info_Q2.ticket_id = LocalSaveData.getTicketID();
			bool rootError = false;
			bool wait = true;
			ValteRioSceneManager.m_callBack.Add(delegate {
				if (DeviceMemory.checkAndroidSUCommand()) {
					rootError = true;
				}
				wait = false;
			});
			while (wait) {
				System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(10.0));
			}
			get_top_info_Q2.os_type = (rootError ? (byte)(DeviceMemory.getTermType() + 10) : DeviceMemory.getTermType());
			get_top_info_Q2.term_id = termIDTemp;
			get_top_info_Q2.current_app_version = GameResourcesRoot.GAME_VERSION;
			get_top_info_Q2.current_master_version = LocalSaveData.master_version;
			return get_top_info_Q2;
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			try {
				LocalSaveData.deleteTicketID();
				if (r == null) {
					return;
				}
				get_top_info_R getTopInfoR = (get_top_info_R)r;
				ValteRioDebugLogSystem.debugLog("PrilaLio.GameConnectProt.get_top_info_R\napp_version " + getTopInfoR.app_version + "\nversion_flag " + getTopInfoR.version_flag + "\nlatest_version " + getTopInfoR.latest_version + "\ntime " + getTopInfoR.time + "\nstring_num " + getTopInfoR.string_num + "\ninformation" + getTopInfoR.information + "\n");
				if (getTopInfoR.version_flag == 1) {
					m_manager.m_cautionObject = CautionObject.createCheckBoxObject("有新版本可進行更新。", string.Empty, delegate {
						m_manager.m_cautionObject = null;
						m_manager.clearAddScene(new VersionUpScene(m_manager));
					});
				}
				// Both versions are compared as integers; a parse failure throws into the catch
				// and skips the clock update, login check and info popup that follow.
				if (int.Parse(LocalSaveData.master_version) < int.Parse(getTopInfoR.latest_version)) {
					LocalSaveData.master_version = getTopInfoR.latest_version;
				}
				DateTime now = GameParameter.createTime(getTopInfoR.time);
				GlobalDatas.m_userdata.updateMathTime(now);
				if (LocalSaveData.isLoginCheck(now)) {
					m_manager.addConnectObject(LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE), createLoginCheckThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE, now));
				}
				m_ifow = InfomationObjectWrapper.createObject(getTopInfoR.information);
			} catch (Exception) { }
		}), m_manager.createErrorCall(delegate {
			LocalSaveData.deleteTicketID();
		}), dummy);
		return networkThreadObject;
	}

	/// <summary>
	/// Copies EN, base level, friend cap, quest keys and tickets into GlobalDatas and sets the
	/// present and new flags. The friend-request parse matches createBaseInfoeThread, but it also
	/// sets G_Menu.isFriendRequest and the tempComment line that restart shows.
	/// </summary>
	private NetworkThreadObject createBaseTopLoadUserInfoThread(bool dummy = true) {
		string termIDTemp = LocalSaveData.getTermID() ;
		NetworkThreadObject networkThreadObject = new NetworkThreadObject(() => new load_user_data_Q {
			user_id = LocalSaveData.getUserID(),
			term_id = termIDTemp
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			try {
				if (r != null) {
					load_user_data_R obj = (load_user_data_R)r;
					ValteRioDebugLogSystem.debugLog("PrilaLio.GameConnectProt.load_user_data_R\nbase_lv " + obj.base_lv + "\nen_max " + obj.en_max + "\nen_num " + obj.en_num + "\nfriend_max " + obj.friend_max + "\ngc_ticket " + obj.gc_ticket + "\nnew_flag " + obj.new_flag + "\npresent_flag " + obj.present_flag + "\nquest_key " + obj.quest_key + "\nreid_boss_flag " + obj.reid_boss_flag + "\ntext " + obj.text + "\n");
					// EN is set through updateTime with the existing base time rather than
					// assigned directly.
					GlobalDatas.m_userdata.updateTime(obj.en_num, GlobalDatas.m_userdata.m_baseTime);
					GlobalDatas.m_userdata.m_maxEN = obj.en_max;
					GlobalDatas.m_userdata.m_colonyLevel = obj.base_lv;
					GlobalDatas.m_userdata.m_friend_max = obj.friend_max;
					GlobalDatas.m_userdata.m_coin = obj.quest_key;
					GlobalDatas.m_userdata.m_coliseum = obj.gc_ticket;
					m_presentsflag = obj.present_flag == 1;
					m_friendMax = obj.friend_max;
					m_actioniconflag[0] = obj.new_flag == 1;
					GameParameter.checkSoundText(2);
					m_manager.test = GameParameter.m_soundText + " " + obj.text;
					G_Menu.isPresent = m_presentsflag;
					m_friend_request_num = 0;
					if (obj.text != null && obj.text.Length > 0) {
						try {
							int num = obj.text.IndexOf(SpecialWordDataBase.getWord(4));
							if (num == -1) {
								num = obj.text.Length;
							}
							string text = obj.text.Remove(0, num);
							string text2 = "0";
							foreach (char c in text) {
								if (c == '件') {
									break;
								}
								if (0 <= c.CompareTo('0') && c.CompareTo('9') <= 0) {
									text2 += char.ToString(c);
								}
							}
							m_friend_request_num = ValteRio.Math.Common.CLAMP(99, 0, int.Parse(text2));
							// A count of zero clears the flag and the comment; any other count
							// builds the message with that number. On a parse exception the count
							// is zeroed, but the flag and comment keep their previous values.
							if (m_friend_request_num == 0) {
								G_Menu.isFriendRequest = false;
								tempComment = null;
							} else {
								G_Menu.isFriendRequest = true;
								tempComment = "目前有好友申請" + m_friend_request_num + "件。";
							}
						} catch (Exception) {
							m_friend_request_num = 0;
						}
					}
					m_isRaidBoss = obj.reid_boss_flag == 1;
				}
			} catch (Exception) { }
		}), m_manager.createErrorCall(delegate {
		}), dummy);
		return networkThreadObject;
	}

	/// <summary>
	/// Fetches the GP value into m_money; a null response leaves it unchanged.
	/// </summary>
	private NetworkThreadObject createGetGp(bool dummy = true) {
		string termIDTemp = LocalSaveData.getTermID();
		NetworkThreadObject networkThreadObject = new NetworkThreadObject(() => new get_gp_Q {
			user_id = LocalSaveData.getUserID(),
			term_id = termIDTemp
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			try {
				if (r != null) {
					get_gp_R get_gp_R2 = (get_gp_R)r;
					ValteRioDebugLogSystem.debugLog("PrilaLio.GameConnectProt.get_gp_R " + get_gp_R2.gp);
					GlobalDatas.m_userdata.m_money = get_gp_R2.gp;
				}
			} catch (Exception) { }
		}), m_manager.createErrorCall(delegate {
		}), dummy);
		return networkThreadObject;
	}

	/// <summary>
	/// Stores friend_num in both GlobalDatas and m_nowFriendNum; a null response changes neither.
	/// </summary>
	private NetworkThreadObject createGetFriendNum(bool dummy = true) {
		string termIDTemp = LocalSaveData.getTermID();
		NetworkThreadObject networkThreadObject = new NetworkThreadObject(() => new get_friend_num_Q {
			user_id = LocalSaveData.getUserID(),
			term_id = termIDTemp
		}, m_manager.createSuccessCall(delegate(GssProtocolBase r) {
			try {
				if (r != null) {
					get_friend_num_R get_friend_num_R2 = (get_friend_num_R)r;
					ValteRioDebugLogSystem.debugLog("PrilaLio.GameConnectProt.get_friend_num_R " + get_friend_num_R2.friend_num);
					GlobalDatas.m_userdata.m_friend_num = get_friend_num_R2.friend_num;
					m_nowFriendNum = get_friend_num_R2.friend_num;
				}
			} catch (Exception) { }
		}), m_manager.createErrorCall(delegate {
		}), dummy);
		return networkThreadObject;
	}

	/// <summary>
	/// Side button that slides in, opens a page when tapped and slides out in end mode. sprite
	/// hangs off the InfoButton root, and effect and touch hang off sprite, so the slide animation
	/// on the root moves all three. A tap starts the effect, the page opens only after the effect
	/// has played, and isWait is true during that time.
	/// </summary>
	private class InfoButtonObject {
		public bool flag;

		public ValteRio_TransAnimeObject anim;

		private bool m_endMode;

		private bool end;

		public ValteRio_Object InfoButton = new ValteRio_Object(new ValteRio.Math.Vector3(-100f, 0f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f);

		public ValteRio_AnimeObject sprite = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0f, 220f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color(1f, 1f, 1f, 1f), 68, 1f, true);

		public ValteRio_AnimeObject effect = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0f, 0f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/main2.bytes", new Color(1f, 1f, 1f, 1f), 69, 1f, true);

		/// <summary>
		/// Touch area: a four-point 65×70 shape in sprite's coordinates, so it follows the slide.
		/// </summary>
		public ValteRio_UnityTouchState touch = new ValteRio_UnityTouchState(new ValteRio.Math.Vector3(0f, 0f, 0f), new ValteRio.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(30f, 30f), 4, new Vector2[4]
		{
			new Vector2(0f, 0f),
			new Vector2(65f, 0f),
			new Vector2(65f, 70f),
			new Vector2(0f, 70f)
		});

		/// <summary>
		/// Sequence numbers read by init; the subclass changes them before calling base.init.
		/// </summary>
		public short anim_index = 68;

		public short anim_effect_index = 69;

		public static InfoButtonObject createObject() {
			InfoButtonObject button = new InfoButtonObject();
			button.init();
			return button;
		}

		public virtual void openUrl() {
			MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.INFORMATION, 0));
		}

		public virtual void init() {
			sprite.root = InfoButton;
			effect.root = sprite;
			touch.root = sprite;
			// Slides InfoButton from x -100 to 0 between keyframes 0 and 30.
			anim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1f, InfoButton, 0, new float[2] { 0f, 30f }, new Vector3[2]
			{
				new Vector3(-100f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			sprite.anim.ChangeSeq(anim_index);
			sprite.anim.Update();
			effect.anim.ChangeSeq(anim_effect_index);
			effect.anim.Update();
		}

		public void main(ValteRioInput input) {
			// sprite animates on every call with no input. While the slide runs, touches are
			// replaced with an empty input; once the slide has ended in end mode, the end flag is
			// set.
			sprite.main((ValteRioInput)null);
			if (!anim.isEnd()) {
				input = new ValteRioInput();
				anim.update();
			} else if (m_endMode) {
				end = true;
			}
			// The page opens only after the effect finishes; the effect is then reset and flag
			// cleared, so the next tap replays it.
			if (flag) {
				effect.main((ValteRioInput)null);
				if (effect.isEnd()) {
					openUrl();
					effect.reset();
					flag = false;
				}
			}
			// The touch test comes after the effect check, so a tap starts the effect from the
			// next call.
			if (touch.isTouchUp(input)) {
				ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				flag = true;
			}
		}

		public bool isWait() {
			return flag;
		}

		public void draw() {
			// Dimmed to 30% grey at 60% alpha while the main menu is open.
			if (MenuScene.m_instance.g_menu.isgm_mainMenu_ON) {
				sprite.setColor(0.3f, 0.3f, 0.3f, 0.6f);
			} else {
				sprite.setColor(1f, 1f, 1f, 1f);
			}
			sprite.anim.Update();
			sprite.draw();
			if (flag) {
				effect.draw();
			}
		}

		/// <summary>
		/// True only after setEndMode and once the replayed slide has finished.
		/// </summary>
		public bool isEnd() {
			return anim.isEnd() && m_endMode;
		}

		/// <summary>
		/// Marks the slide as unfinished and switches it to mode 1, so main plays it again for the
		/// exit; isEnd waits for that.
		/// </summary>
		public void setEndMode() {
			anim.end = false;
			anim.mode = 1;
			m_endMode = true;
		}
	}

	/// <summary>
	/// Same behaviour on the right edge, with its own sequences, a slide from x 820 to 645 and the
	/// flea market page.
	/// </summary>
	private class FleaMarketButtonObject : InfoButtonObject {
		public static new FleaMarketButtonObject createObject() {
			FleaMarketButtonObject button = new FleaMarketButtonObject();
			button.init();
			return button;
		}

		/// <summary>
		/// Indices are set before base.init because init applies them with ChangeSeq; the root
		/// position and slide are replaced afterwards because base.init creates the left-side slide
		/// from -100 to 0.
		/// </summary>
		public override void init() {
			anim_index = 71;
			anim_effect_index = 72;
			base.init();
			InfoButton.pos.set(820f, 0f, 0f);
			anim = new ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Normal, 1f, InfoButton, 0, new float[2] { 0f, 30f }, new Vector3[2]
			{
				new Vector3(820f, 0f, 0f),
				new Vector3(645f, 0f, 0f)
			});
		}

		public override void openUrl() {
			MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.FRAE_MARKET, "&to=fm"));
		}
	}

	/// <summary>
	/// Per-unit drift state, paired by index with m_unitAnimObj.
	/// </summary>
	private struct UnitAnim {
		/// <summary>
		/// 1 moves right from x -200, 2 moves left from x 920; the value is also the animation
		/// sequence.
		/// </summary>
		public short m_direction;

		/// <summary>
		/// Pixels moved per main call: getRandum(5)+1.
		/// </summary>
		public float m_speed;

		/// <summary>
		/// Lane 0–4, an index into m_moveline; y is 90 + 60 × lane.
		/// </summary>
		public int m_line;

		public int m_id;
	}
}
