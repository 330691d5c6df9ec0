/*
 * Runs a menu sub-scene with six list buttons, a return button and three round buttons, and opens
 * other sub-scenes from touches. init builds the sprite-backed buttons, so it must run before main
 * or draw. main calls callMain once per frame; a touch on a list button records its index in
 * m_nextIndex and starts a selection animation. On a later frame, once that animation has ended,
 * the recorded choice pushes a new sub-scene or pops this one. drawMain renders the background,
 * all buttons and the selection animation, and it is also what advances that animation.
 */
using UnityEngine;

internal class DevelopWindow : MenuScene.MenuSubScene {
	protected ValteRioTouchButton m_devleop = new ValteRioTouchButton();
	protected ValteRioTouchButton m_box = new ValteRioTouchButton();
	protected ValteRioTouchButton m_list = new ValteRioTouchButton();
	/// <summary>
	/// Non-null while the selection animation plays; callMain ignores all input until it ends.
	/// </summary>
	protected SpriteAnimeObject m_touch_select_anim = null;
	protected MenuScene m_manager;
	/// <summary>
	/// Only Top enables the list buttons in callMain; the three round buttons are checked whatever
	/// this holds.
	/// </summary>
	public int m_workPart = (int) WorkParts.Top;
	public string[] Texts = {
		"開發",
		"ＭＳ設計",
		"ＭＳ強化",
		"角色強化",
		"戰艦強化",
		"超限界突破",
		"回去"
	};
	/// <summary>
	/// Positions indexed in ListTopTable order: the six list buttons, then the return button at
	/// index 6. They also place the selection animation.
	/// </summary>
	public Vector3[] m_poss = {
		new Vector3(40, 150, 0),
		new Vector3(40, 280, 0),
		new Vector3(345, 96, 0),
		new Vector3(345, 174, 0),
		new Vector3(345, 252, 0),
		new Vector3(345, 330, 0),
		new Vector3(625, 360, 0)
	};
	protected SpriteAnimeObject m_obj = new SpriteAnimeObject();
	protected SpriteAnimeObject m_back_obj = new SpriteAnimeObject();
	/// <summary>
	/// Seven slots filled by init in ListTopTable order, with the return button in the last slot.
	/// </summary>
	protected ValteRioTouchButton[] m_buttonObjects = new ValteRioTouchButton[7];
	/// <summary>
	/// -1 means no pending choice; otherwise it holds a ListTopTable value, which is consumed and
	/// reset on a later frame.
	/// </summary>
	public int m_nextIndex = -1;
	// チュートリアルで使う、反応させるボタンと画面の状態
	protected int m_active_index = 0;
	protected int m_mode = 0;
	// チュートリアルのボタン番号 (ListTopTable と同じ並び、BUTTONS_MAX は戻るボタン)
	protected enum BUTTON_INDEX {
		MY_DEVELOPMENT_ROOM, MY_FAVORITE, ALL_DEVELOPMENT_LIST, ABILITY_RANKING, SUPPORT_MONTH_RANKING, NEW_DEVELOPMENT, BUTTONS_MAX
	}
	public enum WorkParts {
		Top,
		Item,
		Mix,
		Next,
		Max,
	}
	public enum ListTopTable {
		Develop, Design, MixMS, MixChara, MixWS, SuperLimitBreak, Return, Max
	}

	public DevelopWindow(MenuScene scene) {
		m_manager = scene;
	}

	public override void init() {
		// Sets the help text shown by the manager.
		restart();
		m_back_obj = new SpriteAnimeObject();
		m_back_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
		m_back_obj.ChangeSeq(1);
		m_back_obj.m_pos = new Vector3(0, 0, 0);

		// 開発
		SpriteAnimeObject dev = new SpriteAnimeObject();
		m_devleop.Width = 80;
		m_devleop.Height = 80;
		m_devleop.Pos.Set(625, 260, 0);
		dev.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
		dev.ChangeSeq(10);
		m_devleop.setSpriteAnime(dev, 0, 0, false, false);
		m_devleop.onTouchIndex = 11;
		m_devleop.noTouchIndex = 10;
		m_devleop.m_touchSe = (int)AnimeConstData.SE.SELECT;

		SpriteAnimeObject halo1 = new SpriteAnimeObject();
		m_box.Width = 80;
		m_box.Height = 80;
		m_box.Pos.Set(625, 155+0, 0);
		halo1.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
		halo1.ChangeSeq(30);
		m_box.setSpriteAnime(halo1, 0, 0, false, false);
		m_box.onTouchIndex = 31;
		m_box.noTouchIndex = 30;
		m_box.m_touchSe = (int)AnimeConstData.SE.SELECT;
		SpriteAnimeObject halo2 = new SpriteAnimeObject();
		m_list.Width = 80;
		m_list.Height = 80;
		m_list.Pos.Set(625, 55, 0);
		halo2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		halo2.ChangeSeq(58);
		m_list.setSpriteAnime(halo2, 0, 0, false, false);
		m_list.onTouchIndex = 59;
		m_list.noTouchIndex = 58;
		m_list.m_touchSe = (int)AnimeConstData.SE.SELECT;

		SpriteAnimeObject lineObj = new SpriteAnimeObject(); // 直線
		lineObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
		lineObj.ChangeSeq(3);

		// Each list button gets its own animation from TOP.bytes; i = 0..4 selects sequences 8..12
		// and i = 5 selects 17.
		for (int i = 0; i < 6; i++) {
			SpriteAnimeObject sao = new SpriteAnimeObject(); 
			int index = 0;
			if (i == 0) {
				sao.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				sao.ChangeSeq(8);
				index = 8;
			} else if (i == 1) {
				sao.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				sao.ChangeSeq(9);
				index = 9;
			} else if (i == 2) {
				sao.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				sao.ChangeSeq(10);
				index = 10;
			} else if (i == 3) {
				sao.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				sao.ChangeSeq(11);
				index = 11;
			} else if (i == 4) {
				sao.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				sao.ChangeSeq(12);
				index = 12;
			} else if (i == 5) {
				sao.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				sao.ChangeSeq(17);
				index = 17;
			}

			m_buttonObjects[i] = new ValteRioTouchButton();
			m_buttonObjects[i].setSpriteAnime(sao, 0, 0, false, false);
			m_buttonObjects[i].Width = 250;
			m_buttonObjects[i].Height = 57;
			// The same sequence is used for touched and untouched, so a list button looks the same
			// when pressed; the feedback comes from the separate selection animation.
			m_buttonObjects[i].noTouchIndex = m_buttonObjects[i].onTouchIndex = (short)index;
			m_buttonObjects[i].Pos = m_poss[i];
			m_buttonObjects[i].m_touchSe = (int)AnimeConstData.SE.SELECT;
		}
		SpriteAnimeObject sao2 = new SpriteAnimeObject();
		sao2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		sao2.ChangeSeq(4);
		// The return button uses two different sequences (4 untouched, 5 touched) and the DECIDE
		// sound instead of SELECT.
		m_buttonObjects[6] = new ValteRioTouchButton();
		m_buttonObjects[6].setSpriteAnime(sao2, 0, 0, false, false);
		m_buttonObjects[6].Text = Texts[6];
		m_buttonObjects[6].Width = 80;
		m_buttonObjects[6].Height = 80;
		m_buttonObjects[6].noTouchIndex = 4;
		m_buttonObjects[6].onTouchIndex = 5;
		m_buttonObjects[6].Pos = m_poss[6];
		m_buttonObjects[6].m_touchSe = (int)AnimeConstData.SE.DECIDE;
		bvy = 0;
	}

	public override void restart() {
		m_manager.test = "能夠進行各卡片的強化、開發或以合成卡片的方式進行MS設計。";
		bvy = 0;
	}
	public override void main(ValteRioInput input) {
		callMain(input);
	}
    public int callMain(ValteRioInput input) {
		// When the animation finishes it is cleared, but this frame still returns early, so the
		// pending choice runs on the next frame.
		if (m_touch_select_anim != null) {
			if (m_touch_select_anim.isEnd()) {
				m_touch_select_anim = null;
			}
			return 0;
		}
		switch (m_workPart) {
		case (int)WorkParts.Top: {
			// This acts on a choice recorded on an earlier frame. Return pops one scene; every
			// other listed value pushes a new sub-scene.
			if (m_nextIndex != -1) {
				switch (m_nextIndex) {
				case (int)ListTopTable.Develop: {
					DevelopListTop dev = new DevelopListTop(m_manager, DevelopListTop.START.FADE);
					m_manager.addSubScene(dev);
					break;
				}
				case (int)ListTopTable.Design:	{ 
					DesignList dev = new DesignList(m_manager, DesignList.START.FADE);
					m_manager.addSubScene(dev);
					break;
				}
				case (int)ListTopTable.MixMS: {
					StrengthenListMS dev = new StrengthenListMS(m_manager);
					m_manager.addSubScene(dev); 
					break;
				}
				case (int)ListTopTable.MixChara: {
					StrengthenListChara dev = new StrengthenListChara(m_manager, StrengthenListChara.START.FADE);
					m_manager.addSubScene(dev);
					break;
				}
				case (int)ListTopTable.MixWS: {
					StrengthenListWS dev = new StrengthenListWS(m_manager, StrengthenListWS.START.FADE);
					m_manager.addSubScene(dev);
					break;
				}
				case (int)ListTopTable.SuperLimitBreak: {
					SuperLimitBreak dev = new SuperLimitBreak(m_manager);
					m_manager.addSubScene(dev);
					break;
				}
				case (int)ListTopTable.Return: {
					m_manager.popScene(1);
					break;
				}
				default: break;
				}
				// Cleared so the same sub-scene is not pushed again on the next frame.
				m_nextIndex = -1;
			}
			// The condition below holds for every i from 0 to 6, so each button is tested in order
			// and the scan stops at the first hit.
			for (int i = 0; i < (int)ListTopTable.Max; i++) {
				if (i == (int)ListTopTable.Develop ||
				    i == (int)ListTopTable.Design ||
				    i == (int)ListTopTable.MixMS ||
				    i == (int)ListTopTable.MixChara ||
				    i == (int)ListTopTable.MixWS ||
				    i == (int)ListTopTable.Return ||
				    i == (int)ListTopTable.SuperLimitBreak) {
					// This test comes before button i, so the return button or the back key wins
					// over any list button. It records Return without a selection animation, so
					// the pop happens on the next frame.
					if (m_buttonObjects[(int)ListTopTable.Return].isTouchUp(input) 
					||  (input.isBackKey())) {
						m_nextIndex = (int)ListTopTable.Return;
						break;
					}
					if (m_buttonObjects[i].isTouchUp(input)) { 
						m_touch_select_anim = new SpriteAnimeObject();
						m_touch_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
						m_touch_select_anim.ChangeSeq(14);
						// Places the animation at the touched button; for example, MixMS (i = 2)
						// puts it at (345, 96).
						m_touch_select_anim.m_pos.Set(m_poss[i].x, m_poss[i].y, 0);
						m_nextIndex = i;
						break;
					}
				}
			}
			break;
		}
		default: break;
		}
		// These three round buttons push their sub-scene at once, with no animation. In a single
		// frame only the first one touched, in this order, acts.
		if (m_box.isTouchUp(input)) {
			m_manager.addSubScene(new PresentsList(m_manager));
			return 0;
		}
		if (m_devleop.isTouchUp(input)) {
			m_manager.addSubScene(new ForceBrigade(m_manager, true, 0, false, 0));
			return 0;
		}
		if (m_list.isTouchUp(input)) {
			m_manager.addSubScene(new ListSence(m_manager));
			return 0;
		}
		return 0;
}
	public override void fiexdMain() {
	}
	public override void draw() { 
		drawMain(new ValteRio.Math.Vector3(0, 0, 0));
	}
	public void drawMain(ValteRio.Math.Vector3 scroll) {
		// Drawn first so the background sits beneath the animated background object and the
		// buttons.
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 
		                         0, 0, 720, 480, 
		                         10,
		                         ValteRio.Math.Matrix44.createTranslate (0, 0, 0),
		                         0.5f, 0.5f, 0.5f, 1.0f, 
		                         0, 0, 1, 1, false, false);
		
		m_back_obj.Draw();
		
		m_box.draw();
		m_devleop.draw();
		m_list.draw();
		// Draws all seven slots, including the return button.
		for (int i = 0; i < (int) ListTopTable.Max; i++) {
			m_buttonObjects[i].draw();
		}
		if (m_touch_select_anim != null) {
			// The animation advances only here, so the isEnd check in callMain depends on draw
			// being called each frame.
			m_touch_select_anim.Update();
			m_touch_select_anim.Draw();
		}
	}
	public override void exit() {
	}
};
