/*
 * Opens the tutorial on the home screen after checking whether the player's data can run it. init
 * stores check_state's result, builds a home menu and main window with locked-down input, and
 * primes both with an empty input. If the check fails, main sends a tutorial-end request and
 * waits, and on success replaces itself with LoadSaveDataScene. Otherwise the navigation text
 * runs, the player taps the gasha button, and the window's end mode moves on to TutorialGasha. The
 * wait and return_top flags are written by the network callbacks and read by main and draw.
 */
using System;
using UnityEngine;
using PrilaLio.GameConnect;
using PrilaLio;
using ValteRio.Math;

internal class TutorialTopWindow01 : MenuScene.MenuSubScene
{
	private FingerAnimObject m_finger;

	//チュートリアルネナビクラス
	private TutorialNaviObject m_navi;

	//必要キャラが揃ってるかどうか
	private bool flag_error;

	/// <summary>
	/// Set while the tutorial-end request is in flight so main does nothing. Either callback clears
	/// it.
	/// </summary>
	private bool wait;
	/// <summary>
	/// Set by the success callback. main then switches to LoadSaveDataScene, and draw stops
	/// drawing.
	/// </summary>
	private bool return_top;
	private TutorialTopWindow01.GMenu_T menu;
	private TutorialTopWindow01.GMenu_MainWindow_T window;

	private static NetworkThreadObject.connectSetup s_connectSetup;

	/// <summary>
	/// Fields are created in init, not here, so main and draw need init to have run first.
	/// </summary>
	public TutorialTopWindow01(MenuScene manager, int unit_id)
	{
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// Returns true when the tutorial can run. One of three unit ids must be owned, plus two more
	/// units and one ship. Two characters must be owned in one of two ids each, plus two more
	/// characters. No tutorial save file may mark this user as finished.
	/// </summary>
	public bool check_state()
	{
		try
		{
			string text = this.searchUnit(30000102, new string[0]);
			if (text == "-1")
			{
				text = this.searchUnit(30009301, new string[0]);
			}
			if (text == "-1")
			{
				text = this.searchUnit(30017001, new string[0]);
			}
			if (text == "-1")
			{
				return false;
			}
			if (this.searchUnit(30016703, new string[0]) == "-1")
			{
				return false;
			}
			if (this.searchUnit(30016602, new string[0]) == "-1")
			{
				return false;
			}
			if (this.searchShip(20003501, new string[0]) == "-1")
			{
				return false;
			}
			string text2 = this.searchChara(40013402, new string[0]);
			if (text2 == "-1")
			{
				// If the first character id is missing, the fallback's item id is written into
				// formation 0 slot 0 CharNumber before it is checked, so "-1" can be stored there.
				text2 = GlobalDatas.m_userdata.m_force[0][0].CharNumber = this.searchChara(40013401, new string[0]);
				if (text2 == "-1")
				{
					return false;
				}
			}
			if (this.searchChara(40013501, new string[0]) == "-1")
			{
				return false;
			}
			string text3 = this.searchChara(40013602, new string[0]);
			if (text3 == "-1")
			{
				text3 = this.searchChara(40013601, new string[0]);
				if (text3 == "-1")
				{
					return false;
				}
			}
			if (this.searchChara(40014401, new string[0]) == "-1")
			{
				return false;
			}
		}
		catch (System.Exception)
		{
		}
		// The file is decrypted and read as a 4-byte user id in the platform byte order, followed
		// by one flag byte. A match with the current user and a flag of 1 makes the check fail.
		if (FileLoader.isFile(GameResourcesRoot.TUTORIAL_SAVE_FILE_PATH))
		{
			byte[] buf = FileLoader.loadFile3Des(GameResourcesRoot.TUTORIAL_SAVE_FILE_PATH);
			int num = BitConverter.ToInt32(buf, 0);
			byte b = buf[4];
			if (num == LocalSaveData.getUserID() && b == 1)
			{
				return false;
			}
		}
		return true;
	}

	public override void init()
	{
		base.init();
		this.m_finger = new FingerAnimObject(360f, 420f, -45f);
		// Navigation text ids 1 to 4.
		this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]
		{
			1,
			2,
			3,
			4
		}), false);
		// true means the tutorial may proceed. false makes main send the end request instead.
		this.flag_error = this.check_state();
		this.menu = new TutorialTopWindow01.GMenu_T();
		this.menu.init();
		this.window = new TutorialTopWindow01.GMenu_MainWindow_T();
		this.window.init();
		// One update with an empty input fills in the window texts before the first draw.
		this.menu.main(new ValteRioInput());
		this.window.main(new ValteRioInput());
		MenuScene.m_instance.on_menu = false;
	}

	public override void main(ValteRioInput input)
	{
		if (this.wait)
		{
			return;
		}
		if (this.return_top)
		{
			MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
			{
				new LoadSaveDataScene(MenuScene.m_instance, null)
			});
			return;
		}
		// The end request is queued once because wait is set right after. main then returns early
		// until a callback clears wait.
		if (!this.flag_error)
		{
			MenuScene.m_instance.connectStart(new NetworkThreadObject[]
			{
				LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
				this.createTutorialEndThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE)
			});
			this.wait = true;
			return;
		}
		if (!this.m_navi.getEndCheck())
		{
			this.m_navi.main(input);
		}
		// While the navigation text is still running, the menu and window get a blank input, so
		// the gasha button cannot be pressed behind the text.
		if (!this.m_navi.getEndCheck())
		{
			input = new ValteRioInput();
		}
		this.menu.main(input);
		this.window.main(input);
		this.m_finger.main();
		// The window's main calls setEndMode once the gasha touch effect ends. isEnd is checked
		// here every frame.
		if (this.window.isEnd())
		{
			MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
			{
				new TutorialGasha(MenuScene.m_instance, "http://203.0.113.30/~tutorial/gasha_dummey.html")
			});
			ValteRioDebugLogSystem.debugLogWarning("end mode");
		}
	}

	public override void draw()
	{
		// Nothing is drawn while the check has failed or the switch to LoadSaveDataScene is
		// pending.
		if (!this.flag_error)
		{
			return;
		}
		if (this.return_top)
		{
			return;
		}
		// The home-base art is drawn first so the window, menu, finger and navigation text layer
		// over it.
		ValteRio2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0f, 0f, 360f, 240f, 0f, Matrix44.createScale(2f, 2f, 1f) * Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f, false, false);
		this.window.draw();
		this.menu.draw();
		if (this.m_navi.getEndCheck())
		{
			// The finger prompt shows only after the navigation text ends and disappears once the
			// window enters end mode.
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
	/// Requests a ticket, then reports tutorial progress step 1.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			//チュートリアルを進める
			TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance, 1, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}

	/// <summary>
	/// No requests are made for returnConnect.
	/// </summary>
	public override NetworkThreadObject[] returnConnect()
	{
		return null;
	}

	/// <summary>
	/// Returns the item_id of the first owned unit with this id whose item_id is not in des, or
	/// "-1" if there is none. Callers here pass an empty des, so the first id match wins.
	/// </summary>
	public string searchUnit(int id, params string[] des)
	{
		for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_units[i].id == id)
			{
				bool flag = false;
				if (des != null)
				{
					for (int j = 0; j < des.Length; j++)
					{
						if (des[j] == GlobalDatas.m_userdata.m_units[i].item_id)
						{
							flag = true;
							break;
						}
					}
				}
				if (flag)
				{
					continue;
				}
				return GlobalDatas.m_userdata.m_units[i].item_id;
			}
		}
		return "-1";
	}

	/// <summary>
	/// Same search as searchUnit, over the ship list.
	/// </summary>
	public string searchShip(int id, params string[] des)
	{
		for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_ships[i].id == id)
			{
				bool flag = false;
				if (des != null)
				{
					for (int j = 0; j < des.Length; j++)
					{
						if (des[j] == GlobalDatas.m_userdata.m_ships[i].item_id)
						{
							flag = true;
							break;
						}
					}
				}
				if (flag)
				{
					continue;
				}
				return GlobalDatas.m_userdata.m_ships[i].item_id;
			}
		}
		return "-1";
	}

	/// <summary>
	/// Same search as searchUnit, over the character list.
	/// </summary>
	public string searchChara(int id, params string[] des)
	{
		for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_chars[i].id == id)
			{
				bool flag = false;
				if (des != null)
				{
					for (int j = 0; j < des.Length; j++)
					{
						if (des[j] == GlobalDatas.m_userdata.m_chars[i].item_id)
						{
							flag = true;
							break;
						}
					}
				}
				if (flag)
				{
					continue;
				}
				return GlobalDatas.m_userdata.m_chars[i].item_id;
			}
		}
		return "-1";
	}

	/// <summary>
	/// Builds a tutorial-end request with flag 1 and the current user and ticket ids, and sets
	/// ticket_error_skip on it. On success the ticket id is deleted and return_top is set. On error
	/// only wait is cleared; because flag_error stays false, the next main call queues the request
	/// again.
	/// </summary>
	private NetworkThreadObject createTutorialEndThread(bool dummy = true)
	{
		return new NetworkThreadObject(delegate
		{
			return new PrilaLio.GameConnectProt.tutorial_end_Q
			{
				user_id = LocalSaveData.getUserID(),
				ticket_id = LocalSaveData.getTicketID(),
				flag = 1
			};
		}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			LocalSaveData.deleteTicketID();
			this.wait = false;
			this.return_top = true;
		}), MenuScene.m_instance.createErrorCall(delegate()
		{
			this.wait = false;
		}), dummy, 200, 0, false, string.Empty)
		{
			ticket_error_skip = true
		};
	}

	/// <summary>
	/// Home menu that ignores touches: it passes an empty input to G_Menu every frame.
	/// </summary>
	private class GMenu_T : G_Menu
	{
		public GMenu_T()
		{
		}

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
		/// Refreshes the status texts from user data and steps every widget with null input, so the
		/// only touch this window handles is the gasha button.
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
			// The energy text truncates LoaclPoint to an integer. For example, 12.7 with m_maxEN
			// 30 shows "12/30".
			this.mw_questENText.text = ((int)GlobalDatas.m_userdata.LoaclPoint).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN;
			this.mw_questENText_BG.text = this.mw_questENText.text;
			// inoutWait stays set until all three slide animations finish.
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
			// When the touch effect ends, it is reset and the window enters end mode. waitAnime is
			// left true, so no second tap is accepted.
			if (this.mw_GashaTouchFlag)
			{
				this.mw_gashaTouchEffect.main(null);
				if (this.mw_gashaTouchEffect.isEnd())
				{
					this.mw_GashaTouchFlag = false;
					this.mw_gashaTouchEffect.reset();
					this.waitAnime = false;
					this.waitAnime = true;
					this.setEndMode();
				}
			}
			// A tap starts the effect only when no effect is running. Unlike the later home steps,
			// inoutWait is not checked here.
			if (!this.waitAnime && touchFlag && this.mw_GashaTouch.isTouchUp(input))
			{
				this.mw_GashaTouchFlag = true;
				ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
				this.waitAnime = true;
			}
		}
	}
}
