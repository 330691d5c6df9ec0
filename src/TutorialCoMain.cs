/*
 * Sets up the tutorial coliseum main screen with no network threads. init overwrites the base
 * state with fixed values and fills player slots 0, 1, 2 and 6 with preset units before calling
 * setup. main shows four text entries first, and after that the only accepted touch is the search
 * button, which opens TutorialMatchUpList.
 */
using System;
using UnityEngine;
using ValteRio;

class TutorialCoMain : ColiseumMain {

	private TutorialNaviObject m_navi;
	private FingerAnimObject m_finger;

	public TutorialCoMain(MenuScene manager):base(manager) {
	}

	public override NetworkThreadObject[] startConnect() {
		return null;
	}

	public override NetworkThreadObject[] returnConnect() {
		return null;
	}

	public override void init() {
		base.init();
		m_winNum=0;
		m_bonus=0;
		m_bonusName="無";
		m_time=new System.TimeSpan(3, 0, 0);
		m_isEvent=false;
		m_rank=0;
		m_startTime=DateTime.Now;
		m_finger=new FingerAnimObject(668.0f, 115.0f, 225.0f);
		m_navi=new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
					81,
					82,
					83,
					84,
				}), false);
		m_wait=false;
		// All slot values are assigned before m_info.setup() is called.
		m_info.m_unit[0]=30000101;
		m_info.m_unit_level[0]=10;
		m_info.m_chara[0]=40000101;
		m_info.m_chara_level[0]=10;
		m_info.m_unit[1]=30016603;
		m_info.m_unit_level[1]=10;
		m_info.m_unit[2]=30016603;
		m_info.m_unit_level[2]=10;
		m_info.m_unit[6]=20003502;
		m_info.m_unit_level[6]=10;
		m_info.m_chara[6]=40000501;
		m_info.m_chara_level[6]=10;
		m_info.setup();
		path=GameParameter.createUnitThumbnailPath(30016701, false);
	}

	public override void main(ValteRioInput input) {
		if (!m_navi.getEndCheck()) {
			m_navi.main(input);
			return;
		}
		// The pointer animates and draws only after the text has ended.
		m_finger.main();
		if (m_search.isTouchUp(input)) {
			m_manager.clearAddScene(new TutorialMatchUpList(m_manager));
			return;
		}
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
