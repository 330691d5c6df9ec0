/*
 * Shows the tutorial result screen that follows the tutorial battle. init loads the title and
 * level-up sprites and four buttons without calling base.init, places the opponent summary and the
 * scroll frame, and copies the current levels from the user data. main plays three text entries
 * first. After that, m_top leads to TutorialTopWindowCo with BGM 2, and other touches go to the
 * frame.
 */
using UnityEngine;
using ValteRio;

public class TutorialCoResult : ColisenumResult {

	private FingerAnimObject m_finger;
	private TutorialNaviObject m_navi;

	public TutorialCoResult(MenuScene manager, ColisenumResult.NextParam p):base(manager, p) {
	}

	public override NetworkThreadObject[] startConnect() {
		return null;
	}

	public override NetworkThreadObject[] returnConnect() {
		return null;
	}

	public override void init() {
		// All four sprites load the same animation file and then each chooses its own sequence.
		m_useful.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/gcolo.bytes");
		m_title.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/gcolo.bytes");
		m_levelup.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/gcolo.bytes");
		m_baselebelup.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/gcolo.bytes");
		// m_win of 1 or 3 selects title sequence 13, and any other value selects 14; the tutorial
		// battle always passes 1.
		m_title.ChangeSeq((short)((m_tempParam.m_win == 1 || m_tempParam.m_win == 3) ? 13 : 14));
		m_title.Update();
		m_levelup.ChangeSeq((short)15);
		m_levelup.Update();
		m_baselebelup.ChangeSeq((short)16);
		m_baselebelup.Update();
		SpriteAnimeObject btn_next_temp=new SpriteAnimeObject();
		btn_next_temp.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo2.bytes");
		btn_next_temp.ChangeSeq(2);
		// Each button gets a sprite, idle and touched sequence indices, an 80 by 80 size and sound
		// 4, and all sit at x 630.
		m_top.setSpriteAnime(btn_next_temp, 0.0f, 0.0f, false, false);
		m_top.Pos.Set(630.0f, 380.0f, 0.0f);
		m_top.noTouchIndex=2;
		m_top.onTouchIndex=3;
		m_top.Width=80.0f;
		m_top.Height=80.0f;
		m_top.m_touchSe=4;
		SpriteAnimeObject btn_personal_temp=new SpriteAnimeObject();
		btn_personal_temp.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo.bytes");
		btn_personal_temp.ChangeSeq(12);
		m_gj.Pos.Set(630.0f, 180.0f, 0.0f);
		m_gj.setSpriteAnime(btn_personal_temp, 0.0f, 0.0f, false, false);
		m_gj.noTouchIndex=12;
		m_gj.onTouchIndex=13;
		m_gj.Width=80.0f;
		m_gj.Height=80.0f;
		m_gj.m_touchSe=4;
		SpriteAnimeObject btn_friends_temp=new SpriteAnimeObject();
		// The friend and next buttons copy the personal sprite, so btn_personal_temp must be
		// loaded before these copies.
		btn_friends_temp.copy(btn_personal_temp);
		btn_friends_temp.ChangeSeq(14);
		m_friend.Pos.Set(630.0f, 280.0f, 0.0f);
		m_friend.setSpriteAnime(btn_friends_temp, 0.0f, 0.0f, false, false);
		m_friend.noTouchIndex=14;
		m_friend.onTouchIndex=15;
		m_friend.Width=80.0f;
		m_friend.Height=80.0f;
		m_friend.m_touchSe=4;
		SpriteAnimeObject btn_guild_temp=new SpriteAnimeObject();
		btn_guild_temp.copy(btn_personal_temp);
		btn_guild_temp.ChangeSeq(0);
		m_next.Pos.Set(630.0f, 80.0f, 0.0f);
		m_next.setSpriteAnime(btn_guild_temp, 0.0f, 0.0f, false, false);
		m_next.noTouchIndex=0;
		m_next.onTouchIndex=1;
		m_next.Width=80.0f;
		m_next.Height=80.0f;
		m_next.m_touchSe=4;
		m_matchup=m_tempParam.m_info.createSimpleInfo();
		m_matchup.m_pos.copy(5.0f, 115.0f);
		m_matchup.update();
		m_frame.setWindowSize(720.0f, 480.0f, 720.0f, 800.0f);
		// frame_main and frame_draw are handed to the scroll frame as its update and draw
		// callbacks.
		m_frame.addObject(new ValteRioCallBackObject(frame_main, frame_draw));
		ValteRioSceneManager.setCameraOffset(0, 0, -100);
		m_frame.drawBackSprite=false;
		m_finger=new FingerAnimObject(668, 415, 315);
		m_navi=new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
					91,
					92,
					93,
				}), false);
		// Both connection flags are set to true even though no network threads are returned.
		connect=true;
		resultConnect=true;
		// These levels are read from GlobalDatas.m_userdata at init time.
		m_tempClassLevel=GlobalDatas.m_userdata.m_colosseum_level;
		m_tempBaseLevel=GlobalDatas.m_userdata.m_colonyLevel;
	}

	public override void main(ValteRioInput input) {
		if (!m_navi.getEndCheck()) {
			m_navi.main(input);
			return;
		}
		m_finger.main();
		// m_top is checked before m_frame.main, so the frame never receives the touch that leaves
		// the screen.
		if (m_top.isTouchUp(input)) {
			m_manager.clearAddScene(new TutorialTopWindowCo(m_manager, 0));
			ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
			return;
		}
		m_frame.main(input);
	}

	public override void draw() {
		base.draw();
		if (m_navi.getEndCheck()) {
			m_finger.draw();
		}
		else {
			ValteRio2DManager.sendBuffer();
			m_navi.draw();
		}
	}

}
