/*
 * Home-screen tutorial step opened by TutorialGasha, with the finger prompt on the force button.
 * It shows navigation text ids 5 to 9. Once the window's force touch effect ends, it replaces
 * itself with TutorialForceBrigade. Real input reaches the window only after the navigation text
 * ends, and the menu never receives real input.
 */
using UnityEngine;
using ValteRio.Math;

internal class TutorialTopWindow02 : MenuScene.MenuSubScene
{
	private FingerAnimObject m_finger;

	//チュートリアルネナビクラス
	private TutorialNaviObject m_navi;
	private TutorialTopWindow02.GMenu_T menu;
	private TutorialTopWindow02.GMenu_MainWindow_T window;

	/// <summary>
	/// The finger and navigation text are created here, but the menu and window are created in
	/// init, so main and draw rely on init having run.
	/// </summary>
	public TutorialTopWindow02(MenuScene manager, int unit_id)
	{
		this.m_finger = new FingerAnimObject(220f, 420f, -45f);
		this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]
		{
			5,
			6,
			7,
			8,
			9
		}), false);
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override void init()
	{
		this.menu = new TutorialTopWindow02.GMenu_T();
		this.menu.init();
		this.window = new TutorialTopWindow02.GMenu_MainWindow_T();
		this.window.init();
		// One update with an empty input fills in the window texts before the first draw.
		this.menu.main(new ValteRioInput());
		this.window.main(new ValteRioInput());
		MenuScene.m_instance.on_menu = false;
	}

	public override void main(ValteRioInput input)
	{
		if (!this.m_navi.getEndCheck())
		{
			this.m_navi.main(input);
		}
		// While the navigation text is still running, the widgets get a blank input, so the force
		// button cannot be tapped early.
		if (!this.m_navi.getEndCheck())
		{
			input = new ValteRioInput();
		}
		this.menu.main(input);
		this.window.main(input);
		this.m_finger.main();
		// The window calls setEndMode after its force touch effect ends. isEnd is checked here
		// every frame.
		if (this.window.isEnd())
		{
			MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
			{
				new TutorialForceBrigade(MenuScene.m_instance)
			});
		}
	}

	public override void draw()
	{
		// The background is drawn first so the window, menu, finger and navigation text layer over
		// it.
		ValteRio2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0f, 0f, 360f, 240f, 0f, Matrix44.createScale(2f, 2f, 1f) * Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		this.window.draw();
		this.menu.draw();
		if (this.m_navi.getEndCheck())
		{
			// The finger shows only after the navigation text ends and is hidden once the window
			// is in end mode.
			if (!this.window.isEndMode())
			{
				this.m_finger.draw();
			}
		}
		else
		{
			ValteRio2DManager.sendBuffer();
			this.m_navi.draw();
		}
	}

	/// <summary>
	/// Requests a ticket, then reports tutorial progress step 3.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance, 3, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}

	/// <summary>
	/// No requests are made for returnConnect.
	/// </summary>
	public override NetworkThreadObject[] returnConnect()
	{
		return null;
	}

	private class GMenu_T : G_Menu
	{
		public GMenu_T()
		{
		}

		/// <summary>
		/// Passes an empty input every frame, so the home menu never reacts to touches in this
		/// step.
		/// </summary>
		public override void main(ValteRioInput input)
		{
			base.main(new ValteRioInput());
		}
	}

	private class GMenu_MainWindow_T : GMenu_MainWindow
	{
		public GMenu_MainWindow_T() : base(false)
		{
		}

		/// <summary>
		/// Refreshes the status texts and steps every widget with null input, so the force button
		/// is the only touch handled.
		/// </summary>
		public override void main(ValteRioInput input)
		{
			bool touchFlag = true;
			this.mw_lvtext.text = GlobalDatas.m_userdata.m_colonyLevel.ToString();
			this.mw_gp.text = GlobalDatas.m_userdata.m_money.ToString();
			this.mw_capital.text = GlobalDatas.m_userdata.m_capital.ToString();
			this.mw_gcoloNum.text = GlobalDatas.m_userdata.m_coliseum.ToString();
			this.mw_FreeTiket.text = GlobalDatas.m_userdata.m_free_ticket.ToString();
			this.mw_GoldTiket.text = GlobalDatas.m_userdata.m_gold_ticket.ToString();
			this.mw_PraTiket.text = GlobalDatas.m_userdata.platinum_ticket.ToString();
			// The energy text truncates LoaclPoint to an integer. For example, 7.9 with m_maxEN 20
			// shows "7/20".
			this.mw_questENText.text = ((int)GlobalDatas.m_userdata.LoaclPoint).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN;
			this.mw_questENText_BG.text = this.mw_questENText.text;
			if (this.inoutWait)
			{
				this.mw_gpAnime.update();
				this.mw_baseAnime.update();
				this.mw_lowerAnime.update();
				if (this.mw_gpAnime.isEnd() && this.mw_baseAnime.isEnd() && this.mw_lowerAnime.isEnd())
				{
					this.inoutWait = false;
				}
			}
			if (this.mw_MenuOpenFlag)
			{
				this.mw_MenuOpen.main(null);
			}
			if (this.mw_MenuCloseFlag)
			{
				this.mw_MenuClose.main(null);
			}
			this.mainWindow_Tiket.main(null);
			this.mw_Gasha.main(null);
			this.mw_Gcolo.main(null);
			this.mw_Force.main(null);
			this.mw_Develop.main(null);
			this.mw_CommentBer.main(null);
			this.mw_Quest.main(null);
			this.mw_BaseLv01.main(null);
			this.mw_GP_CAP.main(null);
			this.mainWindow_Gauge.main(null);
			this.mainWindow_BaseLv02.main(null);
			this.mw_EN.main(null);
			this.mw_EN.scale.x = GlobalDatas.m_backupdata.LoaclPoint / GlobalDatas.m_backupdata.m_maxEN;
			this.mw_CommentBase.main(null);
			this.mw_SpeedInfo.main(null);
			// When the force touch effect ends, it is reset, waitAnime is cleared, and end mode is
			// set.
			if (this.mw_ForceTouchFlag)
			{
				this.mw_ForceTouchEffect.main(null);
				if (this.mw_ForceTouchEffect.isEnd())
				{
					this.mw_ForceTouchFlag = false;
					this.mw_ForceTouchEffect.reset();
					this.waitAnime = false;
					this.setEndMode();
				}
			}
			// A tap is taken only when no effect is running and the slide-in animations have
			// finished.
			if (!this.waitAnime && !this.inoutWait && touchFlag && this.mw_ForceTouch.isTouchUp(input))
			{
				this.mw_ForceTouchFlag = true;
				this.waitAnime = true;
				ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			}
		}
	}
}
