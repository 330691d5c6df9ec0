/*
 * Runs one battle. The constructor records the launch parameters and the speed cap, init builds
 * the battle through loadFunc, main steps main_func once per game-speed step each frame, and draw
 * renders the field, the HUD and the overlays. main_func works as a state machine on m_pageIndex:
 * 0 is play, 1 is the skill cut-in, 2 is won, 3 is lost, 4 is after the result scene has been
 * queued, and 5 waits after the ID-1 player unit falls. A caution object, the continue dialog and
 * the static stop flag are checked before any of that. Other objects reach the single live scene
 * through the static m_instance: they add objects, feed the special gauge and read skill bonuses.
 * Tapping a full gauge sums chosen characters' skills into m_skillTemp for a timed boost, and
 * nextScene packs the outcome into a request for the result scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ValteRio.Math;
using TeltaVex;
using Vector2 = ValteRio.Math.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// At most one scene is registered at a time. The constructor stores itself in m_instance and
/// popFunc clears it, so almost every static helper first checks m_instance and returns a neutral
/// default (0, false, null or an empty list) when no battle is live.
/// </summary>
public class BattleScene : MenuScene.MenuSubScene {

	/// <summary>
	/// Created at y 410 in init. keyMain feeds it input and reads back the command mode each play
	/// frame.
	/// </summary>
	protected BattleControlObject m_control = new BattleControlObject();
	public float m_offset = 480.0f;
	/// <summary>
	/// Cross-linked with m_unitManager in loadFunc, so each can reach the other while events fire.
	/// </summary>
	protected EventManager m_eventManager = new EventManager();
	protected UnitManager m_unitManager = new UnitManager();
	/// <summary>
	/// Receives battle objects through addBattleObject. continueFunc clears it, and it is skipped
	/// when drawing while m_objectHide is set.
	/// </summary>
	protected ObjectManager m_objManager = new ObjectManager();
	/// <summary>
	/// Effect objects are updated every play frame and drawn even while m_objectHide hides the
	/// ordinary battle objects.
	/// </summary>
	protected ObjectManager m_effectObjManager = new ObjectManager();
	/// <summary>
	/// Filled in loadFunc from the script's map image name. It falls back to 001.png when that file
	/// is not in the archive.
	/// </summary>
	protected string bg_name = string.Empty;
	
	/// <summary>
	/// HUD time window; the three number sprites below show the hundreds, tens and ones digits of
	/// time.
	/// </summary>
	protected SpriteAnimeObject m_timeWindow = new SpriteAnimeObject();
	protected SpriteAnimeObject m_timeNumber1 = new SpriteAnimeObject();
	protected SpriteAnimeObject m_timeNumber2 = new SpriteAnimeObject();
	protected SpriteAnimeObject m_timeNumber3 = new SpriteAnimeObject();
	/// <summary>
	/// Special gauge frame, bar and full-gauge marker. The marker's position 680,440 is also the
	/// centre of the tap area that starts a skill in keyMain.
	/// </summary>
	protected SpriteAnimeObject m_gaugeWindow = new SpriteAnimeObject();
	protected SpriteAnimeObject m_gaugeBer = new SpriteAnimeObject();
	protected SpriteAnimeObject m_gaugeMax = new SpriteAnimeObject();
	
	/// <summary>
	/// Seconds left in the battle. loadFunc clamps the script's game_time to 0..120, addTime caps
	/// it at 999, and the per-second tick stops at -1, which main_func reads as time up.
	/// </summary>
	protected int	time = 120;
	
	/// <summary>
	/// Sum of the skills of the characters chosen by createLimitBreak. Every static getSkill*
	/// helper reads it. It is replaced with a fresh CharacterSkill when a skill ends, so between
	/// skills those helpers see only default values.
	/// </summary>
	protected CharacterSkill m_skillTemp = new CharacterSkill();
	

	/// <summary>
	/// Cleared by checkSkillCombiActive when no character's skill can apply. While false, a full
	/// gauge cannot be tapped and its marker is not drawn.
	/// </summary>
	protected bool m_useSkill = true;
	
	protected AddtTimeObject m_addTimeAnim = new AddtTimeObject();
	
		
	/// <summary>
	/// Guide messages waiting to be shown. Only the head entry is run and drawn, and it is removed
	/// once it reports isEnd, so messages appear one after another.
	/// </summary>
	protected List<ItemGetGuide>  m_guideObjects = new List<ItemGetGuide>();
	
	/// <summary>
	/// Time-up countdown animation. During the last five seconds its sequence is set to 13 minus
	/// the seconds left.
	/// </summary>
	protected SpriteAnimeObject m_timeUpAnim = new SpriteAnimeObject();
	
	protected List<BattleUnit> m_activeSkilData = new List<BattleUnit>();
	
	/// <summary>
	/// Multiplier on every gauge gain in addGauge. The constructor copies it from
	/// NextParam.m_skillUp, and checkSkillCombiActive sets it to 0 when no skill can apply.
	/// </summary>
	protected float m_skillparam = 1.0f;
	
	/// <summary>
	/// Control-panel animations, all pinned to the camera's y offset as it stood at load time.
	/// </summary>
	protected SpriteAnimeObject m_controlAnime = new SpriteAnimeObject();
	protected SpriteAnimeObject m_controlAnime2 = new SpriteAnimeObject();
	protected SpriteAnimeObject m_controlAnime3 = new SpriteAnimeObject();
	/// <summary>
	/// Round-robin cursor into the player array for the automatic command in mode 3. It holds the
	/// index after the last unit that was given an order, and it starts at 1.
	/// </summary>
	protected int command_startIndex = 1;
	/// <summary>
	/// Seconds until the next automatic command. It counts down only while the command mode is 3.
	/// </summary>
	protected float m_command_count = 1.0f;
	
	protected const float COMMAND_COUNT = 1.0f;
	
	/// <summary>
	/// Parallel lists: entry i of m_exRaidBossUnitPos is the position m_exRaidBossMoveUnit[i] had
	/// when it was registered. main_func moves each unit from there toward the top of the field as
	/// time runs out.
	/// </summary>
	protected List<BattleUnit> m_exRaidBossMoveUnit = new List<BattleUnit>();
	protected List<Vector2> m_exRaidBossUnitPos = new List<Vector2>();

	/// <summary>
	/// Kept sorted by descending priority in addBattleEffect. Entries leave the list when their
	/// exit() returns true.
	/// </summary>
	protected List<EventEffectBaseObject> m_eventEffectList = new List<EventEffectBaseObject>();
	
	protected const float STAGE_TIP_WIDTH = 30.0f;
	protected const float STAGE_TIP_HEIGHT = 30.0f;
	
	/// <summary>
	/// Skill length in frames at the moment the skill started. draw divides the frames left by it
	/// to shrink the skill bar.
	/// </summary>
	protected float m_skillStartMax = 800;
	
	/// <summary>
	/// Current number of main_func steps per frame. m_gameSpeedMax is the highest speed the button
	/// may select, and the button only appears when that maximum is above 1.
	/// </summary>
	protected int m_gameSpeed = 1;
	protected int m_gameSpeedMax = 1;
	protected ValteRioTouchButton m_gameSpeedButton = new ValteRioTouchButton();
	
	
	/// <summary>
	/// The order of steps matters: the shared mass grid and weapon holder database are prepared
	/// before any unit exists, the speed cap is set from the used items, and only then is the
	/// instance registered.
	/// </summary>
	public BattleScene(MenuScene manager,NextParam param){
		// Does nothing if a grid already exists; nextScene calls UnitMassManager.exit to drop it.
		BattleScene.UnitMassManager.init ();
		
		m_manager = manager;
		m_paramTemp = param;
		
		
		
		BattleChecker.init();
		
		
		m_gameSpeedMax = 1;
		
		m_skillNum = 0;
		
		// Deleting before creating gives this battle a fresh weapon holder database.
		WeaponHolderDataBase.deleteInstance();
		WeaponHolderDataBase.createInstance();
		ValteRioDebugLogSystem.debugLog("const battle scene");
		if(m_paramTemp != null) {
			
			// Gauge gain multiplier for this battle.
			m_skillparam = param.m_skillUp;
			
			//アイテムを使用してるかどうか
			foreach(int i in m_paramTemp.m_usedItemAppIDArray) {
				if(i==80000901) {
					m_gameSpeedMax = 2;
				}else if (i == 80000902) {
					m_gameSpeedMax = 3;
				}else if (i == 80000903) {
					m_gameSpeedMax = 4;
				}
			}
		}
		
		// Registered last. A static helper called before this point still sees the previous value
		// of m_instance.
		m_instance = this;

	}
	
	
	/// <summary>
	/// Values of the screen state. eMode below gives names to four of them. main_func uses 0 to 5
	/// directly, and main also treats 6 as a fixed-speed state.
	/// </summary>
	protected const byte	GAME_MODE_NORMAL = 0;
	protected const byte	GAME_MODE_CATIN = 1;
	protected const byte	GAME_MODE_END_WIN = 2;
	protected const byte	GAME_MODE_END_LOSE = 3;
	protected const byte	GAME_MODE_NO_ACTIVE = 4;
	protected const byte	GAME_MODE_BREAK_WAIT = 5;
	
	protected const byte	GAME_MODE_CONTINUE = 6;
	
	// 画面の状態（MenuSubScene の bvy。派生の対戦画面は bvy と eMode で書いている）
	protected int m_pageIndex { get { return bvy; } set { bvy = value; } }
	protected enum eMode { MAIN = GAME_MODE_NORMAL, CLEAR = GAME_MODE_END_WIN, R_CLEAR = GAME_MODE_END_LOSE, STAKE = GAME_MODE_NO_ACTIVE }
	
	protected const short	CATION_DRAW_TIME = 60;
	/// <summary>
	/// Static so outside code can end the battle through setClearFlag. loadFunc resets it, and
	/// main_func reads it during play.
	/// </summary>
	protected static bool m_clearFlag = false;

	/// <summary>
	/// Static pause flag. While it is set, main_func only runs keyMain and the information panel,
	/// and draw shows that panel.
	/// </summary>
	public static bool stop;

	protected DateTime m_startTime;
	/// <summary>
	/// Non-null while the skill cut-in plays. main_func runs it and returns before any play logic
	/// until it is dismissed.
	/// </summary>
	protected LimitBreakObject m_limitBreak;
	
	/// <summary>
	/// The gauge holds up to 300 points and is clamped to that value. Automatic charge adds 1
	/// point, before the multiplier, every 10 non-skill play steps.
	/// </summary>
	public static short		SPECIAL_GAUGE_MAX = 300;
	public static short		SPECIAL_GAUGE_UP_COUNT = 10;
	public short			m_gauge = 0;	
	
	protected byte			unit_num = 0;
	
	
	protected NextParam		m_paramTemp;
	
	/// <summary>
	/// Set to main_func at the end of loadFunc. main calls it only when it is non-null, so before
	/// loading finishes main does nothing.
	/// </summary>
	protected CallMain		m_main;

	public MenuScene		m_manager;
	
	/// <summary>
	/// While non-null, main_func hands input only to this object and returns, and draw draws it
	/// last, on top of everything else.
	/// </summary>
	protected CautionObject m_caution;
	
	/// <summary>
	/// Objects added while no battle is live are dropped.
	/// </summary>
	public static void addBattleObject(BattleObject obj) {
		if (m_instance == null)
		{
			return;
		}
		m_instance.m_objManager.add(obj);
	}
	
	/// <summary>
	/// Fraction of the current second. It advances only while the unit manager allows time to
	/// count. Once it reaches 1, one second is taken off time, the remainder is kept, and
	/// per-second work runs.
	/// </summary>
	protected float time_count = 0.0f;
	
	/// <summary>
	/// Set to 2 by addTime and lowered by one each second, never below 0.
	/// </summary>
	protected int m_addTimeDraw = 0;
	/// <summary>
	/// Frames left in the running skill. It starts at 800 plus 60 for each point of long_battle, up
	/// to 4, and counts down once per play step.
	/// </summary>
	protected int m_skillTime = 0;
	
	/// <summary>
	/// Stage location from loadFunc. The values 1, 2 and 3 pick which terrain bonus in
	/// getSkillPower applies.
	/// </summary>
	protected byte m_ground = 0;
	protected bool m_isSkill = false;
	/// <summary>
	/// Skill combination animation. It is created in createLimitBreak and finished when the skill
	/// ends, and its finish callback clears this field.
	/// </summary>
	protected SkillConbiAnimObjectV2 m_skillDrawObject = null;
	
	
	public static byte getGround() {
		if (m_instance == null)
		{
			return 0;
		}
		return m_instance.m_ground;
	}
	
	/// <summary>
	/// Returns null when no battle is live, so callers must check the result.
	/// </summary>
	public static EventManager getEventManager() {
		if (m_instance == null)
		{
			return null;
		}
		return m_instance.m_eventManager;
	}
	
	/// <summary>
	/// Queues a guide message behind any already waiting.
	/// </summary>
	public static void addGuideMessage(string text)
	{
		if (m_instance == null)
		{
			return;
		}
		m_instance.m_guideObjects.Add(new ItemGetGuide(text));
	}
	
	public static ScriptManager getScriptManager() {
		if (m_instance == null)
		{
			return null;
		}
		return m_instance.m_scriptManager;
	}
	
	/// <summary>
	/// main_func sets this back to false on every play step, so a hide lasts only until the next
	/// play step unless it is set again.
	/// </summary>
	public static void setObjectHide(bool f) {
		if (m_instance != null)
		{
			m_instance.m_objectHide = f;
		}
	}
	
	public static bool getObjectHide() {
		if (m_instance != null)
		{
			return m_instance.m_objectHide;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the command mode published for other objects. It is copied from the control each
	/// play frame and synced again when the third control animation ends.
	/// </summary>
	public static short getCommandMode() {
		if (m_instance == null)
		{
			return 0;
		}
		return m_instance.m_retavalCommand;
	}
	
	/// <summary>
	/// Adds seconds to the clock, capped at 999. For example, 995 plus 10 gives 999. The add-time
	/// animation is started with the requested amount rather than the amount actually added, and
	/// the digits are refreshed at once instead of waiting for the next second tick.
	/// </summary>
	public static void addTime(int time) {
		if (m_instance == null)
		{
			return;
		}
		m_instance.time = Common.MIN(999, m_instance.time + time);
		m_instance.m_addTimeDraw = 2;
		m_instance.m_addTimeAnim.init(time);
		m_instance.updateTimeAnim();
	}
	
	/// <summary>
	/// The single live scene that all static helpers use.
	/// </summary>
	protected static BattleScene m_instance = null;
	
	protected ScriptManager m_scriptManager;

	// Use this for initialization
	public override void init() {
		// m_forceOffset must be set before loadFunc, which uses it to build the player's machines
		// from the selected force.
		m_forceOffset = LocalSaveData.m_selectForceOffset;
		loadFunc();
		m_control.create(new Vector3(0.0f,410.0f,0.0f));
	}
	
	public bool isGbreakEvent = false;
	
	/// <summary>
	/// Stores the flag that draw hands to the information panel while the game is paused.
	/// </summary>
	public static void setGbreakFlag(bool b)
	{
		m_instance.isGbreakEvent = b;
	}

	protected SpriteAnimeObject m_loseAnim;
	
	/// <summary>
	/// Counts play steps between automatic gauge charges. It is held at 0 while a skill runs.
	/// </summary>
	protected short m_autoCharge = 0;
	public bool m_objectHide = false;
	/// <summary>
	/// Information and pause panel. It is built in loadFunc with the win and lose texts, shown
	/// while stop is set, and given the current skill so it can display it.
	/// </summary>
	protected BattleInformation2 m_tempInformation;
	
	/// <summary>
	/// True when NextParam.m_battleIndex is nonzero. It switches the victory test to raid bosses
	/// and the result data to the raid request.
	/// </summary>
	public bool raidBossBattle = false;

	public static bool isRaidBossBattle()
	{
		if (m_instance == null)
		{
			return false;
		}
		return m_instance.raidBossBattle;
	}
	
	/// <summary>
	/// Adds the effect and sorts the list by descending priority. Priorities 1, 5, 3 become 5, 3,
	/// 1, and draw then draws the effects in that order. The sort is not stable, so effects with
	/// equal priority may change order.
	/// </summary>
	public static void addBattleEffect(EventEffectBaseObject o) {
		if (m_instance == null)
		{
			return;
		}
		m_instance.m_eventEffectList.Add(o);
		
		m_instance.m_eventEffectList.Sort((EventEffectBaseObject e1,EventEffectBaseObject e2) =>
		                                  {
			if(e1.priority() == e2.priority()) return 0;
			return e2.priority()-e1.priority();
		});
	}

	
	/// <summary>
	/// Registers a unit to be moved by the raid boss event, together with its position at
	/// registration, at the same index of the two lists.
	/// </summary>
	public static void addExRaidBoss(BattleUnit u) {
		if (m_instance == null)
		{
			return;
		}
		m_instance.m_exRaidBossMoveUnit.Add(u);
		m_instance.m_exRaidBossUnitPos.Add(new Vector2(u.m_pos));
	}
	
	/// <summary>
	/// Gives the share of the starting time that is left, from 1 at the start down to 0. The
	/// seconds left are time plus the unspent part of the current second (1 - time_count), clamped
	/// to 0..m_moveUnitBaseTime. For example, with a base of 120, time 60 and time_count 0.5, the
	/// result is 60.5 / 120, about 0.504. When the clamped value is 0 the division is skipped and 0
	/// is returned.
	/// </summary>
	public float getEndTIme() {
		float r = Common.CLAMP(m_moveUnitBaseTime,0,(time+(1.0f-time_count)));
		if(r > 0 ) r /= m_moveUnitBaseTime;
		return r;
	}
	
	

	
	/// <summary>
	/// Copied from NextParam.eventSkip and exposed through isSkipEventMode.
	/// </summary>
	public bool m_eventSkipMode = false;
	
	/// <summary>
	/// m_command_mode is the control's current mode. m_retavalCommand is what getCommandMode
	/// reports, and the two are synced in keyMain and when the third control animation ends.
	/// </summary>
	public short m_command_mode;
	public short m_retavalCommand;
	/// <summary>
	/// Starting battle time in seconds, the denominator of getEndTIme.
	/// </summary>
	protected float m_moveUnitBaseTime;
	/// <summary>
	/// Index of the selected force in the user data; used for machine creation and for the force
	/// block of the result request.
	/// </summary>
	protected int m_forceOffset;
	/// <summary>
	/// Set only when main_func reached the play branch in the current step. onApplicationPause
	/// pauses the battle only then.
	/// </summary>
	protected bool m_stopFlag;
	/// <summary>
	/// False during the first main_func step of a frame and true for the extra steps at higher
	/// speeds. Container logic runs only on the first step, so it does not speed up.
	/// </summary>
	private bool m_oneAction;
	
	/// <summary>
	/// Linear search over every group of battle info. It returns the first entry whose pos_id
	/// matches, or null when nothing matches or no battle is live.
	/// </summary>
	public static PrilaLio.GameConnectProt.battle_base_param searchUnitToID(string id) {
		if (m_instance != null)
		{
			for(int i=0;i<m_instance.m_paramTemp.m_battleInfo.Count;i++) {
				for(int j=0;j<m_instance.m_paramTemp.m_battleInfo[i].Count;j++) {
					if(m_instance.m_paramTemp.m_battleInfo[i][j].pos_id == id) {
						return m_instance.m_paramTemp.m_battleInfo[i][j];
					}
				}
			}
		}
		return null;
	}
	
	public static bool isSkipEventMode() {
		if (m_instance == null)
		{
			return false;
		}
		return m_instance.m_eventSkipMode;
	}
	
	
	
	/// <summary>
	/// Builds the whole battle. The order matters: databases for the battle type are loaded before
	/// units exist, the unit and event managers are linked before units and events are added, raid
	/// boss HP is applied after units are created, and m_main is assigned near the end, so main
	/// ignores frames until loading completes.
	/// </summary>
	public virtual void loadFunc(){
		
		NextParam param = m_paramTemp;
		
		// Paired with ContainerObject.deleteDB in popFunc.
		ContainerObject.loadDB();
		
		m_clearFlag = false;
		
		// Friend ID 0 when no helper friend came along.
		FriendSelect.m_useFriendID = param.m_friend != null ? param.m_friend.m_friend_id : 0;
		
		// Several HUD sprites below copy this loaded animation and then select their own sequence.
		m_timeWindow.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		
		m_timeWindow.ChangeSeq(1);
		
		// Exposed to other objects through getBattleAnim.
		m_unitIconAnim = new SpriteAnimeObject();
		
		m_unitIconAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		
		m_timeUpAnim.copy(m_timeWindow);
		
		
		
		m_gaugeWindow.copy(m_timeWindow);
		m_gaugeWindow.ChangeSeq(3);
		m_gaugeBer.copy(m_timeWindow);
		m_gaugeBer.ChangeSeq(2);
		
		m_gaugeMax.copy(m_timeWindow);
		m_gaugeMax.m_pos.Set(680.0f,440.0f,0.0f);
		m_gaugeMax.ChangeSeq(6);
		
		
		
		
		// Digit positions are 520, 535 and 550. The sequences chosen here are replaced from time
		// at the end of loadFunc.
		m_timeNumber1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/btnum2.bytes");
		m_timeNumber1.m_pos.Set(520.0f,462.0f,-10.0f); 
		m_timeNumber1.ChangeSeq(1);
		
		m_timeNumber2.copy(m_timeNumber1);
		m_timeNumber2.m_pos.Set(535.0f,462.0f,-10.0f);
		m_timeNumber2.ChangeSeq(8);
		
		
		m_timeNumber3.copy(m_timeNumber1);
		m_timeNumber3.m_pos.Set(550.0f,462.0f,-10.0f);
		m_timeNumber3.ChangeSeq(0);
		
		m_controlAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/control.bytes");
		m_controlAnime.m_pos.Set(15.0f,440.0f + ValteRioSceneManager.getCameraOffset().y,-10.0f);
		m_controlAnime.ChangeSeq(0);
		
		m_controlAnime2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/control.bytes");
		m_controlAnime2.m_pos.Set(15.0f,440.0f + ValteRioSceneManager.getCameraOffset().y,-10.0f);
		m_controlAnime2.ChangeSeq(6);
		
		m_controlAnime3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/control.bytes");
		m_controlAnime3.m_pos.Set(15.0f,440.0f + ValteRioSceneManager.getCameraOffset().y,-10.0f);
		m_controlAnime3.ChangeSeq(5);
		// Speed 0 holds this animation still.
		m_controlAnime3.m_speed = 0.0f;
		
		// A single Update gives each sprite a frame before the first draw.
		m_timeWindow.Update();
		m_gaugeBer.Update();
		m_gaugeMax.Update();
		m_gaugeWindow.Update();
		
		
		//コンテナアニメ
		m_con01.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container01_a.bytes");
		m_con01.ChangeSeq(0);
		m_con01.m_pos.Set( 210f,450.0f,0);
		m_con01.m_scale.Set(0.5f,0.5f,0);
		m_con01.Update();
		
		m_con02.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container02_a.bytes");
		m_con02.ChangeSeq(0);
		m_con02.m_pos.Set(270f,450.0f,0);
		m_con02.m_scale.Set(0.5f,0.5f,0);
		m_con02.Update();
		
		m_con03.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container03_a.bytes");
		m_con03.ChangeSeq(0);
		m_con03.m_pos.Set(330f,450.0f,0);
		m_con03.m_scale.Set(0.5f,0.5f,0);
		m_con03.Update();
		
		m_con04.LoadFromFile(GameResourcesRoot.UNIT_PATH + "anim/container04_a.bytes");
		m_con04.ChangeSeq(0);
		m_con04.m_pos.Set(390f,450.0f,0);
		m_con04.m_scale.Set(0.5f,0.5f,0);
		m_con04.Update();
		
		// The object manager must be handed over before any unit is added.
		m_unitManager.initialize(m_objManager);
		
		m_eventManager.init();
		m_unitManager.m_eventManager = m_eventManager;
		m_eventManager.setUnitManager(m_unitManager);
		
		
		// Stays at this default unless a generation-break event supplies its own text further
		// down.
		String generationBreakText = "無";
		// Nonzero m_battleIndex loads raid boss data, a stage id of 63000 or more loads SP quest
		// data, and any other stage loads normal quest data. int.Parse throws if the stage id is
		// not numeric.
		if(m_paramTemp.m_battleIndex != 0) {
			BattleGameParam.loadDatas (BattleGameParam.LOAD_TYPE.Raidboss);
		} else if (int.Parse(m_paramTemp.m_stage.id) >= 63000) {
			// spクエストですよ
			BattleGameParam.loadDatas (BattleGameParam.LOAD_TYPE.SPQuest);
		} else {
			BattleGameParam.loadDatas (BattleGameParam.LOAD_TYPE.NormalQuest);
		}
		
		short RaidBossLevel = 0;
		if(m_paramTemp.m_battleIndex != 0) {
			// All raid bosses use one level: the level of the first raid boss entry minus one.
			RaidBossLevel = (short)(m_paramTemp.m_raidbossInfo[0].m_level-1);
			BattleMath.loadDatabase();
			
			raidBossBattle = true;
		}else {
			raidBossBattle = false;
		}
		BattleMath.loadUnitRarityDataBase ();
		
		BlowObject.loadDatabase(GameResourcesRoot.DATA_BASE_PATH+"raid_boss_blow.bytes");
		
		// Pairs raid boss entries in battle-info order with m_raidbossInfo entries in list order,
		// stopping when the info list runs out. For example, flagged entries a then b with two
		// info rows give ids [a, b] and HP values [hp0, hp1]; a third flagged entry would get
		// nothing.
		List<int> raidBossMaxHPTemp = new List<int>();
		List<string> raidBossIDTemp = new List<string>();
		int baseInfoOffset = 0;
		for (int i=0;i<m_paramTemp.m_battleInfo.Count;i++) {
			if(m_paramTemp.m_raidbossInfo.Count <= baseInfoOffset) break;
			for(int j=0;j<m_paramTemp.m_battleInfo[i].Count;j++) {
				if(m_paramTemp.m_raidbossInfo.Count <= baseInfoOffset) break;
				if(m_paramTemp.m_battleInfo[i][j].raid_boss_flag == 0) continue;
				raidBossIDTemp.Add(m_paramTemp.m_battleInfo[i][j].pos_id);
				raidBossMaxHPTemp.Add(m_paramTemp.m_raidbossInfo[baseInfoOffset].m_hp_now);
				baseInfoOffset++;
			}
		}
		
		
		// The camp of each group's first entry decides how the group is built. Camp 0 adds a
		// single player unit from force slot 6, camp 1 adds up to six player units from force
		// slots 0 to 5, camp 2 adds the helper friend, camp 10 adds enemies directly, and any
		// other camp becomes event objects. byte.Parse throws on a camp that is not a number.
		foreach(List<PrilaLio.GameConnectProt.battle_base_param> l in m_paramTemp.m_battleInfo) {
			if(l.Count == 0) continue;
			if(byte.Parse(l[0].camp) == 0){
				m_unitManager.addUnit(MachineParameter.createObject(6,m_forceOffset),l[0],UnitManager.ARMY_TYPE_PLAYER);
			}else if (byte.Parse(l[0].camp) == 1){
				for(int i=0;i<l.Count;i++){
					// Only force slots 0 to 5 exist for this camp, so any further entries are
					// ignored.
					if(i >= 6) continue;
					MachineParameter machine = MachineParameter.createObject(i,m_forceOffset);
					// An empty slot (unit ID 0) adds nothing.
					if(machine.m_unit.getID() == 0) continue;
					m_unitManager.addUnit(machine,l[i],UnitManager.ARMY_TYPE_PLAYER);
				}
			}else if (byte.Parse(l[0].camp) == 2){//助っ人がここに
				// With no friend in the parameters the group is skipped.
				if(m_paramTemp.m_friend == null) continue;
				m_unitManager.addUnit(MachineParameter.createObjectNormal ( m_paramTemp.m_friend.m_leader_id , m_paramTemp.m_friend.m_leader_level , false , m_paramTemp.m_friend.m_chara_id , m_paramTemp.m_friend.m_chara_level , m_paramTemp.m_friend.m_subseat_chara_id,0,0,m_paramTemp.m_friend.m_op_id,GameParameter.UNIT_TYPE.NORMAL_UNIT,0,0),l[0],UnitManager.ARMY_TYPE_PLAYER);
			}else if (byte.Parse(l[0].camp) == 10){
				for(int i=0;i<l.Count;i++) {
					// Only entries flagged as raid bosses get the battle index; the last argument
					// marks every enemy as belonging to a raid battle when the index is nonzero.
					m_unitManager.addUnit(l[i],
					                      UnitManager.ARMY_TYPE_ENEMY,
					                      l[i].raid_boss_flag==1?m_paramTemp.m_battleIndex:(byte)0,
					                      RaidBossLevel,
					                      m_paramTemp.m_battleIndex==0?false:true);
					// Enemies pushed here are the ones whose defeat increases a player unit's
					// break count in breakUnit. In a raid only the flagged bosses are pushed; in a
					// normal battle every enemy is.
					if(m_paramTemp.m_battleIndex != 0) {
						if(l[i].raid_boss_flag==1) m_unitManager.timeEnemyFlag_Push(l[i].pos_id);
					}else {
						m_unitManager.timeEnemyFlag_Push(l[i].pos_id);
					}
				}
			}else {
				// -1 means no raid boss HP was found. It is reset after each entry so one boss's
				// HP never carries over to the next entry.
				int hpSetting = -1;
				for(int i=0;i<l.Count;i++) {
					for (int j=0;j<raidBossIDTemp.Count;j++) {
						if(l[i].raid_boss_flag!=0 && raidBossIDTemp[j] == l[i].pos_id) {
							hpSetting = raidBossMaxHPTemp[j];
							break;
						}
					}
					EventObject t =  EventObject.createObject(l[i],m_paramTemp.m_battleIndex,RaidBossLevel,hpSetting);
					m_eventManager.setEventObject(t);
					// Both -1 and a matched nonzero HP pass this test, so every event enemy is
					// pushed except a matched raid boss whose HP is already 0.
					if(hpSetting != 0) {
						m_unitManager.timeEnemyFlag_Push(l[i].pos_id);
					}
					hpSetting = -1;
				}
			}
		}
		ValteRioDebugLogSystem.debugLog(" m_paramTemp.m_container.Count : " +  m_paramTemp.m_container.Count);
		
		
		// Occupancy of a 5-row by 6-column placement grid for containers.
		bool[,] containerPos = new bool[5,6];
		for(int i=0;i<5;i++) {
			for(int j=0;j<6;j++) {
				containerPos[i,j] = false;
			}
		}
		
		ValteRioDebugLogSystem.debugLog("m_paramTemp.m_container.Count = " + m_paramTemp.m_container.Count);
		
		// Picks random cells until a free one turns up. The loop can only finish while a free cell
		// remains, so at most 30 containers can be placed.
		for(int i=0;i<m_paramTemp.m_container.Count;i++){
			
			int rand2 =0;
			int rand1 =0;
			
			do {
				rand2 = GameParameter.getRandum(6);
				rand1 = GameParameter.getRandum(5);
			}while(containerPos[rand1,rand2]);
			
			containerPos[rand1,rand2] = true;
			ValteRioDebugLogSystem.debugLog("m_paramTemp.m_container["+i+"] = " + m_paramTemp.m_container[i]);
			// Column c and row r give the position (c*100+60, r*100+60); for example column 2, row
			// 3 gives (260, 360). Type 0 creates nothing but still occupies its cell. The loop
			// index becomes the container's id, which the result request reports.
			switch(m_paramTemp.m_container[i]) {
				case 1:
					m_containerList.Add(ContainerObject.createObject(this,i,ContainerObject.TYPE.SILVER,(float)rand2 * 100 + 60,60+rand1 *100 ));
					break;
				case 2:
					m_containerList.Add(ContainerObject.createObject(this,i,ContainerObject.TYPE.GOLD,(float)rand2 * 100 + 60,60+rand1 *100 ));
					break;
				case 3:
					m_containerList.Add(ContainerObject.createObject(this,i,ContainerObject.TYPE.HARO,(float)rand2 * 100 + 60,60+rand1 *100 ));
					break;
				case 4:
					m_containerList.Add(ContainerObject.createObject(this,i,ContainerObject.TYPE.HARORAINBOW,(float)rand2 * 100 + 60,60+rand1 *100 ));
					break;
				case 0:
					break;
			}
			
		}
		
		
		{
			// Centres the camera on the player unit with ID 1: offset = clamp(y - 240, 0, 480). A
			// y of 900 gives 480, and a y of 500 gives 260. Without that unit the offset is 480.
			// The unit manager keeps the same offset.
			BattleUnit u = m_unitManager.getUnitToID(UnitManager.ARMY_TYPE_PLAYER,1);
			if (u != null)
			{
				ValteRioSceneManager.setCameraOffset(0,Common.CLAMP(160 * 3.0f,0,u.m_pos.y - 240.0f),-100);
				m_unitManager.m_offset = Common.CLAMP(160 * 3.0f,0,u.m_pos.y - 240.0f);
			}
			else
			{
				ValteRioSceneManager.setCameraOffset(0,160 * 3.0f,-100);
				m_unitManager.m_offset = 160 * 3.0f;
			}
		}
		
		
		// The stage script comes from s<stage id>.csv. It supplies the map image, the win and lose
		// texts, the game time and the scripted events.
		m_scriptManager = new ScriptManager(GameResourcesRoot.MAP_PATH + "script/s"+m_paramTemp.m_stage.id+".csv",param.eventSkip);
		
		
		bg_name = GameResourcesRoot.MAP_PATH + m_scriptManager.m_mapImage + ".png";
		
		
		m_eventSkipMode = param.eventSkip;
		
		if (!FileLoader.isFileInArchive(bg_name))
		{
			bg_name =  GameResourcesRoot.MAP_PATH + "001" + ".png";
		}
		// If more than one generation-break event exists, the last one's text is used.
		foreach(EventObject o in m_eventManager.m_eventObjectList) {
			if(o.isGbrealEvent()) {
				generationBreakText = o.getGbreakText(m_paramTemp.m_battleInfo);
			}
		}
		
		// Script texts take priority. Otherwise raid and normal battles get different default win
		// texts and share one default lose text.
		if(m_paramTemp.m_battleIndex != 0){
			m_tempInformation = BattleInformation2.createObject(m_scriptManager.win_text==null?"BOSS機體撃破":m_scriptManager.win_text
			                                                    ,m_scriptManager.lose_text==null?"母艦被擊沈":m_scriptManager.lose_text
			                                                    ,generationBreakText);
		}else {
			m_tempInformation = BattleInformation2.createObject(m_scriptManager.win_text==null?"敵人全滅":m_scriptManager.win_text
			                                                    ,m_scriptManager.lose_text==null?"母艦被擊沈":m_scriptManager.lose_text
			                                                    ,generationBreakText);
		}
		
		m_eventManager.setEventObject(m_tempInformation);
		
		// Hands raid boss HP to the raid bosses among the units from getTargets, in list order,
		// one m_raidbossInfo entry each, until the entries run out.
		List<BattleUnit> targets = m_unitManager.getTargets(UnitManager.ARMY_TYPE_PLAYER);
		int raidBossHpIndex = 0;
		for(int i=0;i< targets.Count;i++) {
			if(raidBossHpIndex >= m_paramTemp.m_raidbossInfo.Count) break;
			if(targets[i].isRaidBoss()) {
				ValteRioDebugLogSystem.debugLog(targets[i].m_id + " : " + targets[i].m_machine.m_unit.getID() +  " : " + m_paramTemp.m_raidbossInfo[raidBossHpIndex].m_id + " : hp " + m_paramTemp.m_raidbossInfo[raidBossHpIndex].m_hp_now);
				targets[i].m_nowHP = m_paramTemp.m_raidbossInfo[raidBossHpIndex].m_hp_now;
				raidBossHpIndex++;
			}
		}
		
		// Raid bosses whose stored HP is already 0 are marked dead and taken out of the sort list.
		// The i-- keeps the next unit from being skipped after RemoveAt.
		for(int i=0;i<m_unitManager.m_sortUnit.Count;i++) {
			if(m_unitManager.m_sortUnit[i].isRaidBoss() && m_unitManager.m_sortUnit[i].m_nowHP == 0) {
				m_unitManager.m_sortUnit[i].m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_DED;
				m_unitManager.m_sortUnit.RemoveAt(i);
				i--;
			}
		}
		
		// The start event is queued before the scripted game_start event.
		m_eventManager.setEventObject(GameStartEvent.createObject(EventTrigger.createObject(null,m_eventManager)));
		
		
		m_eventManager.setEventObject(ScriptEventObject.createObject(m_scriptManager,"game_start",m_unitManager,5000));
		
		m_startTime = DateTime.Now;
		
		// Using item 80000801 starts the battle with the gauge at 300, the maximum.
		if(param.m_usedItemAppIDArray.Any(v=>v==80000801)) m_gauge = 300;

		m_ground = param.m_stage.location;
		
		// Enters play state. m_main is set here, so main starts stepping only from this point.
		m_pageIndex = 0;
		ValteRioSceneManager.m_loadingEnable = false;
		m_main = main_func;
		
		m_unitManager.update();
		m_unitManager.updateUnitAnimetion();
		// Time is clamped to 0..120 and also becomes the base for getEndTIme. For example, 95
		// shows the digits 0, 9 and 5.
		time = Common.CLAMP(120,0,m_scriptManager.game_time);
		
		m_moveUnitBaseTime = time;
		m_timeNumber1.ChangeSeq((short)(time == 0 ? 0 : time / 100));
		m_timeNumber2.ChangeSeq((short)(time == 0 ? 0 : (time % 100) / 10));
		m_timeNumber3.ChangeSeq((short)(time == 0 ? 0 : (time % 100) % 10));
		
		m_timeNumber1.Update();
		m_timeNumber2.Update();
		m_timeNumber3.Update();
		// An exception while building the speed button is logged and loading continues.
		try {

			ValteRioDebugLogSystem.debugLog("init speed");
			m_gameSpeedButton = new ValteRioTouchButton();
			m_gameSpeedButton.Width = 80.0f;
			m_gameSpeedButton.Height = 60.0f;
			m_gameSpeedButton.Pos.x = 600;
			m_gameSpeedButton.Pos.y = 0;
			m_gameSpeedButton.Text = "等倍";
			SpriteAnimeObject gameSpeedButtonAnim = new SpriteAnimeObject();
			gameSpeedButtonAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
			gameSpeedButtonAnim.ChangeSeq(27);
			m_gameSpeedButton.setSpriteAnime(gameSpeedButtonAnim,0,0,false,false);
			m_gameSpeedButton.noTouchIndex = 27;
			m_gameSpeedButton.onTouchIndex = 27;
			
		}catch(Exception e) {
			ValteRioDebugLogSystem.debugLog(e);
		}
		
		// Decides from the team makeup whether any skill can apply, which may disable the gauge
		// for the whole battle.
		checkSkillCombiActive();
		
		
		m_unitManager.subSkillCheck();
		
		
		// The list of every player machine is built before the loop, so each machine's
		// updateSubSkill sees the same full team.
		List<BattleUnit> _pUnit = new List<BattleUnit>(m_unitManager.getArrys(UnitManager.ARMY_TYPE_PLAYER));
		
		List<MachineParameter> machines = new List<MachineParameter>();
		for(int i=0;i<_pUnit.Count;i++) {
			machines.Add(_pUnit[i].m_machine);
		}
		for(int i=0;i<_pUnit.Count;i++) {
			_pUnit[i].m_machine.updateSubSkill(machines.ToArray());
		}
		
		
		
		
	}
	/// <summary>
	/// Counts short (1), middle (2) and long (3) weapon attributes across the non-ship player
	/// units. For example, units with attributes {1}, {1,2} and {3} give 2, 1 and 1. If no
	/// character qualifies, the skill feature is turned off: the multiplier and the gauge drop to 0
	/// and m_useSkill becomes false.
	/// </summary>
	public void checkSkillCombiActive() {
		bool activeFlag = false;
		List<BattleUnit> targetUnits = new List<BattleUnit>(m_unitManager.getArrys(UnitManager.ARMY_TYPE_PLAYER));
		byte s_byte = 0;
		byte m_byte = 0;
		byte l_byte = 0;
		for(int i=0;i<targetUnits.Count;i++) {
			if(targetUnits[i].isShip()) continue;
			if(targetUnits[i] == null) continue;
			
			
			byte[] unitAttribute = GameParameter.WeaponRangeSetting.getAttributeArray(targetUnits[i].m_machine.m_unit.getWeaponType());
			for(int j=0;j<unitAttribute.Length;j++) {
				if(unitAttribute[j] == 1) {
					s_byte ++;
				}else if(unitAttribute[j] == 2) {
					m_byte++;
				}else if(unitAttribute[j] == 3) {
					l_byte++;
				}
			}
		}
		
		for(int i=0;i<targetUnits.Count;i++) {
			// Units without a character (ID 0 or less) cannot qualify.
			if(targetUnits[i].m_machine.m_chara.getID() <= 0) continue;
			CharacterSkill skillTemp = targetUnits[i].m_machine.m_chara.getSkill();
			// A ship's character with ship_support_add qualifies immediately and ends the search.
			if(skillTemp.ship_support_add != 0 && targetUnits[i].m_machine.isShip()) {
				activeFlag = true;
				break;
			}
			// Each range's combination skill must pass isActive with the counts and the ground. A
			// unit that fails is dropped from the local list; one with no combination skill
			// qualifies.
			if(skillTemp.combi_s_add != 0 || skillTemp.combi_def_s_add != 0) {
				if(!skillTemp.isActive(s_byte,m_byte,l_byte,m_ground)) {
					targetUnits.RemoveAt(i);
					i--;
					continue;
				}
			}
			if(skillTemp.combi_m_add != 0 || skillTemp.combi_def_m_add != 0) {
				if(!skillTemp.isActive(s_byte,m_byte,l_byte,m_ground)) {
					targetUnits.RemoveAt(i);
					i--;
					continue;
				}
			}
			if(skillTemp.combi_l_add != 0 || skillTemp.combi_def_l_add != 0) {
				if(!skillTemp.isActive(s_byte,m_byte,l_byte,m_ground)) {
					targetUnits.RemoveAt(i);
					i--;
					continue;
				}
			}
			activeFlag = true;
		}
		
		if(!activeFlag) {
			m_skillparam = 0;
			m_useSkill = false;
			m_gauge = 0;
		}
	}
	
	/// <summary>
	/// Pauses only when the app is going to the background during active play (m_stopFlag) and the
	/// battle is not already stopped, and opens the information panel with the current skill, if
	/// any.
	/// </summary>
	public override void onApplicationPause(bool flag)
	{
		if(flag && m_stopFlag && !stop)
		{
			if(m_isSkill)
			{
				m_tempInformation.setSkillViewer(m_skillTemp);
			}
			else {
				m_tempInformation.setSkillViewer(null);
			}
			m_tempInformation.reset();
			m_unitManager.m_stopMode = false;
			
			stop = true;
		}
	}
	
	/// <summary>
	/// Handles input only in play state. While stopped, it waits for the information panel to end
	/// and then resumes. Otherwise it runs the control, starts a skill when the full gauge is
	/// tapped, passes other touches to the units, and pauses when the unit manager requests it.
	/// </summary>
	public void keyMain(ValteRioInput input) {
		if(m_pageIndex == 0)
		{
			if(stop)
			{


				if (m_tempInformation != null && m_tempInformation.isEnd())
				{
					m_tempInformation.resetEnd();
					stop = false;
				}
			}
			else {
				m_control.main(input,m_command_mode);
				m_retavalCommand = m_command_mode = m_control.getCommandMode();
				// A touch on the control's start area or any of its buttons is kept away from the
				// units, so pressing a command does not also select a unit.
				bool controlTouch = false;
				if(m_control.m_control_start_Touch.isTouch(input.getTouchPos())) {
					controlTouch = true;
				}else {
					for(int i=0;i<m_control.m_controlTouch.Length;i++){
						if(m_control.m_controlTouch[i].isTouch(input.getTouchPos())) {
							controlTouch = true;
						}
					}
				}

				if(input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH && m_gauge >= SPECIAL_GAUGE_MAX && m_useSkill) {
					// Starts a skill when the touch lands within 60 units of the gauge centre
					// (680,440). For example, a touch at (700,470) is about 36 away and counts.
					Vector2 gauge = new Vector2(input.getTouchPos().x,input.getTouchPos().y);
					Vector2 gageBase = new Vector2(680.0f,440.0f);
					
					gauge = gauge - gageBase;
					float len = Vector2.lenght(gauge);
					
					if(len <= 60.0f && m_skillTime == 0)
					{
						// Consumes the touch so nothing later in this frame sees it.
						input.m_isTouch = false;
						input.m_state = ValteRioInput.InputTouchState.INPUT_STATE_NO_TOUCH;
						m_pageIndex = 1;
						
						
						m_gauge = 0;
						// The base skill length of 800 frames is set before createLimitBreak. That
						// call fills m_skillTemp, which getSkillHp and the skill calls below read,
						// so they must follow it.
						m_skillTime = 800;
						
						m_isSkill = true;
						
						
						m_skillNum ++;
						
						m_limitBreak = createLimitBreak();
						
						
						//ここでスキルの効果を
						m_unitManager.skillRepair(getSkillHp());
						
						
						ValteRioSceneManager.m_soundManager.stopSeAll();
						
						
						m_unitManager.skillSpeedUp(m_skillTemp);
						m_unitManager.skillTensionUp(m_skillTemp);
						m_unitManager.skillAdvantageUp();
						m_unitManager.skillThreeWayCancel(m_skillTemp);
						m_unitManager.skillLuckyShot(m_skillTemp);
						m_unitManager.skillPalsyEnemey(m_skillTemp.pressure);
						
						
						// long_battle adds 60 frames per point, clamped to 0..4, so a skill lasts
						// at most 1040 frames. m_skillStartMax records the total for the bar.
						m_skillTime += Common.CLAMP(4,0,m_skillTemp.long_battle) * 60;
						m_skillStartMax = m_skillTime;
						
						
						
						
						// (-1,-1) applies during the skill; the end of the skill and nextScene set
						// (0,0) again.
						m_unitManager.setAddLevel(-1,-1);
						
					}
				}

				if(!controlTouch)
				{
					m_unitManager.keyInput(input);
				}
				// A stop requested by the unit manager opens the information panel, with the skill
				// shown if one is running.
				if(m_unitManager.m_stopMode == true && m_tempInformation != null)
				{
					m_tempInformation.reset();
					if(m_isSkill)
					{
						m_tempInformation.setSkillViewer(m_skillTemp);
					}
					else {
						m_tempInformation.setSkillViewer(null);
					}
					m_unitManager.m_stopMode = false;
					stop = true;
				}
			}
		}
	}

	/// <summary>
	/// Callers create m_loseAnim before calling this.
	/// </summary>
	public virtual void loadLoseAnim() {
		m_loseAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/questfailed.bytes");
		
	}

	protected BattleContinue m_continue = null;
	public int m_conCount = 60;

	/// <summary>
	/// Resumes after a continue. m_conCount is lowered for the next dialog, any running skill is
	/// ended the same way as on timeout, time is added, battle objects are cleared, the unit
	/// manager restores the units, the gauge is filled, and play state returns.
	/// </summary>
	public void continueFunc(int time) {
		m_conCount--;
		if(m_isSkill) {
			m_unitManager.setAddLevel(0,0);
			m_isSkill = false;
			m_skillTime = 0;
			m_skillTemp = new CharacterSkill();
			m_skillDrawObject.finish(() =>
			                         {
				m_skillDrawObject = null;
			});
			m_unitManager.skilReset();
		}
		
		addTime(time);
		
		m_objManager.clear();
		m_unitManager.continueFunc();
		
		m_skillTime = 0;
		
		m_gauge = SPECIAL_GAUGE_MAX;
		m_continue = null;
		m_pageIndex = 0;
	}
	
	/// <summary>
	/// First ship in the player array, or null.
	/// </summary>
	public BattleUnit getPlayerShip() {
		List<BattleUnit> t = m_unitManager.getArrys(UnitManager.ARMY_TYPE_PLAYER);
		for(int i=0;i<t.Count;i++) {
			if(t[i].isShip()) {
				return t[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// One candidate unit–enemy pair with its distance, used when main_func assigns targets in
	/// command mode.
	/// </summary>
	public class CommandRangeObject {
		public BattleUnit unit;
		public BattleUnit target;
		public float len = 999999.0f;
	}
	
	public ObjectManager getBattleobjectManagaer() {
		return m_objManager;
	}
	
	/// <summary>
	/// Records a collected container and routes its animation to the matching HUD icon. The icon's
	/// count goes up only when the animation calls back. A container of any other type is still
	/// recorded but gets no target and no count.
	/// </summary>
	public void addGetContainer(ContainerObject c,ContainerAnimeObject anim) {
		m_getContainerList.Add(c);
		if(c.m_type == ContainerObject.TYPE.SILVER) {
			anim.m_callback = ()=>{m_con01Num++;};
			anim.setpos = m_con01.m_pos.x;
			anim.setposy = m_con01.m_pos.y;
		}else if(c.m_type == ContainerObject.TYPE.GOLD) {
			anim.m_callback = ()=>{m_con02Num++;};
			anim.setpos = m_con02.m_pos.x;
			anim.setposy = m_con02.m_pos.y;
		}else if(c.m_type == ContainerObject.TYPE.HARO) {
			anim.m_callback = ()=>{m_con03Num++;};
			anim.setpos = m_con03.m_pos.x;
			anim.setposy = m_con03.m_pos.y;
		}else if(c.m_type == ContainerObject.TYPE.HARORAINBOW) {
			anim.m_callback = ()=>{m_con04Num++;};
			anim.setpos = m_con04.m_pos.x;
			anim.setposy = m_con04.m_pos.y;
		}
		
		m_containerAnims.Add(anim);
	}
	
	/// <summary>
	/// Returns the HUD icon position for the container's type, or the zero vector for other types.
	/// </summary>
	public Vector3 getContainerPos(ContainerObject c) {
		if(c.m_type == ContainerObject.TYPE.SILVER) {
			return m_con01.m_pos;
		}else if(c.m_type == ContainerObject.TYPE.GOLD) {
			return m_con02.m_pos;
		}else if(c.m_type == ContainerObject.TYPE.HARO) {
			return m_con03.m_pos;
		}else if(c.m_type == ContainerObject.TYPE.HARORAINBOW) {
			return m_con04.m_pos;
		}
		return new Vector3(0,0,0);
	}
	
	
	/// <summary>
	/// Returns null in a raid boss battle, so callers skip the dialog and run the lose path at
	/// once. Otherwise it counts collected containers by type for the dialog.
	/// </summary>
	public virtual BattleContinue createContinue(BattleContinue.continue_callback call) {
		if(m_paramTemp.type == BattleScene.NextParam.BATTLE_STAGE_TYPE.Raid_Boss) return null;
		int[] num = new int[4];
		for(int i=0;i< m_getContainerList.Count;i++) {
			if(m_getContainerList[i].m_type == ContainerObject.TYPE.SILVER) {
				num[0] ++;
			}else if(m_getContainerList[i].m_type == ContainerObject.TYPE.GOLD) {
				num[1] ++;
			}else if(m_getContainerList[i].m_type == ContainerObject.TYPE.HARO) {
				num[2] ++;
			}else if(m_getContainerList[i].m_type == ContainerObject.TYPE.HARORAINBOW) {
				num[3] ++;
			}
		}
		BattleContinue c = BattleContinue.createObject(call,this,GlobalDatas.m_userdata.m_money,GlobalDatas.m_userdata.getContinueItemNum(),num[0],num[1],num[2],num[3],m_conCount);
		
		return c;
	}
	
	public string getStageID() {
		return m_paramTemp.m_stage.id;
	}
	/// <summary>
	/// True only while speed 4 is selected and 4 is the allowed maximum. It makes the automatic
	/// command run every frame.
	/// </summary>
	public static bool isAutoGet() {
		if (m_instance == null)
		{
			return false;
		}
		if(m_instance.m_gameSpeed != 4) return false;
		return m_instance.m_gameSpeedMax == 4;
	}
	
	protected SpriteAnimeObject m_unitIconAnim = null;
	private SpriteAnimeObject m_con01 = new SpriteAnimeObject();
	private SpriteAnimeObject m_con02 = new SpriteAnimeObject();
	private SpriteAnimeObject m_con03 = new SpriteAnimeObject();
	private SpriteAnimeObject m_con04 = new SpriteAnimeObject();
	
	/// <summary>
	/// Collected counts per container type. Each icon and its count are drawn only once its count
	/// is above 0.
	/// </summary>
	private int m_con01Num = 0;
	private int m_con02Num = 0;
	private int m_con03Num = 0;
	private int m_con04Num = 0;
	
	/// <summary>
	/// Fly-to-icon animations. Finished ones are removed each step.
	/// </summary>
	private List<ContainerAnimeObject> m_containerAnims = new List<ContainerAnimeObject>();
	
	/// <summary>
	/// Containers picked up so far, as opposed to m_containerList, which holds those placed on the
	/// field.
	/// </summary>
	protected List<ContainerObject> m_getContainerList = new List<ContainerObject>();
	
	protected List<ContainerObject> m_containerList = new List<ContainerObject>();
	
	/// <summary>
	/// Returns an empty new list when no battle is live, so callers can always iterate the result.
	/// </summary>
	public static List<ContainerObject> getContainers()
	{
		if (m_instance == null)
		{
			return new List<ContainerObject>();
		}
		return m_instance.m_containerList;
	}
	
	
	public static SpriteAnimeObject getBattleAnim()
	{
		if(m_instance == null) {
			return null;
		}
		return m_instance.m_unitIconAnim;
	}
	
	/// <summary>
	/// One simulation step. The order of the gates matters: a caution or continue dialog takes all
	/// input, container animations run, a pause returns early, page 5 waits for the full wipe, page
	/// 4 only animates, an event that stops play blocks the rest, the cut-in returns early, then
	/// play logic runs and checks for the end of the battle.
	/// </summary>
	protected virtual void main_func(ValteRioInput input){
		m_stopFlag = false;
		if(m_caution != null){
			m_caution.main(input);
			return;
		}
		if(m_continue != null)
		{
			m_continue.main(input);
			// The dialog is dropped here only when a caution is also set and the dialog has ended.
			// Otherwise m_continue stays until continueFunc or a lose callback clears it.
			if(m_caution!=null && m_continue.isEnd()) {
				m_continue = null;
				m_pageIndex = 0;
			}
			return;
		}
		
		
		m_con01.Update();
		m_con02.Update();
		m_con03.Update();
		m_con04.Update();
		// Finished animations are removed before the rest run; the i-- keeps the next entry from
		// being skipped.
		for(int i=0;i<m_containerAnims.Count;i++) {
			if(m_containerAnims[i].isEnd())
			{
				m_containerAnims.RemoveAt(i);
				i--;
			}
		}
		
		if (!m_oneAction)
		{
			for(int i=0;i<m_containerAnims.Count;i++) {
				m_containerAnims[i].main();
			}
		}
		
		if(stop)
		{
			keyMain(input);
			m_tempInformation.exec (input);
			return;
		}
		
		m_effectObjManager.update();
		
		m_controlAnime.Update();
		m_controlAnime2.Update();
		m_controlAnime3.Update();
		
		
		// Publishes the command mode once the third control animation has finished playing.
		if(m_controlAnime3.isEnd()) {
			m_retavalCommand = m_command_mode;
		}
		
		// After the ID-1 player unit has fallen, units keep animating until the unit manager
		// reports a full wipe. Then either a continue dialog opens or the loss is applied.
		if(m_pageIndex == 5) {
			m_unitManager.updateUnitAnimetion();
			
			m_unitManager.dedCheck();
			
			if(m_unitManager.isArryAllDestroy()){
				// Loss path: play state 3, defeat music, the guide queue replaced by one message,
				// and the lose animation started.
				BattleContinue.continue_callback call = ()=>
				{
					m_pageIndex = 3;
					ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(10));
					m_guideObjects.Clear();
					addGuideMessage("母艦已經被擊破。部隊撤退。");
					m_loseAnim = new SpriteAnimeObject();
					loadLoseAnim();
					m_loseAnim.ChangeSeq(0);

					m_continue = null;
				};
				
				
				// If a dialog was created, this step ends and the dialog takes over. Without one
				// (for example in a raid), the loss is applied at once.
				m_continue = createContinue(call);
				if(m_continue != null) return;
				call();
				return;
			}
		}
		
		// After nextScene only unit animations run.
		if(m_pageIndex == 4)
		{
			m_unitManager.updateUnitAnimetion();
			//行動不能の場合
			return;
		}
		
		
			
			m_unitManager.updateCameraTarget();
			// While the event manager reports EVENT_STOP, units only animate.
			byte t  = m_eventManager.main(input);
			if(t == EventManager.EVENT_STOP) {
				m_unitManager.updateUnitAnimetion();
				return;
			}
			// The lose animation follows the camera and stops updating once it has ended.
			if(m_loseAnim != null)
			{
				
				m_loseAnim.m_pos.Set(0,ValteRioSceneManager.getCameraOffset().y,-20);
				if(!m_loseAnim.isEnd())
				{
					m_loseAnim.Update();
				}
			}
			
			
			m_addTimeAnim.main();
			
			// While a lose animation plays, the guide queue waits until it has ended.
			if(m_guideObjects.Count > 0)
			{
				if(m_loseAnim == null) {
					m_guideObjects[0].main();
					if(m_guideObjects[0].isEnd()) m_guideObjects.RemoveAt(0);
				}else if (m_loseAnim.isEnd()){
					m_guideObjects[0].main();
					if(m_guideObjects[0].isEnd()) m_guideObjects.RemoveAt(0);
				}
			}
			
			// The cut-in can be dismissed by a tap after its addCount passes 20, or ends on its
			// own. Either way play resumes and battle_time adds 0 to 4 seconds.
			if(m_limitBreak != null)
			{
				m_limitBreak.main();
				if(( input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH && m_limitBreak.addCount > 20)
				   || m_limitBreak.isEnd())
				{
					m_pageIndex = 0;
					m_limitBreak.exit();
					if(m_skillTemp.battle_time > 0) {
						addTime(Common.CLAMP(4,0,(int)m_skillTemp.battle_time));
					}
					m_limitBreak = null;
				}
				return;
			}
			keyMain(input);
			
			if (!m_oneAction)
			{
				for(int i=0;i<m_containerList.Count;i++)
				{
					m_containerList[i].main(input);
				}
			}
			
			// When the skill's frames run out, the level bonus is reset, m_skillTemp is emptied
			// and the skill animation is finished.
			if(m_skillTime > 0)
			{
				m_skillTime --;
				if(m_skillTime <= 0)
				{
					m_unitManager.setAddLevel(0,0);
					m_isSkill = false;
					m_skillTime = 0;
					m_skillTemp = new CharacterSkill();
					m_skillDrawObject.finish(()=>
					                         {
						m_skillDrawObject = null;
					});
					m_unitManager.skilReset();
				}
			}
			// The play branch. keyMain may have switched to the cut-in state in this step, and
			// then this branch is skipped.
			if(m_pageIndex == 0)
			{
				m_stopFlag = true;
				// Effects whose exit() returns true are removed here; the base class returns true,
				// so a plain effect lasts until the next play step.
				for(int i=0;i<m_eventEffectList.Count;i++) {
					if(m_eventEffectList[i].exit()) {
						m_eventEffectList.RemoveAt(i);
						i--;
					}
				}
				
				m_objectHide = false;
				
				
				if(m_unitManager.isTimeCount()){
					time_count += Time.deltaTime;
				}
				// In command mode 3, each time the countdown runs out one player unit, picked
				// round-robin, gets a nearby enemy as its target. With auto-get the countdown
				// resets to 0, so this runs every frame.
				if(getCommandMode() == 3 )m_command_count -= Time.deltaTime;
				if(getCommandMode() == 3 && m_command_count <= 0)
				{
					
					m_command_count = isAutoGet() ? 0 : COMMAND_COUNT;
					
					List<BattleUnit> arrysPlayer = m_unitManager.getArrys(UnitManager.ARMY_TYPE_PLAYER);
					List<BattleUnit> arrysEnemy = m_unitManager.getArrys(UnitManager.ARMY_TYPE_ENEMY);
					
					List<BattleUnit> targetUnit = new List<BattleUnit>();
					List<BattleUnit> targetUnit_command = new List<BattleUnit>(arrysEnemy);
					
					//コマンドの対象となるユニットを抽出
					BattleUnit currentCommandTargetUnit = null;
					
					// Searches from the cursor to the end for a unit that is alive, not returning
					// to a ship, not marked m_priorty, not under repair and not running away. The
					// search starts at index 1 until the cursor wraps.
					for(int i=command_startIndex;i<arrysPlayer.Count;i++) {
						if(arrysPlayer[i].m_nowHP <= 0) continue;
						if(arrysPlayer[i].m_returnShip != null) continue;
						if(arrysPlayer[i].m_priorty) continue;
						if(arrysPlayer[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
						if(arrysPlayer[i].m_ai.runawayMode) continue;
						currentCommandTargetUnit = arrysPlayer[i];
						command_startIndex = i + 1;
						break;
					}
					
					// Wraps around to the units before the cursor. For example, with the cursor at
					// 3 and no eligible unit from 3 on, unit 1, if eligible, is picked and the
					// cursor moves to 2.
					if(currentCommandTargetUnit == null) {
						for(int i=0;i<arrysPlayer.Count && i < command_startIndex;i++) {
							if(arrysPlayer[i].m_nowHP <= 0) {
								continue;
							}
							if(arrysPlayer[i].m_returnShip != null) continue;
							if(arrysPlayer[i].m_priorty) continue;
							if(arrysPlayer[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
							if(arrysPlayer[i].m_ai.runawayMode) continue;
							currentCommandTargetUnit = arrysPlayer[i];
							command_startIndex = i + 1;
							break;
						}
					}
					
					if(currentCommandTargetUnit != null)
					{
						
						// Builds the pool of enemies that no one is targeting yet. A unit whose
						// target is still alive keeps it, and that enemy is removed from the pool.
						// A target that has died is cleared so the unit can be reassigned. Only
						// the picked unit, if it has no live target, becomes a candidate.
						for(int i=0;i<arrysPlayer.Count;i++){
							if(arrysPlayer[i].getNowHP() == 0) continue;
							if(arrysPlayer[i].getTarget() != null ) {
								if(arrysPlayer[i].m_target != null) {
									if(arrysPlayer[i].m_target.m_nowHP <= 0) {
										arrysPlayer[i].m_target = null;
									}else {
										targetUnit_command.Remove(arrysPlayer[i].getTarget());
										continue;
									}
								}else {
									targetUnit_command.Remove(arrysPlayer[i].getTarget());
									continue;
								}
							}
							if(arrysPlayer[i].m_returnShip != null) continue;
							if(arrysPlayer[i].m_priorty) continue;
							if(arrysPlayer[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
							if(arrysPlayer[i].m_ai.runawayMode) continue;
							
							if(currentCommandTargetUnit == arrysPlayer[i]) targetUnit.Add(arrysPlayer[i]);

						}

						// Every candidate–enemy pair with its distance, sorted closest first.
						List<CommandRangeObject> datas = new List<CommandRangeObject>();
						
						for(int i=0;i<targetUnit.Count;i++) {
							targetUnit[i].m_target = null;
							for(int j=0;j<targetUnit_command.Count;j++)
							{
								if(targetUnit_command[j].m_nowHP <= 0) continue;
								CommandRangeObject temp = new CommandRangeObject();
								temp.unit = targetUnit[i];
								temp.target = targetUnit_command[j];
								temp.len = Vector2.lenght(targetUnit[i].m_pos - targetUnit_command[j].m_pos);
								datas.Add(temp);
							}
						}
						
						datas.Sort((CommandRangeObject v1,CommandRangeObject v2) =>
						           {
							if(v1.len == v2.len) return 0;
							return v1.len < v2.len ? -1 : 1;
						});
						
						
						// Greedy matching: the closest pair is assigned, then every pair using
						// that unit or that enemy is dropped, and the loop repeats.
						while(true) {
							if(targetUnit.Count <= 0) break;
							if(targetUnit_command.Count <= 0) break;
							if(datas.Count <= 0) break;
							
							datas[0].unit.m_target = datas[0].target;
							
							
							BattleUnit dels = datas[0].unit;
							BattleUnit delt = datas[0].target;
							
							targetUnit.Remove(dels);
							
							for(int i=0;i<datas.Count;i++) {
								if(datas[i].target == delt || datas[i].unit == dels) {
									datas.RemoveAt(i);
									i--;
								}
							}
						}
						

						
						//距離計算でターゲットを決める
						for(int i=0;i<targetUnit.Count;i++)
						{
							float len = 100000000.0f;
							int index = -1;
							for(int j=0;j<arrysEnemy.Count;j++) {
								if(arrysEnemy[j].m_nowHP <= 0) continue;
								float temp = Vector2.lenght(arrysEnemy[j].m_pos - targetUnit[i].m_pos);
								if(temp < len) {
									len = temp;
									index = j;
								}
							}
							if(index != -1) targetUnit[i].m_target = arrysEnemy[index];
						}

					}
					
				}
				
				// Once a full second has passed: the clock drops by one (to -1 at the lowest), the
				// checker's time grows, the digits, auto repair and unit timers update, and
				// targets are refreshed. The time-up sequence is 13 minus time, so 5 seconds shows
				// 8 and 0 shows 13.
				if(time_count >= 1.0f) {
					time_count -= 1.0f;
					time = Common.MAX(-1,time - 1);
					BattleChecker.addTime(1);
					updateTimeAnim();

					m_addTimeDraw = Common.MAX(0,m_addTimeDraw - 1);
					//オートリペア
					m_unitManager.updateAutoRepair();
					m_unitManager.updateTime();

					if(time <= 5 && time >= 0)
					{
						m_timeUpAnim.ChangeSeq((short)(13 - time));
					}
					m_unitManager.updateTarget();
				}
				
				if(time <= 5 && time >= 0)
				{
					m_timeUpAnim.m_pos.Set(0,ValteRioSceneManager.getCameraOffset().y,0);
					m_timeUpAnim.Update();
				}
				// Automatic gauge charge happens only outside a skill.
				if(m_isSkill) {
					m_autoCharge = 0;
				}else {
					m_autoCharge ++;
					if(m_autoCharge >= SPECIAL_GAUGE_UP_COUNT) {
						addGauge (1);
						m_autoCharge = 0;
					}
				}
				
			}
			
			// HUD sprites advance on every step that reaches this point, in any play state.
			m_timeWindow.Update();
			m_gaugeBer.Update();
			m_gaugeMax.Update();
			m_gaugeWindow.Update();
			
			m_timeNumber1.Update();
			m_timeNumber2.Update();
			m_timeNumber3.Update();
			
			if(m_skillDrawObject != null) {
				m_skillDrawObject.main(input);
			}
			
			// Play state again, because the skill tap or an event may have changed the state
			// earlier in this step.
			if(m_pageIndex == 0)
			{
				if(BattleChecker.getAddForceFlag()) {
					
					// The reinforcement flag is consumed, and a generation-break flag chooses the
					// stronger warning.
					BattleChecker.setAddForceFlag(false, -1);
					
					if(BattleChecker.getGbreakFlag()) {
						addGuideMessage("出現強力敵方增援。");
						BattleChecker.setGbreakFlag(false);
					}else {
						addGuideMessage("出現敵方增援。");
					}
					
				}
				

				//レイドボスイベント
				for(int i=0;i<m_exRaidBossMoveUnit.Count;i++) {
					m_exRaidBossMoveUnit[i].m_pos.y =
						960.0f -
							m_exRaidBossMoveUnit[i].getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM -
							(960.0f - m_exRaidBossMoveUnit[i].getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM -(m_exRaidBossUnitPos[i].y ) ) * getEndTIme();
					
				}
				
				// The mass grid is rebuilt after movement and before attacks, so attack lookups
				// see this step's positions.
				m_unitManager.moveAction();
				BattleScene.UnitMassManager.update (m_unitManager.m_allUnit);


				m_unitManager.updateAttack();

				
				m_unitManager.update();
				
				m_objManager.update();

				
				m_unitManager.dedCheck();
				m_unitManager.updateUnitAnimetion();
				
				//プレイヤーのメインユニットが倒されているかどうか
				BattleUnit main = m_unitManager.getUnitToID(UnitManager.ARMY_TYPE_PLAYER,1);
				if(main != null)
				{
					if(main.m_nowHP <= 0) {
						
						m_pageIndex = 5;
						return;
					}
				} else if(m_unitManager.isArryAllDestroy()) {
					
					BattleContinue.continue_callback call = ()=>
					{
						
						m_eventManager.setEventObject(ScriptEventObject.createObject(m_scriptManager,"game_over",m_unitManager,5000));
						
						m_pageIndex = 3;
						ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(10));
						m_guideObjects.Clear();
						addGuideMessage("我方機體已經全滅。部隊撤退。");
						m_loseAnim = new SpriteAnimeObject();
						loadLoseAnim();
						m_loseAnim.ChangeSeq(0);
						m_continue = null;
					};
					
					
					m_continue = createContinue(call);
					if(m_continue != null) return;
					call();
					return;
				}
				
				
				// An external clear request wins at once, without waiting for enemies to run out.
				if(m_clearFlag)
				{
					m_eventManager.setEventObject(ScriptEventObject.createObject(m_scriptManager,"game_clear",m_unitManager,5000));
					ValteRioDebugLogSystem.debugLog("add all clear type3");
					m_eventManager.setEventObject(GameClearEvent.createObject(EventTrigger.createObject(m_unitManager,m_eventManager),createWinAnim()));
					m_pageIndex = 2;
					
					m_guideObjects.Clear();
					
					if (raidBossBattle) {
						addGuideMessage("恭喜您！BOSS已被擊倒。");
					}else{
						addGuideMessage("恭喜您！敵軍已經全滅。");
					}
					return;
				}
				
				if(gameEndCheck()) {
					return;
				}
				// -1 is reached only after the clock has shown 0 for a whole second.
				if(time == -1)
				{
					BattleContinue.continue_callback call = ()=>
					{
						
						m_eventManager.setEventObject(ScriptEventObject.createObject(m_scriptManager,"game_over",m_unitManager,5000));
						
						m_pageIndex = 3;
						m_guideObjects.Clear();
						addGuideMessage("時間已到。部隊撤退。");
						m_loseAnim = new SpriteAnimeObject();
						m_loseAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/timeover.bytes");
						m_loseAnim.ChangeSeq(0);
						m_continue = null;
					};
					
					
					m_continue = createContinue(call);
					if(m_continue != null) return;
					call();
					return;
				}
				
			}else if(m_pageIndex == 2 || m_pageIndex == 3){
				
				if(m_guideObjects.Count != 0) {return;}
				
				nextScene();
				m_pageIndex = 4;
			}
			
	}
	
	/// <summary>
	/// Normal battles are won when every enemy is destroyed, raid battles when every raid boss is.
	/// updateEvent(null) runs first so pending reinforcements can register; while any are pending,
	/// the battle is not won yet.
	/// </summary>
	public virtual bool gameEndCheck() {
		if(!raidBossBattle)
		{
			if(m_unitManager.isEnemyAllDestroy())
			{
				m_eventManager.updateEvent(null);
				if(!m_eventManager.isAddUnit())
				{
					m_eventManager.setEventObject(ScriptEventObject.createObject(m_scriptManager,"game_clear",m_unitManager,5000));
					
					ValteRioDebugLogSystem.debugLog("add all clear type1");
					m_eventManager.setEventObject(GameClearEvent.createObject(
						EventTrigger.createObject(m_unitManager,m_eventManager),createWinAnim()
						));
					m_pageIndex = 2;
					
					m_guideObjects.Clear();
					addGuideMessage("恭喜您！敵軍已經全滅。");
					return true;
				}
				
			}
		}else {
			if(m_unitManager.isRaidBossAllDestroy())
			{
				m_eventManager.updateEvent(null);
				if(!m_eventManager.isAddUnit())
				{
					m_eventManager.setEventObject(ScriptEventObject.createObject(m_scriptManager,"game_clear",m_unitManager,5000));
					ValteRioDebugLogSystem.debugLog("add all clear type2");
					m_eventManager.setEventObject(GameClearEvent.createObject(
						EventTrigger.createObject(m_unitManager,m_eventManager),createWinAnim()
						));
					
					m_pageIndex = 2;
					
					m_guideObjects.Clear();
					addGuideMessage("恭喜您！BOSS已被擊倒。");
					return true;
				}
			}
		}
		return false;
	}
	
	//勝つと出るやつ
	public virtual bool createWinAnim() {return false;}
	
	/// <summary>
	/// Frees the shared grid and resets level bonuses. Any stage type other than Normal_Stage,
	/// including Dummy, goes to the raid boss result.
	/// </summary>
	public virtual void nextScene() {

		UnitMassManager.exit();
		
		m_unitManager.setAddLevel(0,0);
		if(m_paramTemp.type == BattleScene.NextParam.BATTLE_STAGE_TYPE.Normal_Stage) {
			m_manager.clearAddScene(new ResultScene2(m_manager,createResultData()));
		}else {
			m_manager.clearAddScene(new RaidBossResultScene2(m_manager,createRaidBossResultData()));
		}
	}
	
	/// <summary>
	/// Splits time into hundreds, tens and ones; for example 123 gives 1, 2 and 3. Any value of 0
	/// or less, including -1, shows zeros.
	/// </summary>
	public void updateTimeAnim() {
		
		m_timeNumber1.ChangeSeq((short)(time <= 0 ? 0 : time / 100));
		m_timeNumber2.ChangeSeq((short)(time <= 0 ? 0 : (time % 100) / 10));
		m_timeNumber3.ChangeSeq((short)(time <= 0 ? 0 : (time % 100) % 10));
	}
	
	/// <summary>
	/// Runs main_func up to m_gameSpeed times per frame. Speed is forced to 1 in the end, handoff
	/// and fixed-speed states and while a continue dialog is open.
	/// </summary>
	public override void main(ValteRioInput input) {
		
		int gameSpeed = m_gameSpeed;
		if(m_pageIndex == 2 || m_pageIndex == 3 || m_pageIndex == 4  || m_pageIndex == 6 || m_continue != null) {
			gameSpeed = 1;
		}
		
		
		// The button toggles between speed 1 and the maximum and selects sprite sequence 27 plus
		// the speed minus 1.
		if(m_gameSpeedMax != 1 && !stop)
		{
			m_gameSpeedButton.Pos.x = 655;
			m_gameSpeedButton.Pos.y = 0;
			if(m_gameSpeedButton.isTouchUp(input)) {
				if(m_gameSpeed > 1) {
					m_gameSpeed = 1;
				}else {
					m_gameSpeed = m_gameSpeedMax;
				}
				switch(m_gameSpeed) {
					case 1:
						m_gameSpeedButton.m_object.ChangeSeq(27);
						m_gameSpeedButton.noTouchIndex = m_gameSpeedButton.onTouchIndex = 27;
						break;
					case 2:
						m_gameSpeedButton.m_object.ChangeSeq(28);
						m_gameSpeedButton.noTouchIndex = m_gameSpeedButton.onTouchIndex = 28;
						break;
					case 3:
						m_gameSpeedButton.m_object.ChangeSeq(29);
						m_gameSpeedButton.noTouchIndex = m_gameSpeedButton.onTouchIndex = 29;
						break;
					case 4:
						m_gameSpeedButton.m_object.ChangeSeq(30);
						m_gameSpeedButton.noTouchIndex = m_gameSpeedButton.onTouchIndex = 30;
						break;
				}
				
			}
		}
		m_oneAction = false;
		for(int i = 0; i < gameSpeed;i++)
		{
			// On the extra steps a fresh touch is turned into a move, so one tap registers only
			// once.
			if(i>=1 && input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH)
			{
				input.m_state = ValteRioInput.InputTouchState.INPUT_STATE_MOVE;
			}
			
			if(m_main != null) {
				if(i > 1)ValteRioDebugLogSystem.debugLog("m_oneAction : " + m_oneAction);
				m_main(input);
			}
			
			if(m_unitManager != null)
			{
				// Touch-end processing runs after every step, not once per frame.
				m_unitManager.multiTouchEndUpdate();
			}
			m_oneAction = true;
		}
	}
	
	
	public override void fiexdMain(){
	}
	
	/// <summary>
	/// Draws in layers: the field (background, lines, objects, containers, units, effects,
	/// minimap), then the HUD, then overlays. Depth is cleared between groups so each group stays
	/// on top of the previous one.
	/// </summary>
	public override void draw() {
		//背景
		ValteRio2DManager.drawSprite( bg_name, -1.0f,-2.0f, 722, 962, 100, Matrix44.identity(), 1, 1, 1, 1, 0, 0, 1, 1 ,false,false);
		
		

		m_unitManager.drawLine();
		if(!m_objectHide)
		{
			m_objManager.drawFirst();
		}
		m_effectObjManager.drawFirst();
		
		for(int i=0;i<m_containerList.Count;i++)
		{
			m_containerList[i].draw();
		}
		
		
		
		m_unitManager.draw();
		if(!m_objectHide)
		{
			m_objManager.draw();
		}
		m_effectObjManager.draw();
		
		
		m_unitManager.drawMiniMap();
		
		
		// A guide message is drawn under the HUD only during ordinary play. With a lose animation
		// or in state 2 it is drawn later, on top.
		if(m_guideObjects.Count > 0 && m_loseAnim == null && m_pageIndex != 2)
		{
			m_guideObjects[0].draw();
		}
		
		
		
		ValteRio2DManager.sendBuffer();
		
		
		
		
		// Clearing depth over the whole 720x960 area lets the HUD draw over the field.
		ValteRio2DManager.clearDepth(0,0,720,960,100);
		
		m_timeWindow.Draw(Matrix44.createTranslate(0,ValteRioSceneManager.getCameraOffset().y,0));
		
		// Leading zero digits are dropped and the remaining digits shift left. For example, 45
		// draws its tens digit at 520 and its ones digit at 535.
		if(time >= 100) {
			m_timeNumber1.Draw(
				Matrix44.createTranslate(520,m_timeNumber1.m_pos.y + ValteRioSceneManager.getCameraOffset().y,0)
				);
			m_timeNumber2.Draw(
				Matrix44.createTranslate(535,m_timeNumber2.m_pos.y + ValteRioSceneManager.getCameraOffset().y,0)
				);
			m_timeNumber3.Draw(
				Matrix44.createTranslate(550,m_timeNumber3.m_pos.y + ValteRioSceneManager.getCameraOffset().y,0)
				);
		} else if(time >= 10) {
			m_timeNumber2.Draw(
				Matrix44.createTranslate(520,m_timeNumber2.m_pos.y + ValteRioSceneManager.getCameraOffset().y,0)
				);
			m_timeNumber3.Draw(
				Matrix44.createTranslate(535,m_timeNumber3.m_pos.y + ValteRioSceneManager.getCameraOffset().y,0)
				);
		} else {
			m_timeNumber3.Draw(
				Matrix44.createTranslate(520,m_timeNumber3.m_pos.y + ValteRioSceneManager.getCameraOffset().y,0)
				);
		}
		if(m_con01Num > 0) {
			m_con01.Draw(Matrix44.createScale(0.5f,0.5f,1) * Matrix44.createTranslate(
				m_con01.m_pos.x,ValteRioSceneManager.getCameraOffset().y + 460,m_con01.m_pos.z
				));
		}
		if(m_con02Num > 0) {
			m_con02.Draw(Matrix44.createScale(0.5f,0.5f,1) * Matrix44.createTranslate(
				m_con02.m_pos.x,ValteRioSceneManager.getCameraOffset().y + 460,m_con02.m_pos.z
				));
		}
		if(m_con03Num > 0) {
			m_con03.Draw(Matrix44.createScale(0.5f,0.5f,1) * Matrix44.createTranslate(
				m_con03.m_pos.x,ValteRioSceneManager.getCameraOffset().y + 460,m_con03.m_pos.z
				));
			
		}
		if(m_con04Num > 0) {
			m_con04.Draw(Matrix44.createScale(0.5f,0.5f,1) * Matrix44.createTranslate(
				m_con04.m_pos.x,ValteRioSceneManager.getCameraOffset().y + 460,m_con04.m_pos.z
				));
			
		}
		// The count is drawn by choosing it as the sequence of m_timeNumber1, at the icon's
		// position offset 18 to the right.
		if(m_con01Num > 0) {
			m_timeNumber1.drawSetSequenceAndTime((short)m_con01Num,0,Matrix44.createTranslate(
				m_con01.m_pos.x + 18,ValteRioSceneManager.getCameraOffset().y + m_con01.m_pos.y,0
				));
		}
		if(m_con02Num > 0) {
			m_timeNumber1.drawSetSequenceAndTime((short)m_con02Num,0,Matrix44.createTranslate(
				m_con02.m_pos.x + 18,ValteRioSceneManager.getCameraOffset().y + m_con02.m_pos.y,0
				));
		}
		if(m_con03Num > 0) {
			m_timeNumber1.drawSetSequenceAndTime((short)m_con03Num,0,Matrix44.createTranslate(
				m_con03.m_pos.x + 18,ValteRioSceneManager.getCameraOffset().y + m_con03.m_pos.y,0
				));
		}
		if(m_con04Num > 0) {
			m_timeNumber1.drawSetSequenceAndTime((short)m_con04Num,0,Matrix44.createTranslate(
				m_con04.m_pos.x + 18,ValteRioSceneManager.getCameraOffset().y + m_con04.m_pos.y,0
				));
		}
		
		
		
		ValteRio2DManager.clearDepth(0,0,720,960,100);
		
		// The container animations are drawn with the draw offset temporarily set to the camera's
		// y, and the old offset is restored afterwards.
		float oldOffsetY = ValteRio2DManager.m_drawOffset.y;
		ValteRio2DManager.m_drawOffset.y = ValteRioSceneManager.getCameraOffset().y;
		for(int i=0;i<m_containerAnims.Count;i++) {
			m_containerAnims[i].draw();
		}
		ValteRio2DManager.m_drawOffset.y = oldOffsetY;
		m_control.draw(ValteRioSceneManager.getCameraOffset().y);
		
		m_gaugeBer.drawSetSequenceAndTime((short)2,0,Matrix44.createTranslate(0,ValteRioSceneManager.getCameraOffset().y,0));
		
		
		
		
		
		if(m_isSkill) {
			// During a skill the bar shows frames left: 207 * m_skillTime / m_skillStartMax, so
			// 520 of 1040 frames gives 103.5. Otherwise it shows the gauge: 207 * m_gauge / 300,
			// so 150 points also gives 103.5.
			m_gaugeBer.drawSetSequenceAndTime((short)4,0,Matrix44.createScale(207 * (m_skillTime / m_skillStartMax) ,1,1) *
			                                  Matrix44.createTranslate(449,ValteRioSceneManager.getCameraOffset().y + 439,0));
			m_gaugeWindow.Draw(Matrix44.createTranslate(0,ValteRioSceneManager.getCameraOffset().y,0));
			
			if(m_gauge >= SPECIAL_GAUGE_MAX){
				m_gaugeMax.Draw(Matrix44.createTranslate(m_gaugeMax.m_pos.x,ValteRioSceneManager.getCameraOffset().y + m_gaugeMax.m_pos.y,0));
			}
		}else {
			m_gaugeBer.drawSetSequenceAndTime((short)4,0,Matrix44.createScale(207 * ((float)m_gauge / (float)SPECIAL_GAUGE_MAX) ,1,1) *
			                                  Matrix44.createTranslate(449,ValteRioSceneManager.getCameraOffset().y + 439,0));
			m_gaugeWindow.Draw(Matrix44.createTranslate(0,ValteRioSceneManager.getCameraOffset().y,0));
			
			if(m_gauge >= SPECIAL_GAUGE_MAX && m_useSkill){
				m_gaugeMax.Draw(Matrix44.createTranslate(m_gaugeMax.m_pos.x,ValteRioSceneManager.getCameraOffset().y + m_gaugeMax.m_pos.y,0));
			}
		}
		if(m_skillDrawObject != null  && !stop) {
			m_skillDrawObject.draw ();
		}
		
		// The overlays below are drawn without any draw offset.
		ValteRio2DManager.m_drawOffset.set(0,0,0);
		if(time <= 5 && time >= 0 && !m_timeUpAnim.isEnd() && m_pageIndex == 0) {
			m_timeUpAnim.Draw();
		}
		
		if(m_pageIndex == 1 && m_limitBreak != null ) {
			m_limitBreak.draw(0);
		}
		
		
		m_addTimeAnim.draw();
		
		
		ValteRio2DManager.sendBuffer();
		
		for(int i=0;i<m_eventEffectList.Count;i++) {
			m_eventEffectList[i].draw();
		}
		
		// Draws a guide message on top when a lose animation exists or the battle is won, the
		// cases that the earlier guide draw leaves out.
		if(m_guideObjects.Count > 0 && m_loseAnim != null || m_guideObjects.Count > 0 && m_pageIndex == 2)
		{
			m_guideObjects[0].draw();
		}
		
		
		
		
		
		
		m_eventManager.draw();
		
		// The speed button is hidden during the skill cut-in.
		if(m_gameSpeedMax != 1 && m_limitBreak == null)
		{
			m_gameSpeedButton.Pos.x = 655;
			m_gameSpeedButton.Pos.y = ValteRioSceneManager.getCameraOffset().y;
			m_gameSpeedButton.draw();
		}
		
		if(m_loseAnim != null)
		{
			m_loseAnim.Draw();
		}
		
		if(m_continue != null) {
			m_continue.draw();
		}
		
		if(stop)
		{
			m_tempInformation.setGBkreak(m_instance.isGbreakEvent);
			m_tempInformation.draw();
		}
		
		
		
		if(m_caution != null){
			m_caution.draw();
		}
	}
	
	/// <summary>
	/// Tears down what the battle loaded. Clearing m_instance makes every static helper return its
	/// default from here on.
	/// </summary>
	public override void popFunc() {
		ContainerObject.deleteDB();
		ValteRio2DManager.resetManager();
		ValteRioSceneManager.setCameraOffset(0,0,-100);
		SpriteAnimetion.clear();
		ValteRioSceneManager.setCameraOffset(0,0,-100);
		m_instance = null;
		FerstAttackAnimeDB.clear();
		BattleMath.unLoadDatabase();
		BattleMath.unLoadUnitRarityDataBase();
		BlowObject.deleteDatabase();
		WeaponHolderDataBase.deleteInstance();
		if(FriendSelect.m_friendList != null) {
			FriendSelect.m_friendList.Clear();
			FriendSelect.m_friendList = null;
		}
		if(QuestDetailsObject.m_friendList != null) {
			QuestDetailsObject.m_friendList.Clear();
			QuestDetailsObject.m_friendList = null;
		}
	}
	
	/// <summary>
	/// Only mouse events pass touch state to the unit manager.
	/// </summary>
	public override void onGui() {
		if(m_unitManager != null) {
			if(Event.current.type == EventType.MouseUp || Event.current.type == EventType.MouseDown || Event.current.type == EventType.MouseDrag || Event.current.type == EventType.MouseMove) {
				m_unitManager.multiTouchUpdate();
			}
		}
	}
	
	/// <summary>
	/// Number of skills started; reported as skill_num in the result request.
	/// </summary>
	protected int m_skillNum = 0;

	/// <summary>
	/// Attack bonus for a unit from the running skill. Characters add special and a_battle, ships
	/// add ship_battle, and the range type (1 close, 2 middle, 3 long; 0 takes the weapon type)
	/// adds its power, its character, suicide and leader bonuses, and, for non-ships, combination
	/// and ship support. Terrain and wake bonuses follow. Outside a skill most of these fields are
	/// at their defaults.
	/// </summary>
	public static int getSkillPower(BattleUnit unit,byte element,short type) {
		if (m_instance == null)
		{
			return 0;
		}
		if(unit == null) return 0;
		if(element == 0) unit.m_machine.m_unit.getWeaponCategory();
		if(type == 0) type = unit.m_machine.m_unit.getWeaponType();
		
		int value = 0;
		if(unit.m_machine.m_chara.getID() != 0) {
			value += m_instance.m_skillTemp.special;//特殊能力
			value += m_instance.m_skillTemp.a_battle;//スペシャル攻撃力
			
		}
		
		if(unit.isShip()){
			value += m_instance.m_skillTemp.ship_battle;//空母出撃
		}
		
		
		if(type==1)
		{
			value += m_instance.m_skillTemp.c_power;//クローズ時の攻撃力
			if(unit.m_machine.m_chara.getID() != 0) {
				value += m_instance.m_skillTemp.stemi_close;
			}
			// A suicide ID above 0 other than 999 selects the raid or normal variant of the bonus.
			if(unit.m_machine.m_unit.getSuicideID() > 0 && unit.m_machine.m_unit.getSuicideID() != 999) {
				if(isRaidBossBattle()) {
					value += m_instance.m_skillTemp.sq_close;
				}else {
					value += m_instance.m_skillTemp.sq_close_normal;
				}
			}
			value += m_instance.m_skillTemp.add_sl_power;//追加攻撃力
			
			
			if(!unit.isShip()) value += m_instance.m_skillTemp.combi_s_all;
			
			if(!unit.isShip()) value += m_instance.m_skillTemp.ship_support_add;
			
		}
		
		if(type==2)
		{
			value += m_instance.m_skillTemp.m_power;//ミドル時の攻撃力
			if(unit.m_machine.m_chara.getID() != 0) {
				value += m_instance.m_skillTemp.stemi_middle;
			}
			if(unit.m_machine.m_unit.getSuicideID() > 0 && unit.m_machine.m_unit.getSuicideID() != 999) {
				if(isRaidBossBattle()) {
					value += m_instance.m_skillTemp.sq_middle;
				}else {
					value += m_instance.m_skillTemp.sq_middle_normal;
				}
			}
			value += m_instance.m_skillTemp.add_ml_power;//追加攻撃力
			
			if(!unit.isShip()) value += m_instance.m_skillTemp.combi_m_all;
			if(!unit.isShip()) value += m_instance.m_skillTemp.ship_support_add;
		}
		
		if(type==3)
		{
			value += m_instance.m_skillTemp.l_power;//ロング時の攻撃力
			if(unit.m_machine.m_chara.getID() != 0) {
				value += m_instance.m_skillTemp.stemi_fer;
			}
			if(unit.m_machine.m_unit.getSuicideID() > 0 && unit.m_machine.m_unit.getSuicideID() != 999) {
				if(isRaidBossBattle()) {
					value += m_instance.m_skillTemp.sq_fer;
				}else {
					value += m_instance.m_skillTemp.sq_fer_normal;
				}
			}
			value += m_instance.m_skillTemp.add_ll_power;//追加攻撃力
			
			
			if(!unit.isShip()) value += m_instance.m_skillTemp.combi_l_all;
			if(!unit.isShip()) value += m_instance.m_skillTemp.ship_support_add;
		}
		
		// Ground 2, 1 and 3 each pick their own terrain bonus; any other value adds none.
		if(m_instance.m_ground == 2) {
			value += m_instance.m_skillTemp.g_battle;//地上戦闘
		}else if(m_instance.m_ground == 1) {
			value += m_instance.m_skillTemp.s_battle;//宇宙戦闘
		}else if(m_instance.m_ground == 3){
			value += m_instance.m_skillTemp.w_battle;//水中戦闘
		}
		if(unit.m_machine.m_unit.getNeedWake() > 0) {
			value += m_instance.m_skillTemp.wake_attack;
		}
		// A wake of 29 or less adds enormous; getSkillDefense and getSkillResponse use the same
		// rule.
		if(unit.m_machine.getWake(unit) <= 29) {
			value += m_instance.m_skillTemp.enormous;
		}
		return value;
	}
	
	/// <summary>
	/// Critical bonus: base c_critical, plus shot_cli_add for elements 4 and 5, feeling_critical
	/// for element 6 when the needed wake is above 40, and close_assist_critical for elements 2 and
	/// 3.
	/// </summary>
	public static int getSkillCritical(short type,BattleUnit unit,byte element) {
		if (m_instance == null)
		{
			return 0;
		}
		int value = m_instance.m_skillTemp.c_critical;
		if(element == 4 || element == 5) {
			value += m_instance.m_skillTemp.shot_cli_add;
		}
		if(unit.m_machine.m_unit.getNeedWake() > 40 && element == 6) {
			value += m_instance.m_skillTemp.feeling_critical;
		}
		if(element == 2 || element == 3) {
			value += m_instance.m_skillTemp.close_assist_critical;
		}
		return value;
	}
	
	/// <summary>
	/// Defense bonus. A null unit gets only the base defense. With a character, the per-type
	/// defence plus special is floored at minus the character's own defence, so a character with 30
	/// defence and a sum of -50 gets -30. Non-ships add the combination defence for their weapon's
	/// base attribute.
	/// </summary>
	public static int getSkillDefense(BattleUnit unit) {
		if (m_instance == null)
		{
			return 0;
		}
		if(unit == null) return m_instance.m_skillTemp.defense;
		int temp = 0;
		
		//キャラがいるかどうか
		if(unit.m_machine.m_chara.getID() != 0) {
			int d = 0;
			if(unit.getType() == 1) {
				d = m_instance.m_skillTemp.cc_defence;
			}else if( unit.getType() == 2) {
				d = m_instance.m_skillTemp.cm_defence;
			}else if( unit.getType() == 3) {
				d = m_instance.m_skillTemp.cf_defence;
			}
			temp = Common.MAX(-unit.m_machine.m_chara.getDefence(),d + m_instance.m_skillTemp.special);
		}
		short weaponType = GameParameter.WeaponRangeSetting.getBaseAttribute(unit.m_machine.m_unit.getWeaponType());
		
		if(!unit.isShip()) {
			if(weaponType == 1) {
				temp += m_instance.m_skillTemp.combi_def_s_all;
			} else if(weaponType == 2) {
				temp += m_instance.m_skillTemp.combi_def_m_all;
			} else if(weaponType == 3) {
				temp += m_instance.m_skillTemp.combi_def_l_all;
			}
		}
		if(unit.m_machine.getWake(unit) <= 29) {
			temp += m_instance.m_skillTemp.enormous;
		}
		return m_instance.m_skillTemp.defense + temp;
	}
	
	/// <summary>
	/// Response bonus, built like the defense bonus but without the per-type term or the floor.
	/// </summary>
	public static int getSkillResponse(BattleUnit unit) {
		if (m_instance == null)
		{
			return 0;
		}
		if(unit == null) return m_instance.m_skillTemp.response;
		
		int temp = 0;
		if(unit.m_machine.m_chara.getID() != 0) {
			temp += m_instance.m_skillTemp.special ;
		}
		short weaponType = GameParameter.WeaponRangeSetting.getBaseAttribute(unit.m_machine.m_unit.getWeaponType());
		if(!unit.isShip()) {
			if(weaponType == 1) {
				temp += m_instance.m_skillTemp.combi_def_s_all;
			} else if(weaponType == 2) {
				temp += m_instance.m_skillTemp.combi_def_m_all;
			} else if(weaponType == 3) {
				temp += m_instance.m_skillTemp.combi_def_l_all;
			}
		}
		if(unit.m_machine.getWake(unit) <= 29) {
			temp += m_instance.m_skillTemp.enormous;
		}
		return m_instance.m_skillTemp.response + temp;
	}
	
	/// <summary>
	/// Wake bonus: the base, plus special when the unit carries a character.
	/// </summary>
	public static int getSkillWake(BattleUnit unit) {
		if (m_instance == null)
		{
			return 0;
		}
		if(unit == null) return m_instance.m_skillTemp.wake;
		
		int temp = 0;
		if(unit.m_machine.m_chara.getID() != 0) {
			temp += m_instance.m_skillTemp.special ;
		}
		return m_instance.m_skillTemp.wake + temp;
	}
	
	public static int getSkillShip() {
		if (m_instance == null)
		{
			return 0;
		}
		return m_instance.m_skillTemp.ship;
	}

	/// <summary>
	/// Hit bonus: shot_hit_add for elements 4 and 5, feeling_hit for element 6 when the needed wake
	/// is 40 or more, and close_assist_hit for elements 2 and 3. A type or element of 0 is taken
	/// from the weapon category.
	/// </summary>
	public static int getSkillShotAddParam(BattleUnit unit,byte type,byte element) {
		if (m_instance == null)
		{
			return 0;
		}
		if(type == 0)type = GameParameter.WeaponRangeSetting.getBaseAttribute(unit.m_machine.m_unit.getWeaponCategory());
		if(element == 0)element = GameParameter.AttributeSetting.getBaseAttribute(unit.m_machine.m_unit.getWeaponCategory());

		int value = 0;
		if(element == 4 || element == 5) {
			value += m_instance.m_skillTemp.shot_hit_add;
		}
		if(unit.m_machine.m_unit.getNeedWake() >= 40 && element == 6) {
			value += m_instance.m_skillTemp.feeling_hit;
		}
		if(element == 2 || element == 3) {
			value += m_instance.m_skillTemp.close_assist_hit;
		}
		return value;
	}
	
	/// <summary>
	/// Repair amount handed to skillRepair when a skill starts.
	/// </summary>
	public static float getSkillHp() {
		if (m_instance == null)
		{
			return 0;
		}
		return m_instance.m_skillTemp.hp;
	}
	
	public static int getDefShock() {
		if (m_instance == null)
		{
			return 0;
		}
		return m_instance.m_skillTemp.def_shock;
	}
	
	/// <summary>
	/// Level bonus: full_boost clamped to 0..8, plus 0..10 from each range's boost for every range
	/// the weapon covers, for at most 38. For example, attributes {1,3} with full 5, s 12 and l 3
	/// give 5 + 10 + 3 = 18.
	/// </summary>
	public static int getAddUnitLv(BattleUnit unit)
	{
		if (m_instance == null || unit == null)
		{
			return 0;
		}
		int value = 0;
		value += Common.CLAMP(8,0,(int)m_instance.m_skillTemp.full_boost);
		bool s =false;
		bool m = false;
		bool l = false;
		byte[] temp =GameParameter.WeaponRangeSetting.getAttributeArray(unit.m_machine.m_unit.getWeaponType());
		for(int i=0;i<temp.Length;i++) {
			if(temp[i] == 1){
				s = true;
			}else if(temp[i] == 2){
				m = true;
			}else if(temp[i] == 3){
				l = true;
			}
		}
		
		if(s)
		{
			value += Common.CLAMP(10,0,(int)m_instance.m_skillTemp.s_boost);
		}
		if(m)
		{
			value += Common.CLAMP(10,0,(int)m_instance.m_skillTemp.m_boost);
		}
		if(l)
		{
			value += Common.CLAMP(10,0,(int)m_instance.m_skillTemp.l_boost);
		}
		return value;
	}
	
	/// <summary>
	/// Characters at their limit level get chara_boost and others get chara_boost_normal, each
	/// clamped to 0..20.
	/// </summary>
	public static int addCharaLv(CharaObject chara)
	{
		if (m_instance == null)
		{
			return 0;
		}
		if(chara.getLevel() >= GameParameter.getLimitLevel(chara.getRarity(),GameParameter.getLimitBreakMax(chara.getRarity(),0)))
		{
			return Common.CLAMP(20,0,(int)m_instance.m_skillTemp.chara_boost);
		}
		
		return Common.CLAMP(20,0,(int)m_instance.m_skillTemp.chara_boost_normal);
	}
	
	/// <summary>
	/// luck is compared against GameParameter.getRandum(100), so a higher luck wins more rolls.
	/// </summary>
	public static bool isLuckySkill()
	{
		if (m_instance == null)
		{
			return false;
		}
		int value = GameParameter.getRandum(100);
		if(value < m_instance.m_skillTemp.luck)  {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns 0 whether or not a battle is live.
	/// </summary>
	public static int getThreeWayAddAttack(BattleUnit att,BattleUnit def) {
		if (m_instance == null)
		{
			return 0;
		}
		return 0;
	}

	
	/// <summary>
	/// Rolls allRange against GameParameter.getRandum(100) in the same way as isLuckySkill.
	/// </summary>
	public static bool getSkillAllRange() {
		if (m_instance == null)
		{
			return false;
		}
		return m_instance.m_skillTemp.allRange > GameParameter.getRandum(100);
	}
	
	public static bool isSkill() {
		return m_instance.m_isSkill;
	}
	
	/// <summary>
	/// Applies only when the attacker's range type is favoured against the defender's: close
	/// against far, middle against close, far against middle. A player attacker adds three_way and
	/// a player defender adds three_way_dis. The result is never below 1.0, so a pair outside that
	/// cycle gives 1.0.
	/// </summary>
	public static float getSKillDamegaePar(BattleUnit a,BattleUnit d,byte type1,byte type2) {
		if (m_instance == null)
		{
			return 0;
		}
		float temp = 0;
		ValteRioDebugLogSystem.debugLog(
			"m_instance.m_skillTemp.three_way = " + m_instance.m_skillTemp.three_way + "\n" + 
			"m_instance.m_skillTemp.three_way_dis = " + m_instance.m_skillTemp.three_way_dis + type1+ " : " + type2 +"\n" +
			"BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_CLOSE = " + BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_CLOSE + "\n" +
			"BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_MIDDLE = " + BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_MIDDLE + "\n" +
			"BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_FAR = " + BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_FAR + "\n"
			);
		if(type1 == BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_CLOSE && type2 == BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_FAR ||
		   type1 == BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_MIDDLE && type2 == BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_CLOSE ||
		   type1 == BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_FAR && type2 == BattleUnit.BattleParameterUtil.UNIT_BATTLE_TYPE_MIDDLE) {
			if(a.m_army == UnitManager.ARMY_TYPE_PLAYER) {
				temp += m_instance.m_skillTemp.three_way;
			}
			if(d.m_army == UnitManager.ARMY_TYPE_PLAYER) {
				temp += m_instance.m_skillTemp.three_way_dis;
			}
		}
		
		return Common.CLAMP(float.MaxValue,1.0f,temp);
	}

	
	/// <summary>
	/// Base class for battle-wide effects. The defaults draw nothing, leave after the first play
	/// step and have priority 0.
	/// </summary>
	public class EventEffectBaseObject{
		public virtual void draw() {}
		public virtual bool exit() {return true;}
		public virtual int priority() {return 0;}
	}
	
	/// <summary>
	/// Everything the battle needs from the scene that launches it: enemy and player layout, raid
	/// boss state, containers, friend, used items and flags.
	/// </summary>
	public class NextParam : ValteRioSceneManager.NextParamInterface {
		public enum BATTLE_STAGE_TYPE{
			Dummy,
			Normal_Stage,
			Raid_Boss,
		}
		/// <summary>
		/// Nonzero means a raid boss battle in loadFunc; the value is also handed to raid boss
		/// units.
		/// </summary>
		public byte m_battleIndex = 0;
		public ColiseumObject.UserInfo m_info;
		public BATTLE_STAGE_TYPE type;
		public List<int> m_container = new List<int>();
		public List<PrilaLio.GameConnectProt.present_data> m_present = new List<PrilaLio.GameConnectProt.present_data>();
		public List<List<PrilaLio.GameConnectProt.battle_base_param>> m_battleInfo = new List<List<PrilaLio.GameConnectProt.battle_base_param>>();
		public List<QuestInfoObject.baseInfo> m_raidbossInfo = new List<QuestInfoObject.baseInfo>();
		
		public PrilaLio.GameConnectProt.stage_info_base_param m_stage;
		
		public FriendData_Quest m_friend;
		/// <summary>
		/// Item IDs used for this battle. The constructor reads them for speed, loadFunc for the
		/// starting gauge, and the result requests carry them back.
		/// </summary>
		public int[]	m_usedItemAppIDArray = new int[4];
		public bool		farst_play = false;
		public bool		eventSkip = false;
		
		public string m_raidBossID = "0";
		
		public bool m_isSpQuest = false;
		public bool m_isHardMode = false;
		public bool m_isFirstTime_HardMode = false;
		
		/// <summary>
		/// Gauge gain multiplier copied into m_skillparam.
		/// </summary>
		public float m_skillUp = 1.0f;
	}
	
	public override bool isDrawGuide(){
		return false;
	}


	/// <summary>
	/// Builds the result and the server request for a normal stage. A win is 1 (state 2) and
	/// anything else 3. Generation-break and hard-mode wins each double capital and experience, so
	/// together they multiply both by 4. Capital is then scaled by 1 + (getRandum(41) - 20) / 100;
	/// a roll of 30 turns 1000 into 1100. A loss keeps no experience and half the capital.
	/// </summary>
	protected ResultScene2.NextParam createResultData () {
		
		ResultScene2.NextParam temp = new ResultScene2.NextParam();
		
		// Any exception is logged, and the partly filled result is still returned.
		try {
			
			
			
			List<string> lostOptionTemp = new List<string>();
			List<PrilaLio.GameConnectProt.unit_save_data> units = new List<PrilaLio.GameConnectProt.unit_save_data>();
			List<PrilaLio.GameConnectProt.character_save_data> chars = new List<PrilaLio.GameConnectProt.character_save_data>();
			List<PrilaLio.GameConnectProt.battle_ship_save_data> ships = new List<PrilaLio.GameConnectProt.battle_ship_save_data>();
			List<PrilaLio.GameConnectProt.option_part_save_data> options = new List<PrilaLio.GameConnectProt.option_part_save_data>();
			
			
			temp.m_itemID = m_paramTemp.m_usedItemAppIDArray;
			
			temp.m_win = (byte)(m_pageIndex==2 ? 1 : 3);
			
			if(temp.m_win == 3) {
				BattleChecker.setGbreakFlag(false);
			}
			
			if(BattleChecker.getGbreakTwifoldFlag() && temp.m_win == 1) {
				m_paramTemp.m_stage.capital *= 2;
				m_paramTemp.m_stage.exp *= 2;
				BattleChecker.addTicket(1);
				temp.m_gbreak = true;
				ValteRioDebugLogSystem.debugLog("Generation Break：經驗值 " + m_paramTemp.m_stage.exp);
			}
			
			if (m_paramTemp.m_isHardMode && temp.m_win == 1) {
				m_paramTemp.m_stage.capital *= 2;
				m_paramTemp.m_stage.exp *= 2;
				ValteRioDebugLogSystem.debugLog("困難模式過關：經驗值 " + m_paramTemp.m_stage.exp);
			}
			
			
			if (m_paramTemp.m_isFirstTime_HardMode && temp.m_win == 1) {
				ValteRioDebugLogSystem.debugLog("初回困難模式過關");
				temp.m_firsttime_hardmode_win = true;
			}
			
			m_paramTemp.m_stage.capital += BattleChecker.getCapital();
			
			temp.m_info = m_paramTemp.m_stage;
			
			float rand = GameParameter.getRandum(41) - 20;
			rand *= 0.01f;
			rand += 1;
			m_paramTemp.m_stage.capital = (int)(m_paramTemp.m_stage.capital * rand);


			if(temp.m_win == 2 || temp.m_win == 3)
			{
				temp.m_info.exp = 0;
				temp.m_info.capital = m_paramTemp.m_stage.capital / 2;
				
				if (m_paramTemp.m_friend != null) {
					m_paramTemp.m_friend.m_friend_id = 0;
				}
			}
			
			
			int unitNumTemp		= -1;
			int unitNumTempNum	= 0;
			
			// On a win the MVP is the unit with the most breaks; ties go to the earlier slot, and
			// no MVP is chosen if nobody broke anything.
			if(m_pageIndex==2) {
				
				for(int i=0;i<7;i++) {
					BattleUnit unit = m_unitManager.getUnitToID(UnitManager.ARMY_TYPE_PLAYER,i+1);
					if(unit == null) continue;
					if(unit.m_machine.m_unit.getID() == 0 ) continue;
					temp.m_unitbreakNum [i] = unit.m_breakNum;
					if(unitNumTempNum < unit.m_breakNum) {
						unitNumTemp = i;
						unitNumTempNum = unit.m_breakNum;
					}
				}
			}
			
			// Seven force entries, one per player ID 1 to 7. A missing unit gets a "0" placeholder
			// below the ship deployment count of the ID-1 unit and an empty entry above it.
			int maxShip = 0;
			for(int i=0;i<7;i++) {
				BattleUnit unit = m_unitManager.getUnitToID(UnitManager.ARMY_TYPE_PLAYER,i+1);
				if(i==0) {
					maxShip = unit.m_machine.m_unit.getShipDeployment();
					ValteRioDebugLogSystem.debugLog("搭載數：" + maxShip);
				}
				if(unit != null) {
					
					temp.m_force.Add(new ResultObject2.ResultObjectForce(unit.m_machine.m_unit.getSeverItemID(),unit.m_machine.m_unit.getLevel(),unit.m_machine.m_chara.getSeverItemID(),unit.m_machine.m_chara.getLevel(),
					                                                     false,false,false,false,0,false));
					ValteRioDebugLogSystem.debugLog("i:" + i + " unit.m_machine.m_unit.getSeverItemID():" + unit.m_machine.m_unit.getSeverItemID() +
					                            "\nunit.m_machine.m_unit.getLevel():" + unit.m_machine.m_unit.getLevel() +
					                            "\nunit.m_machine.m_chara.getSeverItemID():" + unit.m_machine.m_chara.getSeverItemID() +  
					                            "\nunit.m_machine.m_chara.getLevel():" + unit.m_machine.m_chara.getLevel() + "\n");
					
				}else if(maxShip > i){
					temp.m_force.Add(new ResultObject2.ResultObjectForce("0",0,"0",0,
					                                                     false,false,false,false,0,false));
				}else {
					temp.m_force.Add(new ResultObject2.ResultObjectForce("",0,"",0,
					                                                     false,false,false,false,0,false));
				}
				
			}
			ValteRioDebugLogSystem.debugLog("param.m_force :" +  temp.m_force.Count);
			for(int i=0;i<7;i++) {
				BattleUnit unit = m_unitManager.getUnitToID(UnitManager.ARMY_TYPE_PLAYER,i+1);
				
				
				if(unit == null) continue;
				if(unit.m_machine.m_unit.getID() == 0 ) continue;
				temp.m_unitbreakNum [i] = unit.m_breakNum;
				bool mfvFlag = (i == unitNumTemp);
				
				int lvUnit = unit.m_machine.m_unit.getLevel();
				int lvChara = unit.m_machine.m_chara.getLevel();
				
				// On a win each unit gains the stage experience, times 1.5 for the MVP. The levels
				// recorded beforehand decide the level-up flags.
				if(m_pageIndex == 2) {
					float ex = m_paramTemp.m_stage.exp;
					if(mfvFlag)ex *= 1.5f;
					
					
					unit.m_machine.update((int)ex,
					                      m_paramTemp.m_usedItemAppIDArray);
					
				}
				
				if(unit.m_machine.m_unit.getID() > 0) 
					if(unit.isShip()) {
						if(mfvFlag) {
							temp.m_force [i].mvp = true;
						}
						if (lvUnit < unit.m_machine.m_unit.getLevel()) {
							temp.m_force [i].unit_lv_up = true;
						}
						ships.Add(unit.m_machine.getSeverWsSaveData()) ;
					}else {
						if(mfvFlag) {
							temp.m_force [i].mvp = true;
						}
						if (lvUnit < unit.m_machine.m_unit.getLevel()) {
							temp.m_force [i].unit_lv_up = true;
						}
						units.Add(unit.m_machine.getSeverMsSaveData()) ;
					}
				if(unit.m_machine.m_chara.getID() > 0) {
					if(mfvFlag) {
						temp.m_force [i].mvp = true;
					}
					if (lvChara < unit.m_machine.m_chara.getLevel()) {
						temp.m_force [i].chara_lv_up =  true;
					}
					chars.Add(unit.m_machine.getSeverCharaSaveData()) ;
				}
				if(unit.m_machine.m_part.getID() > 0) {
					options.Add(unit.m_machine.getSeverOpSaveData());
				}
				// Equipped option parts may be lost: a roll below the part's destruction value
				// removes it from the user's parts and unequips it. Parts 10000001 to 10000003 use
				// 100 when m_useAbilityNum4 is -1.
				if(unit.m_machine.m_part.getID() > 0) {
					byte t = unit.m_machine.m_part.getDestruction();
					if(unit.m_useAbilityNum4 == -1) {
						if(unit.m_machine.m_part.getID() == 10000001 ||
						   unit.m_machine.m_part.getID() == 10000002 ||
						   unit.m_machine.m_part.getID() == 10000003
						   )
						{
							t = 100;
						}
					}
					if(GameParameter.getRandum(100) < t) {
						temp.m_lost.Add(new ResultObject2.ResultObjectLostOp(unit.m_machine.m_part.getID()));
						lostOptionTemp.Add(unit.m_machine.m_part.getSeverItemID());
						GlobalDatas.m_userdata.m_ops.Remove(unit.m_machine.m_part.getSaveData());
						unit.m_machine.unSetOptionPart();
					}
				}
				
				
			}
			
			
			if(m_paramTemp.m_friend != null) {
				if(m_paramTemp.m_friend.m_friend_id != 0 ) {
					temp.m_friend.Add(new ResultObject2.ResultObjectFriend(m_paramTemp.m_friend));
				}
				temp.m_request.friend_id = m_paramTemp.m_friend.m_friend_id;
			}
			
			
			// Sorts by numeric value, largest first; for example "12" and "105" become 105, 12.
			lostOptionTemp.Sort((p1,p2)=>{
				if(long.Parse(p1) > long.Parse(p2)) return -1;
				if(long.Parse(p1) < long.Parse(p2)) return 1;
				return 0;
			});
			units.Sort((p1,p2)=>{
				if(long.Parse(p1.user_item_id) > long.Parse(p2.user_item_id)) return -1;
				if(long.Parse(p1.user_item_id) < long.Parse(p2.user_item_id)) return 1;
				return 0;
			});
			chars.Sort((p1,p2)=>{
				if(long.Parse(p1.user_item_id) > long.Parse(p2.user_item_id)) return -1;
				if(long.Parse(p1.user_item_id) < long.Parse(p2.user_item_id)) return 1;
				return 0;
			});
			ships.Sort((p1,p2)=>{
				if(long.Parse(p1.user_item_id) > long.Parse(p2.user_item_id)) return -1;
				if(long.Parse(p1.user_item_id) < long.Parse(p2.user_item_id)) return 1;
				return 0;
			});
			options.Sort((p1,p2)=>{
				if(long.Parse(p1.user_item_id) > long.Parse(p2.user_item_id)) return -1;
				if(long.Parse(p1.user_item_id) < long.Parse(p2.user_item_id)) return 1;
				return 0;
			});
			
			
			// The terminal type gets 10 added when DeviceMemory.checkAndroidSUCommand returns
			// true.
			bool jailbreak = false;
			if(DeviceMemory.checkAndroidSUCommand()) {
				jailbreak = true;
			}
			

			temp.m_request.break_num = (short)BattleChecker.getBreak();
			// Times are sent in hundredths of a second, clamped to the int range; 45.3 seconds
			// becomes 4530.
			temp.m_request.break_time = (int)Common.CLAMP(int.MaxValue,0,BattleChecker.getEndBreakTime() * 100 + time_count * 100);
			temp.m_request.damage = BattleChecker.getDamage();
			temp.m_request.os_type = (byte)(DeviceMemory.getTermType() + (jailbreak ? 10 : 0));
			temp.m_request.force_id = GlobalDatas.m_userdata.m_force_item_id[m_forceOffset];
			temp.m_request.skill_num = (byte)m_skillNum;
			temp.m_request.damage_num = BattleChecker.getDamageNum();
			temp.m_request.time = (int)Common.CLAMP(int.MaxValue,0,BattleChecker.getTime()  * 100 + time_count * 100);
			temp.m_request.ggene_flag = (byte)(BattleChecker.getGbreakTwifoldFlag() ? 1 : 0);

			// A clear time is attached only for a won SP quest.
			if(m_paramTemp.m_isSpQuest && temp.m_win == 1) {
				temp.m_clearTime = new ResultScene2.NextParam.SpTime();
				temp.m_clearTime.time = BattleChecker.getEndBreakTime() + time_count;
			}else {
				temp.m_clearTime = null;
			}
			
			temp.m_request.item_id = m_paramTemp.m_usedItemAppIDArray;
			
			temp.m_request.user_id = LocalSaveData.getUserID();
			temp.m_request.clear = (byte)(m_pageIndex==2 ? 1 : 0);
			temp.m_request.stage_id = m_paramTemp.m_stage.id;
			if(m_paramTemp.m_friend != null) temp.m_request.friend_id = m_paramTemp.m_friend.m_friend_id;
			
			
			temp.m_request.update_unit_num = (byte)units.Count;
			
			temp.m_request.update_unit_array = units.ToArray();
			
			temp.m_request.update_ship_num = (byte)ships.Count;
			
			temp.m_request.update_ship_array = ships.ToArray();
			
			temp.m_request.update_character_num = (byte)chars.Count;
			temp.m_request.update_character_array = chars.ToArray();
			
			temp.m_request.update_option_part_num = (byte)options.Count;
			
			temp.m_request.update_option_part_array = options.ToArray();
			
			
			temp.m_request.lost_item_num = (byte)lostOptionTemp.Count;
			if(temp.m_request.lost_item_num > 0) {
				temp.m_request.make_lost_item_id(temp.m_request.lost_item_num);
				for(int i=0;i<temp.m_request.lost_item_num;i++) {
					temp.m_request.lost_item_id[i] = lostOptionTemp[i];
				}
			}
			
			// One force block: slots 0 to 5 give units, characters and parts, slot 6 the ship.
			// Character slots 6 to 14 take the force's entries 13, 14, 15 and then 7 to 12.
			temp.m_request.make_force(1);
			temp.m_request.force[0].force_id = GlobalDatas.m_userdata.m_force_item_id[m_forceOffset];
			temp.m_request.force[0].force_index = GlobalDatas.m_userdata.m_force_id[m_forceOffset];
			for(int i=0;i<6;i++) {
				temp.m_request.force[0].unit_user_item_ids[i]  = GlobalDatas.m_userdata.m_force[m_forceOffset][i].UnitNumber;
				temp.m_request.force[0].character_user_item_ids[i] = GlobalDatas.m_userdata.m_force[m_forceOffset][i].CharNumber;
				temp.m_request.force[0].option_part_user_item_ids[i] = GlobalDatas.m_userdata.m_force[m_forceOffset][i].OpNumber;
			}
			temp.m_request.force[0].ship_user_item_id = GlobalDatas.m_userdata.m_force[m_forceOffset][6].UnitNumber;
			temp.m_request.force[0].ship_character_user_item_id = GlobalDatas.m_userdata.m_force[m_forceOffset][6].CharNumber;
			temp.m_request.force[0].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[m_forceOffset][6].OpNumber;
			
			MachineParameter leader = MachineParameter.createObject(0,m_forceOffset);
			temp.m_request.force[0].leader_id = leader.m_unit.getSeverItemID();
			temp.m_request.force[0].leader_character_id = leader.m_chara.getSeverItemID();
			temp.m_request.force[0].leader_option_part = leader.m_part.getSeverItemID();
			
			temp.m_request.force[0].character_user_item_ids[6] = GlobalDatas.m_userdata.m_force[m_forceOffset][13].CharNumber;
			temp.m_request.force[0].character_user_item_ids[7] = GlobalDatas.m_userdata.m_force[m_forceOffset][14].CharNumber;
			temp.m_request.force[0].character_user_item_ids[8] = GlobalDatas.m_userdata.m_force[m_forceOffset][15].CharNumber;
			temp.m_request.force[0].character_user_item_ids[9] = GlobalDatas.m_userdata.m_force[m_forceOffset][7].CharNumber;
			temp.m_request.force[0].character_user_item_ids[10] = GlobalDatas.m_userdata.m_force[m_forceOffset][8].CharNumber;
			temp.m_request.force[0].character_user_item_ids[11] = GlobalDatas.m_userdata.m_force[m_forceOffset][9].CharNumber;
			temp.m_request.force[0].character_user_item_ids[12] = GlobalDatas.m_userdata.m_force[m_forceOffset][10].CharNumber;
			temp.m_request.force[0].character_user_item_ids[13] = GlobalDatas.m_userdata.m_force[m_forceOffset][11].CharNumber;
			temp.m_request.force[0].character_user_item_ids[14] = GlobalDatas.m_userdata.m_force[m_forceOffset][12].CharNumber;
			



			temp.m_presentsList = m_paramTemp.m_present;

			
			// A first play always adds one ticket; otherwise a roll below 50 on getRandum(100)
			// adds one.
			if(m_paramTemp.farst_play) {
				BattleChecker.addTicket(1);
			}else if(GameParameter.getRandum(100) < 50) {
				BattleChecker.addTicket(1);
			}
			
			//チケットを追加
			if(BattleChecker.getTicket() > 0)
			{
				
				// Tickets are delivered as an extra present entry.
				if(temp.m_presentsList == null) temp.m_presentsList = new List<PrilaLio.GameConnectProt.present_data>();
				
				PrilaLio.GameConnectProt.present_data d = new PrilaLio.GameConnectProt.present_data();
				
				d.type = 9;
				d.lv = 0;

				d.text = "任務獎勵,寶箱破壊獎勵";
				d.value = BattleChecker.getTicket();
				d.time = "000000";
				d.id = "0";
				d.card_id = 60000001;
				
				
				temp.m_presentsList.Add(d);
			}
			
			// On a win the request lists every collected container. The four passes together set
			// container_index[i] to the id of each collected container of a known type, in
			// collection order.
			if(temp.m_win == 1) {
				for(int i=0;i<m_getContainerList.Count;i++) {
					temp.m_get_container.Add((int)m_getContainerList[i].m_type);
				}
				temp.m_request.container_num =  (byte)m_getContainerList.Count;
				temp.m_request.container_index = new int[temp.m_request.container_num];
				
				for(int i=0;i<temp.m_request.container_index.Length;i++) {
					if(m_getContainerList[i].m_type == ContainerObject.TYPE.SILVER) {
						temp.m_request.container_index[i] = m_getContainerList[i].id;
					}
				}
				for(int i=0;i<temp.m_request.container_index.Length;i++) {
					if(m_getContainerList[i].m_type == ContainerObject.TYPE.GOLD) {
						temp.m_request.container_index[i] = m_getContainerList[i].id;
					}
				}
				for(int i=0;i<temp.m_request.container_index.Length;i++) {
					if(m_getContainerList[i].m_type == ContainerObject.TYPE.HARO) {
						temp.m_request.container_index[i] = m_getContainerList[i].id;
					}
				}
				for(int i=0;i<temp.m_request.container_index.Length;i++) {
					if(m_getContainerList[i].m_type == ContainerObject.TYPE.HARORAINBOW) {
						temp.m_request.container_index[i] = m_getContainerList[i].id;
					}
				}
			}else {
				// On a loss the first present's card_id is set to 0.
				temp.m_presentsList[0].card_id = 0;
			}
			temp.draw_capital = 0;
			temp.draw_exp = temp.m_info.exp;
			
		}catch(Exception e) {
			
			ValteRioDebugLogSystem.debugLogWarning(e);
		}
		
		ValteRioDebugLogSystem.debugLog("クエスト開始\tSPランキングフラグ\n" +
		                            "クエスト終了\tジェネレーションブレイク " + temp.m_request.ggene_flag + "\n" +
		                            "クエスト終了\tクリアタイム " + temp.m_request.time + "\n" +
		                            "クエスト終了\t撃破数 " + temp.m_request.break_num+ "\n" +
		                            "クエスト終了\t最後に撃破したユニットの時間 " + temp.m_request.break_time+ "\n" +
		                            "クエスト終了\tダメージ総量 " + temp.m_request.damage+ "\n" +
		                            "クエスト終了\tダメージ回数 " + temp.m_request.damage_num+ "\n" +
		                            "クエスト終了\tスキル発動回数 " + temp.m_request.skill_num+ "\n" +
		                            "クエスト終了\t使用した編成番号 " + temp.m_request.force_id+ "\n" +
		                            "クエスト終了\tルート化しているかどうか " + temp.m_request.os_type + "\n");
		return temp;
	}
	
	/// <summary>
	/// Builds the result and request for a raid boss battle. A win is 1 (state 2), anything else 0,
	/// and a timeout in state 3 is always 0. Capital gets the same random scale as a normal stage
	/// and is halved on a loss, and experience is 0 on a loss. Here the MVP flag and the level-up
	/// flags exclude each other.
	/// </summary>
	protected ResultScene2.NextParam createRaidBossResultData () {
		
		ResultScene2.NextParam temp = new ResultScene2.NextParam();
		try {
			
			List<string> lostOptionTemp = new List<string>();
			List<PrilaLio.GameConnectProt.unit_save_data> units = new List<PrilaLio.GameConnectProt.unit_save_data>();
			List<PrilaLio.GameConnectProt.character_save_data> chars = new List<PrilaLio.GameConnectProt.character_save_data>();
			List<PrilaLio.GameConnectProt.battle_ship_save_data> ships = new List<PrilaLio.GameConnectProt.battle_ship_save_data>();
			List<PrilaLio.GameConnectProt.option_part_save_data> options = new List<PrilaLio.GameConnectProt.option_part_save_data>();
			
			
			int cap = m_paramTemp.m_stage.capital;
			int exp = m_paramTemp.m_stage.exp;
			
			temp.m_info = m_paramTemp.m_stage;
			
			temp.m_itemID = m_paramTemp.m_usedItemAppIDArray;
			
			
			
			float rand = GameParameter.getRandum(41) - 20;
			rand *= 0.01f;
			rand += 1;
			cap = (int)(m_paramTemp.m_stage.capital * rand );
			
			
			
			temp.m_win = (byte)(m_pageIndex==2 ? 1 : 0);
			
			if(time == -1 && m_pageIndex == 3) {
				temp.m_win = 0;
			}
			
			if(temp.m_win == 0)
			{
				exp = 0;
				cap = (int)(m_paramTemp.m_stage.capital * rand ) / 2;

				ValteRioDebugLogSystem.debugLog("lose : param.m_info.exp = " + exp);
				ValteRioDebugLogSystem.debugLog("lose : param.m_info.capital = " + cap);
				if (m_paramTemp.m_friend != null) {
					m_paramTemp.m_friend.m_friend_id = 0;
				}
			}
			
			
			int unitNumTemp		= -1;
			int unitNumTempNum	= 0;
			
			if(m_pageIndex==2) {
				
				for(int i=0;i<7;i++) {
					BattleUnit unit = m_unitManager.getUnitToID(UnitManager.ARMY_TYPE_PLAYER,i+1);
					if(unit == null) continue;
					if(unit.m_machine.m_unit.getID() == 0 ) continue;
					temp.m_unitbreakNum [i] = unit.m_breakNum;
					if(unitNumTempNum < unit.m_breakNum) {
						unitNumTemp = i;
						unitNumTempNum = unit.m_breakNum;
					}
				}
			}
			
			int maxShip = 0;
			for(int i=0;i<7;i++) {
				BattleUnit unit = m_unitManager.getUnitToID(UnitManager.ARMY_TYPE_PLAYER,i+1);
				if(i==0) {
					maxShip = unit.m_machine.m_unit.getShipDeployment();
					ValteRioDebugLogSystem.debugLog("搭載數：" + maxShip);
				}
				if(unit != null) {
					
					temp.m_force.Add(new ResultObject2.ResultObjectForce(unit.m_machine.m_unit.getSeverItemID(),unit.m_machine.m_unit.getLevel(),unit.m_machine.m_chara.getSeverItemID(),unit.m_machine.m_chara.getLevel(),
					                                                     false,false,false,false,0,false));
					ValteRioDebugLogSystem.debugLog("i:" + i + " unit.m_machine.m_unit.getSeverItemID():" + unit.m_machine.m_unit.getSeverItemID() +
					                            "\nunit.m_machine.m_unit.getLevel():" + unit.m_machine.m_unit.getLevel() +
					                            "\nunit.m_machine.m_chara.getSeverItemID():" + unit.m_machine.m_chara.getSeverItemID() +  
					                            "\nunit.m_machine.m_chara.getLevel():" + unit.m_machine.m_chara.getLevel() + "\n");
					
				}else if(maxShip > i){
					temp.m_force.Add(new ResultObject2.ResultObjectForce("0",0,"0",0,
					                                                     false,false,false,false,0,false));
				}else {
					temp.m_force.Add(new ResultObject2.ResultObjectForce(string.Empty,0,string.Empty,0,
					                                                     false,false,false,false,0,false));
				}
				
				
				
				
				
			}
			ValteRioDebugLogSystem.debugLog("param.m_force :" +  temp.m_force.Count);
			for(int i=0;i<7;i++) {
				BattleUnit unit = m_unitManager.getUnitToID(UnitManager.ARMY_TYPE_PLAYER,i+1);
				
				
				if(unit == null) continue;
				if(unit.m_machine.m_unit.getID() == 0 ) continue;
				temp.m_unitbreakNum [i] = unit.m_breakNum;
				bool mfvFlag = (i == unitNumTemp);
				
				
				int lvUnit = unit.m_machine.m_unit.getLevel();
				int lvChara = unit.m_machine.m_chara.getLevel();
				if(m_pageIndex == 2) {
					float exp_Temp = exp;
					if(mfvFlag)
						exp_Temp *= 1.5f;
					unit.m_machine.update((int)exp_Temp,
					                      m_paramTemp.m_usedItemAppIDArray );
				}
				
				if(unit.m_machine.m_unit.getID() > 0) 
					if(unit.isShip()) {
						if(mfvFlag) {
							temp.m_force [i].mvp = true;
						}else if (lvUnit < unit.m_machine.m_unit.getLevel()) {
							temp.m_force [i].unit_lv_up = true;
						}
						ships.Add(unit.m_machine.getSeverWsSaveData()) ;
					}else {
						if(mfvFlag) {
							temp.m_force [i].mvp = true;
						}else if (lvUnit < unit.m_machine.m_unit.getLevel()) {
							temp.m_force [i].unit_lv_up = true;
						}
						units.Add(unit.m_machine.getSeverMsSaveData()) ;
					}
				if(unit.m_machine.m_chara.getID() > 0) {
					if(mfvFlag) {
						temp.m_force [i].mvp = true;
					}else if (lvChara < unit.m_machine.m_chara.getLevel()) {
						ValteRioDebugLogSystem.debugLogWarning("param.m_force count = " + temp.m_force.Count + " : index = " + i);
						temp.m_force [i].chara_lv_up =  true;
					}
					chars.Add(unit.m_machine.getSeverCharaSaveData()) ;
				}
				if(unit.m_machine.m_part.getID() > 0) {
					options.Add(unit.m_machine.getSeverOpSaveData());
				}
				if(unit.m_machine.m_part.getID() > 0) {
					byte t = unit.m_machine.m_part.getDestruction();
					if(unit.m_useAbilityNum4 == -1) {
						if(unit.m_machine.m_part.getID() == 10000001 ||
						   unit.m_machine.m_part.getID() == 10000002 ||
						   unit.m_machine.m_part.getID() == 10000003
						   )
						{
							t = 100;
						}
					}
					if(GameParameter.getRandum(100) < t) {
						temp.m_lost.Add(new ResultObject2.ResultObjectLostOp(unit.m_machine.m_part.getID()));
						lostOptionTemp.Add(unit.m_machine.m_part.getSeverItemID());
						GlobalDatas.m_userdata.m_ops.Remove(unit.m_machine.m_part.getSaveData());
						unit.m_machine.unSetOptionPart();
					}
				}
				
				
			}
			
			
			
			lostOptionTemp.Sort((p1,p2)=>{
				if(long.Parse(p1) > long.Parse(p2)) return -1;
				if(long.Parse(p1) < long.Parse(p2)) return 1;
				return 0;
			});
			units.Sort((p1,p2)=>{
				if(long.Parse(p1.user_item_id) > long.Parse(p2.user_item_id)) return -1;
				if(long.Parse(p1.user_item_id) < long.Parse(p2.user_item_id)) return 1;
				return 0;
			});
			chars.Sort((p1,p2)=>{
				if(long.Parse(p1.user_item_id) > long.Parse(p2.user_item_id)) return -1;
				if(long.Parse(p1.user_item_id) < long.Parse(p2.user_item_id)) return 1;
				return 0;
			});
			ships.Sort((p1,p2)=>{
				if(long.Parse(p1.user_item_id) > long.Parse(p2.user_item_id)) return -1;
				if(long.Parse(p1.user_item_id) < long.Parse(p2.user_item_id)) return 1;
				return 0;
			});
			options.Sort((p1,p2)=>{
				if(long.Parse(p1.user_item_id) > long.Parse(p2.user_item_id)) return -1;
				if(long.Parse(p1.user_item_id) < long.Parse(p2.user_item_id)) return 1;
				return 0;
			});
			
			
			// These fields are set again further down; the later values, with clear taken from
			// temp.m_win, are the ones the request carries.
			temp.m_requestRaidBoss.user_id = LocalSaveData.getUserID();
			temp.m_requestRaidBoss.capital = cap;
			temp.m_requestRaidBoss.clear = (byte)(m_pageIndex==2 ? 1 : 0);
			temp.m_requestRaidBoss.stage_id = m_paramTemp.m_stage.id;
			if(m_paramTemp.m_friend != null) temp.m_requestRaidBoss.friend_id = m_paramTemp.m_friend.m_friend_id;
			
			
			temp.m_requestRaidBoss.update_unit_num = (byte)units.Count;
			temp.m_requestRaidBoss.update_unit_array = units.ToArray();
			
			temp.m_requestRaidBoss.update_ship_num = (byte)ships.Count;
			temp.m_requestRaidBoss.update_ship_array = ships.ToArray();
			
			temp.m_requestRaidBoss.update_character_num = (byte)chars.Count;
			temp.m_requestRaidBoss.update_character_array = chars.ToArray();
			
			temp.m_requestRaidBoss.lost_item_num = (byte)lostOptionTemp.Count;
			if(temp.m_requestRaidBoss.lost_item_num > 0) {
				temp.m_requestRaidBoss.make_lost_item_id(temp.m_requestRaidBoss.lost_item_num);
				for(int i=0;i<temp.m_requestRaidBoss.lost_item_num;i++) {
					temp.m_requestRaidBoss.lost_item_id[i] = lostOptionTemp[i];
				}
			}
			
			if(m_paramTemp.m_friend != null) {
				if(m_paramTemp.m_friend.m_friend_id != 0 ) {
					temp.m_friend.Add(new ResultObject2.ResultObjectFriend(m_paramTemp.m_friend));
					ValteRioDebugLogSystem.debugLog("有好友");
				}
				temp.m_requestRaidBoss.friend_id = m_paramTemp.m_friend.m_friend_id;
			}
			
			
			lostOptionTemp.Sort((p1,p2)=>{
				if(long.Parse(p1) > long.Parse(p2)) return -1;
				if(long.Parse(p1) < long.Parse(p2)) return 1;
				return 0;
			});
			
			
			temp.m_presentsList = m_paramTemp.m_present;
			
			
			
			
			temp.m_requestRaidBoss.user_id = LocalSaveData.getUserID();
			temp.m_requestRaidBoss.capital = cap;
			temp.m_requestRaidBoss.clear = temp.m_win;
			temp.m_requestRaidBoss.stage_id = m_paramTemp.m_stage.id;
			if(m_paramTemp.m_friend != null) {
				temp.m_requestRaidBoss.friend_id = m_paramTemp.m_friend.m_friend_id;
			}
			
			temp.m_requestRaidBoss.use_item = m_paramTemp.m_usedItemAppIDArray;
			
			
			
			temp.m_requestRaidBoss.lost_item_num = (byte)lostOptionTemp.Count;
			if(temp.m_requestRaidBoss.lost_item_num > 0) {
				temp.m_requestRaidBoss.make_lost_item_id(temp.m_requestRaidBoss.lost_item_num);
				for(int i=0;i<temp.m_requestRaidBoss.lost_item_num;i++) {
					temp.m_requestRaidBoss.lost_item_id[i] = lostOptionTemp[i];
				}
			}
			
			
			temp.m_requestRaidBoss.make_force(1);
			temp.m_requestRaidBoss.force[0].force_id = GlobalDatas.m_userdata.m_force_item_id[m_forceOffset];
			temp.m_requestRaidBoss.force[0].force_index = GlobalDatas.m_userdata.m_force_id[m_forceOffset];
			for(int i=0;i<6;i++) {
				temp.m_requestRaidBoss.force[0].unit_user_item_ids[i]  = GlobalDatas.m_userdata.m_force[m_forceOffset][i].UnitNumber;
				temp.m_requestRaidBoss.force[0].character_user_item_ids[i] = GlobalDatas.m_userdata.m_force[m_forceOffset][i].CharNumber;
				temp.m_requestRaidBoss.force[0].option_part_user_item_ids[i] = GlobalDatas.m_userdata.m_force[m_forceOffset][i].OpNumber;
			}
			temp.m_requestRaidBoss.force[0].ship_user_item_id = GlobalDatas.m_userdata.m_force[m_forceOffset][6].UnitNumber;
			temp.m_requestRaidBoss.force[0].ship_character_user_item_id = GlobalDatas.m_userdata.m_force[m_forceOffset][6].CharNumber;
			temp.m_requestRaidBoss.force[0].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[m_forceOffset][6].OpNumber;
			
			
			
			temp.m_requestRaidBoss.force[0].character_user_item_ids[6] = GlobalDatas.m_userdata.m_force[m_forceOffset][13].CharNumber;
			temp.m_requestRaidBoss.force[0].character_user_item_ids[7] = GlobalDatas.m_userdata.m_force[m_forceOffset][14].CharNumber;
			temp.m_requestRaidBoss.force[0].character_user_item_ids[8] = GlobalDatas.m_userdata.m_force[m_forceOffset][15].CharNumber;
			temp.m_requestRaidBoss.force[0].character_user_item_ids[9] = GlobalDatas.m_userdata.m_force[m_forceOffset][7].CharNumber;
			temp.m_requestRaidBoss.force[0].character_user_item_ids[10] = GlobalDatas.m_userdata.m_force[m_forceOffset][8].CharNumber;
			temp.m_requestRaidBoss.force[0].character_user_item_ids[11] = GlobalDatas.m_userdata.m_force[m_forceOffset][9].CharNumber;
			temp.m_requestRaidBoss.force[0].character_user_item_ids[12] = GlobalDatas.m_userdata.m_force[m_forceOffset][10].CharNumber;
			temp.m_requestRaidBoss.force[0].character_user_item_ids[13] = GlobalDatas.m_userdata.m_force[m_forceOffset][11].CharNumber;
			temp.m_requestRaidBoss.force[0].character_user_item_ids[14] = GlobalDatas.m_userdata.m_force[m_forceOffset][12].CharNumber;
			
			MachineParameter leader = MachineParameter.createObject(0,m_forceOffset);
			temp.m_requestRaidBoss.force[0].leader_id = leader.m_unit.getSeverItemID();
			temp.m_requestRaidBoss.force[0].leader_character_id = leader.m_chara.getSeverItemID();
			temp.m_requestRaidBoss.force[0].leader_option_part = leader.m_part.getSeverItemID();
			
			
			
			//チケットを追加
			if(BattleChecker.getTicket() > 0)
			{
				
				if(temp.m_presentsList == null) temp.m_presentsList = new List<PrilaLio.GameConnectProt.present_data>();
				
				PrilaLio.GameConnectProt.present_data d = new PrilaLio.GameConnectProt.present_data();
				
				d.type = 9;
				d.lv = 0;
				d.text = "寶箱破壊獎勵";
				
				
				d.value = BattleChecker.getTicket();
				d.time = "0";
				d.id = "0";
				d.card_id = 0;
				
				
				temp.m_presentsList.Add(d);
			}
			
			// Reports every raid boss among the enemy units with its position id and the damage it
			// took.
			temp.m_requestRaidBoss.raid_boss_id = m_paramTemp.m_raidBossID;
			temp.m_raidBossID = m_paramTemp.m_raidBossID;
			List<RaidBossUnit> bosses = new List<RaidBossUnit>();
			for(int i=0;i<m_unitManager.m_enemyUnits.Count;i++) {
				if(m_unitManager.m_enemyUnits[i].isRaidBoss()) {
					bosses.Add((RaidBossUnit)m_unitManager.m_enemyUnits[i]);
				}
			}
			temp.m_requestRaidBoss.raid_boss_num = (byte)bosses.Count;
			temp.m_requestRaidBoss.raid_boss_pos_id = new string[temp.m_requestRaidBoss.raid_boss_num];
			temp.m_requestRaidBoss.damage = new int[temp.m_requestRaidBoss.raid_boss_num];
			for(int i=0;i<bosses.Count;i++) {
				temp.m_requestRaidBoss.raid_boss_pos_id[i] = bosses[i].m_id.ToString();
				temp.m_requestRaidBoss.damage[i] = bosses[i].m_damage;
			}
			
			// The capital and experience shown are this function's values after the random scale
			// and any loss penalty.
			temp.draw_capital = cap;
			temp.draw_exp = exp;
		}catch(Exception e) {
			ValteRioDebugLogSystem.debugLogWarning(e);
		}
		return temp;
	}
	
	/// <summary>
	/// Picks the characters whose skills join this activation and sums them into m_skillTemp.
	/// Eligible units have a character (ID not 0 or 40000000), a machine, and a combination skill
	/// that is either absent or active.
	/// </summary>
	protected LimitBreakObject createLimitBreak() {

		
		List<BattleUnit> listTemp = new List<BattleUnit>(m_unitManager.getArrys(UnitManager.ARMY_TYPE_PLAYER));
		List<BattleUnit> list = listTemp.Where (v => v != null).ToList();
		
		
		
		// Counts the weapon attributes of the non-ship units for combination checks and bonuses.
		List<byte> allWeapon = list.Where (v => !v.isShip()).SelectMany(v => GameParameter.WeaponRangeSetting.getAttributeArray(v.m_machine.m_unit.getWeaponType())).ToList();
		int s_unit = allWeapon.Count (v=>v == 1);
		int m_unit = allWeapon.Count (v=>v == 2);
		int l_unit = allWeapon.Count (v=>v == 3);
		
		listTemp = listTemp.Where(v =>{
						if(v.m_machine.m_chara.getID() == 0 || v.m_machine.m_chara.getID() == 40000000 || v.m_machine.m_unit.getID() == 0) {
							return false;
						}
						CharacterSkill c = v.m_machine.m_chara.getSkill();
						return (c.combi_s_add == 0 && c.combi_def_s_add  == 0 && c.combi_m_add == 0 && c.combi_def_m_add == 0 && c.combi_l_add == 0  && c.combi_def_l_add == 0 ) || c.isActive(s_unit,m_unit,l_unit,m_ground);
					}).ToList();
		

		List<int> activeIndexes = new List<int>();

		// Draws random eligible indexes until two living units are chosen or the pool runs out.
		List<int> temp2len = Enumerable.Range(0,listTemp.Count).ToList();
		while(temp2len.Count != 0) {
			if(activeIndexes.Count >= 2) break;
			int ts = GameParameter.getRandum(temp2len.Count);
			if(listTemp[temp2len[ts]].m_nowHP > 0)
				activeIndexes.Add (temp2len[ts]);
			temp2len.RemoveAt(ts);
		}
		
		temp2len.Clear();
		for(int i=0;i<listTemp.Count;i++) {
			bool atokesFlag = false;
			for(int j=0;j<activeIndexes.Count;j++) {
				if(activeIndexes[j] == i) {
					atokesFlag = true;
					break;
				}
			}
			if(atokesFlag) continue;
			
			temp2len.Add (i);
		}
		
		// If fewer than two were chosen, the rest are filled at random from the remaining units,
		// whether alive or not.
		if(activeIndexes.Count < 2) {
			while(temp2len.Count != 0) {
				if(activeIndexes.Count >= 2) break;
				int ts = GameParameter.getRandum(temp2len.Count);
				activeIndexes.Add (temp2len[ts]);
				temp2len.RemoveAt(ts);
			}
		}
		
		temp2len.Clear();
		for(int i=0;i<listTemp.Count;i++) {
			bool atokesFlag = false;
			for(int j=0;j<activeIndexes.Count;j++) {
				if(activeIndexes[j] == i) {
					atokesFlag = true;
					break;
				}
			}
			if(atokesFlag) continue;
			temp2len.Add (i);
		}
		
		// Every other unit then joins by chance: rarity r joins when a roll on getRandum(100) is
		// below randumPercent[r]; for example, rarity 3 needs a roll below 70. Rarity 0 and rarity
		// 8 or more never join this way.
		int[] randumPercent = new int[]{0,60,65,70,75,80,85,90};
		for(int i=0;i<temp2len.Count;i++) {
			int chance = GameParameter.getRandum(100);
			int rarity = listTemp[temp2len[i]].m_machine.m_chara.getRarity();
			int startTemp = 0;
			if(rarity >= randumPercent.Length) {
				startTemp = 0;
			}else {
				startTemp = randumPercent[rarity];
			}
			if(startTemp > chance) {
				activeIndexes.Add(temp2len[i]);
			}
		}
		
		
		// The last ship's leader count decides which unit ids use the leader rates below.
		BattleUnit lastShip = m_unitManager.getArrys(UnitManager.ARMY_TYPE_PLAYER).LastOrDefault(v => v.isShip());
		int lNum = 0;
		if(lastShip != null)lNum = lastShip.m_machine.m_unit.getLeaderNum();
		
		activeIndexes.Select(v => listTemp[v]).ForEach((unit)=>{
			
			CharacterSkill tempSkill = unit.m_machine.m_chara.getSkill();
			
			if(!unit.isShip()) {
				tempSkill.ship_support_add = 0;
			}
			
			// Combination bonuses apply once at least three units cover a range: add + multi *
			// (count - 3). With five short units, add 10 and multi 2 give 14.
			if(s_unit >= 3) {
				tempSkill.combi_s_all = (short)(tempSkill.combi_s_add + tempSkill.combi_s_multi * (s_unit - 3));
				tempSkill.combi_def_s_all = (short)(tempSkill.combi_def_s_add + tempSkill.combi_def_s_multi * (s_unit - 3));
			}
			
			if(m_unit >= 3) {
				tempSkill.combi_m_all = (short)(tempSkill.combi_m_add + tempSkill.combi_m_multi * (m_unit - 3));
				tempSkill.combi_def_m_all = (short)(tempSkill.combi_def_m_add + tempSkill.combi_def_m_multi * (m_unit - 3));			
			}
			
			if(l_unit >= 3) {
				tempSkill.combi_l_all = (short)(tempSkill.combi_l_add + tempSkill.combi_l_multi * (l_unit - 3));
				tempSkill.combi_def_l_all = (short)(tempSkill.combi_def_l_add + tempSkill.combi_def_l_multi * (l_unit - 3));
			}
			
			
			// Unit ids 2 and 8, and any id below the leader count plus 2, use leader rates; others
			// use normal rates. Each bonus is power * percent / 100, at least 1; power 200 at 15%
			// + 5% gives 40.
			if(unit.m_id == 2 || unit.m_id == 8 || unit.m_id - 2 < lNum) {
				if(tempSkill.s_leader + tempSkill.all_leader > 0) {
					tempSkill.add_sl_power = Common.MAX(1,Convert.ToInt32(unit.m_machine.m_chara.getPower_Close()
					                                                      * ((tempSkill.s_leader + tempSkill.all_leader) * 0.01f)));
				}
				if(tempSkill.m_leader + tempSkill.all_leader > 0) {
					tempSkill.add_ml_power = Common.MAX(1,Convert.ToInt32(unit.m_machine.m_chara.getPower_Middle()
					                                                      * ((tempSkill.m_leader + tempSkill.all_leader) * 0.01f)));
				}
				
				if(tempSkill.l_leader + tempSkill.all_leader > 0) {
					tempSkill.add_ll_power = Common.MAX(1,Convert.ToInt32(unit.m_machine.m_chara.getPower_Far()
					                                                      * ((tempSkill.l_leader + tempSkill.all_leader) * 0.01f)));
				}
			}else {
				if(tempSkill.s_leader_normal + tempSkill.all_leader_normal > 0) {
					tempSkill.add_sl_power = Common.MAX(1,Convert.ToInt32(unit.m_machine.m_chara.getPower_Close()
					                                                      * ((tempSkill.s_leader_normal + tempSkill.all_leader_normal) * 0.01f)));
				}
				if(tempSkill.m_leader_normal + tempSkill.all_leader_normal > 0) {
					tempSkill.add_ml_power = Common.MAX(1,Convert.ToInt32(unit.m_machine.m_chara.getPower_Middle()
					                                                      * ((tempSkill.m_leader_normal + tempSkill.all_leader_normal) * 0.01f)));
				}
				
				if(tempSkill.l_leader_normal + tempSkill.all_leader_normal > 0) {
					tempSkill.add_ll_power = Common.MAX(1,Convert.ToInt32(unit.m_machine.m_chara.getPower_Far()
					                                                      * ((tempSkill.l_leader_normal + tempSkill.all_leader_normal) * 0.01f)));
				}
			}
			
			m_skillTemp += tempSkill;
			
		});
		
		
		// Names come from CharaSkillData.charaSkill and ids from the characters, in selection
		// order.
		List<string> charaName = activeIndexes.Select (v => CharaSkillData.charaSkill [listTemp [v].m_machine.m_chara.getSkill ().id , 0]).ToList();
		
		
		List<int> charaID = activeIndexes.Select (v => listTemp[v].m_machine.m_chara.getID ()).ToList();
		
		ValteRioDebugLogSystem.debugLog(  
		                                "s_atk = " + m_skillTemp.combi_s_all + "\n"
		                                + "m_atk = " + m_skillTemp.combi_m_all + "\n"
		                                + "l_atk = " + m_skillTemp.combi_l_all + "\n");
		
		
		LimitBreakObject temp = new LimitBreakObject(charaID.ToArray(),charaName.ToArray());
		m_skillDrawObject = new SkillConbiAnimObjectV2(m_skillTemp);
		m_tempInformation.setSkillViewer(m_skillTemp);
		
		return temp;
	}
	
	/// <summary>
	/// Gauge gain is ignored during a skill. Otherwise points are scaled by m_skillparam and
	/// rounded up, then the total is clamped to 0..300. For example, 5 points at 1.5 gives 8, and a
	/// multiplier of 0 adds nothing.
	/// </summary>
	public static void addGauge(short point) {
		if(m_instance.m_isSkill) return;
		point = (short)Common.CEILING(point * m_instance.m_skillparam);
		m_instance.m_gauge = (short)Common.CLAMP(SPECIAL_GAUGE_MAX,
			0,m_instance.m_gauge + point);
	}
	
	/// <summary>
	/// A player unit's hit on another army adds 5 points.
	/// </summary>
	public static void attackHit(BattleUnit unit,BattleUnit target)
	{
		if(target.getArmy() == unit.getArmy()) return;
		if(unit.m_army == UnitManager.ARMY_TYPE_PLAYER) {
			addGauge(5);
		}
	}
	
	/// <summary>
	/// A player unit's miss against another army adds 1 point.
	/// </summary>
	public static void attackMiss(BattleUnit unit,BattleUnit target)
	{
		if(target.getArmy() == unit.getArmy()) return;
		if(unit.m_army == UnitManager.ARMY_TYPE_PLAYER) {
			addGauge(1);
		}
	}
	
	/// <summary>
	/// Adds 2 points whenever the first unit is a player unit, without checking the other army.
	/// </summary>
	public static void abs(BattleUnit unit,BattleUnit target)
	{
		if(unit.m_army == UnitManager.ARMY_TYPE_PLAYER) {
			addGauge(2);
		}
	}
	
	/// <summary>
	/// A player unit that takes damage from another army adds 1 point.
	/// </summary>
	public static void damege(BattleUnit unit,BattleUnit attack)
	{
		if(attack.getArmy() == unit.getArmy()) return;
		if(unit.m_army == UnitManager.ARMY_TYPE_PLAYER) {
			addGauge(1);
		}
	}
	
	/// <summary>
	/// Breaking an enemy counted for the timer raises the attacker's break count. A player break
	/// then adds 20 points scaled by the abilities and the part, so 1.2 × 1.1 gives 26, and takes
	/// the enemy off the counted list.
	/// </summary>
	public static void breakUnit(BattleUnit unit,BattleUnit target)
	{
		if(m_instance.m_unitManager.timeEnemyFlag_Check(target.m_id))
		{
			unit.m_breakNum ++;
			ValteRioDebugLogSystem.debugLog(unit.m_machine.m_unit.getName() + " : normal break num ++");
		}
		if(unit.m_army == UnitManager.ARMY_TYPE_PLAYER) {
			short gauge = 20;
			gauge = (short)(20 * unit.m_machine.m_ability1.getSkillUp() * unit.m_machine.m_ability2.getSkillUp() * unit.m_machine.m_ability3.getSkillUp() * unit.m_machine.m_part.getSkillUp());
			addGauge(gauge);
			if(m_instance != null)
				m_instance.m_unitManager.timeEnemyFlag_Pop(target.m_id);
		}
	}
	
	public static void setClearFlag(bool flag) {
		m_clearFlag = flag;
	}
	
	public static ObjectManager getEffectObjManager() {
		if (m_instance == null)
		{
			return null;
		}
		return m_instance.m_effectObjManager;
	}
	
	public static ObjectManager getObjectManager() {
		if (m_instance == null)
		{
			return null;
		}
		return m_instance.m_objManager;
	}
	
	
	public static UnitManager getUnitManager() {
		if (m_instance == null)
		{
			return null;
		}
		return m_instance.m_unitManager;
	}
	
	public static List<EventEffectBaseObject> getEventEffectList() {
		if (m_instance == null)
		{
			return null;
		}
		return m_instance.m_eventEffectList;
	}
	
	public static CharacterSkill getSkillParam() {
		if (m_instance == null)
		{
			return null;
		}
		return m_instance.m_skillTemp;
	}
	
	/// <summary>
	/// Spatial grid of 10 by 10 cells, each 72 by 96, over the 720 by 960 field. It is rebuilt each
	/// play step from all units and answers area queries for nearby units.
	/// </summary>
	public class UnitMassManager {
		private const float MAP_WIDTH = 720.0f;
		private const float MAP_HEIGHT = 960.0f;
		private const int MAP_X_SIZE = 10;
		private const int MAP_Y_SIZE = 10;
		private const float MAP_MASS_WIDTH = 72.0f;
		private const float MAP_MASS_HEIGHT = 96.0f;
		
		private List<List<List<BattleUnit>>> m_map = new List<List<List<BattleUnit>>>();
		
		private static UnitMassManager s_instance = null;
		
		/// <summary>
		/// Does nothing when a grid already exists; nextScene's exit call lets the next battle
		/// build a new one.
		/// </summary>
		public static void init() {
			if(s_instance != null) return;
			s_instance = new UnitMassManager();
			for(int y=0;y<MAP_Y_SIZE;y++) {
				s_instance.m_map.Add(new List<List<BattleUnit>>());
				for(int x=0;x<MAP_X_SIZE;x++) {
					s_instance.m_map[y].Add(new List<BattleUnit>());
				}
			}
		}
		
		public static void exit() {
			if(s_instance != null) {
				for(int y=0;y<s_instance.m_map.Count;y++) {
					for(int x=0;x<s_instance.m_map[y].Count;x++) {
						s_instance.m_map[y][x].Clear();
					}
				}
				s_instance.m_map = null;
				s_instance = null;
			}
		}
		
		/// <summary>
		/// Each living unit that is not dead or under repair is added to every cell its square of
		/// size around the centre overlaps. For example, a unit at (100,200) with size 30 covers
		/// columns 0 and 1 and rows 1 and 2.
		/// </summary>
		public static void update(List<BattleUnit> units) {
			if(s_instance == null) return;
			for(int y=0;y<s_instance.m_map.Count;y++) {
				for(int x=0;x<s_instance.m_map[y].Count;x++) {
					s_instance.m_map[y][x].Clear();
				}
			}
			for(int i=0;i<units.Count;i++) {
				BattleUnit u = units[i];
				if(u.m_nowHP <= 0 || u.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || u.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) continue;
				int startX = (int)Common.CLAMP((float)(s_instance.m_map[0].Count - 1), 0.0f, (u.m_pos.x - u.getSize()) / MAP_MASS_WIDTH);
				int endX = (int)Common.CLAMP((float)s_instance.m_map[0].Count, (float)startX, 1.0f + (u.m_pos.x + u.getSize()) / MAP_MASS_WIDTH);
				int startY = (int)Common.CLAMP((float)(s_instance.m_map.Count - 1), 0.0f, (u.m_pos.y - u.getSize()) / MAP_MASS_HEIGHT);
				int endY = (int)Common.CLAMP((float)s_instance.m_map.Count, (float)startY, 1.0f + (u.m_pos.y + u.getSize()) / MAP_MASS_HEIGHT);
				for(int y=startY;y<endY;y++) {
					for(int x=startX;x<endX;x++) {
						try {
							s_instance.m_map[y][x].Add(u);
						}catch(Exception e) {
							ValteRioDebugLogSystem.debugLog(y.ToString() + " : " + x.ToString());
							ValteRioDebugLogSystem.debugLog(e);
							break;
						}
					}
				}
			}
		}
		
		public static void debugDraw() {
		}
		
		/// <summary>
		/// Returns the grid's own cell list for the clamped point. It is cleared and refilled on
		/// the next update, so callers should not keep it.
		/// </summary>
		public static List<BattleUnit> getTargetList(float x, float y) {
			if(s_instance == null) return null;
			int massX = (int)Common.CLAMP((float)(s_instance.m_map[0].Count - 1), 0.0f, x / MAP_MASS_WIDTH);
			int massY = (int)Common.CLAMP((float)(s_instance.m_map.Count - 1), 0.0f, y / MAP_MASS_HEIGHT);
			if(massY > s_instance.m_map.Count) return null;
			if(massX > s_instance.m_map[massY].Count) return null;
			return s_instance.m_map[massY][massX];
		}
		
		/// <summary>
		/// Gathers the cells that the square of radius r around the point touches, clamped to the
		/// grid. A unit that spans several of those cells appears once per cell.
		/// </summary>
		public static List<BattleUnit> getTargetList(float x, float y, float r) {
			if(s_instance == null) return null;
			int startX = (int)Common.CLAMP((float)(s_instance.m_map[0].Count - 1), 0.0f, (x - r) / MAP_MASS_WIDTH);
			int startY = (int)Common.CLAMP((float)(s_instance.m_map.Count - 1), 0.0f, (y - r) / MAP_MASS_HEIGHT);
			int endX = (int)Common.CLAMP((float)(s_instance.m_map[0].Count - 1), 0.0f, (x + r) / MAP_MASS_WIDTH);
			int endY = (int)Common.CLAMP((float)(s_instance.m_map.Count - 1), 0.0f, (y + r) / MAP_MASS_HEIGHT);
			List<BattleUnit> result = new List<BattleUnit>();
			for(int my=startY;my<endY + 1;my++) {
				for(int mx=startX;mx<endX + 1;mx++) {
					if(my > s_instance.m_map.Count) continue;
					if(mx > s_instance.m_map[my].Count) continue;
					result.AddRange(s_instance.m_map[my][mx]);
				}
			}
			return result;
		}
	}
	
	/// <summary>
	/// Signature of the per-step handler stored in m_main.
	/// </summary>
	protected delegate void CallMain(ValteRioInput input);
}
