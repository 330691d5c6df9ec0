/*
 * Runs and draws the global menu layer each frame for whichever sub-scene MenuScene stores in
 * m_scene. setup_mainwindow records the current scene as the base top. While that scene is
 * current, main feeds input to GMenu_MainWindow, and a choice made there or in the GMenu_MainMenu
 * list goes through startEnd. startEnd records m_next, fires m_endCallback and jumps at once only
 * when the window reports isJump. Off the base top, a list choice calls jump directly, and the
 * back button or back key goes to the GGene object manager before the scene may be popped.
 */
using UnityEngine;

/// <summary>
/// グローバルメニュー. MenuScene の on_menu の間、一番上のシーンの後で動かして描く.
/// 基地トップ(setup_mainwindow したシーン)では GMenu_MainWindow を、どこでも右下のメニューボタンと
/// その一覧(GMenu_MainMenu)を持ち、押された画面へ移る
/// </summary>
public class G_Menu
{
	//プレゼントがある(基地トップの通信で更新)
	public static bool isPresent;
	//フレンド申請がある
	public static bool isFriendRequest;

	/// <summary>
	/// 基地トップのボタンで退場を始めた時に呼ぶ
	/// </summary>
	public MenuScene.addCallback m_endCallback;
	//一覧を開いている
	public bool isgm_mainMenu_ON;

	//MenuScene が毎フレーム入れる
	public MenuScene.MenuSubScene m_scene;
	public bool m_backMode;
	public bool m_shadow;

	/// <summary>
	/// Null until setup_mainwindow runs; isHome, isMainWindow and isEndMode all return false while
	/// it is null.
	/// </summary>
	protected GMenu_MainWindow m_mainWindow;
	/// <summary>
	/// The scene that was current when setup_mainwindow ran; isHome compares m_scene against it by
	/// reference, so only that same object counts as home.
	/// </summary>
	protected MenuScene.MenuSubScene m_mainScene;
	protected GMenu_MainMenu m_mainMenu = new GMenu_MainMenu();
	// 基地トップでは右下、ほかの画面では(右下の戻るボタンと重ならないよう)右上
	protected ValteRioTouchButton m_menuButton = createButton(625, 395, "MENU");
	protected ValteRioTouchButton m_backButton = createButton(540, 4, "回去");
	//退場後に移る先
	GMenu_MainMenu.BUTTON m_next = GMenu_MainMenu.BUTTON.MAX;

	public G_Menu()
	{
	}

	static ValteRioTouchButton createButton(float x, float y, string text)
	{
		ValteRioTouchButton button = new ValteRioTouchButton();
		button.Pos.Set(x, y, -20);
		button.Width = 84;
		button.Height = 40;
		button.base_x = 0;
		button.base_y = 0;
		button.Text = text;
		button.m_touchSe = 4;
		return button;
	}

	public void init()
	{
		isgm_mainMenu_ON = false;
		m_next = GMenu_MainMenu.BUTTON.MAX;
	}

	/// <summary>
	/// 基地トップのメニューを(作り直して)出す. m_scene のシーンが基地トップになる
	/// </summary>
	public void setup_mainwindow()
	{
		m_mainScene = m_scene;
		m_mainWindow = new GMenu_MainWindow(true);
		m_mainWindow.init();
		init();
	}

	bool isHome()
	{
		return m_mainWindow != null && m_scene == m_mainScene;
	}

	public bool isMainWindow()
	{
		return m_mainWindow != null;
	}

	public bool isEndMode()
	{
		return m_mainWindow != null && m_mainWindow.isEndMode();
	}

	public bool isMenuObject()
	{
		return isgm_mainMenu_ON;
	}

	/// <summary>
	/// 基地トップで何も開いていない時に戻るキー(タイトルへ戻るかを聞く)
	/// </summary>
	public bool isFlick()
	{
		return isHome() && !isgm_mainMenu_ON && !isGGeneObject() && !m_mainWindow.isEndMode() && Input.GetKeyDown(KeyCode.Escape);
	}

	public virtual void main(ValteRioInput input)
	{
		bool home = isHome();
		if (home)
		{
			m_menuButton.Pos.Set(625, 395, -20);
		}
		else
		{
			m_menuButton.Pos.Set(632, 4, -20);
		}
		if (home)
		{
			// While the list is open the window gets an empty input, so taps meant for the list do
			// not also reach the base top behind it.
			m_mainWindow.main(isgm_mainMenu_ON ? new ValteRioInput() : input);
			// The window chose a screen by itself, so its NEXT value is converted and the exit
			// begins. startEnd moves m_next off MAX, so later frames of the same exit do not call
			// it again.
			if (m_mainWindow.isEndMode() && m_next == GMenu_MainMenu.BUTTON.MAX)
			{
				startEnd(toButton(m_mainWindow.m_next));
			}
			// Once the window is exiting, the list and the menu button are ignored for the rest of
			// its animation.
			if (m_mainWindow.isEndMode())
			{
				return;
			}
		}
		if (isgm_mainMenu_ON)
		{
			GMenu_MainMenu.BUTTON button = m_mainMenu.main(input);
			// Any choice, the back key or a second tap on the menu button closes the list.
			// Clearing backKey keeps the scene underneath from also treating that key press as
			// back.
			if (button != GMenu_MainMenu.BUTTON.MAX || input.isBackKey() || m_menuButton.isTouchUp(input))
			{
				openMenu(false);
				input.backKey = false;
			}
			// Choosing the base top while already there only closes the list.
			if (button == GMenu_MainMenu.BUTTON.BASE && home)
			{
				return;
			}
			if (button != GMenu_MainMenu.BUTTON.MAX)
			{
				if (home)
				{
					// 基地トップのボタンと同じく退場してから
					m_mainWindow.setEndMode();
					startEnd(button);
				}
				else
				{
					jump(button);
				}
			}
			return;
		}
		// Screens that hide the footer also turn off the menu and back buttons.
		if (m_scene != null && !m_scene.isDrawFooter())
		{
			return;
		}
		if (m_menuButton.isTouchUp(input))
		{
			openMenu(true);
		}
		else if (isBack() && (m_backButton.isTouchUp(input) || (isGGeneObject() && input.isBackKey())))
		{
			// 一番上の GGene オブジェクトがあればそれを戻す. 戻るキーだけならシーンは自分で戻る
			if (MenuScene.m_instance.m_ggeneObjManager.backFunc(m_scene.GetHashCode()))
			{
				// popScene runs only when backFunc returns true for this scene's hash; either way
				// backKey is cleared below, so the key is used up here.
				MenuScene.m_instance.popScene();
			}
			input.backKey = false;
		}
	}

	bool isGGeneObject()
	{
		return m_scene != null && MenuScene.m_instance.isGGeneCodeObject(m_scene.GetHashCode());
	}

	/// <summary>
	/// 戻るボタンを出すか. 戻るモードか、シーンの上に GGene オブジェクト(ウィンドウ)がある時
	/// </summary>
	bool isBack()
	{
		return !isHome() && m_scene != null && (m_backMode || isGGeneObject());
	}

	void openMenu(bool open)
	{
		isgm_mainMenu_ON = open;
		if (isHome())
		{
			m_mainWindow.mw_MenuOpenFlag = open;
			m_mainWindow.mw_MenuCloseFlag = !open;
			(open ? m_mainWindow.mw_MenuOpen : m_mainWindow.mw_MenuClose).reset();
		}
	}

	/// <summary>
	/// 基地トップの退場を始める. 画面の変更は MenuScene が基地トップの子の退場(m_endAnimeCallback)を待つ
	/// </summary>
	void startEnd(GMenu_MainMenu.BUTTON next)
	{
		m_next = next;
		if (m_endCallback != null)
		{
			m_endCallback();
		}
		// When the window is not in jump mode, no screen change happens here and m_next keeps the
		// target.
		if (m_mainWindow.isJump())
		{
			jump(next);
		}
	}

	/// <summary>
	/// Maps the five window destinations one to one; any other NEXT value falls back to BASE.
	/// </summary>
	static GMenu_MainMenu.BUTTON toButton(GMenu_MainWindow.NEXT next)
	{
		switch (next)
		{
		case GMenu_MainWindow.NEXT.GASHA: return GMenu_MainMenu.BUTTON.GASHA;
		case GMenu_MainWindow.NEXT.GCOLO: return GMenu_MainMenu.BUTTON.GCOLO;
		case GMenu_MainWindow.NEXT.FORCE: return GMenu_MainMenu.BUTTON.FORCE;
		case GMenu_MainWindow.NEXT.DEVELOP: return GMenu_MainMenu.BUTTON.DEVELOP;
		case GMenu_MainWindow.NEXT.QUEST: return GMenu_MainMenu.BUTTON.QUEST;
		}
		return GMenu_MainMenu.BUTTON.BASE;
	}

	/// <summary>
	/// 基地トップからは上に積み、ほかの画面からは基地トップを下にして積み直す
	/// </summary>
	void jump(GMenu_MainMenu.BUTTON button)
	{
		MenuScene m = MenuScene.m_instance;
		MenuScene.MenuSubScene next = null;
		switch (button)
		{
		case GMenu_MainMenu.BUTTON.QUEST: next = new QuestSelectScene(m); break;
		case GMenu_MainMenu.BUTTON.FORCE: next = new ForceWindow(m); break;
		case GMenu_MainMenu.BUTTON.DEVELOP: next = new DevelopWindow(m); break;
		case GMenu_MainMenu.BUTTON.GASHA: next = new WebMenu(false, m, NetworkConnectList.GASHA); break;
		case GMenu_MainMenu.BUTTON.GCOLO: next = new ColiseumMain(m); break;
		case GMenu_MainMenu.BUTTON.SHOP: next = new ShopWindow2(m); break;
		case GMenu_MainMenu.BUTTON.ETC: next = new EtceteraWindow(m); break;
		}
		if (isHome())
		{
			m.addSubScene(next);
		}
		else
		{
			m.clearAddScene(new MainWindow(m, false), next);
		}
	}

	public void draw()
	{
		bool home = isHome();
		if (m_shadow)
		{
			ValteRio2DManager.drawSprite(string.Empty, 0, 0, 720, 480, -10, 0, 0, 0, 0.5f, 0, 0, 1, 1);
		}
		if (home)
		{
			m_mainWindow.draw();
		}
		else if (m_scene != null && m_scene.isDrawEN())
		{
			// Shows LoaclPoint cut down to an int against the maximum, so 12.7 of 50 reads EN
			// 12/50, right-aligned near the top right.
			ValteRio2DManager.drawText("EN " + ((int)GlobalDatas.m_userdata.LoaclPoint) + "/" + GlobalDatas.m_userdata.m_maxEN, 716, 48, -20, Color.white, 12, 12, TextAnchor.UpperRight);
		}
		if (m_scene != null && m_scene.isDrawGuide())
		{
			string guide = MenuScene.m_instance.m_ggeneObjManager.getGuidanceText(m_scene.GetHashCode());
			if (guide != null)
			{
				ValteRio2DManager.drawText(guide, 360, 470, -20, Color.white, 10, 10, TextAnchor.LowerCenter);
			}
		}
		// While the base top is exiting, the list, menu button and back button are not drawn,
		// which matches main ignoring them.
		if (home && m_mainWindow.isEndMode())
		{
			return;
		}
		if (isgm_mainMenu_ON)
		{
			m_mainMenu.draw();
		}
		// The menu button stays visible while the list is open even if the scene hides its footer,
		// because tapping it again closes the list.
		if (isgm_mainMenu_ON || m_scene == null || m_scene.isDrawFooter())
		{
			m_menuButton.draw();
			if (isPresent || isFriendRequest)
			{
				// The NEW badge is placed from the button's current position, so it follows the
				// button between its two spots.
				ValteRio2DManager.drawText("NEW", m_menuButton.Pos.x + 80, m_menuButton.Pos.y + 2, -21, Color.yellow, 8, 8, TextAnchor.UpperRight);
			}
			if (isBack())
			{
				m_backButton.draw();
			}
		}
	}
}
