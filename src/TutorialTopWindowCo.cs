/*
 * Runs the last tutorial screen, which shows navigator text 95 over a copy of the home menu and
 * main window that cannot be operated. When the navigator ends, the window's exit animation is
 * started once, and after its three animations finish the tutorial-end request is sent. wait
 * blocks main while the request runs. Success sets next, so the following frame swaps in a real
 * MainWindow. An error only clears wait, so the request is sent again on the next frame.
 */
using System;
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
class TutorialTopWindowCo : MainWindow
{
	private TutorialNaviObject m_navi;
    
    private GMenu_T menu;
    private GMenu_MainWindow_T window;
    private bool wait;
    private bool next;
    private bool isticket;
    
    
    static NetworkThreadObject.connectSetup dez;
    public TutorialTopWindowCo(MenuScene manager,int unit_id)
		: base(manager, false, false)
	{
	}
	public override bool isDrawGuide()
	{
		return false;
	}
    /// <summary>
    /// Makes sure setEndMode runs only once, on the first frame after the navigator ends.
    /// </summary>
    private bool one = true;
	/// <summary>
	/// The navigator, menu and window are built here, and menu and window are each ticked once with
	/// empty input before the first draw.
	/// </summary>
	public override void init()
	{
		base.init();
		this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
			95
		}), false);
        menu = new GMenu_T();
        menu.init();
        window = new GMenu_MainWindow_T();
        window.init();
        menu.main(new ValteRioInput());
        window.main(new ValteRioInput());

        MenuScene.m_instance.on_menu = false;
	}
    
	public override void main(ValteRioInput input)
	{
        // True while the tutorial-end request is running; nothing is updated until its success or
        // error callback clears it.
        if (this.wait)
        {
            return;
        }
        if (this.next)
        {
            this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
			{
				new MainWindow(this.m_manager, false, false)
			});
            return;
        }
        if (!this.m_navi.getEndCheck())
		{
			this.m_navi.main(input);
		}
        else
        {
            if (one)
            {
                window.setEndMode();
                one = false;
            }
        }
		
        // Both are ticked every frame; GMenu_T ignores the input it receives, and
        // GMenu_MainWindow_T's main does not read it.
        menu.main(input);
        window.main(input);

        // The request starts only after the navigator has ended and all three exit animations of
        // the window have finished.
        if (!m_navi.getEndCheck())
            return;
        if (!window.isEnd())
            return;

        if (!this.next)
        {

            this.m_manager.connectStart(new NetworkThreadObject[] {LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			this.createTutorialEndThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)});
            this.wait = true;
            this.next = false;
            return;
        }
    }
    /// <summary>
    /// Always ticks the base menu with empty input, so the menu animates but cannot be operated.
    /// </summary>
    private class GMenu_T : G_Menu
    {
        public GMenu_T() : base() { }
        public override void main(ValteRioInput input)
        {
            base.main(new ValteRioInput());
            return;
        }
    }
    private class GMenu_MainWindow_T : GMenu_MainWindow
    {
        public GMenu_MainWindow_T() : base(false) { }
        /// <summary>
        /// Returns true only after setEndMode, once the end flags of the gp, base and lower
        /// animations are all set.
        /// </summary>
        public override bool isEnd()
        {
            if (m_endMode)
            {
                if (mw_gpAnime.end && mw_baseAnime.end && mw_lowerAnime.end)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sets all three animations to mode 1 and clears their end flags, so isEnd waits for the
        /// new run; inoutWait lets main update them.
        /// </summary>
        public override void setEndMode()
        {

            this.inoutWait = true;
            m_endMode = true;
            mw_gpAnime.mode = mw_baseAnime.mode = mw_lowerAnime.mode = 1;
            mw_gpAnime.end = mw_baseAnime.end = mw_lowerAnime.end = false;
        }
        /// <summary>
        /// Copies user values into the window's text fields every frame and ticks each part with
        /// null input, without any touch handling.
        /// </summary>
        public override void main(ValteRioInput input)
        {
            bool flg = true;
            mw_lvtext.text = GlobalDatas.m_userdata.m_colonyLevel.ToString();
            mw_gp.text = GlobalDatas.m_userdata.m_money.ToString();
            mw_capital.text = GlobalDatas.m_userdata.m_capital.ToString();
            mw_gcoloNum.text = GlobalDatas.m_userdata.m_coliseum.ToString();
            mw_FreeTiket.text = GlobalDatas.m_userdata.m_free_ticket.ToString();
            mw_GoldTiket.text = GlobalDatas.m_userdata.m_gold_ticket.ToString();
            mw_PraTiket.text = GlobalDatas.m_userdata.platinum_ticket.ToString();
            // The current point is cast to int, so 12.7 with a maximum of 50 shows as "12/50".
            mw_questENText.text = ((int)GlobalDatas.m_userdata.LoaclPoint).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN.ToString();
            mw_questENText_BG.text = mw_questENText.text;

            if (this.inoutWait)
            {
                mw_gpAnime.update();
                mw_baseAnime.update();
                mw_lowerAnime.update();
                // inoutWait is cleared only when all three animations report their end.
                if (mw_gpAnime.isEnd() && mw_baseAnime.isEnd() && mw_lowerAnime.isEnd())
                {
                    this.inoutWait = false;
                }
            }
            if (mw_MenuOpenFlag) mw_MenuOpen.main(null);
            if (mw_MenuCloseFlag) mw_MenuClose.main(null);
            mainWindow_Tiket.main(null);
            mw_Gasha.main(null);
            mw_Gcolo.main(null);
            mw_Force.main(null);
            mw_Develop.main(null);
            mw_CommentBer.main(null);
            mw_Quest.main(null);
            mw_BaseLv01.main(null);
            mw_GP_CAP.main(null);

            mainWindow_Gauge.main(null);
            mainWindow_BaseLv02.main(null);
            mw_EN.main(null);

            // The EN gauge width is LoaclPoint divided by m_maxEN, both read from m_backupdata.
            mw_EN.scale.x = GlobalDatas.m_backupdata.LoaclPoint / GlobalDatas.m_backupdata.m_maxEN;
            mw_CommentBase.main(null);
            mw_SpeedInfo.main(null);
        }


    }
	
	/// <summary>
	/// The background, window and menu are always drawn; the navigator is drawn after a buffer
	/// flush only while it is still active.
	/// </summary>
	public override void draw()
	{
        ValteRio2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()),
            0, 0, 360, 240,
            0, ValteRio.Math.Matrix44.createScale(2.0f, 2.0f, 1.0f) * ValteRio.Math.Matrix44.createTranslate(0, 0, 0),
             0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);
        window.draw();
        menu.draw();
        if (this.m_navi.getEndCheck())
        {
            return;
        }
        ValteRio2DManager.sendBuffer();
        if(this.m_navi.getTextNoNow() == 4)
        {
            m_navi.m_noAlpha = true;
        }
        else
        {
            m_navi.m_noAlpha = true;
        }
        m_navi.draw();
	}
    /// <summary>
    /// Supplies a ticket request and a next-tutorial request for step 1.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[]
		{
            LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
            TutorialMenuScene.createNextTutorialThread(this.m_manager,1, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
    }
    public override NetworkThreadObject[] returnConnect()
    {
        return null;
    }

    /// <summary>
    /// Builds the tutorial-end request from the stored user and ticket ids with flag 1. On success
    /// it deletes the stored ticket id, clears wait and sets next; on error it only clears wait.
    /// </summary>
    private NetworkThreadObject createTutorialEndThread(bool dummy = true)
    {
        return new NetworkThreadObject(delegate()
        {
            return new PrilaLio.GameConnectProt.tutorial_end_colosseum_Q
            {
                user_id = LocalSaveData.getUserID(),
                ticket_id = LocalSaveData.getTicketID(),
                flag = 1
            };
        }, m_manager.createSuccessCall(delegate(GssProtocolBase r)
        {
            LocalSaveData.deleteTicketID();
            this.wait = false;
            this.next = true;
        }), m_manager.createErrorCall(delegate()
        {
            this.wait = false;
        }), dummy);
    }
}
