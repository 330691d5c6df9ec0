/*
 * Runs the tutorial formation screen as a restricted editor (T_ForceEidt). At first only its auto
 * button reacts, and pressing it opens a restricted auto-formation dialog (T_AutoForceObject).
 * Confirming the dialog fills force 0 from fixed ids and shows a static OK caution; after that,
 * new navigator texts play and only the enter button reacts, and its closing slide leads to
 * TutorialTopWindow03. The editor creates the dialog inside its own main, and the scene's main
 * picks it up and routes input to it until it ends. Input is swapped for an empty ValteRioInput
 * while the navigator, the caution or an in/out animation is active, so the widgets underneath see
 * no touches then.
 */
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using System;
using ValteRio;
using ValteRio.Math;
class TutorialForceBrigade:MenuScene.MenuSubScene
{
    /// <summary>
    /// t_mode 0 accepts only the auto button and t_mode 1 accepts only the enter button; every
    /// other widget is ticked with null input.
    /// </summary>
    class T_ForceEidt : ForceEidt
    {
        public int t_mode;
        /// <summary>
        /// Set when the auto button's effect finishes; the outer scene takes it and sets this field
        /// back to null, so the handoff happens once.
        /// </summary>
        public T_AutoForceObject auto;

        public T_ForceEidt() : base(0, false, false, false, 0,null)
        {
            
        }
        
        /// <summary>
        /// Done only when force_Anime has finished and runs backwards (MINUS, the closing slide).
        /// </summary>
        public override bool isEnd()
        {
            return force_Anime.isEnd() && force_Anime.mode == (int)ValteRio.Math.Common.MOVE_STATE.MINUS;
        }
        /// <summary>
        /// Each widget gets null input, so it animates but never reacts; only the auto and enter
        /// touch areas read the real input, and only in their t_mode.
        /// </summary>
        public override void main(ValteRioInput input)
        {
            Force_1.main(null);

            force_state_02_on.main(null);
            force_state_01_on.main(null);
            force_state_03_on.main(null);


            force_leader.main(null);
            force_enter.main(null);
            force_auto.main(null);
            force_clear.main(null);

            force_state_01_effect.main(null);

            force_skill.main(null);

            if (ng_loc)
            {
                down_mark.main(null);
            }

            if (ms_lv != null)
            {
                if (ms_lv != null)
                {
                    ms_lv.main(null);
                }
            }
            if (cahra_lv != null)
            {
                cahra_lv.main(null);
            }
            if (sub_chara_lv1 != null)
            {
                sub_chara_lv1.main(null);
            }
            if (sub_chara_lv2 != null)
            {
                sub_chara_lv2.main(null);
            }
            if (sub_chara_lv3 != null)
            {
                sub_chara_lv3.main(null);
            }

            if (!ship.isUnit())
            {
                force_ship_select.main(null);
            }

            if (over_flag)
            {
                force_over.main(null);
            }

            // The auto button's effect must play to its end before the dialog is built; the early
            // return then skips this frame's touch checks.
            if (force_autoTouchFlag)
            {
                force_autoEffect.main(null);
                if (force_autoEffect.isEnd())
                {
                    force_autoEffect.reset();
                    force_autoTouchFlag = false;
                    // Runs from T_AutoForceObject.endFunc after the dialog closes. It puts the
                    // first owned unit, ship and character matching fixed ids into force 0 slots
                    // 0, 1, 2 and 6, then rebuilds the editor with setup(true).
                    this.auto = new T_AutoForceObject(delegate (int id)
                    {
                        try
                        {
                            // The unit for slot 0 tries three ids in order and keeps the first one
                            // owned. Example: if 30000102 is not found but 30009301 is, that
                            // unit's item_id is used; if none is found, the slot gets "-1".
                            string unitStr = null;
                            unitStr = this.searchUnit(30000102);
                            if (unitStr == "-1")
                            {
                                unitStr = this.searchUnit(30009301);
                            }
                            if (unitStr == "-1")
                            {
                                unitStr = this.searchUnit(30017001);
                            }
                            GlobalDatas.m_userdata.m_force[0][0].UnitNumber = unitStr;
                            GlobalDatas.m_userdata.m_force[0][1].UnitNumber = this.searchUnit(30016703);
                            GlobalDatas.m_userdata.m_force[0][2].UnitNumber = this.searchUnit(30016602);
                            GlobalDatas.m_userdata.m_force[0][6].UnitNumber = this.searchShip(20003501,null);
                            GlobalDatas.m_userdata.m_force[0][0].CharNumber = this.searchChara(40013402);
                            // Characters for slots 0 and 2 fall back to a second id when the first
                            // search returns "-1".
                            if (GlobalDatas.m_userdata.m_force[0][0].CharNumber == "-1")
                            {
                                GlobalDatas.m_userdata.m_force[0][0].CharNumber = this.searchChara(40013401);
                            }
                            GlobalDatas.m_userdata.m_force[0][1].CharNumber = this.searchChara(40013501);
                            GlobalDatas.m_userdata.m_force[0][2].CharNumber = this.searchChara(40013602);
                            if (GlobalDatas.m_userdata.m_force[0][2].CharNumber == "-1")
                            {
                                GlobalDatas.m_userdata.m_force[0][2].CharNumber = this.searchChara(40013601);
                            }
                            GlobalDatas.m_userdata.m_force[0][6].CharNumber = this.searchChara(40014401);
                        }
                        catch (Exception ex)
                        {
                            // An exception, such as an index beyond the force arrays, is only
                            // logged; setup(true) below still runs, and slots written before the
                            // throw keep their values.
                            ValteRioDebugLogSystem.debugLogWarning(ex);
                        }
                        setup(true);
                        System.GC.Collect();
                    });
                    auto.init();
                    // From here on the auto button is ignored and the enter button is watched.
                    t_mode = 1;
                    return;
                }
            }
            // When the enter effect ends, _returnAnimeStartFunc starts the closing slide; once
            // force_Anime ends in MINUS mode, isEnd turns true and the outer scene moves to
            // TutorialTopWindow03.
            if (force_enterTouchFlag)
            {
                force_enterEffect.main(null);
                if (force_enterEffect.isEnd())
                {
                    force_enterEffect.reset();
                    force_enterTouchFlag = false;
                    _returnAnimeStartFunc();
                }
            }
            // Each touch check returns early, so icon.main is skipped on the frame a touch is
            // taken.
            if (t_mode == 1)
            {
                if (this.force_enterTouch.isTouchUp(input))
                {
                    force_enterTouchFlag = true;
                    ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));

                    return;
                }
            }
            if (t_mode == 0)
            {
                if (force_autoTouch.isTouchUp(input))
                {
                    force_autoTouchFlag = true;
                    ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));

                    return;
                }
            }
            icon.main(null);
        }
        /// <summary>
        /// Returns the item_id of the first owned unit whose id matches and whose item_id is not in
        /// des, or "-1" if there is none. Called with no extra arguments, des is an empty array; an
        /// explicit null, as in searchShip(…, null), arrives as a null des and is treated as no
        /// exclusions.
        /// </summary>
        public string searchUnit(int id, params string[] des)
        {
            for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_units[i].id == id)
                {
                    bool flg = false;
                    if (des != null)
                    {
                        for (int j = 0; j < des.Length; j++)
                        {
                            if (des[j] == GlobalDatas.m_userdata.m_units[i].item_id)
                            {
                                flg = true;
                                break;
                            }
                        }
                    }
                    if (flg)
                    {
                        continue;
                    }
                    return GlobalDatas.m_userdata.m_units[i].item_id;
                }
            }
            return "-1";
        }
        /// <summary>
        /// Same search as searchUnit, run over m_ships.
        /// </summary>
        public string searchShip(int id, params string[] des)
        {
            for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_ships[i].id == id)
                {
                    bool flg = false;
                    if (des != null)
                    {
                        for (int j = 0; j < des.Length; j++)
                        {
                            if (des[j] == GlobalDatas.m_userdata.m_ships[i].item_id)
                            {
                                flg = true;
                                break;
                            }
                        }
                    }
                    if (flg)
                    {
                        continue;
                    }
                    return GlobalDatas.m_userdata.m_ships[i].item_id;
                }
            }
            return "-1";
        }
        /// <summary>
        /// Same search as searchUnit, run over m_chars.
        /// </summary>
        public string searchChara(int id, params string[] des)
        {
            for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_chars[i].id == id)
                {
                    bool flg = false;
                    if (des != null)
                    {
                        for (int j = 0; j < des.Length; j++)
                        {
                            if (des[j] == GlobalDatas.m_userdata.m_chars[i].item_id)
                            {
                                flg = true;
                                break;
                            }
                        }
                    }
                    if (flg)
                    {
                        continue;
                    }
                    return GlobalDatas.m_userdata.m_chars[i].item_id;
                }
            }
            return "-1";
        }
    }
    /// <summary>
    /// Created and started in the constructor and drawn every frame; it gets input only while
    /// m_auto is null.
    /// </summary>
    private TutorialForceBrigade.T_ForceEidt m_edit;
    /// <summary>
    /// Auto-formation dialog in which only the first button works. Pressing it plays that button's
    /// effect, sets index 0, starts the closing slide and sets the caution text.
    /// </summary>
    class T_AutoForceObject : AutoForceObject
    {
        /// <summary>
        /// s is the callback that endFunc calls with the chosen index.
        /// </summary>
        public T_AutoForceObject(AutoForceObject.setup s) : base(s) { }

        /// <summary>
        /// The outer scene calls this once isEnd is true. It passes index to the callback and, when
        /// the index is not -1, builds the static OK caution from endtext, which the outer scene
        /// then runs and draws.
        /// </summary>
        public override void endFunc()
        {
            if (callback != null)
            {
                callback(this.index);
                if (this.index != -1)
                {
                    ok = CautionObjectOk.createObject(null, new ValteRioFontSystem.ValteRioStringData[]
				{
					ValteRioFontSystem.ValteRioStringData.createObject(this.endtext, 1f, UnityEngine.Color.white)
				});
                    ok.init();
                }
            }
        }
        public override void _updateNomralAnime()
        {
            if (this.af_button_01_flag)
            {
                this.af_button_01_effect.main(null);
                if (this.af_button_01_effect.isEnd())
                {
                    this.af_button_01_effect.reset();
                    this.af_button_01_flag = false;

                    this.index = 0;

                    _returnAnimeStartFunc();
                    this.endtext = "推薦\n已經自動編隊。";
                }
            }
        }
        /// <summary>
        /// During the in/out slide the input is replaced by an empty one; once the slide has ended
        /// the start and restore flags are cleared. Input is also blanked while _isNormalAnime is
        /// true, so a touch registers only when no animation is running.
        /// </summary>
        public override void main(ValteRioInput input)
        {
            if (!this._isInOutAnimetionEnd())
            {
                this._inOutAnimetion();
                input = new ValteRioInput();
            }
            else
            {
                this.m_add_scene_out_mode = false;
                this.m_restore_mode = false;
                this.m_start_anime_mode = false;
                this.m_restore_mode = false;
            }
            if (this._isNormalAnime())
            {
                input = new ValteRioInput();
            }
            this._updateNomralAnime();
            af_base.main(null);
            af_button_03.main(null);
            af_button_05.main(null);
            af_button_04.main(null);
            af_button_06.main(null);
            af_title.main(null);
            af_button_01.main(null);
            af_button_02.main(null);
            af_button_01_text.main(null);
            af_button_05_text.main(null);
            af_button_04_text.main(null);
            af_button_03_text.main(null);
            af_button_02_text.main(null);
            af_button_06_text.main(null);

            // Only the first button's touch area is checked; the other buttons and texts are
            // ticked with null input.
            if (this.af_button_01_touch.isTouchUp(input))
            {
                this.af_button_01_flag = true;
                ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
            }
        }
        /// <summary>
        /// Ends when af_anime runs backwards (MINUS, the closing slide) and reports end.
        /// </summary>
        public override bool isEnd()
        {
            bool flg = true;

            return this.af_anime.mode == (int)ValteRio.Math.Common.MOVE_STATE.MINUS && af_anime.end == flg;
        }
    }
   
	/// <summary>
	/// Replaced several times as the tutorial advances: texts 10 and 14 at start, 16 to 21 after
	/// the caution, and 15 when the dialog opens.
	/// </summary>
	private TutorialNaviObject m_navi;
	private FingerAnimObject m_finger;
    /// <summary>
    /// Non-null while the auto-formation dialog is open; while it is set, the editor gets no input.
    /// </summary>
    private T_AutoForceObject m_auto;
    /// <summary>
    /// Static so that endFunc in the nested dialog can assign it; the scene runs it and clears it
    /// when it ends.
    /// </summary>
    private static CautionObjectOk ok = null;
	/// <summary>
	/// Before the first frame, the editor's start animation is triggered and one in/out step is
	/// run.
	/// </summary>
	public TutorialForceBrigade(MenuScene manager):base()
	{
		m_finger = new FingerAnimObject(628, 410, -45);
		m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
			10,
			14
		}), false);
        m_edit = new T_ForceEidt();
        m_edit.init();
        m_edit._startAnimeStartFunc();
        m_edit._inOutAnimetion();
	}
	/// <summary>
	/// Supplies a ticket request and a next-tutorial request for step 5.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
            TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance,5, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}
	/// <summary>
	/// Handles the layers in a fixed order: navigator, caution, editor slide, then either the
	/// editor or the dialog. Each layer that is busy blanks the input for the layers after it.
	/// </summary>
	public override void main(ValteRioInput input)
	{
		if (!this.m_navi.getEndCheck())
		{
			this.m_navi.main(input);
            input = new ValteRioInput();
        }
        else
        {
            this.m_finger.main();
        }
        // When the caution closes, the navigator switches to texts 16 to 21 and the finger moves
        // to (360, 410); the input stays blank for the rest of that frame.
        if (ok != null)
        {
            ok.main(input);
            if (ok.isEnd())
            {
                ok = null;
                m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
			16,
			17,
            18,
            19,
            20,
            21,
		}), false);
                m_finger = new FingerAnimObject(360, 410, -45);
            }
            input = new ValteRioInput();
        }
        if (!m_edit._isInOutAnimetionEnd())
		{
			this.m_edit._inOutAnimetion();

            input = new ValteRioInput();
        }

        if (this.m_auto == null)
        {
            this.m_edit.main(input);
            // There is no return after the scene change, so the checks below still run on this
            // frame.
            if (this.m_edit.isEnd())
            {
                MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new TutorialTopWindow03(MenuScene.m_instance,0)
				});
            }
            // Takes over the dialog the editor just created, starts its slide, shows navigator
            // text 15 and points the finger at (250, 150).
            if (this.m_edit.auto != null)
            {
                this.m_auto = this.m_edit.auto;
                this.m_auto._inOutAnimetion();
                this.m_edit.auto = null;
                m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
			15
		}), true);
                m_finger = new FingerAnimObject(250,150, -45);
            }
        }
        else
        {
            this.m_auto.main(input);
            // endFunc runs the callback, which fills the slots and rebuilds the editor, and
            // creates the caution; the finger then moves to (360, 320).
            if (this.m_auto.isEnd())
            {
                this.m_auto.endFunc();
                this.m_auto = null;
                m_finger = new FingerAnimObject(360, 320, -45);
            }
        }
    }
	/// <summary>
	/// Draws back to front: home-base background, editor, and then, if open, the dialog over a
	/// full-screen quad after depth has been cleared across 720 by 480. The finger or the navigator
	/// comes next, and finally the caution with its own quad.
	/// </summary>
	public override void draw()
	{
        ValteRio2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()),
            0, 0, 360, 240,
            0, ValteRio.Math.Matrix44.createScale(2.0f, 2.0f, 1.0f) * ValteRio.Math.Matrix44.createTranslate(0, 0, 0),
             0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);
        m_edit.draw();
        ValteRio2DManager.sendBuffer();

        if (m_auto != null)
        {
            ValteRio2DManager.sendBuffer();
            ValteRio2DManager.clearDepth(0, 0, 720, 480, 100);
            ValteRio2DManager.drawSprite("", 0, 0, 720, 480, 0, Matrix44.identity(), 0, 0, 0, 0.75f, 0, 0, 1, 1);
            m_auto.draw();
        }

        if (this.m_navi.getEndCheck())
		{

            // The finger is not drawn here while the caution is open; it is drawn after the
            // caution instead, so it appears above it.
            if (ok == null)
            {
                m_finger.draw();
            }
		}
        else
        {
            ValteRio2DManager.sendBuffer();
            m_navi.draw();
        }
        if (ok != null)
        {
            ValteRio2DManager.sendBuffer();
            ValteRio2DManager.clearDepth(0, 0, 720, 480, 100);
            ValteRio2DManager.drawSprite("", 0, 0, 720, 480, 0, Matrix44.identity(), 0, 0, 0, 0.75f, 0, 0, 1, 1);
            ok.draw();
            m_finger.draw();
        }
	}
	/// <summary>
	/// No request is sent when returning to this scene.
	/// </summary>
	public override NetworkThreadObject[] returnConnect()
	{
		return null;
	}
}
