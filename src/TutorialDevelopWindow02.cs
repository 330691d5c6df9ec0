/*
 * Runs one tutorial step of the development menu. init builds the background, the menu buttons, a
 * back button and three side buttons, then queues tutorial text. main first lets the text panel
 * take all input; once the text ends, a finger animation appears and only the button at
 * m_active_no responds. Releasing that button plays a selection animation, and when it finishes
 * the menu hands off to TutorialDelelopDevelopListTop01. draw layers the panel and the finger over
 * the base window.
 */
using UnityEngine;

class TutorialDevelopWindow02 : DevelopWindow
{
	/// <summary>
	/// Non-null while the tutorial text is showing; main sets it to null when the text ends, which
	/// switches the step to its touch phase.
	/// </summary>
	private TutorialNaviObject m_naviObj  = null;
	/// <summary>
	/// Stays null until the text panel ends, so the finger is only drawn during the touch phase.
	/// </summary>
	private FingerAnimObject m_finger = null;
	/// <summary>
	/// Set when the guided button is released; from then on main waits on m_touch_select_anim
	/// instead of polling the button.
	/// </summary>
	private bool m_anim_end = false;
	/// <summary>
	/// Index of the only button main polls; nothing here changes it from 0, so the first entry of
	/// m_buttonObjects is the guided one.
	/// </summary>
	private byte m_active_no = 0;

	public TutorialDevelopWindow02(MenuScene manager) : base(manager)
    {
		m_active_no = 0;
    }
	
	#region オーバーライド
	/// <summary>
	/// Returns two threads, a ticket fetch and a next-tutorial request with step value 18, both
	/// using the title dummy-connect setting.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(m_manager, 18, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
		};
	}

	public override bool isDrawGuide()
	{
		return false;
	}
	#endregion
	
	/**
	 *初期化
	 */
	public override void init()
	{
		// Called before any objects are built, so init starts from a reset window.
		restart();
		
		m_back_obj = new SpriteAnimeObject();
		m_back_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
		m_back_obj.ChangeSeq(1);
		m_back_obj.m_pos = new Vector3(0, 0, 0);
		
		
		SpriteAnimeObject header = new SpriteAnimeObject();
		header.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
		header.ChangeSeq(3);
		
		// Each menu button takes its own sequence from TOP.bytes and uses that number as both
		// touched and untouched frame, so pressing changes nothing visually; for example,
		// MY_FAVORITE loads sequence 9 and both indexes become 9.
		for (int i = 0; i < (int)BUTTON_INDEX.BUTTONS_MAX; i++)
        {
			SpriteAnimeObject anime = new SpriteAnimeObject();
			
			int anime_no = 0;
			switch((BUTTON_INDEX)i)
			{
			case BUTTON_INDEX.MY_DEVELOPMENT_ROOM:

				anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				anime.ChangeSeq(8);
				anime_no = 8;
				break;
			case BUTTON_INDEX.MY_FAVORITE:
				
				anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				anime.ChangeSeq(9);
				anime_no = 9;
				break;
			case BUTTON_INDEX.ALL_DEVELOPMENT_LIST:
				
				anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				anime.ChangeSeq(10);
				anime_no = 10;
				break;
			case BUTTON_INDEX.ABILITY_RANKING:
				
				anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				anime.ChangeSeq(11);
				anime_no = 11;
				break;
			case BUTTON_INDEX.SUPPORT_MONTH_RANKING:
				
				anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				anime.ChangeSeq(12);
				anime_no = 12;
				break;
			case BUTTON_INDEX.NEW_DEVELOPMENT:
				
				anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				anime.ChangeSeq(17);
				anime_no = 17;
				break;
			}
			
			m_buttonObjects[i] = new ValteRioTouchButton();
			
			m_buttonObjects[i].setSpriteAnime(anime, 0, 0, false, false);
			m_buttonObjects[i].Width = 250;
			m_buttonObjects[i].Height = 57;
			m_buttonObjects[i].noTouchIndex = m_buttonObjects[i].onTouchIndex = (short)anime_no;
			m_buttonObjects[i].Pos = m_poss[i];
			m_buttonObjects[i].m_touchSe = 4;
		}
		
		//戻るボタン
		SpriteAnimeObject anime02 = new SpriteAnimeObject();
		anime02.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		anime02.ChangeSeq(4);
		
		// The back button fills the slot just past the loop range, so m_buttonObjects needs at
		// least BUTTONS_MAX + 1 entries; unlike the menu buttons, its frame switches from 4 to 5
		// on touch.
		m_buttonObjects[(int)BUTTON_INDEX.BUTTONS_MAX] = new ValteRioTouchButton();
		m_buttonObjects[(int)BUTTON_INDEX.BUTTONS_MAX].setSpriteAnime(anime02, 0, 0, false, false);
		m_buttonObjects[(int)BUTTON_INDEX.BUTTONS_MAX].Text = Texts[(int)BUTTON_INDEX.BUTTONS_MAX];
		m_buttonObjects[(int)BUTTON_INDEX.BUTTONS_MAX].Width = 80;
		m_buttonObjects[(int)BUTTON_INDEX.BUTTONS_MAX].Height = 80;
		m_buttonObjects[(int)BUTTON_INDEX.BUTTONS_MAX].noTouchIndex = 4;
		m_buttonObjects[(int)BUTTON_INDEX.BUTTONS_MAX].onTouchIndex = 5;
		m_buttonObjects[(int)BUTTON_INDEX.BUTTONS_MAX].Pos = m_poss[(int)BUTTON_INDEX.BUTTONS_MAX];
		m_buttonObjects[(int)BUTTON_INDEX.BUTTONS_MAX].m_touchSe = 3;
		
		SpriteAnimeObject anime_2 = new SpriteAnimeObject();
		
		// The three side buttons share x 625 and are stacked at y 260, 155 and 55.
		m_devleop.Width = 80;
		m_devleop.Height = 80;
		m_devleop.Pos.Set(625, 260, 0);
		
		anime_2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
		anime_2.ChangeSeq(10);
		
		m_devleop.setSpriteAnime(anime_2, 0, 0, false, false);
		m_devleop.onTouchIndex = 10;
		m_devleop.noTouchIndex = 11;
		m_devleop.m_touchSe = 4;
		
		
		SpriteAnimeObject anime_3 = new SpriteAnimeObject();
		
		m_box.Width = 80;
		m_box.Height = 80;
		m_box.Pos.Set(625, 155, 0);
		
		anime_3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		anime_3.ChangeSeq(30);
		
		m_box.setSpriteAnime(anime_3, 0, 0, false, false);
		m_box.onTouchIndex = 31;
		m_box.noTouchIndex = 30;
		m_box.m_touchSe = 4;
		
		
		SpriteAnimeObject anime_4 = new SpriteAnimeObject();
		
		m_list.Width = 80;
		m_list.Height = 80;
		m_list.Pos.Set(625, 55, 0);
		
		anime_4.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		anime_4.ChangeSeq(58);
		
		m_list.setSpriteAnime(anime_4, 0, 0, false, false);
		m_list.onTouchIndex = 59;
		m_list.noTouchIndex = 58;
		m_list.m_touchSe = 4;

		m_active_index = 0;

		// Text entries 96, 97 and 98 are shown by the panel.
		m_naviObj = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(
			new int[]{96,97,98}
		), false);
	}
	
	/**
	 *メイン処理
	 */
	public override void main(ValteRioInput input)
	{
		// Returning here keeps the buttons from seeing input while the text is up.
		if (m_naviObj != null)
		{
			m_naviObj.main(input);

			if (m_naviObj.getEndCheck())
			{
				m_naviObj = null;
				m_finger = new FingerAnimObject(165f,170f,135f);
			}
			return;
		}
		
		if (m_finger != null)
		{
			m_finger.main();
		}

		if (!m_anim_end)
		{
			// Only the guided button is checked, so the back and side buttons ignore touches in
			// this step.
			if (m_buttonObjects[m_active_no].isTouchUp(input))
			{
				m_anim_end = true;

				m_touch_select_anim = new SpriteAnimeObject();
				m_touch_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				m_touch_select_anim.ChangeSeq(14);
				// The selection animation is placed at the guided button's own position.
				m_touch_select_anim.m_pos.Set(m_poss[m_active_no].x, m_poss[m_active_no].y, 0);
			}
		}
		else if (m_touch_select_anim.isEnd())
		{
		   m_manager.clearAddScene(new MenuScene.MenuSubScene[1]{ new TutorialDelelopDevelopListTop01(m_manager)});
		}
	}
	
	
	/**
	 *描画処理
	 */
	public override void draw()
	{
		// The base window is drawn first so the panel and finger land on top of it.
		base.draw();
		
		if (m_naviObj != null)
		{
			m_naviObj.draw();
		}

		if (m_finger != null)
		{
			m_finger.draw();
		}
		
	}
	
}
