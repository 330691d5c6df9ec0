/*
 * Shows the tutorial version of the opponent detail screen. After three text entries, touching
 * battle opens a tutorial yes/no caution. Yes hands TutorialCoBattleScene, built with the stored
 * opponent info, to the manager, and no clears the caution. While the caution exists, it takes all
 * input and the frame is not updated.
 */
using System;
using UnityEngine;
using ValteRio;

class TutorialMatchDetaile : MatchUpUserDetaile {

	private TutorialNaviObject m_navi;
	private FingerAnimObject m_finger;
	private ColiseumObject.UserInfo m_info;
	private CautionObject m_caution;

	public TutorialMatchDetaile(MenuScene manager, ColiseumObject.UserInfo info):base(manager, new System.TimeSpan(3, 0, 0), info) {
		// The info is kept in this class's own field because the yes callback needs it to build
		// the battle scene.
		m_info=info;
	}

	public override NetworkThreadObject[] startConnect() {
		return null;
	}

	public override NetworkThreadObject[] returnConnect() {
		return null;
	}

	public override void init() {
		base.init();
		m_finger=new FingerAnimObject(668.0f, 115.0f, 225.0f);
		m_navi=new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
					87,
					88,
					89,
				}), false);
	}
	
	public override void main( ValteRioInput input ) {
		if (!m_navi.getEndCheck()) {
			// The detail view keeps updating while the text panel is showing.
			m_detail.update();
			m_navi.main(input);
			return;
		}
		m_finger.main();
		if (m_caution!=null) {
			m_caution.main(input);
			return;
		}
		m_frame.main(input);
		if (m_battle.isTouchUp(input)) {
			m_caution=CautionObject.createYesNoObjectTutorial(new CautionObject.Callback(
				delegate() {
					m_manager.clearAddScene(new TutorialCoBattleScene(m_manager, m_info));
				}
			), new CautionObject.Callback(
				delegate() {
					m_caution=null;
				}
			), new ValteRioFontSystem.ValteRioStringData[]{
				GameParameter.T("使用Ｇ競技場券進行戰鬥嗎？\n券數：", 1.0f, Color.black),
				GameParameter.T("1", 1.0f, Color.blue),
				GameParameter.T(" >> ", 1.0f, Color.black),
				GameParameter.T("0", 1.0f, Color.red),
			});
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
		if (m_caution!=null) {
			m_caution.draw();
		}
	}

}
