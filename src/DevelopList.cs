/*
 * Drives the development screen, where one unit (tag 0) or one ship (any other tag) is turned into
 * one of up to three development targets. initFunc builds the sprites and thumbnails once. After
 * that, main runs an integer mode state machine on every call, and draw renders whatever state
 * main has left in mode, m_detaileObj, m_caution and m_develop_animObj. A run request passes
 * through local checks, a yes/no caution, a ticket fetch and a develop request. It then edits
 * GlobalDatas.m_userdata, plays an animation, shows a result dialog, fires m_Success and pops the
 * scene. Dialog and network callbacks only write mode; main acts on the new value on its next
 * call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sub-scene object that is initialised once and then has main and draw called repeatedly. The
/// constructor only stores references, so init must run before the first main or draw, because both
/// use sprites and the guide object that only initFunc creates.
/// </summary>
public class DevelopList : MenuScene.MenuSubScene {
	/// <summary>
	/// Matched against m_startWork in the opening and closing modes. With either value, modes 0, 1,
	/// END and END2 each advance one step per main call.
	/// </summary>
	public enum START : int{
		FADE			= 0,
		END,			//なし
	};
	// 画面の状態 0:開始 1:フェード中 2:ボタン制御
	protected enum MODE : int{
		DEVELOP_LIST_START		= 0,
		DEVELOP_LIST_FADE,
		/// <summary>
		/// The touch-handling state. Every caution "NG", single-OK dialog without a flag, finished
		/// detail view and failed network reply sends mode back here.
		/// </summary>
		DEVELOP_LIST_MAIN,
		DEVELOP_LIST_END,
		/// <summary>
		/// Pops the scene on the next main call after END.
		/// </summary>
		DEVELOP_LIST_END2,
		/// <summary>
		/// Lets the detail overlay run until it reports its end, then returns to MAIN.
		/// </summary>
		DEVELOP_LIST_DETAILE,
		/// <summary>
		/// Entered only from setCaution2's yes callback. It re-checks capital before showing the
		/// confirmation dialog.
		/// </summary>
		DEVELOP_LIST_CAUTION		= 16,	// 番号はチュートリアル版 (m_seq) の値
		/// <summary>
		/// Idle state while m_caution is open. The dialog's callbacks choose the next mode.
		/// </summary>
		DEVELOP_LIST_CAUTION_MODE	= 20,
		/// <summary>
		/// Set by the confirmation's yes button. main moves on to OK1 and starts endSave in the
		/// same call.
		/// </summary>
		DEVELOP_LIST_CAUTION_OK0	= 21,
		DEVELOP_LIST_CAUTION_NG		= 22,
		/// <summary>
		/// Waiting state while the ticket and develop requests run. Their callbacks, or endSave's
		/// dummy path, write the next mode.
		/// </summary>
		DEVELOP_LIST_CAUTION_OK1	= 23,
		/// <summary>
		/// Set when the final OK is pressed. It reports success through m_Success and then closes
		/// the screen.
		/// </summary>
		DEVELOP_LIST_CAUTION_OK2	= 24,
		/// <summary>
		/// Set by a successful develop reply. It applies the result to GlobalDatas.m_userdata
		/// exactly once, then moves to DEVELOP_OK1.
		/// </summary>
		DEVELOP_LIST_DEVELOP_OK0	= 30,
		/// <summary>
		/// Plays the develop animation, then waits for GlobalDatas.isProcessEnd before showing the
		/// result dialog.
		/// </summary>
		DEVELOP_LIST_DEVELOP_OK1	= 31,
	};
	/// <summary>
	/// Current state, holding one of the MODE values (0 to 2 are written as literals). It is
	/// written both by main and by dialog and network callbacks.
	/// </summary>
	protected int mode = 0;

    /// <summary>
    /// Signature of the completion callback. main's only call, in the OK2 step, passes true.
    /// </summary>
    public delegate void DevlopCall(bool develop);
    /// <summary>
    /// Callback run by DevSuccess. Null is allowed, and DevSuccess then skips the call.
    /// </summary>
    public DevlopCall m_Success;

    /// <summary>
    /// Index 0 positions the run button and index 1 the return button. The sprite and the touch
    /// area of each button take the same point.
    /// </summary>
    public Vector3[] ButtonPos = {
        new Vector3(630, 80, 0),
        new Vector3(630, 380, 0),
    };

    /// <summary>
    /// Touch button that starts the run checks. initFunc gives it its sprite, size and sound.
    /// </summary>
    protected ValteRioTouchButton m_runbutton = new ValteRioTouchButton();
    protected ValteRioTouchButton m_returnbutton = new ValteRioTouchButton();
    protected SpriteAnimeObject m_main_anim = new SpriteAnimeObject();
    protected SpriteAnimeObject m_rare_anim = new SpriteAnimeObject();
    protected SpriteAnimeObject m_page_00= new SpriteAnimeObject();
    protected SpriteAnimeObject m_page_01 = new SpriteAnimeObject();
    protected SpriteAnimeObject m_change_cursor_anim= new SpriteAnimeObject();

    /// <summary>
    /// One thumbnail per development slot. A slot stays null when that slot has no target, and
    /// main, draw and the touch checks all test for null before use.
    /// </summary>
    protected ThumbnailObject[] m_devThumbnailObj = new ThumbnailObject[3];
    /// <summary>
    /// Thumbnail of the object being developed. Touching it opens its detail view.
    /// </summary>
    protected ThumbnailObject m_beforeThumbnailObj = new ThumbnailObject();
    /// <summary>
    /// Thumbnail of the currently selected target (m_devIndex). main rebuilds it whenever another
    /// unlocked slot is chosen.
    /// </summary>
    protected ThumbnailObject m_afterThumbnailObj = new ThumbnailObject();
    /// <summary>
    /// The initializer is replaced by the constructor argument. Tag 0 code paths read this object
    /// and the other paths read m_shipObj.
    /// </summary>
    protected MSObject m_unitObj = new MSObject();
    protected WSObject m_shipObj = new WSObject();
    /// <summary>
    /// START value cast to int, matched in the opening and closing modes.
    /// </summary>
    protected int m_startWork = 0;
    protected MenuScene m_manager;
    /// <summary>
    /// 0 selects the unit path, and any other value selects the ship path, both for the data read
    /// and for thumbnail types and positions.
    /// </summary>
    byte m_tag=0;


    /// <summary>
    /// Selected slot 0 to 2, starting at 0. It indexes getDevelopID, getDevelopLevel and
    /// getDevelopCapital in main, draw and the request builders, so it must match the slot the
    /// after-thumbnail shows.
    /// </summary>
    protected int m_devIndex = 0;
    /// <summary>
    /// Filled by the unit develop reply before DEVELOP_OK0 adds it to m_units.
    /// </summary>
    protected UnitData m_unit_developAfter = null;
    /// <summary>
    /// Filled by the ship develop reply before DEVELOP_OK0 adds it to m_ships.
    /// </summary>
    protected ShipData m_ship_developAfter = null;

    /// <summary>
    /// Open dialog, or null. main pumps it in CAUTION_MODE, and draw draws it last so it stays on
    /// top.
    /// </summary>
    protected CautionObject m_caution = null;
    protected ValteRioInput m_input = null;

    /// <summary>
    /// Guide text bar. main updates it on every call and draw draws it over the buttons.
    /// </summary>
    protected GuideObject m_guideObj = null;

    /// <summary>
    /// Detail overlay opened from either the before- or the after-thumbnail. It is cleared when it
    /// reports its end.
    /// </summary>
    DetaileObject2 m_detaileObj;

    /// <summary>
    /// While non-null, draw shows only this animation and skips the whole screen.
    /// </summary>
    protected DevelopAnimObject m_develop_animObj = null;


    /// <summary>
    /// Non-null only when the developed object's rarity is 3 or more at init. It switches the
    /// confirmation to the longer warning text and draws an overlay above the screen.
    /// </summary>
    private SpriteAnimeObject m_rare2_anim=null;

    /// <summary>
    /// Stores references only; no sprite or thumbnail exists until init runs.
    /// </summary>
    public DevelopList(MenuScene scene,START startwork,byte tag,MSObject msobj,WSObject wsobj)
	{
        m_manager = scene;
        m_startWork = (int)startwork;
        m_tag = tag;
        m_unitObj = msobj;
        m_shipObj = wsobj;
    }

	public override void init()
	{
        initFunc();
    }
    /// <summary>
    /// Builds everything draw needs. The tag branch creates the page titles, guide,
    /// before-thumbnail, slot thumbnails and rarity overlay; the shared part below creates the main
    /// sprite, the two buttons, the star sprite and the cursor.
    /// </summary>
    private void initFunc() {
        m_manager.test = "開發畫面";
        mode = (int)0;

        if (m_tag == 0)
        {
            m_page_00 = new SpriteAnimeObject();
            m_page_00.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
            m_page_00.ChangeSeq(0);
            m_page_00.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
            m_page_01 = new SpriteAnimeObject();
            m_page_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
            // The page title uses sequence 27 for units and 28 for ships, and m_page_00 uses
            // sequence 0 in both branches.
            m_page_01.ChangeSeq(27);
            m_page_01.m_pos = new Vector3(0.0f, 0.0f, 0.0f);


            // Guide text is set per tag (MS here, warship in the else branch) with width 620.
            m_guideObj = GuideObject.createObject("請選擇開發目標。請注意，執行開發後原本的MS便會消失。", 620);
            m_guideObj.m_pos.set(0, 50, 0);


            // The before-thumbnail is built from the object's own ID and is always present, so the
            // touch and draw null checks never skip it after init.
            m_beforeThumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_unitObj.getID()), false);
            m_beforeThumbnailObj.m_pos = new Vector2(31, 243);
            m_beforeThumbnailObj.m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4
            // Slot 0 needs only a non-zero develop level, while slots 1 and 2 below also need a
            // non-zero develop ID.
            if (m_unitObj.getDevelopLevel(0) != 0)
            {
                // Unlocked when the current level has reached the slot's level. For example, level
                // 20 against develop level 25 takes the else branch and shows the ID 0 thumbnail
                // with an inactive button, while level 25 or more shows the real target.
                if (m_unitObj.getLevel() >= m_unitObj.getDevelopLevel(0))
                {
                    // tobj is a temporary object used only for its ID, which builds the thumbnail
                    // path.
                    MSObject tobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(0), 1, 0);
                    m_devThumbnailObj[0] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(tobj.getID()), false);
                    m_devThumbnailObj[0].m_pos = new Vector2(84, 119);
                    m_devThumbnailObj[0].m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4

                    // The after-thumbnail starts on slot 0 because m_devIndex starts at 0. It is
                    // therefore also locked here when slot 0 is locked.
                    m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(tobj.getID()), false);
                    m_afterThumbnailObj.m_pos = new Vector2(31, 345);
                    m_afterThumbnailObj.m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4
                }
                else
                {
                    MSObject tobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(0), 1, 0);
                    m_devThumbnailObj[0] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0), false);
                    m_devThumbnailObj[0].m_button.m_active = false;
                    m_devThumbnailObj[0].m_pos = new Vector2(84, 119);
                    m_devThumbnailObj[0].m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4

                    // Locked slot 0 also gives a locked after-thumbnail, and draw then shows
                    // placeholders and a cost of 0 for it.
                    m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0), false);
                    m_afterThumbnailObj.m_button.m_active = false;
                    m_afterThumbnailObj.m_pos = new Vector2(31, 345);
                    m_afterThumbnailObj.m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4
                }
            }
            if (m_unitObj.getDevelopLevel(1) != 0 && m_unitObj.getDevelopID(1) != 0)
            {
                if (m_unitObj.getLevel() >= m_unitObj.getDevelopLevel(1))
                {
                    MSObject tobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(1), 1, 0);
                    m_devThumbnailObj[1] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(tobj.getID()), false);
                }
                else
                {
                    m_devThumbnailObj[1] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0), false);
                    m_devThumbnailObj[1].m_button.m_active = false;
                }
                // Unit slots sit at x 84, 262 and 440, which is 178 apart, the same step draw uses
                // for their "Lv" labels.
                m_devThumbnailObj[1].m_pos = new Vector2(262, 119);
                m_devThumbnailObj[1].m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;
            }
            if (m_unitObj.getDevelopLevel(2) != 0 && m_unitObj.getDevelopID(2) != 0)
            {
                if (m_unitObj.getLevel() >= m_unitObj.getDevelopLevel(2))
                {
                    MSObject tobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(2), 1, 0);
                    m_devThumbnailObj[2] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(tobj.getID()), false);
                }
                else
                {
                    m_devThumbnailObj[2] = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0), false);
                    m_devThumbnailObj[2].m_button.m_active = false;
                }
                m_devThumbnailObj[2].m_pos = new Vector2(440, 119);
                m_devThumbnailObj[2].m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;
            }
            // Rarity 3 or more creates the overlay sprite, and that non-null reference is what
            // main and draw later test.
            if (m_unitObj.getRarity() >= 3)
            {
                m_rare2_anim = new SpriteAnimeObject();
                m_rare2_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
                m_rare2_anim.ChangeSeq(0);
                m_rare2_anim.m_pos.Set(0, 0, 0);
            }
        }
        else
        {
            m_page_00 = new SpriteAnimeObject();
            m_page_00.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
            m_page_00.ChangeSeq(0);
            m_page_00.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
            m_page_01 = new SpriteAnimeObject();
            m_page_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
            m_page_01.ChangeSeq(28);
            m_page_01.m_pos = new Vector3(0.0f, 0.0f, 0.0f);

            m_guideObj = GuideObject.createObject("請選擇開發目標。請注意，執行開發後原本的戰艦便會消失。", 620);
            m_guideObj.m_pos.set(0, 50, 0);


            m_beforeThumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_shipObj.getID()), true,1);
            m_beforeThumbnailObj.m_pos = new Vector2(10, 243);
            m_beforeThumbnailObj.m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4
            if (m_shipObj.getDevelopLevel(0) != 0)
            {



                if (m_shipObj.getLevel() >= m_shipObj.getDevelopLevel(0))
                {

                    WSObject tobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(0), 1, 0);
                    // Ship slots sit at x 30, 223 and 416, which is 193 apart, matching the ship
                    // label step in draw.
                    m_devThumbnailObj[0] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(tobj.getID()), true,0);
                    m_devThumbnailObj[0].m_pos = new Vector2(30, 119);
                    m_devThumbnailObj[0].m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4

                    m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(tobj.getID()), true,1);
                    m_afterThumbnailObj.m_pos = new Vector2(10, 345);
                    m_afterThumbnailObj.m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4
                }
                else
                {
                    WSObject tobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(0), 1, 0);
                    m_devThumbnailObj[0] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0), true,0);
                    m_devThumbnailObj[0].m_button.m_active = false;
                    m_devThumbnailObj[0].m_pos = new Vector2(30, 119);
                    m_devThumbnailObj[0].m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4

                    m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0), true,1);
                    m_afterThumbnailObj.m_button.m_active = false;
                    m_afterThumbnailObj.m_pos = new Vector2(10, 345);
                    m_afterThumbnailObj.m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4
                }
            }
            if (m_shipObj.getDevelopLevel(1) != 0 && m_shipObj.getDevelopID(1) != 0)
            {
                if (m_shipObj.getLevel() >= m_shipObj.getDevelopLevel(1))
                {
                    WSObject tobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(1), 1, 0);
                    m_devThumbnailObj[1] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(tobj.getID()), true,0);
                }
                else
                {
                    m_devThumbnailObj[1] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0), true,0);
                    m_devThumbnailObj[1].m_button.m_active = false;
                }
                m_devThumbnailObj[1].m_pos = new Vector2(223, 119);
                m_devThumbnailObj[1].m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;

            }
            if (m_shipObj.getDevelopLevel(2) != 0 && m_shipObj.getDevelopID(2) != 0)
            {
                if (m_shipObj.getLevel() >= m_shipObj.getDevelopLevel(2))
                {
                    WSObject tobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(2), 1, 0);
                    m_devThumbnailObj[2] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(tobj.getID()), true,0);
                }
                else
                {
                    m_devThumbnailObj[2] = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0), true,0);
                    m_devThumbnailObj[2].m_button.m_active = false;
                }
                m_devThumbnailObj[2].m_pos = new Vector2(416, 119);
                m_devThumbnailObj[2].m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;
            }
            if (m_shipObj.getRarity() >= 3)
            {
                m_rare2_anim = new SpriteAnimeObject();
                m_rare2_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
                m_rare2_anim.ChangeSeq(0);
                m_rare2_anim.m_pos.Set(0, 0, 0);
            }

        }
        //main
        m_main_anim = new SpriteAnimeObject();
        // Main sprite sequence 0 is updated once here and again at the end of every main call.
        m_main_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_main_anim.ChangeSeq(0);
        m_main_anim.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        m_main_anim.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
        m_main_anim.Update();


        //【決定】ボタン
        {
            // Run button sprite. Sequences 62 and 63 are its untouched and touched frames and are
            // handed to the button below.
            SpriteAnimeObject tempanime = new SpriteAnimeObject();
            tempanime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
            tempanime.ChangeSeq(62);
            tempanime.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
            tempanime.m_pos = ButtonPos[0];
            tempanime.Update();

            m_runbutton.Height = 80;
            m_runbutton.Width = 80;
            m_runbutton.setSpriteAnime(tempanime, 0.0f, 0.0f, false, false);
            m_runbutton.noTouchIndex = 62; m_runbutton.onTouchIndex = 63;
            m_runbutton.Pos = ButtonPos[0];
            m_runbutton.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;
        }
        //【戻る】ボタン
        {
            // Return button sprite, using sequences 4 and 5 for untouched and touched, with the
            // cancel sound instead of the enter sound.
            SpriteAnimeObject tempanime = new SpriteAnimeObject();
            tempanime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
            tempanime.ChangeSeq(4);
            tempanime.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
            tempanime.m_pos = ButtonPos[1];
            tempanime.Update();

            m_returnbutton.Height = 80;
            m_returnbutton.Width = 80;
            m_returnbutton.setSpriteAnime(tempanime, 0.0f, 0.0f, false, false);
            m_returnbutton.noTouchIndex = 4; m_returnbutton.onTouchIndex = 5;
            m_returnbutton.Pos = ButtonPos[1];
            m_returnbutton.m_touchSe = (int)SoundManager.SE_LIST.SE_CANCEL;
        }
		//レア
		m_rare_anim = new SpriteAnimeObject();
		m_rare_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
		m_rare_anim.ChangeSeq(9);
		m_rare_anim.m_scale = new Vector3(1.0f,1.0f,1.0f);
		m_rare_anim.m_pos = new Vector3(0.0f,0.0f,0.0f);
		m_rare_anim.Update();
        // Cursor sprite at a fixed position, updated and drawn each frame in draw.
        m_change_cursor_anim = new SpriteAnimeObject();
        m_change_cursor_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes");
        m_change_cursor_anim.ChangeSeq(8);
        m_change_cursor_anim.m_pos = new Vector3(395, 325, 0);
        m_change_cursor_anim.Update();
    }
	/// <summary>
	/// One step of the state machine per call. Every case ends with break, so at most one
	/// transition happens per call, and the main sprite is updated afterwards whichever case ran.
	/// </summary>
	public override void main(ValteRioInput input)
	{
        // Stored in a field because the detail, caution and animation steps later in this call
        // read m_input.
        m_input = input;

        // The guide is updated in every mode, including while a dialog or detail view is open.
        m_guideObj.main();

		switch( mode ){
            // Opening step. With either START value it moves to 1 on the same call.
            case 0:
                {
                    switch ( m_startWork ){
                        case (int)START.FADE:
                            {
                                //フェード・スタート処理。
                            }
                            break;
                        case (int)START.END:
                            {
                                //直接終了処理。
                            }
                            break;
                    }

                    // Two calls later, the screen reaches MAIN (2).
                    mode = 1;
                }
                break;
            case 1:
                {
                    switch ( m_startWork ){
                        case (int)START.FADE:
                            {
                                //フェード中。
                            }
                            break;
                        case (int)START.END:
                            {
                                //直接終了処理。
                            }
                            break;
                    }

                    mode = 2;
                }
                break;
            // Touch handling. The checks run in a fixed order (slots 0 to 2, before-thumbnail,
            // after-thumbnail, then buttons), and the first one that fires ends the case, so one
            // touch triggers one action.
            case 2:
                {
                    //ボタン制御。
                    if (m_devThumbnailObj[0] != null && m_devThumbnailObj[0].isTouchUp(m_input))
                    {
                        // Touching the slot that is already selected does nothing, so the
                        // after-thumbnail is not rebuilt needlessly.
                        if (m_devIndex == 0)
                        {
                            break;
                        }
                        if (m_tag == 0)
                        {
                            // A locked slot cannot be selected, so m_devIndex keeps pointing at an
                            // unlocked slot, or at slot 0.
                            if (m_unitObj.getLevel() < m_unitObj.getDevelopLevel(0)) break;
                            MSObject tobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(0), 1, 0);
                            // A new after-thumbnail replaces the old one, so its position and
                            // sound are set again here.
                            m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(tobj.getID()), false);
                            m_afterThumbnailObj.m_pos = new Vector2(31, 345);
                        }
                        else
                        {
                            if (m_shipObj.getLevel() < m_shipObj.getDevelopLevel(0)) break;
                            WSObject tobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(0), 1, 0);
                            m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(tobj.getID()), true,1);
                            m_afterThumbnailObj.m_pos = new Vector2(10,345);
                        }
                        // m_devIndex changes only after the thumbnail is rebuilt, so draw and the
                        // run checks follow the new slot from the next call on.
                        m_devIndex = 0;
                        m_afterThumbnailObj.m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4
                        break;
                    }
                    if (m_devThumbnailObj[1] != null && m_devThumbnailObj[1].isTouchUp(m_input))
                    {

                        if (m_devIndex == 1)
                        {
                            break;
                        }
                        
                        if(m_tag == 0){
                            if (m_unitObj.getLevel() < m_unitObj.getDevelopLevel(1)) break;
                            MSObject tobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(1), 1, 0);
                            m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(tobj.getID()), false);
                            m_afterThumbnailObj.m_pos = new Vector2(31, 345);
                        }else{
                             if (m_shipObj.getLevel() < m_shipObj.getDevelopLevel(1)) break;
                            WSObject tobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(1), 1, 0);
                            m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(tobj.getID()), true,1);
                            m_afterThumbnailObj.m_pos = new Vector2(10, 345);
                        }
                        m_devIndex = 1;
                        m_afterThumbnailObj.m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4
                        break;
                    }
                    if (m_devThumbnailObj[2] != null && m_devThumbnailObj[2].isTouchUp(m_input))
                    {
                        if (m_devIndex == 2)
                        {
                            break;
                        }
                        if (m_tag == 0)
                        {
                            if (m_unitObj.getLevel() < m_unitObj.getDevelopLevel(2)) break;
                            MSObject tobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(2), 1, 0);
                            m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(tobj.getID()), false);
                            m_afterThumbnailObj.m_pos = new Vector2(31, 345);
                        }
                        else
                        {
                            if (m_shipObj.getLevel() < m_shipObj.getDevelopLevel(2)) break;
                            WSObject tobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(2), 1, 0);
                            m_afterThumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(tobj.getID()), true,1);
                            m_afterThumbnailObj.m_pos = new Vector2(10, 345);
                        }
                        m_devIndex = 2;
                        m_afterThumbnailObj.m_button.m_touchSe = (int)SoundManager.SE_LIST.SE_ENT;//4
                        break;
                    }
                    // Opens the detail view for the developed object by its save item_id, sliding
                    // in at depth -5.
                    if (m_beforeThumbnailObj != null && m_beforeThumbnailObj.isTouchUp(m_input) )
                    {
                        if (m_tag == 0)
                        {
                            // The close callback calls exitForcing on the same object. DETAILE
                            // mode then sees endCheck and returns to MAIN.
                            m_detaileObj = DetaileObject2.createObject(new Vector3(0, 0, -5f), DetaileObject2.START.SLIDE_RIGHT, DetaileObject2.DATATYPE.INDEX_UNIT,
                            m_unitObj.getSaveData().item_id, DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END, null, null,
                            delegate()
                            {
                                m_detaileObj.exitForcing();
                            }, 0, 1);
                        }
                        else
                        {
                            m_detaileObj = DetaileObject2.createObject(new Vector3(0, 0, -5f), DetaileObject2.START.SLIDE_RIGHT, DetaileObject2.DATATYPE.INDEX_WARSHIP,
                            m_shipObj.getSaveData().item_id, DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END, null, null,
                            delegate()
                            {
                                m_detaileObj.exitForcing();
                            }, 0, 1);
                        }
                        mode =(int)MODE.DEVELOP_LIST_DETAILE;
                        break;
                    }
                    // Opens the detail view for the selected target, passing its develop ID as a
                    // string instead of an item_id.
                    if (m_afterThumbnailObj != null && m_afterThumbnailObj.isTouchUp(m_input))
                    {
                        if (m_tag == 0)
                        {
                            m_detaileObj = DetaileObject2.createObject(new Vector3(0, 0, -5f), DetaileObject2.START.SLIDE_RIGHT, DetaileObject2.DATATYPE.INDEX_UNIT, 
                                m_unitObj.getDevelopID(m_devIndex).ToString(), DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END, null, null,
                                delegate()
                                {
                                    m_detaileObj.exitForcing();
                                }, 0, 1);
                        }
                        else
                        {
                            m_detaileObj = DetaileObject2.createObject(new Vector3(0, 0, -5f), DetaileObject2.START.SLIDE_RIGHT, DetaileObject2.DATATYPE.INDEX_WARSHIP,
                                m_shipObj.getDevelopID(m_devIndex).ToString(), DetaileObject2.UP_BUTTON.END, DetaileObject2.CENTER_BUTTON.END, null, null, delegate()
                                {
                                    m_detaileObj.exitForcing();
                                }, 0, 1);
                        }
                        mode = (int)MODE.DEVELOP_LIST_DETAILE;
                        break;
                    }
                    else
                    {
                        // The run checks go in this order: formation, trade status, lock, level,
                        // capital. The first failure opens a single-OK dialog and stops, and
                        // success opens the yes/no confirmation.
                        if (m_runbutton.isTouchUp(m_input))
                        {
                            // Refuses development while the object's item_id is in use by the
                            // formation check.
                            if (GlobalDatas.m_userdata.forceCheck(m_tag == 0 ? m_unitObj.getSaveData().item_id : m_shipObj.getSaveData().item_id))
                            {
                                setCautionSingle(false, "因為現在正在進行部隊編隊、無法進行開發。");
                                mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                                break;
                            }
                            // Category 0 is passed for units and 2 for ships, together with the
                            // same item_id.
                            if (GameParameter.isItemStatus(m_tag == 0 ? 0 : 2, m_tag == 0 ? m_unitObj.getSaveData().item_id : m_shipObj.getSaveData().item_id))
                            {
                                short temp=GameParameter.getItemStatus(m_tag == 0 ? 0 : 2, m_tag == 0 ? m_unitObj.getSaveData().item_id : m_shipObj.getSaveData().item_id);
                                // Status 4 or 11 shows the exchange message, and any other set
                                // status shows the free market message.
                                if (temp == 4 || temp == 11)
                                {
                                    setCautionSingle(false, "因為現在正在進行交換、無法進行開發");
                                }
                                else
                                {
                                    setCautionSingle(false, "因為現在正在進行自由市場、無法進行開發");
                                }
                                mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                                break;
                            }


                            if (m_tag == 0)
                            {
                                // A locked object cannot be developed.
                                if (m_unitObj.isLock())
                                {
                                    setCautionSingle(false, "因為現在已登錄鎖定、無法進行開發。");
                                    mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                                    break;
                                }

                                // Still needed after the slot checks because m_devIndex starts at
                                // 0 and can point at a locked slot 0.
                                if (m_unitObj.getLevel() < m_unitObj.getDevelopLevel(m_devIndex))
                                {
                                    setCautionSingle(false, "進行開發的等級不足夠。");
                                    mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                                    break;
                                }
                                
                            }
                            else
                            {
                                if (m_shipObj.isLock())
                                {
                                    setCautionSingle(false, "因為現在已登錄鎖定、無法進行開發。");
                                    mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                                    break;
                                }
                                if (m_shipObj.getLevel() < m_shipObj.getDevelopLevel(m_devIndex))
                                {
                                    setCautionSingle(false, "進行開發的等級不足夠。");
                                    mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                                    break;
                                }
                                
                            }
                            int cap=0;
                            cap = m_tag == 0 ? m_unitObj.getDevelopCapital(m_devIndex) : m_shipObj.getDevelopCapital(m_devIndex);
                            // The cost may use up all capital exactly. For example, 1000 capital
                            // against a cost of 1200 gives -200 and is refused, while a cost of
                            // 1000 gives 0 and is allowed.
                            if (GlobalDatas.m_userdata.m_capital - cap < 0)
                            {
                                setCautionSingle(false, "CAPITAL不足夠。");
                                mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                                break;
                            }
                            
                            // Set before the dialog opens. The yes and no callbacks later
                            // overwrite it with OK0 or NG.
                            mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                            // With the rarity overlay present, the confirmation adds a red RARE
                            // warning ahead of the usual lines.
                            if (m_rare2_anim != null)
                            {
                                // The last parts show capital before and after, current in blue
                                // and the remainder in red. For example, 5000 capital and a cost
                                // of 1200 read "5000 >> 3800".
                                ValteRioFontSystem.ValteRioStringData[] message = new ValteRioFontSystem.ValteRioStringData[]
                            {
                                GameParameter.T("※※注意※※",1f,Color.red),
                                GameParameter.T("\nRARE以上卡片選取中。",1f,Color.red),
                                GameParameter.T("\n進行開發原始機體將消失。",1f,Color.red),
                                GameParameter.T("\n進行開發嗎？",1f,Color.black),
                                GameParameter.T("\n持有CAPITAL：",1f,Color.black),
                                GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f,Color.blue),
                                GameParameter.T(" >> ",1f,Color.black),
                                GameParameter.T((GlobalDatas.m_userdata.m_capital - cap).ToString(),1f,Color.red)
                            };
                                setCaution(message);
                            }
                            else
                            {
                                ValteRioFontSystem.ValteRioStringData[] message = new ValteRioFontSystem.ValteRioStringData[]
                            {
                                GameParameter.T("進行開發原始機體將消失。",1f,Color.red),
                                GameParameter.T("\n進行開發嗎？",1f,Color.black),
                                GameParameter.T("\n持有CAPITAL：",1f,Color.black),
                                GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f,Color.blue),
                                GameParameter.T(" >> ",1f,Color.black),
                                GameParameter.T((GlobalDatas.m_userdata.m_capital - cap).ToString(),1f,Color.red)
                            };
                                setCaution(message);
                            }
                            
                        }
                        else
                        {
                            // The return button and the device back key both start the closing
                            // steps.
                            if (m_returnbutton.isTouchUp(m_input) || m_input.isBackKey())
                            {
                                mode =(int) MODE.DEVELOP_LIST_END;
                            }
                        }
                    }
                }
                break;

            // Closing step one. With either START value it moves on to END2 on the same call.
            case (int)MODE.DEVELOP_LIST_END:
                {
                    switch (m_startWork)
                    {
                        case (int)START.FADE:
                            {
                                //フェード・終了処理。
                            }
                            break;
                        case (int)START.END:
                            {
                                //直接開始処理。
                            }
                            break;
                    }

                    mode =(int) MODE.DEVELOP_LIST_END2;
                }
                break;

            // Closing step two. It pops one scene from the manager.
            case (int)MODE.DEVELOP_LIST_END2:
                {
                    switch (m_startWork)
                    {
                        case (int)START.FADE:
                            {
                                //フェード中。
                            }
                            break;
                        case (int)START.END:
                            {
                                //直接開始処理。
                            }
                            break;
                    }

                    m_manager.popScene(1); 
                    // mode returns to 0, so the opening steps would run again if main were called
                    // on this object later.
                    mode = 0;
                }
                break;

            // Runs the detail overlay each call and hands control back to MAIN once it reports its
            // end.
            case (int)MODE.DEVELOP_LIST_DETAILE:
                {
                    if (m_detaileObj != null)
                    {
                        m_detaileObj.exec(m_input, false);
                        if (m_detaileObj.endCheck())
                        {
                            m_detaileObj = null;
                            mode = (int)MODE.DEVELOP_LIST_MAIN;
                        }
                    }
                    break;
                }

            // Same capital check and confirmation as the run button, reached through setCaution2's
            // yes callback.
            case (int)MODE.DEVELOP_LIST_CAUTION: {
                    int cap = 0;
                    cap = m_tag == 0 ? m_unitObj.getDevelopCapital(m_devIndex) : m_shipObj.getDevelopCapital(m_devIndex);
                    // Capital may have changed since the first dialog opened, so the refusal path
                    // is checked again here.
                    if (GlobalDatas.m_userdata.m_capital - cap < 0)
                    {
                        setCautionSingle(false, "CAPITAL不足夠。");
                        mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                        break;
                    }

                    mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                    if (m_rare2_anim != null)
                    {
                        ValteRioFontSystem.ValteRioStringData[] message = new ValteRioFontSystem.ValteRioStringData[]
                            {
                                GameParameter.T("※※注意※※",1f,Color.red),
                                GameParameter.T("\nRARE以上卡片選取中。",1f,Color.red),
                                GameParameter.T("\n進行開發原始機體將消失。",1f,Color.red),
                                GameParameter.T("\n進行開發嗎？",1f,Color.black),
                                GameParameter.T("\n持有CAPITAL：",1f,Color.black),
                                GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f,Color.blue),
                                GameParameter.T(" >> ",1f,Color.black),
                                GameParameter.T((GlobalDatas.m_userdata.m_capital - cap).ToString(),1f,Color.red)
                            };
                        setCaution(message);

                    }
                    else
                    {
                        ValteRioFontSystem.ValteRioStringData[] message = new ValteRioFontSystem.ValteRioStringData[]
                            {
                                GameParameter.T("進行開發原始機體將消失。",1f,Color.red),
                                GameParameter.T("\n進行開發嗎？",1f,Color.black),
                                GameParameter.T("\n持有CAPITAL：",1f,Color.black),
                                GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f,Color.blue),
                                GameParameter.T(" >> ",1f,Color.black),
                                GameParameter.T((GlobalDatas.m_userdata.m_capital - cap).ToString(),1f,Color.red)
                            };
                        setCaution(message);
                    }
                   
                }
                break;
            // Only the dialog advances here. Without a dialog, mode stays unchanged until a
            // callback writes it.
            case (int)MODE.DEVELOP_LIST_CAUTION_MODE:
                {
                    if (m_caution != null)
                    {
                        m_caution.main(m_input);
                    }
                }break;
            // mode is set to OK1 before endSave, so endSave's dummy path, which writes
            // DEVELOP_OK0, wins over it.
            case (int)MODE.DEVELOP_LIST_CAUTION_OK0:
                {
                    mode = (int)MODE.DEVELOP_LIST_CAUTION_OK1;
                    endSave();
                
                }break;
            // "No" on the confirmation returns to touch handling with nothing changed.
            case (int)MODE.DEVELOP_LIST_CAUTION_NG:
                {
                    mode = (int)MODE.DEVELOP_LIST_MAIN;
                
                }break;

            // Nothing happens here. The network callbacks move mode to DEVELOP_OK0 or MAIN.
            case (int)MODE.DEVELOP_LIST_CAUTION_OK1:
                {
                
                }break;
            // The callback runs before the closing steps, so the caller learns of the result
            // before the scene pops two calls later.
            case (int)MODE.DEVELOP_LIST_CAUTION_OK2:
                {
                    DevSuccess(true);
                    mode = (int)MODE.DEVELOP_LIST_END;

                }break;


            // Applies the confirmed develop to local data. The steps are: log the old object and
            // save the log, release its lock, pay the capital, swap the old save data for the
            // reply's data, and create the animation.
            case (int)MODE.DEVELOP_LIST_DEVELOP_OK0:
                {
                    if (m_tag == 0)
                    {
                        LogManager.setLog(LogManager.TYPE.MS, m_unitObj.getID(), m_unitObj.getLevel(), 1, GameParameter.getTimeNow_string());
                        LogManager.save_file(LogManager.TYPE.MS);
                        GlobalDatas.m_userdata.lock_release_ship(m_unitObj.getSaveData().item_id);
                        // Uses the same getDevelopCapital(m_devIndex) value that the request sent
                        // as capital.
                        GlobalDatas.m_userdata.m_capital -= m_unitObj.getDevelopCapital(m_devIndex);

                        // Removes the old entry by reference. The animation below still reads its
                        // id through getSaveData, which returns the removed object.
                        GlobalDatas.m_userdata.m_units.Remove(m_unitObj.getSaveData());
                        GlobalDatas.m_userdata.m_units.Add(m_unit_developAfter);
                        m_develop_animObj = new DevelopAnimObject(m_unitObj.getSaveData().id, m_unit_developAfter.id);

                    }
                    else
                    {
                        LogManager.setLog(LogManager.TYPE.SHIP, m_shipObj.getID(), m_shipObj.getLevel(), 1, GameParameter.getTimeNow_string());
                        LogManager.save_file(LogManager.TYPE.SHIP);
                        GlobalDatas.m_userdata.lock_release_ship(m_shipObj.getSaveData().item_id);
                        // Same capital value that createDevelopShipThread sent in its request.
                        GlobalDatas.m_userdata.m_capital -= m_shipObj.getDevelopCapital(m_devIndex);
                        GlobalDatas.m_userdata.m_ships.Remove(m_shipObj.getSaveData());
                        GlobalDatas.m_userdata.m_ships.Add(m_ship_developAfter);
                        m_develop_animObj = new DevelopAnimObject(m_shipObj.getSaveData().id, m_ship_developAfter.id);
                    }
                    mode = (int)MODE.DEVELOP_LIST_DEVELOP_OK1;
                }
                break;
            // The animation gets one main call per frame until isEnd. The result dialog then waits
            // for GlobalDatas.isProcessEnd, so it can take several calls.
            case (int)MODE.DEVELOP_LIST_DEVELOP_OK1:
                {
                    if (m_develop_animObj != null)
                    {
                        m_develop_animObj.main(m_input);
                        if (!m_develop_animObj.isEnd())
                        {
                            break;
                        }
                        m_develop_animObj = null;
                    }
                    if (GlobalDatas.isProcessEnd())
                    {
                        // Turns off the loading display before the result dialog opens.
                        ValteRioSceneManager.m_loadingEnable = false;
                        setCautionSingle2();
                        mode = (int)MODE.DEVELOP_LIST_CAUTION_MODE;
                    }
                }
                break;
        }
        // Runs after every case, including the early break exits.
        m_main_anim.Update();
        
	}
	public override void fiexdMain(){}
	/// <summary>
	/// 描画。
	/// </summary>
	public override void draw(){
        // The develop animation replaces the whole screen while it exists, and this return skips
        // the detail and caution drawing as well.
        if (m_develop_animObj != null)
        {
            m_develop_animObj.draw();
            return;
        }
        // Once the detail view has finished moving in, the screen under it is no longer drawn,
        // although the detail itself still is.
        bool detailDrawFlag = true;
        if (m_detaileObj != null && m_detaileObj.getInitMoveEnd())
        {
            detailDrawFlag = false;
        }
		if(detailDrawFlag){
            // Background sprite covering 720 by 480 at depth 10, drawn first so everything else
            // lies on top.
            ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kaihatsu_sekkei.png", 0, 0,  720, 480, 10f, ValteRio.Math.Matrix44.createTranslate(0, 0, 0),0.5f,  0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
            //ページ
            m_page_00.Draw();
            m_page_01.Draw();
            //開発のボタン群
            m_main_anim.Draw();

            //中央の3つの開発のサムネ指定
            for (int i = 0; i < 3; i++)
            {
                if (m_devThumbnailObj[i] != null)
                {
                    m_devThumbnailObj[i].draw();
                    if (m_tag == 0)
                    {
                        // Unit labels sit at x 127, 305 and 483 for slots 0 to 2 (127 + 178 * i),
                        // with the shadow copy 2 pixels further right and down.
                        ValteRio2DManager.drawText("Lv " + m_unitObj.getDevelopLevel(i).ToString(), 127 + 178 * (i), 214,0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
                        ValteRio2DManager.drawText("Lv " + m_unitObj.getDevelopLevel(i).ToString(), 125 + 178 * (i), 212,0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);
                    }
                    else
                    {
                        // Ship labels sit at x 117, 310 and 503 for slots 0 to 2 (117 + 193 * i).
                        ValteRio2DManager.drawText("Lv " + m_shipObj.getDevelopLevel(i).ToString(), 117 + 193 * (i), 214, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
                        ValteRio2DManager.drawText("Lv " + m_shipObj.getDevelopLevel(i).ToString(), 115 + 193 * (i), 212, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);
                    }
                }
            }

            if (m_beforeThumbnailObj != null)
            {
                m_beforeThumbnailObj.draw();
                float n = 0;
                // n is passed as both size arguments of the name text that follows. Name widths
                // use 455 and weapon names 310.
                n = ValteRio2DManager.getStringSafeSize_Width(m_tag == 0 ? m_unitObj.getName() : m_shipObj.getName(), 10, 455);
                ValteRio2DManager.drawText(m_tag == 0 ? m_unitObj.getName() : m_shipObj.getName(), 162, 246,0, new Color(0, 0, 0), n, n, TextAnchor.UpperLeft);
                ValteRio2DManager.drawText(m_tag == 0 ? m_unitObj.getName() : m_shipObj.getName(), 160, 244, 0, new Color(1, 1, 1), n, n, TextAnchor.UpperLeft);
                n = ValteRio2DManager.getStringSafeSize_Width(m_tag == 0 ? m_unitObj.getWeaponName() : m_shipObj.getWeaponName(), 10, 310);
                ValteRio2DManager.drawText(m_tag == 0 ? m_unitObj.getWeaponName() : m_shipObj.getWeaponName(), 217, 278, 0, new Color(0, 0, 0), n, n, TextAnchor.UpperLeft);
                ValteRio2DManager.drawText(m_tag == 0 ? m_unitObj.getWeaponName() : m_shipObj.getWeaponName(), 215, 276, 0, new Color(1, 1, 1), n, n, TextAnchor.UpperLeft);
                ValteRio2DManager.drawText(m_tag == 0 ? m_unitObj.getLevel().ToString() : m_shipObj.getLevel().ToString(), 242, 310, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
                ValteRio2DManager.drawText(m_tag == 0 ? m_unitObj.getLevel().ToString() : m_shipObj.getLevel().ToString(), 240, 308, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);
               

                // One star per rarity point, 38 pixels apart. Rarity 3 puts stars at x 371, 409
                // and 447 on y 316.
                for (int i = 0; i < (m_tag == 0 ? m_unitObj.getRarity() : m_shipObj.getRarity()); i++)
                {
                    m_rare_anim.ChangeSeq(9);
                    m_rare_anim.m_pos = new Vector3(371 + (i * 38), 316);
                    m_rare_anim.Update();
                    m_rare_anim.Draw();
                }


            }
			if(m_afterThumbnailObj != null){
				m_afterThumbnailObj.draw();
				if(m_tag == 0){
                    // The target's data is shown only when the slot is unlocked. Otherwise every
                    // field reads "不明" and the cost reads 0.
                    if (m_unitObj.getLevel() >= m_unitObj.getDevelopLevel(m_devIndex))
                    {
                        // A temporary target object is created on every draw call to read its
                        // name, weapon, level and rarity.
                        MSObject tobj = MSObject.createObjectNoSave(m_unitObj.getDevelopID(m_devIndex), 1, 0);
                        float n = 0;
                        n = ValteRio2DManager.getStringSafeSize_Width(tobj.getName(), 10, 455);
                        ValteRio2DManager.drawText(tobj.getName(), 162, 348,0, new Color(0, 0, 0), n, n, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText(tobj.getName(), 160, 346,0, new Color(1, 1, 1), n, n, TextAnchor.UpperLeft);
                        n = ValteRio2DManager.getStringSafeSize_Width(tobj.getWeaponName(), 10, 310);
                        ValteRio2DManager.drawText(tobj.getWeaponName(), 217, 380,0, new Color(0, 0, 0), n, n, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText(tobj.getWeaponName(), 215, 378,0, new Color(1, 1, 1), n, n, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText(tobj.getLevel().ToString(), 242, 412,0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
                        ValteRio2DManager.drawText(tobj.getLevel().ToString(), 240, 410,0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);
                        for (int i = 0; i < tobj.getRarity(); i++)
                        {
                            m_rare_anim.ChangeSeq(9);
                            // Target stars use the same spacing as the before-row, on y 418.
                            m_rare_anim.m_pos = new Vector3(371 + (i * 38), 418);
                            m_rare_anim.Update();
                            m_rare_anim.Draw();
                        }
                        // Develop cost, right-aligned at x 568.
                        ValteRio2DManager.drawText(m_unitObj.getDevelopCapital(m_devIndex).ToString(), 568, 449, 0, new Color(0, 0, 0), 12, 12, TextAnchor.UpperRight);
                    }
                    else
                    {
                        float n = 0;
                        n = ValteRio2DManager.getStringSafeSize_Width("不明", 10, 455);
                        ValteRio2DManager.drawText("不明", 162, 348, 0, new Color(0, 0, 0), n, n, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText("不明", 160, 346, 0, new Color(1, 1, 1), n, n, TextAnchor.UpperLeft);
                        n = ValteRio2DManager.getStringSafeSize_Width("不明", 10, 310);
                        ValteRio2DManager.drawText("不明", 217, 380, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText("不明", 215, 378, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText("不明", 217, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText("不明", 215, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText("不明", 382, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
                        ValteRio2DManager.drawText("不明", 380, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);
                        ValteRio2DManager.drawText("0", 588, 449,0, new Color(0, 0, 0), 12, 12, TextAnchor.UpperRight);
                    }

				}else{
                    if (m_shipObj.getLevel() >= m_shipObj.getDevelopLevel(m_devIndex))
                    {
                        WSObject tobj = WSObject.createObjectNoSave(m_shipObj.getDevelopID(m_devIndex), 1, 0);
                        float n = 0;
                        n = ValteRio2DManager.getStringSafeSize_Width(tobj.getName(), 10, 455);
                        ValteRio2DManager.drawText(tobj.getName(), 162, 348, 0, new Color(0, 0, 0), n, n, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText(tobj.getName(), 160, 346, 0, new Color(1, 1, 1), n, n, TextAnchor.UpperLeft);
                        n = ValteRio2DManager.getStringSafeSize_Width(tobj.getWeaponName(), 10, 310);
                        ValteRio2DManager.drawText(tobj.getWeaponName(), 217, 380, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText(tobj.getWeaponName(), 215, 378, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText(tobj.getLevel().ToString(), 242, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
                        ValteRio2DManager.drawText(tobj.getLevel().ToString(), 240, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);
                        for (int i = 0; i < tobj.getRarity(); i++)
                        {
                            m_rare_anim.ChangeSeq(9);
                            m_rare_anim.m_pos = new Vector3(371 + (i * 38), 418);
                            m_rare_anim.Update();
                            m_rare_anim.Draw();
                        }
                        ValteRio2DManager.drawText(m_shipObj.getDevelopCapital(m_devIndex).ToString(), 568, 449, 0, new Color(0, 0, 0), 12, 12, TextAnchor.UpperRight);
                    }
                    else
                    {
                        float n = 0;
                        n = ValteRio2DManager.getStringSafeSize_Width("不明", 10, 455);
                        ValteRio2DManager.drawText("不明", 162, 348,0, new Color(0, 0, 0), n, n, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText("不明", 160, 346,0, new Color(1, 1, 1), n, n, TextAnchor.UpperLeft);
                        n = ValteRio2DManager.getStringSafeSize_Width("不明", 10, 310);
                        ValteRio2DManager.drawText("不明", 217, 380,0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText("不明", 215, 378,0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText("不明", 217, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText("不明", 215, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperLeft);
                        ValteRio2DManager.drawText("不明", 382, 412, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperCenter);
                        ValteRio2DManager.drawText("不明", 380, 410, 0, new Color(1, 1, 1), 10, 10, TextAnchor.UpperCenter);
                        ValteRio2DManager.drawText("0", 588, 449, 0, new Color(0, 0, 0), 12, 12, TextAnchor.UpperRight);
                    }
				}
			}
            // Cursor, capital header and buttons are drawn after the thumbnails so they overlap
            // them.
            m_change_cursor_anim.Update();
            m_change_cursor_anim.Draw();
			ValteRio2DManager.drawText("持有CAPITAL：",402, 26, 0, new Color(0, 0, 0), 12, 12, TextAnchor.MiddleLeft);
            ValteRio2DManager.drawText("持有CAPITAL：", 400, 24, 0, new Color(1, 1, 1), 12, 12, TextAnchor.MiddleLeft);
            // Current capital, right-aligned at x 700 with its shadow at 702. After DEVELOP_OK0 it
            // already shows the reduced value.
            ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 702, 26, 0, new Color(0, 0, 0), 12, 12, TextAnchor.MiddleRight);
            ValteRio2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(), 700, 24, 0, new Color(1, 1, 1), 12, 12, TextAnchor.MiddleRight);
            m_runbutton.draw();
            m_returnbutton.draw();

            m_guideObj.draw();
            

            // The rarity overlay flushes the buffered text and clears depth in that region first,
            // so it draws over everything drawn so far.
            if (m_rare2_anim != null)
            {
                ValteRio2DManager.textBufferDraw();
                ValteRio2DManager.clearDepth(0, 0, 720, 960, 500);
                m_rare2_anim.Update();
                m_rare2_anim.Draw();
            }
		}


        // Drawn after the screen so the detail view covers it, even while the screen itself is
        // skipped.
        if (m_detaileObj != null)
        {
            m_detaileObj.draw(0);
        }

        


        // The dialog is drawn last so it appears above both the screen and the detail view.
        if (m_caution != null)
        {
            m_caution.draw();
        }
        
    }

	public override void restart(){
	}
	
    //終了命令。
	public override void exit(){
	}
	
	//EN描画を行うか。
	public override bool isDrawEN(){
		// This screen does not ask for the EN display.
		return false;
	}
	
	//ガイド描画を行うか。
	public override bool isDrawGuide()
	{
		// The base guide is not requested because this screen draws its own m_guideObj.
		return false;
	}

    //呼び出すほうに必須で作っておいてほしい処理だワ
    public void setCallback(DevlopCall call)
    {
        // Replaces any earlier callback. It must be set before the OK2 step for the caller to hear
        // of a completed develop.
        m_Success = call;
    }

    /// <summary>
    /// Forwards the result to m_Success, or does nothing when no callback is set.
    /// </summary>
    public void DevSuccess(bool devlop)
    {
        if (m_Success != null) {
            m_Success(devlop);
        }
    }

    public void setCaution(ValteRioFontSystem.ValteRioStringData[] message,string capital="") {
        // Yes goes to OK0, which starts saving, and no goes to NG. Both clear m_caution so draw
        // stops showing the dialog.
        m_caution = CautionObject.createYesNoObject(delegate()
        {
            mode = (int)MODE.DEVELOP_LIST_CAUTION_OK0;
            m_caution = null;
        }, delegate()
        {
            mode = (int)MODE.DEVELOP_LIST_CAUTION_NG;
            m_caution = null;
        }, message);
    }


    public void setCaution2(string message, string capital="") {
        // Plain text yes/no dialog. Yes goes to CAUTION (16), which re-checks capital and opens
        // the full confirmation, and no goes to NG.
        m_caution = CautionObject.createYesNoObject(message, delegate()
        {
            mode = (int)MODE.DEVELOP_LIST_CAUTION;
            m_caution = null;
        }, delegate()
        {
            mode = (int)MODE.DEVELOP_LIST_CAUTION_NG;
            m_caution = null;
        }, capital, 0);
    }

    public void setCautionSingle(bool flag,string text,int capital=-1) {
        // OK goes to OK2 when flag is true and back to MAIN otherwise. The capital argument only
        // decides whether the second line is shown, which is the user's current capital followed
        // by "CAPITAL"; -1 leaves the line empty.
        m_caution = CautionObject.createCheckBoxObject(text, "ＯＫ", delegate()
        {
            mode = flag == true ? (int)MODE.DEVELOP_LIST_CAUTION_OK2 : (int)MODE.DEVELOP_LIST_MAIN;
        }, capital == -1 ? string.Empty : GlobalDatas.m_userdata.m_capital + "CAPITAL");
    }
    public void setCautionSingle2()
    {

        // Built after DEVELOP_OK0, so the capital shown is the balance after payment.
        ValteRioFontSystem.ValteRioStringData[] message = new ValteRioFontSystem.ValteRioStringData[]
        {
           GameParameter.T("已進行開發。\n",1f,Color.black),
           GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f,Color.red),
           GameParameter.T("CAPITAL",1f,Color.black)
        };

        // OK goes to OK2, which reports success and closes the screen.
        m_caution = CautionObject.createCheckBoxObject(delegate()
        {
            mode = (int)MODE.DEVELOP_LIST_CAUTION_OK2;
        }, message);
    }

    /// <summary>
    /// Starts persisting the develop. The dummy flag skips the network and goes straight to
    /// DEVELOP_OK0; otherwise a ticket fetch and the unit or ship develop request run through the
    /// manager, and their callbacks set the next mode.
    /// </summary>
    void endSave()
    {
        // Dummy mode deletes the stored ticket and applies the develop locally without a reply, so
        // the after-data field stays at whatever it held before.
        if (NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)
        {

            mode = (int)MODE.DEVELOP_LIST_DEVELOP_OK0;
            LocalSaveData.deleteTicketID();
            return;
        }

        //unitかshipか
        if (m_tag == 0)
        {
            //ローカルデータのチェック
            List<int> uids = new List<int>();
            if (GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_unitObj.getSaveData().item_id) != null)
            {
                uids.Add(GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_unitObj.getSaveData().item_id).id);
            }


            // The ticket thread comes before the develop thread. If it fails, its callback returns
            // to MAIN. The develop request reads the ticket ID when its builder runs.
            m_manager.connectStart(
               LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, delegate()
               {
                   mode = (int)MODE.DEVELOP_LIST_MAIN;
               })
            , createDevelopUnitThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)
            );
        }
        else
        {
            //ローカルデータのチェック
            List<int> uids = new List<int>();
            if (GlobalDatas.m_userdata.searchItemIDShipSaveData(m_shipObj.getSaveData().item_id) != null)
            {
                uids.Add(GlobalDatas.m_userdata.searchItemIDShipSaveData(m_shipObj.getSaveData().item_id).id);
            }


            m_manager.connectStart(
               LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, delegate()
               {
                   mode = (int)MODE.DEVELOP_LIST_MAIN;
               })
            , createDevelopShipThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP)
            );
        }
    }

    /// <summary>
    /// Builds the unit develop request and its reply handlers. The builder reads m_devIndex and the
    /// formation when it runs, not when this method is called.
    /// </summary>
    NetworkThreadObject createDevelopUnitThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
        ids.Add(m_unitObj.getSaveData().item_id);

        //通信を加える。
        return new NetworkThreadObject(
				delegate () {
                    // Request fields: user, ticket, item_id of the old unit, target develop ID,
                    // cost and a count of 1.
                    PrilaLio.GameConnectProt.develop_unit_Q qdata = new PrilaLio.GameConnectProt.develop_unit_Q();
                    qdata.user_id = (int)GlobalDatas.m_userdata.m_userID;
                    qdata.ticket_id = LocalSaveData.getTicketID();
                    qdata.develop_before_unit_id = m_unitObj.getSaveData().item_id;
                    qdata.develop_after_unit_id = m_unitObj.getDevelopID(m_devIndex);
                    qdata.capital = m_unitObj.getDevelopCapital(m_devIndex);
                    qdata.num = 1;

                    // Sends a snapshot of formation 0: its ids, then one entry per slot.
                    qdata.make_force(1);
                    qdata.force[0].force_id = GlobalDatas.m_userdata.m_force_item_id[0];
                    qdata.force[0].force_index = GlobalDatas.m_userdata.m_force_id[0];
                    // Entries 0 to 5 of m_force[0] fill the six unit, character and option-part
                    // slots.
                    for (int i = 0; i < 6; i++)
                    {
                        qdata.force[0].unit_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].UnitNumber;
                        qdata.force[0].character_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].CharNumber;
                        qdata.force[0].option_part_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].OpNumber;
                    }
                    // Entry 6 of m_force[0] supplies the ship, its character and its option part.
                    qdata.force[0].ship_user_item_id = GlobalDatas.m_userdata.m_force[0][6].UnitNumber;
                    qdata.force[0].ship_character_user_item_id = GlobalDatas.m_userdata.m_force[0][6].CharNumber;
                    qdata.force[0].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[0][6].OpNumber;


					//通信リクエストデータを返す。
                    return qdata;
				},
				m_manager.createSuccessCall(
					delegate(PrilaLio.GameConnect.GssProtocolBase recvbuf)
					{
                            // A null reply returns to MAIN without touching local data or the
                            // ticket.
                            if (recvbuf == null)
							{
                                mode = (int)MODE.DEVELOP_LIST_MAIN;
                                return;
							}

                        PrilaLio.GameConnectProt.develop_unit_R recvdata = (PrilaLio.GameConnectProt.develop_unit_R)recvbuf;
                        // Only `success == 1` moves on to applying the develop. A null reply or
                        // another value returns to the main mode.
                        if (recvdata.success != 1)
                        {
                            mode = (int)MODE.DEVELOP_LIST_MAIN;
                            return;
                        }

                        //受信データ取り出し
                        UnitData temp = UnitData.createObject(recvdata.unit_data[0]);
                        // The first unit in the reply becomes the new save entry that DEVELOP_OK0
                        // adds to m_units.
                        m_unit_developAfter = temp;
                        // The ticket is deleted only after a successful reply, so any failure
                        // leaves it stored.
                        mode = (int)MODE.DEVELOP_LIST_DEVELOP_OK0;
                        //使ったチケットを消す
                        LocalSaveData.deleteTicketID();
                    }
				),
				m_manager.createErrorCall(

                    delegate()
                    {
                        // A transport error returns to MAIN.
                        mode=(int)MODE.DEVELOP_LIST_MAIN;
                    }
				),dummy, 200, 0, true, string.Empty
					);
    }

    /// <summary>
    /// Builds a request for the current ship's item_id and compares each returned ship with the
    /// local entry of the same item_id through ShipData.comparing.
    /// </summary>
    NetworkThreadObject createLoadShipThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
        ids.Add(m_shipObj.getSaveData().item_id);

        return new NetworkThreadObject(
				delegate () {
                    //通信を加える。
                    PrilaLio.GameConnectProt.load_ship_list_Q qdata = new PrilaLio.GameConnectProt.load_ship_list_Q();

					//通信データをいれていく。
                    qdata.user_id = (int)GlobalDatas.m_userdata.m_userID;
                    // The count matches the id array, which here always holds one item_id.
                    qdata.num = (short)ids.Count;
                    qdata.user_item_ids = ids.ToArray();

					//通信リクエストデータを返す。
                    return qdata;
				},
				m_manager.createSuccessCall(
					delegate(PrilaLio.GameConnect.GssProtocolBase recvbuf)
					{

                        // A null reply returns without changing mode. Only the error callback
                        // resets to MAIN.
                        if (recvbuf == null)
							{
                                return;
							}

                        PrilaLio.GameConnectProt.load_ship_list_R recvdata = (PrilaLio.GameConnectProt.load_ship_list_R)recvbuf;
                        for (int i = 0; i < recvdata.num; i++)
                        {
                            ShipData add = ShipData.createObject(recvdata.ship_array[i]);   //受信データ取り出し
                            ShipData local = GlobalDatas.m_userdata.searchItemIDShipSaveData(add.item_id);
                            if (!ShipData.comparing(ref local, ref add))//通信で取ってきたデータとローカルチェック
                            {
                                //データ違った
                                try
                                {
                                }
                                catch (System.Exception)
                                {
                                }
                            }
                        }
                    }
				),
				m_manager.createErrorCall(

                    delegate()
                    {
                        mode = (int)MODE.DEVELOP_LIST_MAIN;
                    }
				),dummy, 200, 0, false, string.Empty
					);
    }

    /// <summary>
    /// Same layout as the unit request, but for ships: the old ship's item_id, the target develop
    /// ID and cost for the selected slot, plus the formation 0 snapshot.
    /// </summary>
    NetworkThreadObject createDevelopShipThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
        ids.Add(m_shipObj.getSaveData().item_id);

        //通信を加える。
        return new NetworkThreadObject(
				delegate () {
                    PrilaLio.GameConnectProt.develop_ship_Q qdata = new PrilaLio.GameConnectProt.develop_ship_Q();
                    qdata.user_id = (int)GlobalDatas.m_userdata.m_userID;
                    qdata.ticket_id = LocalSaveData.getTicketID();
                    qdata.develop_before_ship_id = m_shipObj.getSaveData().item_id;
                    qdata.develop_after_ship_id = m_shipObj.getDevelopID(m_devIndex);
                    qdata.capital = m_shipObj.getDevelopCapital(m_devIndex);
                    qdata.num = 1;

                    qdata.make_force(1);
                    qdata.force[0].force_id = GlobalDatas.m_userdata.m_force_item_id[0];
                    qdata.force[0].force_index = GlobalDatas.m_userdata.m_force_id[0];
                    for (int i = 0; i < 6; i++)
                    {
                        qdata.force[0].unit_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].UnitNumber;
                        qdata.force[0].character_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].CharNumber;
                        qdata.force[0].option_part_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].OpNumber;
                    }
                    qdata.force[0].ship_user_item_id = GlobalDatas.m_userdata.m_force[0][6].UnitNumber;
                    qdata.force[0].ship_character_user_item_id = GlobalDatas.m_userdata.m_force[0][6].CharNumber;
                    qdata.force[0].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[0][6].OpNumber;


					//通信リクエストデータを返す。
                    return qdata;
				},
				m_manager.createSuccessCall(
					delegate(PrilaLio.GameConnect.GssProtocolBase recvbuf)
					{
                            if (recvbuf == null)
							{
                                // A null reply returns to MAIN and keeps the stored ticket.
                                mode = (int)MODE.DEVELOP_LIST_MAIN;
                                return;
							}

                        PrilaLio.GameConnectProt.develop_ship_R recvdata=(PrilaLio.GameConnectProt.develop_ship_R)recvbuf;
                        // Only `success == 1` moves on to applying the develop. A null reply or
                        // another value returns to the main mode.
                        if (recvdata.success != 1)
                        {
                            mode = (int)MODE.DEVELOP_LIST_MAIN;
                            return;
                        }

                        //受信データ取り出し
                        ShipData temp = ShipData.createObject(recvdata.ship_data[0]);
                        // The first ship in the reply becomes the new save entry that DEVELOP_OK0
                        // adds to m_ships.
                        m_ship_developAfter = temp;
                        mode = (int)MODE.DEVELOP_LIST_DEVELOP_OK0;
                        //使ったチケットを消す
                        LocalSaveData.deleteTicketID();
                    }
				),
				m_manager.createErrorCall(

                    delegate()
                    {
                        // A failed ship request deletes the stored ticket before returning to the
                        // main mode.
                        LocalSaveData.deleteTicketID();
                        mode=(int)MODE.DEVELOP_LIST_MAIN;
                    }
				),dummy, 200, 0, true, string.Empty
					);
    }
}
