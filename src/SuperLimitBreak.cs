/*
 * Runs a menu sub-screen where the player picks a base card (MS, chara or ship, chosen by
 * m_data_type 0, 1 or 2), fills up to six required material slots and an optional item, and then
 * raises that card's level cap. startConnect fills the static DataBaseLimitBreak table, either
 * from the server or from fixed rows in dummy mode. materialdata_search turns the chosen base card
 * into MaterialObj slots, candidate id lists, a capital cost and a master id. main and mainFunc
 * run a state machine kept in bvy, and draw and drawFunc render it. A run goes 1, confirm,
 * caution, 40 (request or dummy roll in endSave), 50 (local removal of spent materials, capital
 * and item), 51 (animation), 60 and 61 (detail view), then back to 1.
 */
using static PrilaLio.GameConnectProt;
using ValteRio;
using ValteRio.Math;
using System;
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Owned by a MenuScene (m_manager): the host calls startConnect and init, then main and draw each
/// frame, and popScene(1) on the return button or back key leaves the screen.
/// </summary>
public class SuperLimitBreak : MenuScene.MenuSubScene
{
	/// <summary>
	/// Two page-title animations; initFunc replaces both entries with freshly loaded objects, so
	/// these initializers only keep the array non-empty before init.
	/// </summary>
	private SpriteAnimeObject[] m_listAnimObj = new SpriteAnimeObject[]
	{
		new SpriteAnimeObject(),
		new SpriteAnimeObject()
	};

	/// <summary>
	/// Run button: it is active and drawn at brightness 128 when a base card is chosen and
	/// isMaterial holds, otherwise inactive and dimmed to 64. mainFunc refreshes this state every
	/// frame it reaches the end.
	/// </summary>
	private ValteRioTouchButton m_runbutton = new ValteRioTouchButton();

	/// <summary>
	/// Return button; a touch-up on it, or the back key, pops this scene.
	/// </summary>
	private ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();

	/// <summary>
	/// Fixed frame animation drawn behind the base card and slots; drawFunc updates and draws it
	/// every frame.
	/// </summary>
	private SpriteAnimeObject m_kyouka_01 = new SpriteAnimeObject();

	/// <summary>
	/// Invisible touch area with the same 147x206 rectangle at (458, 95) that drawFunc uses for the
	/// base card art; a tap opens the base card picker.
	/// </summary>
	private ValteRioTouchButton m_cardTouch = new ValteRioTouchButton();

	/// <summary>
	/// Prompt animation drawn only while no base card is chosen (m_mainCardId is "0").
	/// </summary>
	private SpriteAnimeObject m_cardSelectAnim = new SpriteAnimeObject();

	/// <summary>
	/// Invisible 85x40 touch area over the item slot; a tap opens the item picker.
	/// </summary>
	private ValteRioTouchButton m_itemTouch = new ValteRioTouchButton();

	private MenuScene m_manager;

	private ValteRioInput m_input;

	private DesignAnimObject m_animObj;

	/// <summary>
	/// Loading overlay; while it is set, mainFunc ticks it and draw draws it over the screen.
	/// BeginAsyncWork sets it and Callback clears it.
	/// </summary>
	private NowLoading m_nowloading;

	/// <summary>
	/// Press animation for the base card, item or material slot; while it is set, mainFunc does
	/// nothing but wait for it to end, then opens the picker chosen by bvy 10, 20 or 30.
	/// </summary>
	private SpriteAnimeObject m_touch_button_anim;

	/// <summary>
	/// Thumbnail with an owned-count icon for the chosen item; it is built in the item picker
	/// callback and left null when the choice is 0.
	/// </summary>
	private ThumbnailObject m_itemThumbnail;

	/// <summary>
	/// Selects the base card kind: 0 uses the m_M_ fields and unit save data, 1 the m_C_ fields and
	/// chara save data, 2 the m_W_ fields and ship save data. Every type-dependent branch in this
	/// class tests it the same way.
	/// </summary>
	private int m_data_type;

	/// <summary>
	/// Master id of the optional item, 0 for none; it is sent as use_item_id, shown in the confirm
	/// text and read by superLimitBreakCheck for the dummy roll.
	/// </summary>
	private int m_itemCardId;

	/// <summary>
	/// Slot index of the last tapped material; the material picker callback writes its result to
	/// m_materialCardId at this index, and the base card picker is handed the list at this index
	/// too.
	/// </summary>
	private int m_index;

	/// <summary>
	/// Capital cost from the master row; case 1 refuses the run if the user's capital minus this is
	/// below 0, and state 50 subtracts it locally.
	/// </summary>
	private int m_capital;

	/// <summary>
	/// Id of the master row found by materialdata_search; it is sent as the request's id field and
	/// reset to 0 in state 60.
	/// </summary>
	private int m_master_id;

	private int m_break_num;

	/// <summary>
	/// Index 0 places the run button and index 1 the return button.
	/// </summary>
	public Vector3[] ButtonPos = new Vector3[]
	{
		new Vector3(634f, 80f, 0f),
		new Vector3(634f, 380f, 0f)
	};

	/// <summary>
	/// Six slot positions, two rows of three at x 34, 152 and 270 (118 px apart), y 107 and 300.
	/// Slots are filled in order of the non-zero master ids, so filled slots always take the lowest
	/// positions.
	/// </summary>
	public Vector3[] MaterialPos = new Vector3[]
	{
		new Vector3(34f, 107f, 0f),
		new Vector3(152f, 107f, 0f),
		new Vector3(270f, 107f, 0f),
		new Vector3(34f, 300f, 0f),
		new Vector3(152f, 300f, 0f),
		new Vector3(270f, 300f, 0f)
	};

	/// <summary>
	/// Static, so one value is shared by every instance; initFunc resets it to 0 each time the
	/// screen starts.
	/// </summary>
	public static byte m_material_sort = 0;

	/// <summary>
	/// User item id string of the base card; "0" means nothing is chosen, which keeps the run
	/// button dark and makes drawFunc show the select prompt and a dash for the cost.
	/// </summary>
	private string m_mainCardId = "0";

	/// <summary>
	/// One list per material slot, index k lining up with m_materialListObj[k]; entries are user
	/// item id strings, and "-1" marks an empty pick that counts, requests, removals and the
	/// confirm list all skip.
	/// </summary>
	private List<List<string>> m_materialCardId = new List<List<string>>();

	/// <summary>
	/// Requirement slots rebuilt by materialdata_search from the master row; their order matches
	/// m_materialCardId.
	/// </summary>
	private List<SuperLimitBreak.MaterialObj> m_materialListObj = new List<SuperLimitBreak.MaterialObj>();

	/// <summary>
	/// Confirmation view listing the materials to consume; while it is set, mainFunc hands it the
	/// input and skips the state switch.
	/// </summary>
	private ConfirmObj m_confirmObj;

	/// <summary>
	/// Topmost dialog; while it is set, mainFunc gives it the input and returns before anything
	/// else runs.
	/// </summary>
	private CautionObject m_caution;

	/// <summary>
	/// Result animation created in state 50 and run in state 51; while it is set, drawFunc draws
	/// only it.
	/// </summary>
	private StrengtheningAnimObject m_strengthen_animObj;

	/// <summary>
	/// Detail view opened in state 60 to compare the card before and after; state 61 runs it until
	/// it ends.
	/// </summary>
	private DetaileObject2 m_detaileObj;

	/// <summary>
	/// Current base MS object; its level cap is raised by endSave or the request's success
	/// callback.
	/// </summary>
	private MSObject m_M_baseCardObj;

	/// <summary>
	/// Copy of the base MS made in state 40 before the level cap changes, so state 50 and 60 can
	/// show the old values beside the new ones; materialdata_search clears it.
	/// </summary>
	private MSObject m_M_baseCardObjBefore;

	/// <summary>
	/// Chara counterpart of m_M_baseCardObj, used when m_data_type is 1.
	/// </summary>
	private CharaObject m_C_baseCardObj;

	/// <summary>
	/// Chara snapshot taken in state 40, used by the animation and the detail view.
	/// </summary>
	private CharaObject m_C_baseCardObjBefore;

	/// <summary>
	/// Ship counterpart of m_M_baseCardObj, used when m_data_type is 2.
	/// </summary>
	private WSObject m_W_baseCardObj;

	/// <summary>
	/// Ship snapshot taken in state 40, used by the animation and the detail view.
	/// </summary>
	private WSObject m_W_baseCardObjBefore;

	/// <summary>
	/// While set, main forwards input only to this list, and draw layers it over the screen; the
	/// item picker callback sets it back to null.
	/// </summary>
	private ForceListObject m_forceList;

	/// <summary>
	/// While set, main forwards input only to this list, and draw layers it over the screen; both
	/// picker callbacks set it back to null.
	/// </summary>
	private SuperLimitBreakObject m_SLBList;

	/// <summary>
	/// Per-frame logic; initFunc sets a one-shot delegate that replaces itself with mainFunc, so
	/// the first main call after init does nothing but swap in mainFunc.
	/// </summary>
	private SuperLimitBreak.CallMain m_main;

	/// <summary>
	/// Per-frame drawing, set to drawFunc by initFunc; draw skips everything of this screen except
	/// overlays while it is null.
	/// </summary>
	private SuperLimitBreak.CallMain m_draw;

	/// <summary>
	/// Only stores the host scene; widgets and state are built later by init.
	/// </summary>
	public SuperLimitBreak(MenuScene scene)
	{
		this.m_manager = scene;
	}

	/// <summary>
	/// In dummy mode it fills DataBaseLimitBreak with fixed rows and returns null so no network
	/// thread is started; otherwise it returns one thread that loads the master table from the
	/// server.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		NetworkThreadObject[] result;
		if (NetworkSetting.IS_DUMMY_CONNECT_SUPERLIMITBREAK)
		{
			// Clearing first keeps rows from an earlier load from being added twice.
			DataBaseLimitBreak.clear();
            List<super_limit_break_data> list = new List<super_limit_break_data>();

            // The id and target_id written here are overwritten by the lines that follow, so from
            // this block only the make_ calls matter before the indexed writes below.
            super_limit_break_data super_limit_break_data = new super_limit_break_data();
			super_limit_break_data.id = 0;
			super_limit_break_data.target_id = 0;
			super_limit_break_data.make_id_list(6);
			super_limit_break_data.make_card_num(6);
			super_limit_break_data.make_lv(6);

			// Target 30000105 lies above 30000000 and so ends up in the MS list; it asks for six
			// materials, two cards each at level 1, for 9999 capital.
			super_limit_break_data.id = 1;
			super_limit_break_data.target_id = 30000105;
			super_limit_break_data.capital = 9999;
			super_limit_break_data.num = 6;
			super_limit_break_data.id_list[0] = 30000101;
			super_limit_break_data.card_num[0] = 2;
			super_limit_break_data.lv[0] = 1;
			super_limit_break_data.id_list[1] = 30000102;
			super_limit_break_data.card_num[1] = 2;
			super_limit_break_data.lv[1] = 1;
			super_limit_break_data.id_list[2] = 30000103;
			super_limit_break_data.card_num[2] = 2;
			super_limit_break_data.lv[2] = 1;
			super_limit_break_data.id_list[3] = 30000104;
			super_limit_break_data.card_num[3] = 2;
			super_limit_break_data.lv[3] = 1;
			super_limit_break_data.id_list[4] = 30000106;
			super_limit_break_data.card_num[4] = 2;
			super_limit_break_data.lv[4] = 1;
			super_limit_break_data.id_list[5] = 30000107;
			super_limit_break_data.card_num[5] = 2;
			super_limit_break_data.lv[5] = 1;
			list.Add(super_limit_break_data);

            // Rows are routed by target_id range: above 40000000 to CHAR, above 30000000 to MS,
            // above 20000000 to SHIP; an id of 20000000 or lower goes to no list. For example
            // 30000105 fails the first test and passes the second.
            for (int i = 0; i < list.Count; i++)
			{
				DataBaseLimitBreak.LimitBreakInfo item = DataBaseLimitBreak.LimitBreakInfo.createObject(list[i]);
				if (list[i].target_id > 40000000)
				{
					DataBaseLimitBreak.m_limitBreakInfoListCHAR.Add(item);
				}
				else if (list[i].target_id > 30000000)
				{
					DataBaseLimitBreak.m_limitBreakInfoListMS.Add(item);
				}
				else if (list[i].target_id > 20000000)
				{
					DataBaseLimitBreak.m_limitBreakInfoListSHIP.Add(item);
				}
			}

            // A second row for target 30006206, costing 100000, with three materials: 30000104 at
            // level 30 (1 card), 30005303 at level 40 (1 card) and 30036501 at level 1 (3 cards).
            // The trailing zero ids are skipped by materialdata_search, so it yields three slots.
            super_limit_break_data = new super_limit_break_data();
			super_limit_break_data.id = 1;
			super_limit_break_data.target_id = 30006206;
			super_limit_break_data.capital = 100000;
			super_limit_break_data.num = 6;
			super_limit_break_data.id_list = new int[]
			{
				30000104,
				30005303,
				30036501,
				0,
				0,
				0
			};
			super_limit_break_data.lv = new byte[]
			{
				30,
				40,
				1,
				0,
				0,
				0
			};
			super_limit_break_data.card_num = new byte[]
			{
				1,
				1,
				3,
				0,
				0,
				0
			};

            DataBaseLimitBreak.LimitBreakInfo item2 = DataBaseLimitBreak.LimitBreakInfo.createObject(super_limit_break_data);
			// This row is added straight to the MS list without the range routing used above.
			DataBaseLimitBreak.m_limitBreakInfoListMS.Add(item2);
			ValteRioDebugLogSystem.debugLog("ms data_num :" + DataBaseLimitBreak.m_limitBreakInfoListMS.Count);
			ValteRioDebugLogSystem.debugLog("char data_num :" + DataBaseLimitBreak.m_limitBreakInfoListCHAR.Count);
			ValteRioDebugLogSystem.debugLog("ship data_num :" + DataBaseLimitBreak.m_limitBreakInfoListSHIP.Count);
			// A null result tells the host there is nothing to connect.
			result = null;
		}
		else
		{
			// The flag passed here is always false, since this branch runs only when the dummy
			// setting is off.
			result = new NetworkThreadObject[]
			{
				this.createLoadMasterDataThread(NetworkSetting.IS_DUMMY_CONNECT_SUPERLIMITBREAK)
			};
		}
		return result;
	}

	public override void init()
	{
		this.initFunc();
	}

	/// <summary>
	/// Resets bvy to 0 and builds every widget; it has to run before the first main or draw, since
	/// drawFunc draws the title animations and buttons without null checks.
	/// </summary>
	private void initFunc()
	{
		this.bvy = 0;
		this.m_listAnimObj[0] = new SpriteAnimeObject();
		// Both title entries load the same file and differ only in sequence, 0 and 65.
		this.m_listAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		this.m_listAnimObj[0].ChangeSeq(0);
		this.m_listAnimObj[0].m_scale = new Vector3(1f, 1f, 1f);
		this.m_listAnimObj[0].m_pos = new Vector3(0f, 0f, 0f);
		this.m_listAnimObj[0].Update();
		this.m_listAnimObj[1] = new SpriteAnimeObject();
		this.m_listAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		this.m_listAnimObj[1].ChangeSeq(65);
		this.m_listAnimObj[1].m_scale = new Vector3(1f, 1f, 1f);
		this.m_listAnimObj[1].m_pos = new Vector3(0f, 0f, 0f);
		this.m_listAnimObj[1].Update();

		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		spriteAnimeObject.ChangeSeq(80);
		// The run button starts inactive and dark; it brightens only once materialdata_search or
		// mainFunc finds a base card and full slots.
		this.m_runbutton.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		this.m_runbutton.Height = 80f;
		this.m_runbutton.Width = 80f;
		// Sequence 80 is shown while idle and 81 while pressed, matching the ChangeSeq(80) above.
		this.m_runbutton.noTouchIndex = 80;
		this.m_runbutton.onTouchIndex = 81;
		this.m_runbutton.Pos = this.ButtonPos[0];
		this.m_runbutton.m_touchSe = 4;
		this.m_runbutton.m_active = false;
		this.m_runbutton.m_object.color.set(64f, 64f, 64f, 255f);

        spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		spriteAnimeObject.ChangeSeq(4);
		this.m_returnbutton.Width = 80f;
		this.m_returnbutton.Height = 80f;
		this.m_returnbutton.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		// Idle and pressed sequences 4 and 5 of the second halo file.
		this.m_returnbutton.noTouchIndex = 4;
		this.m_returnbutton.onTouchIndex = 5;
		this.m_returnbutton.Pos = this.ButtonPos[1];
		this.m_returnbutton.m_touchSe = 3;
		this.m_kyouka_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		this.m_kyouka_01.ChangeSeq(12);
		this.m_kyouka_01.m_scale = new Vector3(1f, 1f, 1f);
		this.m_kyouka_01.m_pos = new Vector3(0f, 0f, 0f);
		this.m_kyouka_01.Update();
		this.m_cardTouch.Width = 147f;
		this.m_cardTouch.Height = 206f;
		this.m_cardTouch.m_textScale.copy(1f, 1f);
		this.m_cardTouch.Pos.Set(458f, 95f, 0f);
		this.m_cardTouch.m_touchSe = 4;
		this.m_cardTouch.base_x = 0f;
		this.m_cardTouch.base_y = 0f;
		// Passing a null sprite leaves a hit area with no image; the card art is drawn separately
		// by drawFunc.
		this.m_cardTouch.setSpriteAnime(null, 0f, 0f, false, false);
        this.m_itemTouch.Width = 85f;
		this.m_itemTouch.Height = 40f;
		this.m_itemTouch.m_textScale.copy(1f, 1f);
		this.m_itemTouch.Pos.Set(530f, 410f, 0f);
		this.m_itemTouch.m_touchSe = 4;
		this.m_itemTouch.base_x = 0f;
		this.m_itemTouch.base_y = 0f;
		// Like the card area, a bare hit area placed over the item name and thumbnail drawn at
		// (448, 396).
		this.m_itemTouch.setSpriteAnime(null, 0f, 0f, false, false);
		this.m_cardSelectAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		this.m_cardSelectAnim.ChangeSeq(9);
		this.m_cardSelectAnim.m_scale = new Vector3(1f, 1f, 1f);
		this.m_cardSelectAnim.m_pos = new Vector3(533f, 200f, 0f);
		this.m_cardSelectAnim.Update();
		// The first main call after init runs this body, which swaps in mainFunc for every later
		// call.
		this.m_main = delegate
		{
			this.m_main = new SuperLimitBreak.CallMain(this.mainFunc);
		};

        this.m_draw = new SuperLimitBreak.CallMain(this.drawFunc);

        // All six slots hold the same empty list object, so a Clear on one clears them all;
        // materialdata_search and the material picker callback give slots their own lists by
        // assignment.
        List<string> item = new List<string>();
		this.m_materialCardId.Add(item);
		this.m_materialCardId.Add(item);
		this.m_materialCardId.Add(item);
		this.m_materialCardId.Add(item);
		this.m_materialCardId.Add(item);
		this.m_materialCardId.Add(item);
		SuperLimitBreak.m_material_sort = 0;
	}

	/// <summary>
	/// Creates and initialises the NowLoading overlay that mainFunc and draw use while m_nowloading
	/// is set.
	/// </summary>
	public void BeginAsyncWork(AsyncCallback callback)
	{
		this.m_nowloading = new NowLoading();
		this.m_nowloading.init();
		Action action = null;
		action.BeginInvoke(callback, null);
	}

	/// <summary>
	/// Clearing the field stops the overlay from being ticked and drawn.
	/// </summary>
	public void Callback(IAsyncResult r)
	{
		this.m_nowloading = null;
	}

	/// <summary>
	/// Rebuilds the screen for the current m_data_type and m_mainCardId: the base card object, the
	/// master row, the slot objects, the candidate lists, cost and master id, and the run button
	/// state. It runs after a base card is picked and after the result view closes.
	/// </summary>
	public void materialdata_search()
	{
		// Snapshots are dropped here and taken again in state 40 just before the level cap
		// changes.
		this.m_M_baseCardObj = (this.m_M_baseCardObjBefore = null);
		this.m_C_baseCardObj = (this.m_C_baseCardObjBefore = null);
		this.m_W_baseCardObj = (this.m_W_baseCardObjBefore = null);
		if (this.m_data_type == 0)
		{
			this.m_M_baseCardObj = MSObject.createObject(this.m_mainCardId);
		}
		if (this.m_data_type == 1)
		{
			this.m_C_baseCardObj = CharaObject.createObject(this.m_mainCardId);
		}
		if (this.m_data_type == 2)
		{
			this.m_W_baseCardObj = WSObject.createObject(this.m_mainCardId);
		}
		// The master row is looked up by the save-data id of the base card, not by its user item
		// id string.
		DataBaseLimitBreak.LimitBreakInfo limitBreakInfo = null;
		if (this.m_data_type == 0)
		{
			limitBreakInfo = DataBaseLimitBreak.searchInfo(this.m_data_type, GlobalDatas.m_userdata.searchItemIDUnitSaveData(this.m_mainCardId).id);
		}
		if (this.m_data_type == 1)
		{
			limitBreakInfo = DataBaseLimitBreak.searchInfo(this.m_data_type, GlobalDatas.m_userdata.searchItemIDCharaSaveData(this.m_mainCardId).id);
		}
		if (this.m_data_type == 2)
		{
			limitBreakInfo = DataBaseLimitBreak.searchInfo(this.m_data_type, GlobalDatas.m_userdata.searchItemIDShipSaveData(this.m_mainCardId).id);
		}
		// Slots are rebuilt from scratch, so switching base cards never keeps slots from the
		// previous card.
		this.m_materialListObj.Clear();
		if (limitBreakInfo != null)
		{
			// Each non-zero master id takes the next free position, since MaterialPos is indexed
			// by the current count; ids [30000104, 30005303, 30036501, 0, 0, 0] give three slots
			// at MaterialPos[0] to [2].
			if (limitBreakInfo.m_id_list[0] != 0)
			{
				this.m_materialListObj.Add(SuperLimitBreak.MaterialObj.create(this.MaterialPos[this.m_materialListObj.Count], limitBreakInfo.m_id_list[0], (int)limitBreakInfo.m_lv_list[0], (int)limitBreakInfo.m_num_list[0]));
			}
			if (limitBreakInfo.m_id_list[1] != 0)
			{
				this.m_materialListObj.Add(SuperLimitBreak.MaterialObj.create(this.MaterialPos[this.m_materialListObj.Count], limitBreakInfo.m_id_list[1], (int)limitBreakInfo.m_lv_list[1], (int)limitBreakInfo.m_num_list[1]));
			}
			if (limitBreakInfo.m_id_list[2] != 0)
			{
				this.m_materialListObj.Add(SuperLimitBreak.MaterialObj.create(this.MaterialPos[this.m_materialListObj.Count], limitBreakInfo.m_id_list[2], (int)limitBreakInfo.m_lv_list[2], (int)limitBreakInfo.m_num_list[2]));
			}
			if (limitBreakInfo.m_id_list[3] != 0)
			{
				this.m_materialListObj.Add(SuperLimitBreak.MaterialObj.create(this.MaterialPos[this.m_materialListObj.Count], limitBreakInfo.m_id_list[3], (int)limitBreakInfo.m_lv_list[3], (int)limitBreakInfo.m_num_list[3]));
			}
			if (limitBreakInfo.m_id_list[4] != 0)
			{
				this.m_materialListObj.Add(SuperLimitBreak.MaterialObj.create(this.MaterialPos[this.m_materialListObj.Count], limitBreakInfo.m_id_list[4], (int)limitBreakInfo.m_lv_list[4], (int)limitBreakInfo.m_num_list[4]));
			}
			if (limitBreakInfo.m_id_list[5] != 0)
			{
				this.m_materialListObj.Add(SuperLimitBreak.MaterialObj.create(this.MaterialPos[this.m_materialListObj.Count], limitBreakInfo.m_id_list[5], (int)limitBreakInfo.m_lv_list[5], (int)limitBreakInfo.m_num_list[5]));
			}
		}
		// Empties the lists left by the previous base card before new candidates are written.
		for (int i = 0; i < this.m_materialCardId.Count; i++)
		{
			this.m_materialCardId[i].Clear();
		}
		// materialSlot grows only on non-zero ids, the same test as above, so m_materialCardId[k]
		// always lines up with m_materialListObj[k]; slots past the last requirement keep their
		// cleared lists.
		int materialSlot = 0;
		if (limitBreakInfo.m_id_list[0] != 0)
		{
			// getMaterialList is given the base card, required id, level and count and returns the
			// id list for this slot.
			this.m_materialCardId[materialSlot++] = DataBaseLimitBreak.getMaterialList(this.m_data_type, this.m_mainCardId, limitBreakInfo.m_id_list[0], (int)limitBreakInfo.m_lv_list[0], (int)limitBreakInfo.m_num_list[0]);
		}
		if (limitBreakInfo.m_id_list[1] != 0)
		{
			this.m_materialCardId[materialSlot++] = DataBaseLimitBreak.getMaterialList(this.m_data_type, this.m_mainCardId, limitBreakInfo.m_id_list[1], (int)limitBreakInfo.m_lv_list[1], (int)limitBreakInfo.m_num_list[1]);
		}
		if (limitBreakInfo.m_id_list[2] != 0)
		{
			this.m_materialCardId[materialSlot++] = DataBaseLimitBreak.getMaterialList(this.m_data_type, this.m_mainCardId, limitBreakInfo.m_id_list[2], (int)limitBreakInfo.m_lv_list[2], (int)limitBreakInfo.m_num_list[2]);
		}
		if (limitBreakInfo.m_id_list[3] != 0)
		{
			this.m_materialCardId[materialSlot++] = DataBaseLimitBreak.getMaterialList(this.m_data_type, this.m_mainCardId, limitBreakInfo.m_id_list[3], (int)limitBreakInfo.m_lv_list[3], (int)limitBreakInfo.m_num_list[3]);
		}
		if (limitBreakInfo.m_id_list[4] != 0)
		{
			this.m_materialCardId[materialSlot++] = DataBaseLimitBreak.getMaterialList(this.m_data_type, this.m_mainCardId, limitBreakInfo.m_id_list[4], (int)limitBreakInfo.m_lv_list[4], (int)limitBreakInfo.m_num_list[4]);
		}
		if (limitBreakInfo.m_id_list[5] != 0)
		{
			this.m_materialCardId[materialSlot++] = DataBaseLimitBreak.getMaterialList(this.m_data_type, this.m_mainCardId, limitBreakInfo.m_id_list[5], (int)limitBreakInfo.m_lv_list[5], (int)limitBreakInfo.m_num_list[5]);
		}
		// m_num starts from how many real picks getMaterialList returned, counting no "-1"
		// entries.
		for (int j = 0; j < this.m_materialListObj.Count; j++)
		{
			this.m_materialListObj[j].m_num = this.getMaterialSelectNum(j);
			ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
			{
				" i:",
				j,
				"    num:",
				this.m_materialCardId[j].Count,
				":",
				this.m_materialCardId[j]
			}));
		}
		// Cost and master id come from the same row, so they always describe the slots built
		// above.
		this.m_master_id = limitBreakInfo.m_id;
		this.m_capital = limitBreakInfo.m_capital;
		ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
		{
			"【強化元】類型：",
			this.m_data_type,
			"   item_id:",
			this.m_mainCardId
		}));
		// The run button lights only with a base card chosen and every slot full; isMaterial also
		// sets each slot's m_light as a side effect.
		if (this.m_mainCardId != "0" && this.isMaterial())
		{
			this.m_runbutton.m_active = true;
			this.m_runbutton.m_object.color.set(128f, 128f, 128f, 255f);
			this.m_runbutton.m_object.Update();
		}
		else
		{
			this.m_runbutton.m_active = false;
			this.m_runbutton.m_object.color.set(64f, 64f, 64f, 255f);
			this.m_runbutton.m_object.Update();
		}
		// draw(true) draws only the frame animations, now coloured by the m_light values
		// isMaterial just set.
		for (int k = 0; k < this.m_materialListObj.Count; k++)
		{
			this.m_materialListObj[k].draw(true);
		}
	}

	/// <summary>
	/// Input goes to exactly one place per frame: the force list first, then the SLB list, then the
	/// screen's own logic. The null check after each main is repeated because a picker callback run
	/// inside main can clear the field.
	/// </summary>
	public override void main(ValteRioInput input)
	{
		this.m_input = input;
		if (this.m_forceList != null)
		{
			this.m_forceList.main(input);
			if (this.m_forceList != null && this.m_forceList.isEnd())
			{
				this.m_forceList = null;
			}
			return;
		}
		if (this.m_SLBList != null)
		{
			this.m_SLBList.main(input);
			if (this.m_SLBList != null && this.m_SLBList.isEnd())
			{
				this.m_SLBList = null;
			}
			return;
		}
		if (this.m_main != null)
		{
			this.m_main();
		}
	}

	/// <summary>
	/// Ticks the loading overlay, then either waits on a press animation or handles caution,
	/// confirm and the bvy switch in that order; at the end of a normal frame it updates the title
	/// animations and the run button.
	/// </summary>
	private void mainFunc()
	{
		if (this.m_nowloading != null)
		{
			this.m_nowloading.main();
		}
		// Nothing else runs until the press animation ends; then bvy 10 opens the base card
		// picker, 20 the material picker for slot m_index and 30 the item picker, each first
		// setting bvy back to 1.
		if (this.m_touch_button_anim != null)
		{
			if (this.m_touch_button_anim.isEnd())
			{
				this.m_touch_button_anim = null;
				if (this.bvy == 10)
				{
					this.bvy = 1;
					// Mode 0 picker for the base card; in the callback an id of "-1" leaves the
					// current choice as is, and any other id switches type and card and reruns
					// materialdata_search.
					SuperLimitBreakObject_overlap superLimitBreakObject_overlap = new SuperLimitBreakObject_overlap(this.m_manager, 0, this.m_data_type, 0, this.m_mainCardId, this.m_materialCardId[this.m_index], 0, 0, -1, true);
					superLimitBreakObject_overlap.obj.setCBBaseCard(delegate(int tag, string id)
					{
						if (id != "-1")
						{
							this.m_data_type = tag;
							this.m_mainCardId = id;
							this.materialdata_search();
						}
						this.m_SLBList = null;
					});
					MenuScene.m_instance.addGGeneObject(superLimitBreakObject_overlap);
				}
				else if (this.bvy == 20)
				{
					this.bvy = 1;
					// Mode 1 picker for one slot, given the required id, level, required count and
					// the slot's current list.
					SuperLimitBreakObject_overlap superLimitBreakObject_overlap2 = new SuperLimitBreakObject_overlap(this.m_manager, 1, this.m_data_type, this.m_materialListObj[this.m_index].m_id, this.m_mainCardId, this.m_materialCardId[this.m_index], this.m_materialListObj[this.m_index].m_level, this.m_materialListObj[this.m_index].m_num_max, this.m_data_type, true);
					superLimitBreakObject_overlap2.obj.setCBMaterialCard(delegate(List<string> idlist)
					{
						// The returned list replaces the slot, then the count and the run button
						// state are recomputed from it.
						this.m_materialCardId[this.m_index] = idlist;
						this.m_materialListObj[this.m_index].m_num = this.getMaterialSelectNum(this.m_index);
						if (this.m_mainCardId != "0" && this.isMaterial())
						{
							this.m_runbutton.m_active = true;
							this.m_runbutton.m_object.color.set(128f, 128f, 128f, 255f);
							this.m_runbutton.m_object.Update();
						}
						else
						{
							this.m_runbutton.m_active = false;
							this.m_runbutton.m_object.color.set(64f, 64f, 64f, 255f);
							this.m_runbutton.m_object.Update();
						}
						for (int i = 0; i < this.m_materialCardId[this.m_index].Count; i++)
						{
							ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
							{
								"素材id_:",
								i,
								"  :",
								this.m_materialCardId[this.m_index][i]
							}));
							// Redraws the slot's frame once for each returned id, so an empty list
							// draws nothing here.
							this.m_materialListObj[this.m_index].draw(true);
						}
						this.m_SLBList = null;
					});
					MenuScene.m_instance.addGGeneObject(superLimitBreakObject_overlap2);
				}
				else if (this.bvy == 30)
				{
					this.bvy = 1;
					List<int> list = new List<int>();
					list.Add(this.m_itemCardId);
					// The picker gets the current item id so it can show it as chosen.
					ForceListObject_overlap forceListObject_overlap = new ForceListObject_overlap(this.m_manager, 0, 0, 0, 0, 1, 5, -1, -1, 0, null, true);
					forceListObject_overlap.obj.setUpItemList(list.ToArray(), 0);
					forceListObject_overlap.obj.setCallBack(delegate(string id)
					{
						// The returned id is parsed as an int; 0 clears the item and its
						// thumbnail, any other value builds a thumbnail with the owned count.
						this.m_itemCardId = int.Parse(id);
						if (this.m_itemCardId == 0)
						{
							this.m_itemThumbnail = null;
						}
						else
						{
							this.m_itemThumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(this.m_itemCardId), false, 0);
							this.m_itemThumbnail.setImageSize(64f, 64f);
							this.m_itemThumbnail.m_pos.Set(448f, 396f);
							this.m_itemThumbnail.addNumIcon(GlobalDatas.m_userdata.searchItemIDItemSaveData(this.m_itemCardId).m_num);
						}
						this.m_forceList = null;
					});
					MenuScene.m_instance.addGGeneObject(forceListObject_overlap);
				}
			}
		}
		else
		{
			// An open caution blocks both the confirm view and the state switch.
			if (this.m_caution != null)
			{
				this.m_caution.main(this.m_input);
				return;
			}
			if (this.m_confirmObj != null)
			{
				this.m_confirmObj.main(this.m_input);
				// 0 means still open, 1 means accepted, any other value closes the confirm view.
				// On 1 the view stays open under a yes/no caution; setCaution's yes moves on to 40
				// and its no goes back to 1.
				byte endCheck = this.m_confirmObj.getEndCheck();
				if (endCheck != 0)
				{
					if (endCheck != 1)
					{
						this.m_confirmObj = null;
					}
					else
					{
						DataBaseItem.ItemInfo itemInfo = null;
						if (this.m_itemCardId != 0)
						{
							itemInfo = DataBaseItem.searchIDInfo(this.m_itemCardId);
							ValteRioDebugLogSystem.debugLog("m_itemCardId :" + this.m_itemCardId);
						}
						if (this.m_itemCardId == 0)
						{
							// The text shows capital before and after, e.g. owning 120000 with a
							// cost of 100000 reads 120000 >> 20000.
							ValteRioFontSystem.ValteRioStringData[] text = new ValteRioFontSystem.ValteRioStringData[]
							{
								GameParameter.T("已經選擇素材會消失。", 1f, Color.red),
								GameParameter.T("\n進行超限界突破嗎？", 1f, Color.black),
								GameParameter.T("\n持有CAPITAL：", 1f, Color.black),
								GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.blue),
								GameParameter.T(" >> ", 1f, Color.black),
								GameParameter.T((GlobalDatas.m_userdata.m_capital - this.m_capital).ToString(), 1f, Color.red)
							};
							this.setCaution(text);
						}
						else
						{
							// With an item chosen, the text also shows the item's owned count n >>
							// n - 1.
							ValteRioFontSystem.ValteRioStringData[] text2 = new ValteRioFontSystem.ValteRioStringData[]
							{
								GameParameter.T("已經選擇素材・大成功率UP道具會消失。", 1f, Color.red),
								GameParameter.T("\n進行超限界突破嗎？", 1f, Color.black),
								GameParameter.T("\n持有CAPITAL：", 1f, Color.black),
								GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.blue),
								GameParameter.T(" >> ", 1f, Color.black),
								GameParameter.T((GlobalDatas.m_userdata.m_capital - this.m_capital).ToString(), 1f, Color.red),
								GameParameter.T("\n" + itemInfo.Name + "：", 1f, Color.black),
								GameParameter.T(GlobalDatas.m_userdata.searchItemIDItemSaveData(this.m_itemCardId).m_num.ToString(), 1f, Color.blue),
								GameParameter.T(" >> ", 1f, Color.black),
								GameParameter.T((GlobalDatas.m_userdata.searchItemIDItemSaveData(this.m_itemCardId).m_num - 1).ToString(), 1f, Color.red)
							};
							this.setCaution(text2);
						}
					}
				}
				return;
			}
			switch (this.bvy)
			{
			// The first frame after init only moves to the idle state 1.
			case 0:
				this.bvy = 1;
				break;
			case 1:
				// Run, return or back, base card, item and then slots are tested in that order,
				// and the first touch-up found is the only one handled this frame.
				if (this.m_runbutton.isTouchUp(this.m_input))
				{
					ValteRioDebugLogSystem.debugLog("執行");
					// Not enough capital shows a single-button caution that returns to 1, and no
					// confirm view is opened.
					if (GlobalDatas.m_userdata.m_capital - this.m_capital < 0)
					{
						ValteRioFontSystem.ValteRioStringData[] text3 = new ValteRioFontSystem.ValteRioStringData[]
						{
							GameParameter.T("CAPITAL不足夠。", 1f, Color.black)
						};
						this.setCautionSingle(text3, 1);
					}
					else
					{
						// list2 refers to the same list as m_materialCardId, so this reorders the
						// slots in place: each slot is sorted by level, highest first, and "-1"
						// entries, with level -1, go after cards of level 0 or more. Each
						// comparison builds card objects through getMaterialLevel.
						List<List<string>> list2 = new List<List<string>>();
						list2 = this.m_materialCardId;
						for (int i = 0; i < list2.Count; i++)
						{
							list2[i].Sort(delegate(string x, string y)
							{
								int levelX = this.getMaterialLevel(x);
								int levelY = this.getMaterialLevel(y);
								if (levelX > levelY)
								{
									return -1;
								}
								if (levelX < levelY)
								{
									return 1;
								}
								return 0;
							});
						}
						// Flattens all real picks in slot order for the confirm view, leaving out
						// every "-1".
						List<string> list3 = new List<string>();
						list3.Clear();
						for (int j = 0; j < this.m_materialCardId.Count; j++)
						{
							for (int k = 0; k < this.m_materialCardId[j].Count; k++)
							{
								if (this.m_materialCardId[j][k] != "-1")
								{
									list3.Add(this.m_materialCardId[j][k]);
								}
							}
						}
						this.m_confirmObj = ConfirmObj.create(new Vector3(0f, 0f), list3, this.m_data_type, this.m_itemCardId);
						return;
					}
				}
				else if (this.m_returnbutton.isTouchUp(this.m_input) || this.m_input.isBackKey())
				{
					// Leaves the screen without touching any picks.
					this.m_manager.popScene(1);
					return;
				}
				else if (this.m_cardTouch.isTouchUp(this.m_input))
				{
					ValteRioDebugLogSystem.debugLog("強化元卡片");
					// Sequence 21 plays over the base card; state 10 opens the picker once it
					// ends.
					this.m_touch_button_anim = new SpriteAnimeObject();
					this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
					this.m_touch_button_anim.ChangeSeq(21);
					this.m_touch_button_anim.m_scale = new Vector3(1f, 1f, 1f);
					this.m_touch_button_anim.m_pos = new Vector3(457f, 94f, 0f);
					this.m_touch_button_anim.Update();
					this.bvy = 10;
					return;
				}
				else if (this.m_itemTouch.isTouchUp(this.m_input))
				{
					ValteRioDebugLogSystem.debugLog("素材道具");
					// Sequence 13 plays over the item slot; state 30 opens the item picker once it
					// ends.
					this.m_touch_button_anim = new SpriteAnimeObject();
					this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
					this.m_touch_button_anim.ChangeSeq(13);
					this.m_touch_button_anim.m_scale = new Vector3(1f, 1f, 1f);
					this.m_touch_button_anim.m_pos = new Vector3(529f, 409f, 0f);
					this.m_touch_button_anim.Update();
					this.bvy = 30;
					return;
				}
				else
				{
					for (int l = 0; l < this.m_materialListObj.Count; l++)
					{
						// The first slot reporting a touch-up wins; its index is kept in m_index
						// for the picker and callback in state 20.
						if (this.m_materialListObj[l].main(this.m_input))
						{
							this.m_touch_button_anim = new SpriteAnimeObject();
							this.m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
							this.m_touch_button_anim.ChangeSeq(20);
							this.m_touch_button_anim.m_scale = new Vector3(1f, 1f, 1f);
							this.m_touch_button_anim.m_pos = new Vector3(this.m_materialListObj[l].m_pos.x, this.m_materialListObj[l].m_pos.y, 0f);
							this.m_touch_button_anim.Update();
							this.m_index = l;
							this.bvy = 20;
							return;
						}
					}
				}
				break;
			// Entered from the caution's yes: snapshots the base card with the same server item id
			// before endSave changes its level cap, then waits in 99.
			case 40:
				ValteRioDebugLogSystem.debugLog("超限界突破通信開始");
				if (this.m_data_type == 0)
				{
					// The snapshot is built from the server item id, so it reads the card's values
					// as they stand before the change.
					this.m_M_baseCardObjBefore = MSObject.createObject(this.m_M_baseCardObj.getSeverItemID());
					this.m_M_baseCardObjBefore.noLink();
				}
				if (this.m_data_type == 1)
				{
					this.m_C_baseCardObjBefore = CharaObject.createObject(this.m_C_baseCardObj.getSeverItemID());
					this.m_C_baseCardObjBefore.noLink();
				}
				if (this.m_data_type == 2)
				{
					this.m_W_baseCardObjBefore = WSObject.createObject(this.m_W_baseCardObj.getSeverItemID());
					this.m_W_baseCardObjBefore.noLink();
				}
				// 99 matches no case, so the state machine idles until a successful result sets 50,
				// or an error or a refused result sets 1. In dummy mode endSave sets 50 at once.
				this.bvy = 99;
				this.endSave();
                break;
			case 50:
			{
				// Collects, for each slot whose first entry is a real pick, that pick's save-data
				// id; after the sort done at run time this is the highest-level pick of the slot.
				// Empty slots and slots led by "-1" add nothing.
				List<int> list4 = new List<int>();
				for (int m = 0; m < this.m_materialCardId.Count; m++)
				{
					if (this.m_materialCardId[m].Count > 0 && this.m_materialCardId[m][0] != "-1")
					{
						if (this.m_data_type == 0)
						{
							list4.Add(GlobalDatas.m_userdata.searchItemIDUnitSaveData(this.m_materialCardId[m][0]).id);
						}
						else if (this.m_data_type == 1)
						{
							list4.Add(GlobalDatas.m_userdata.searchItemIDCharaSaveData(this.m_materialCardId[m][0]).id);
						}
						else if (this.m_data_type == 2)
						{
							list4.Add(GlobalDatas.m_userdata.searchItemIDShipSaveData(this.m_materialCardId[m][0]).id);
						}
					}
				}
				if (this.m_data_type == 0)
				{
					// The type picks which before and after pair the animation is given; the list
					// of ids from above goes along with it.
					this.m_strengthen_animObj = new UltraLimitBreakgAnimObject(this.m_M_baseCardObjBefore, this.m_M_baseCardObj, list4.ToArray());
				}
				else if (this.m_data_type == 1)
				{
					this.m_strengthen_animObj = new UltraLimitBreakgAnimObject(this.m_C_baseCardObjBefore, this.m_C_baseCardObj, list4.ToArray());
				}
				else if (this.m_data_type == 2)
				{
					this.m_strengthen_animObj = new UltraLimitBreakgAnimObject(this.m_W_baseCardObjBefore, this.m_W_baseCardObj, list4.ToArray());
				}
				this.m_strengthen_animObj.setSuperLimitBreak(true);
				// Mirrors the server result in the local user data: each consumed material is
				// unlocked and removed from its own list, and a lookup that returns null is
				// skipped.
				for (int n = 0; n < this.m_materialCardId.Count; n++)
				{
					for (int num = 0; num < this.m_materialCardId[n].Count; num++)
					{
						if (this.m_materialCardId[n][num] != "-1")
						{
							if (this.m_data_type == 0)
							{
								GlobalDatas.m_userdata.lock_release_ms(this.m_materialCardId[n][num]);
								UnitData unitData = GlobalDatas.m_userdata.searchItemIDUnitSaveData(this.m_materialCardId[n][num]);
								if (unitData != null)
								{
									GlobalDatas.m_userdata.m_units.Remove(unitData);
								}
							}
							else if (this.m_data_type == 1)
							{
								GlobalDatas.m_userdata.lock_release_char(this.m_materialCardId[n][num]);
								CharData charData = GlobalDatas.m_userdata.searchItemIDCharaSaveData(this.m_materialCardId[n][num]);
								if (charData != null)
								{
									GlobalDatas.m_userdata.m_chars.Remove(charData);
								}
							}
							else if (this.m_data_type == 2)
							{
								GlobalDatas.m_userdata.lock_release_ship(this.m_materialCardId[n][num]);
								ShipData shipData = GlobalDatas.m_userdata.searchItemIDShipSaveData(this.m_materialCardId[n][num]);
								if (shipData != null)
								{
									GlobalDatas.m_userdata.m_ships.Remove(shipData);
								}
							}
						}
					}
				}
				// The item count drops by one only when an item was chosen and at least one is
				// owned.
				if (this.m_itemCardId != 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(this.m_itemCardId).m_num > 0)
				{
					GlobalDatas.m_userdata.searchItemIDItemSaveData(this.m_itemCardId).m_num -= 1;
				}
				// The capital here was checked against the cost in case 1 before the confirm view
				// opened.
				GlobalDatas.m_userdata.m_capital -= this.m_capital;
				for (int num2 = 0; num2 < this.m_materialCardId.Count; num2++)
				{
					for (int num3 = 0; num3 < this.m_materialCardId[num2].Count; num3++)
					{
						if (this.m_materialCardId[num2][num3] != "-1")
						{
							GlobalDatas.m_userdata.lock_release_ms(this.m_materialCardId[num2][num3]);
						}
					}
				}
				// All picks were consumed, so the slots are reset to six references to one new
				// empty list.
				this.m_materialCardId.Clear();
				List<string> item = new List<string>();
				this.m_materialCardId.Add(item);
				this.m_materialCardId.Add(item);
				this.m_materialCardId.Add(item);
				this.m_materialCardId.Add(item);
				this.m_materialCardId.Add(item);
				this.m_materialCardId.Add(item);
				this.bvy = 51;
				break;
			}
			// Runs the result animation each frame; when it ends, a single-button caution shows
			// the remaining capital and its button moves on to 60.
			case 51:
				if (this.m_strengthen_animObj != null)
				{
					this.m_strengthen_animObj.main(this.m_input);
				}
				if (this.m_strengthen_animObj.isEnd())
				{
					this.m_strengthen_animObj = null;
					ValteRioFontSystem.ValteRioStringData[] text4 = new ValteRioFontSystem.ValteRioStringData[]
					{
						GameParameter.T("已進行超限界突破。\n", 1f, Color.black),
						GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.red),
						GameParameter.T("CAPITAL", 1f, Color.black)
					};
					this.setCautionSingle(text4, 60);
				}
				break;
			// Clears cost, master id, slots and item, then opens the detail view for the upgraded
			// card with the before snapshot, so it can show what changed.
			case 60:
				this.m_master_id = 0;
				this.m_capital = 0;
				this.m_materialListObj.Clear();
				this.m_itemCardId = 0;
				if (this.m_data_type == 0)
				{
					// The view's end button calls exitForcing on the view itself, which state 61
					// then sees through endCheck.
					this.m_detaileObj = DetaileObject2.createObject(new Vector3(0f, 0f, -5f), DetaileObject2.START.SLIDE_DOWN, DetaileObject2.DATATYPE.INDEX_UNIT, this.m_M_baseCardObj.getSeverItemID(), DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END, null, null, delegate
					{
						this.m_detaileObj.exitForcing();
					}, 0, 0, 0, 0, true);
					this.m_detaileObj.fluctuationMSObject(this.m_M_baseCardObjBefore);
				}
				else if (this.m_data_type == 1)
				{
					this.m_detaileObj = DetaileObject2.createObject(new Vector3(0f, 0f, -5f), DetaileObject2.START.SLIDE_DOWN, DetaileObject2.DATATYPE.INDEX_CHARA, this.m_C_baseCardObj.getSeverItemID(), DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END, null, null, delegate
					{
						this.m_detaileObj.exitForcing();
					}, 0, 0, 0, 0, true);
					this.m_detaileObj.fluctuationCharaObject(this.m_C_baseCardObjBefore);
				}
				else if (this.m_data_type == 2)
				{
					this.m_detaileObj = DetaileObject2.createObject(new Vector3(0f, 0f, -5f), DetaileObject2.START.SLIDE_DOWN, DetaileObject2.DATATYPE.INDEX_WARSHIP, this.m_W_baseCardObj.getSeverItemID(), DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END, null, null, delegate
					{
						this.m_detaileObj.exitForcing();
					}, 0, 0, 0, 0, true);
					this.m_detaileObj.fluctuationWSObject(this.m_W_baseCardObjBefore);
				}
				this.bvy = 61;
				break;
			// When the detail view ends, the screen returns to idle and materialdata_search
			// rebuilds slots and cost for the same base card at its new level cap.
			case 61:
				if (this.m_detaileObj != null)
				{
					this.m_detaileObj.exec(this.m_input, false);
					if (this.m_detaileObj.endCheck())
					{
						this.m_detaileObj = null;
						this.bvy = 1;
						this.materialdata_search();
					}
				}
				break;
			}
			// Reached only on frames where no caution, confirm view or early return cut the frame
			// short.
			foreach (SpriteAnimeObject spriteAnimeObject in this.m_listAnimObj)
			{
				if (spriteAnimeObject != null)
				{
					spriteAnimeObject.Update();
				}
			}
			// Refreshing every frame keeps the button in step with changes made inside picker and
			// network callbacks.
			if (this.m_mainCardId != "0" && this.isMaterial())
			{
				this.m_runbutton.m_active = true;
				this.m_runbutton.m_object.color.set(128f, 128f, 128f, 255f);
				this.m_runbutton.m_object.Update();
			}
			else
			{
				this.m_runbutton.m_active = false;
				this.m_runbutton.m_object.color.set(64f, 64f, 64f, 255f);
				this.m_runbutton.m_object.Update();
			}
		}
	}

	/// <summary>
	/// True only when the base card is at a stage that allows the break and every slot has at least
	/// its required count. The base passes when getLimitBreakStatus is 3, or when it is 2 and the
	/// level is at least getLimitLevel. The slot loop never exits early, so each slot's m_light is
	/// always refreshed.
	/// </summary>
	public bool isMaterial()
	{
		bool result = true;
		if (this.m_data_type == 0)
		{
			if (GameParameter.getLimitBreakStatus(this.m_M_baseCardObj.getRarity(), this.m_M_baseCardObj.getLevelcap()) == 3 || (GameParameter.getLimitBreakStatus(this.m_M_baseCardObj.getRarity(), this.m_M_baseCardObj.getLevelcap()) == 2 && this.m_M_baseCardObj.getLevel() >= (int)GameParameter.getLimitLevel(this.m_M_baseCardObj.getRarity(), this.m_M_baseCardObj.getLevelcap())))
			{
			}
			else
			{
				result = false;
			}
		}
		else if (this.m_data_type == 1)
		{
			if (GameParameter.getLimitBreakStatus(this.m_C_baseCardObj.getRarity(), this.m_C_baseCardObj.getLevelcap()) == 3 || (GameParameter.getLimitBreakStatus(this.m_C_baseCardObj.getRarity(), this.m_C_baseCardObj.getLevelcap()) == 2 && this.m_C_baseCardObj.getLevel() >= (int)GameParameter.getLimitLevel(this.m_C_baseCardObj.getRarity(), this.m_C_baseCardObj.getLevelcap())))
			{
			}
			else
			{
				result = false;
			}
		}
		else if (this.m_data_type == 2 && (GameParameter.getLimitBreakStatus(this.m_W_baseCardObj.getRarity(), this.m_W_baseCardObj.getLevelcap()) != 3 && (GameParameter.getLimitBreakStatus(this.m_W_baseCardObj.getRarity(), this.m_W_baseCardObj.getLevelcap()) != 2 || this.m_W_baseCardObj.getLevel() < (int)GameParameter.getLimitLevel(this.m_W_baseCardObj.getRarity(), this.m_W_baseCardObj.getLevelcap()))))
		{
			result = false;
		}
		for (int i = 0; i < this.m_materialListObj.Count; i++)
		{
			// For example, a slot needing 3 with 2 real picks gets m_light false and makes the
			// result false; with 3 or more picks it lights.
			if (this.m_materialListObj[i].m_num_max <= this.getMaterialSelectNum(i))
			{
				this.m_materialListObj[i].m_light = true;
			}
			else
			{
				this.m_materialListObj[i].m_light = false;
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Draws the screen through m_draw, then the loading overlay, then any open list. Each list is
	/// drawn after the text buffer is flushed and depth is cleared, with a 720x480 untextured
	/// sprite layer drawn in between.
	/// </summary>
	public override void draw()
	{
		if (this.m_draw != null)
		{
			this.m_draw();
			if (this.m_nowloading != null)
			{
				this.m_nowloading.draw();
			}
		}
		if (this.m_forceList != null)
		{
			ValteRio2DManager.textBufferDraw();
			ValteRio2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
			ValteRio2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 0f, 0f, 0f, 0f, 0.75f, 0f, 0f, 1f, 1f, false);
			this.m_forceList.draw();
		}
		if (this.m_SLBList != null)
		{
			ValteRio2DManager.textBufferDraw();
			ValteRio2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
			ValteRio2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 0f, 0f, 0f, 0f, 0.75f, 0f, 0f, 1f, 1f, false);
			this.m_SLBList.draw();
		}
	}

	/// <summary>
	/// When the result animation is set it alone is drawn. Otherwise the layout is drawn back to
	/// front: background, titles, capital text, frame, slots, buttons, base card or prompt, item,
	/// press animation, then confirm view, detail view and caution on top.
	/// </summary>
	private void drawFunc()
	{
		if (this.m_strengthen_animObj != null)
		{
			this.m_strengthen_animObj.draw();
		}
		else
		{
			bool flag = false;
			if (this.m_detaileObj != null)
			{
				flag = true;
				if (this.m_detaileObj.getInitMoveEnd())
				{
					flag = false;
				}
			}
			if (this.m_animObj != null)
			{
				this.m_animObj.draw();
			}
			else
			{
				// Background drawn at z 10 across the full 720x480 screen.
				ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kaihatsu_sekkei.png", 0f, 0f, 720f, 480f, 0f, Matrix44.createTranslate(0f, 0f, 10f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
				this.m_listAnimObj[0].Draw();
				this.m_listAnimObj[1].Draw();

                // Each text is drawn twice, first in black offset by 2 px and then in white, to
                // give it a drop shadow.
                ValteRio2DManager.drawText("持有CAPITAL：", 402f, 26f, 0f, new UnityEngine.Color(0f, 0f, 0f), 12f, 12f, TextAnchor.MiddleLeft);
				ValteRio2DManager.drawText("持有CAPITAL：", 400f, 24f, 0f, new UnityEngine.Color(1f, 1f, 1f), 12f, 12f, TextAnchor.MiddleLeft);

                ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 702f, 26f, 0f, new UnityEngine.Color(0f, 0f, 0f), 12f, 12f, TextAnchor.MiddleRight);
				ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 700f, 24f, 0f, new UnityEngine.Color(1f, 1f, 1f), 12f, 12f, TextAnchor.MiddleRight);

				this.m_kyouka_01.Update();
				this.m_kyouka_01.Draw();
				for (int i = 0; i < this.m_materialListObj.Count; i++)
				{
					this.m_materialListObj[i].draw(false);
				}
				this.m_runbutton.draw();
				this.m_returnbutton.draw();
				// With no base card chosen, the prompt animation plays and a dash takes the place
				// of the cost.
				if (this.m_mainCardId == "0")
				{
					if (this.m_cardSelectAnim != null)
					{
						this.m_cardSelectAnim.Update();
						this.m_cardSelectAnim.Draw();
					}
					float size = ValteRio2DManager.getStringSafeSize_Width("‐", 11f, 125f);
					ValteRio2DManager.drawText("‐", 655f, 340f, 0f, new UnityEngine.Color(0f, 0f, 0f), size, 11f, TextAnchor.MiddleRight);
				}
				else
				{
					// Picks the card art path from the base card's type; a type outside 0 to 2
					// falls back to the unit path for id 0.
					int data_id = 0;
					string card_path = string.Empty;
					byte naiyou_Size = 0;
					if (this.m_data_type == 0)
					{
						MSObject mSObject = this.m_M_baseCardObj;
						data_id = mSObject.getID();
						card_path = GameParameter.createUnitCardPath(data_id);
						naiyou_Size = mSObject.getRarity();
					}
					else if (this.m_data_type == 1)
					{
						CharaObject charaObject = this.m_C_baseCardObj;
						data_id = charaObject.getID();
						card_path = GameParameter.createCharaCardPath(data_id);
						naiyou_Size = charaObject.getRarity();
					}
					else if (this.m_data_type == 2)
					{
						WSObject wSObject = this.m_W_baseCardObj;
						data_id = wSObject.getID();
						card_path = GameParameter.createShipCardPath(data_id);
						naiyou_Size = wSObject.getRarity();
					}
					else
					{
						data_id = 0;
						card_path = GameParameter.createUnitCardPath(data_id);
					}

                    // Drawn in the same 147x206 rectangle at (458, 95) as the card touch area.
                    ValteRio2DManager.drawSprite(card_path, 0f, 0f, 147f, 206f, 0f, Matrix44.createTranslate(458f, 95f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);

					if (this.m_data_type == 0)
					{
						// The level shown comes from the user's save data for the base card, not
						// from the card object.
						ValteRio2DManager.drawText("Lv." + GlobalDatas.m_userdata.searchItemIDUnitSaveData(this.m_mainCardId).level, 567f, 75f, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.MiddleLeft);
					}
					if (this.m_data_type == 1)
					{
						ValteRio2DManager.drawText("Lv." + GlobalDatas.m_userdata.searchItemIDCharaSaveData(this.m_mainCardId).level, 567f, 75f, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.MiddleLeft);
					}
					if (this.m_data_type == 2)
					{
						ValteRio2DManager.drawText("Lv." + GlobalDatas.m_userdata.searchItemIDShipSaveData(this.m_mainCardId).level, 567f, 75f, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.MiddleLeft);
					}
					// getStringSafeSize_Width fits the cost text into 125 px at size 11.
					float size = ValteRio2DManager.getStringSafeSize_Width(this.m_capital.ToString(), 11f, 125f);
					ValteRio2DManager.drawText(this.m_capital.ToString(), 655f, 340f, 0f, new UnityEngine.Color(0f, 0f, 0f), size, 11f, TextAnchor.MiddleRight);
				}
				// With an item chosen, its name and thumbnail are drawn; otherwise an empty name
				// and the thumbnail for item id 0 are drawn in the same place.
				if (this.m_itemCardId != 0)
				{
					float size2 = ValteRio2DManager.getStringSafeSize_Width(DataBaseItem.searchIDInfo(this.m_itemCardId).Name, 8f, 170f);
					ValteRio2DManager.drawText(DataBaseItem.searchIDInfo(this.m_itemCardId).Name, 450f, 385f, 0f, new UnityEngine.Color(0f, 0f, 0f), size2, 8f, TextAnchor.MiddleLeft);
					this.m_itemThumbnail.draw();
					this.m_itemThumbnail.drawIcon();
				}
				else
				{
					float size3 = ValteRio2DManager.getStringSafeSize_Width(string.Empty, 8f, 170f);
					ValteRio2DManager.drawText(string.Empty, 450f, 385f, 0f, new UnityEngine.Color(0f, 0f, 0f), size3, 8f, TextAnchor.MiddleLeft);
					ValteRio2DManager.drawSprite(GameParameter.createItemThumbnailPath(0), 0f, 0f, 64f, 64f, 0f, Matrix44.createTranslate(448f, 396f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
				}
				if (this.m_touch_button_anim != null)
				{
					this.m_touch_button_anim.Update();
					this.m_touch_button_anim.Draw();
				}
				// The buffer is sent and depth cleared first so the confirm view sits above
				// everything drawn before it.
				if (this.m_confirmObj != null)
				{
					ValteRio2DManager.sendBuffer();
					ValteRio2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
					this.m_confirmObj.draw();
				}
				if (this.m_detaileObj != null)
				{
					this.m_detaileObj.draw(0);
				}
				if (this.m_caution != null)
				{
					this.m_caution.draw();
				}
			}
		}
	}

	/// <summary>
	/// Counts the real picks in one slot, skipping "-1"; an index past the last slot gives 0. For
	/// example ["12", "-1", "34"] gives 2.
	/// </summary>
	public int getMaterialSelectNum(int index)
	{
		if (index >= this.m_materialCardId.Count)
		{
			return 0;
		}
		int result = 0;
		for (int i = 0; i < this.m_materialCardId[index].Count; i++)
		{
			if (this.m_materialCardId[index][i] != "-1")
			{
				result++;
			}
		}
		return result;
	}

	/// <summary>
	/// Used as the sort key when run is pressed; "-1" returns -1 so empty picks sort after real
	/// ones. Type 1 reads a chara, type 2 a ship, and any other type an MS.
	/// </summary>
	private int getMaterialLevel(string id)
	{
		if (id == "-1")
		{
			return -1;
		}
		if (this.m_data_type == 1)
		{
			return CharaObject.createObject(id).getLevel();
		}
		if (this.m_data_type == 2)
		{
			return WSObject.createObject(id).getLevel();
		}
		return MSObject.createObject(id).getLevel();
	}

	/// <summary>
	/// Dummy-mode roll for the level cap increase, returning 1 or 2. The base chance is 10, and
	/// items 80001132 to 80001135 add 30, 60, 80 or 100. At 100 or more the result is always 2;
	/// otherwise it is 2 when getRandum(100) + 1 is at most the rounded-up chance. With 80001133
	/// the chance is 70.
	/// </summary>
	public int superLimitBreakCheck()
	{
		int result = 1;
		float num = 0f;
		num = 10f;
		if (this.m_itemCardId == 80001132)
		{
			num += 30f;
		}
		else if (this.m_itemCardId == 80001133)
		{
			num += 60f;
		}
		else if (this.m_itemCardId == 80001134)
		{
			num += 80f;
		}
		else if (this.m_itemCardId == 80001135)
		{
			num += 100f;
		}
		if (num >= 100f)
		{
			result = 2;
		}
		else if ((float)GameParameter.getRandum(100) + 1f <= Common.CEILING(num))
		{
			result = 2;
		}
		return result;
	}

	/// <summary>
	/// Nothing is rebuilt on restart; all state stays in the fields.
	/// </summary>
	public override void restart()
	{
	}

	public override void exit()
	{
	}

	/// <summary>
	/// Tells the host not to draw its own EN display for this screen.
	/// </summary>
	public override bool isDrawEN()
	{
		return false;
	}

	/// <summary>
	/// Tells the host not to draw its guide for this screen.
	/// </summary>
	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// Yes moves to state 40 and calls EndStart on the confirm view; no returns to 1 and calls
	/// ReStart. Both use m_confirmObj, and this is only called from the confirm branch while that
	/// view is set.
	/// </summary>
	public void setCaution(ValteRioFontSystem.ValteRioStringData[] text)
	{
		this.m_caution = CautionObject.createYesNoObject(delegate
		{
			this.bvy = 40;
			this.m_caution = null;
			this.m_confirmObj.EndStart();
		}, delegate
		{
			this.bvy = 1;
			this.m_caution = null;
			this.m_confirmObj.ReStart();
		}, text);
	}

	/// <summary>
	/// The caution's single button sets bvy to next_mode; this is called with 1 for too little
	/// capital and with 60 after the result animation.
	/// </summary>
	public void setCautionSingle(ValteRioFontSystem.ValteRioStringData[] text, int next_mode)
	{
		this.m_caution = CautionObject.createCheckBoxObject(delegate
		{
			this.bvy = next_mode;
			this.m_caution = null;
		}, text);
	}

	/// <summary>
	/// Builds a master-data request with no fields set. On success the table is cleared and rebuilt
	/// with the same target_id routing as the dummy rows; the error callback does nothing, so a
	/// failed load leaves the table as it was.
	/// </summary>
	private NetworkThreadObject createLoadMasterDataThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => {
			get_all_master_super_limit_break_Q get_all_master_super_limit_break_Q = new get_all_master_super_limit_break_Q();
            return get_all_master_super_limit_break_Q;
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r != null)
			{
				get_all_master_super_limit_break_R get_all_master_super_limit_break_R = (get_all_master_super_limit_break_R)r;
				DataBaseLimitBreak.clear();
				// Iterates over the count the response reports in num, reading master[i] for each
				// index.
				for (int i = 0; i < get_all_master_super_limit_break_R.num; i++)
				{
					DataBaseLimitBreak.LimitBreakInfo item = DataBaseLimitBreak.LimitBreakInfo.createObject(get_all_master_super_limit_break_R.master[i]);
					if (get_all_master_super_limit_break_R.master[i].target_id > 40000000)
					{
						DataBaseLimitBreak.m_limitBreakInfoListCHAR.Add(item);
					}
					else if (get_all_master_super_limit_break_R.master[i].target_id > 30000000)
					{
						DataBaseLimitBreak.m_limitBreakInfoListMS.Add(item);
					}
					else if (get_all_master_super_limit_break_R.master[i].target_id > 20000000)
					{
						DataBaseLimitBreak.m_limitBreakInfoListSHIP.Add(item);
					}
				}
				ValteRioDebugLogSystem.debugLog("ms data_num :" + DataBaseLimitBreak.m_limitBreakInfoListMS.Count);
				ValteRioDebugLogSystem.debugLog("char data_num :" + DataBaseLimitBreak.m_limitBreakInfoListCHAR.Count);
				ValteRioDebugLogSystem.debugLog("ship data_num :" + DataBaseLimitBreak.m_limitBreakInfoListSHIP.Count);
			}
		}), this.m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// In dummy mode it rolls the increase, raises the base card's level cap by it and moves to 50
	/// at once. Otherwise it starts the request thread and leaves bvy at 99 for the callbacks to
	/// change.
	/// </summary>
	private void endSave()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_SUPERLIMITBREAK)
		{
			int num = this.superLimitBreakCheck();
			if (this.m_data_type == 0 && this.m_M_baseCardObj != null)
			{
				ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
				{
					"MS lv_cap:",
					this.m_M_baseCardObj.getLevelcap(),
					" >> ",
					this.m_M_baseCardObj.getLevelcap(),
					num
				}));
				// For example, a cap of 3 and a roll of 2 store a cap of 5.
				this.m_M_baseCardObj.setLevelcap((byte)((int)this.m_M_baseCardObj.getLevelcap() + num));
			}
			else if (this.m_data_type == 1 && this.m_C_baseCardObj != null)
			{
				ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
				{
					"Char lv_cap:",
					this.m_C_baseCardObj.getLevelcap(),
					" >> ",
					this.m_C_baseCardObj.getLevelcap(),
					num
				}));
				this.m_C_baseCardObj.setLevelcap((byte)((int)this.m_C_baseCardObj.getLevelcap() + num));
			}
			else if (this.m_data_type == 2 && this.m_W_baseCardObj != null)
			{
				ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
				{
					"Ship lv_cap:",
					this.m_W_baseCardObj.getLevelcap(),
					" >> ",
					this.m_W_baseCardObj.getLevelcap(),
					num
				}));
				this.m_W_baseCardObj.setLevelcap((byte)((int)this.m_W_baseCardObj.getLevelcap() + num));
			}
			// Dummy mode skips the network and goes straight to the local bookkeeping of state 50.
			this.bvy = 50;
		}
		else
		{
			this.m_manager.connectStart(new NetworkThreadObject[]
			{
				this.createSuperLimitBreakThread(NetworkSetting.IS_DUMMY_CONNECT_SUPERLIMITBREAK)
			});
		}
	}

	/// <summary>
	/// Flattens all real picks in slot order and copies cost and master id into locals now.
	/// target_item_id instead reads m_mainCardId when the request object is built later. The logs
	/// list exactly what will be sent.
	/// </summary>
	private NetworkThreadObject createSuperLimitBreakThread(bool dummy = true)
	{
		List<string> ids = new List<string>();
		for (int i = 0; i < this.m_materialCardId.Count; i++)
		{
			for (int j = 0; j < this.m_materialCardId[i].Count; j++)
			{
				if (this.m_materialCardId[i][j] != "-1")
				{
					ids.Add(this.m_materialCardId[i][j]);
				}
			}
		}
		int capital = this.m_capital;
		int master_id = this.m_master_id;
		List<int> use_item = new List<int>();
		// The item list holds one id or none, so item_num is 1 or 0.
		if (this.m_itemCardId != 0)
		{
			use_item.Add(this.m_itemCardId);
		}
		ValteRioDebugLogSystem.debugLog("----------- 超限界突破 通信準備 -----------");
		ValteRioDebugLogSystem.debugLog("target_item_id:" + this.m_mainCardId);
		ValteRioDebugLogSystem.debugLog("num:" + ids.Count);
		for (int k = 0; k < ids.Count; k++)
		{
			ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
			{
				"use_user_item_id[",
				k,
				"]:",
				ids[k]
			}));
		}
		ValteRioDebugLogSystem.debugLog("item_num:" + use_item.Count);
		ValteRioDebugLogSystem.debugLog("use_item_id:" + this.m_itemCardId);
		ValteRioDebugLogSystem.debugLog("use_capital :" + capital);
		ValteRioDebugLogSystem.debugLog("id:" + master_id);
		ValteRioDebugLogSystem.debugLog("-------------------------------------------");
		// num and item_num are the list counts narrowed to short.
		return new NetworkThreadObject(() => {
			return new super_limit_break_Q{
                user_id = (int)GlobalDatas.m_userdata.m_userID,
				target_item_id = this.m_mainCardId,
				num = (short)ids.Count,
				use_user_item_id = ids.ToArray(),
				item_num = (short)use_item.Count,
				use_item_id = use_item.ToArray(),
				use_capital = capital,
				id = master_id
			};
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r != null)
			{
				super_limit_break_R super_limit_break_R = (super_limit_break_R)r;
				// Only success == 1 raises the level cap and moves on to 50. The
				// getLimitBreakStatus and getLimitBreakMax values only change what is logged;
				// setLevelcap always receives the old cap plus up_level, e.g. 3 + 2 = 5.
				if (super_limit_break_R.success == 1)
				{
					ValteRioDebugLogSystem.debugLog("----------- 超限界突破 通信結果 -----------");
					ValteRioDebugLogSystem.debugLog("up_level :" + super_limit_break_R.up_level);
					byte lim = 0;
					byte rarity = 0;
					if (this.m_data_type == 0 && this.m_M_baseCardObj != null)
					{
						rarity = GameParameter.getLimitBreakStatus(this.m_M_baseCardObj.getRarity(), (byte)((int)this.m_M_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level));
						if (rarity == 4)
						{
							ValteRioDebugLogSystem.debugLog("Over LimitBreak!!");
							lim = GameParameter.getLimitBreakMax(this.m_M_baseCardObj.getRarity(), (byte)((int)this.m_M_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level));
						}
						else
						{
							lim = (byte)((int)this.m_M_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level);
						}
						ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
						{
							"MS lv_cap:",
							this.m_M_baseCardObj.getLevelcap(),
							" >> ",
							lim
						}));
						this.m_M_baseCardObj.setLevelcap((byte)((int)this.m_M_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level));
					}
					else if (this.m_data_type == 1 && this.m_C_baseCardObj != null)
					{
						rarity = GameParameter.getLimitBreakStatus(this.m_C_baseCardObj.getRarity(), (byte)((int)this.m_C_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level));
						if (rarity == 4)
						{
							ValteRioDebugLogSystem.debugLog("Over LimitBreak!!");
							lim = GameParameter.getLimitBreakMax(this.m_C_baseCardObj.getRarity(), (byte)((int)this.m_C_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level));
						}
						else
						{
							lim = (byte)((int)this.m_C_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level);
						}
						ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
						{
							"Char lv_cap:",
							this.m_C_baseCardObj.getLevelcap(),
							" >> ",
							lim
						}));
						this.m_C_baseCardObj.setLevelcap((byte)((int)this.m_C_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level));
					}
					else if (this.m_data_type == 2 && this.m_W_baseCardObj != null)
					{
						rarity = GameParameter.getLimitBreakStatus(this.m_W_baseCardObj.getRarity(), (byte)((int)this.m_W_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level));
						if (rarity == 4)
						{
							ValteRioDebugLogSystem.debugLog("Over LimitBreak!!");
							lim = GameParameter.getLimitBreakMax(this.m_W_baseCardObj.getRarity(), (byte)((int)this.m_W_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level));
						}
						else
						{
							lim = (byte)((int)this.m_W_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level);
						}
						ValteRioDebugLogSystem.debugLog(string.Concat(new object[]
						{
							"Ship lv_cap:",
							this.m_W_baseCardObj.getLevelcap(),
							" >> ",
							lim
						}));
						this.m_W_baseCardObj.setLevelcap((byte)((int)this.m_W_baseCardObj.getLevelcap() + (int)super_limit_break_R.up_level));
					}
					ValteRioDebugLogSystem.debugLog("-------------------------------------------");
					this.bvy = 50;
				}
			}
			// A null response, or any success value other than 1, leaves bvy at 99; this returns
			// the screen to idle without the local removals of state 50.
			if (this.bvy == 99)
			{
				this.bvy = 1;
			}
		}), this.m_manager.createErrorCall(delegate
		{
			// On a connection error the screen returns to idle with all picks still in place.
			this.bvy = 1;
		}), false, 200, 0, true, string.Empty);
	}

	/// <summary>
	/// One material requirement: the required master id, the level shown and the required count
	/// (m_num_max), the current number of real picks (m_num), and m_light, which isMaterial sets
	/// when the slot is full.
	/// </summary>
	public class MaterialObj
	{
		public Vector3 m_pos;

		public ValteRioTouchButton m_materialTouch = new ValteRioTouchButton();

		public int m_id;

		public int m_num;

		public bool m_light;

		public SpriteAnimeObject m_anim_01 = new SpriteAnimeObject();

		public SpriteAnimeObject m_anim_02 = new SpriteAnimeObject();

		public SpriteAnimeObject m_anim_03 = new SpriteAnimeObject();

		public int m_level = 1;

		public int m_num_max = 1;

		/// <summary>
		/// Places a 95x140 hit area at pos, with frame sequence 14 drawn 20 px above and 15 drawn
		/// 130 px below. m_anim_03 keeps the object from its field initializer, into which create
		/// loads no file.
		/// </summary>
		public static SuperLimitBreak.MaterialObj create(Vector3 pos, int id, int level, int num_max)
		{
			SuperLimitBreak.MaterialObj materialObj = new SuperLimitBreak.MaterialObj();
			materialObj.m_pos = pos;
			materialObj.m_id = id;
			materialObj.m_level = level;
			materialObj.m_num_max = num_max;

			ValteRioTouchButton touch = materialObj.m_materialTouch;
			touch.Width = 95f;
			touch.Height = 140f;
			touch.m_textScale.copy(1f, 1f);
			touch.Pos.Set(pos.x, pos.y, 0f);
			touch.m_touchSe = 4;
			touch.base_x = 0f;
			touch.base_y = 0f;
			touch.noTouchIndex = 0;
			touch.onTouchIndex = 0;
			touch.setSpriteAnime(null, 0f, 0f, false, false);

			materialObj.m_anim_01 = new SpriteAnimeObject();
			materialObj.m_anim_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
			materialObj.m_anim_01.ChangeSeq(14);
			materialObj.m_anim_01.m_pos.Set(pos.x, pos.y - 20f, pos.z);

			materialObj.m_anim_02 = new SpriteAnimeObject();
			materialObj.m_anim_02.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
			materialObj.m_anim_02.ChangeSeq(15);
			materialObj.m_anim_02.m_pos.Set(pos.x, pos.y + 130f, pos.z);
			return materialObj;
		}

		/// <summary>
		/// Returns true on a touch-up inside the slot; mainFunc uses the first slot that does to
		/// open the material picker.
		/// </summary>
		public bool main(ValteRioInput input)
		{
			bool result;
			if (this.m_materialTouch.isTouchUp(input))
			{
				ValteRioDebugLogSystem.debugLog("ID:" + this.m_id);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// With not_draw true, only the three frame animations are drawn. With false, the card art
		/// is drawn first, then the frames, the level and the count text, e.g. "2/3". A full slot
		/// uses brightness 0.5 and white text, an unfilled one 0.25 and grey text.
		/// </summary>
		public void draw(bool not_draw = false)
		{
			if (not_draw)
			{
				if (this.m_anim_01 != null)
				{
					this.m_anim_01.color = ((!this.m_light) ? new SpriteAnimetion.Color(64f, 64f, 64f, 255f) : new SpriteAnimetion.Color(128f, 128f, 128f, 255f));
					this.m_anim_01.Update();
					this.m_anim_01.Draw();
				}
				if (this.m_anim_02 != null)
				{
					this.m_anim_02.color = ((!this.m_light) ? new SpriteAnimetion.Color(64f, 64f, 64f, 255f) : new SpriteAnimetion.Color(128f, 128f, 128f, 255f));
					this.m_anim_02.Update();
					this.m_anim_02.Draw();
				}
				if (this.m_anim_03 != null)
				{
					this.m_anim_03.color = ((!this.m_light) ? new SpriteAnimetion.Color(64f, 64f, 64f, 255f) : new SpriteAnimetion.Color(128f, 128f, 128f, 255f));
					this.m_anim_03.Update();
					this.m_anim_03.Draw();
				}
				return;
			}
			// An id of 0 draws no art. Otherwise the path follows the same ranges as the master
			// table: above 40000000 chara, above 30000000 unit, above 20000000 ship, and the unit
			// path for id 0 for anything lower.
			if (this.m_id != 0)
			{
				string card_path = GameParameter.createUnitCardPath(0);
				if (this.m_id > 40000000)
				{
					card_path = GameParameter.createCharaCardPath(this.m_id);
				}
				else if (this.m_id > 30000000)
				{
					card_path = GameParameter.createUnitCardPath(this.m_id);
				}
				else if (this.m_id > 20000000)
				{
					card_path = GameParameter.createShipCardPath(this.m_id);
				}
				ValteRio2DManager.drawSprite(card_path, 0f, 0f, 95f, 140f, 0f, Matrix44.createTranslate(this.m_pos.x, this.m_pos.y, this.m_pos.z), (!this.m_light) ? 0.25f : 0.5f, (!this.m_light) ? 0.25f : 0.5f, (!this.m_light) ? 0.25f : 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
			}
			if (this.m_anim_01 != null)
			{
				this.m_anim_01.color = ((!this.m_light) ? new SpriteAnimetion.Color(64f, 64f, 64f, 255f) : new SpriteAnimetion.Color(128f, 128f, 128f, 255f));
				this.m_anim_01.Update();
				this.m_anim_01.Draw();
			}
			if (this.m_anim_02 != null)
			{
				this.m_anim_02.color = ((!this.m_light) ? new SpriteAnimetion.Color(64f, 64f, 64f, 255f) : new SpriteAnimetion.Color(128f, 128f, 128f, 255f));
				this.m_anim_02.Update();
				this.m_anim_02.Draw();
			}
			if (this.m_anim_03 != null)
			{
				this.m_anim_03.color = ((!this.m_light) ? new SpriteAnimetion.Color(64f, 64f, 64f, 255f) : new SpriteAnimetion.Color(128f, 128f, 128f, 255f));
				this.m_anim_03.Update();
				this.m_anim_03.Draw();
			}
			ValteRio2DManager.drawText(this.m_level.ToString(), this.m_pos.x + 73f, this.m_pos.y - 10f, 0f, (!this.m_light) ? new UnityEngine.Color(0.25f, 0.25f, 0.25f) : new UnityEngine.Color(1f, 1f, 1f), 8f, 8f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText(this.m_num.ToString() + "/" + this.m_num_max.ToString(), this.m_pos.x + 86f, this.m_pos.y + 150f, 0f, (!this.m_light) ? new UnityEngine.Color(0.25f, 0.25f, 0.25f) : new UnityEngine.Color(1f, 1f, 1f), 6f, 6f, TextAnchor.MiddleCenter);
		}
	}

	/// <summary>
	/// Signature shared by m_main and m_draw: no arguments and no result.
	/// </summary>
	private delegate void CallMain();
}
