/*
 * Shows the tutorial matchup list, filled with five preset opponents instead of fetched ones. init
 * builds each UserInfo, wraps it in a SimpleInfo row placed 105 apart, and then calls base.init.
 * frame_main tracks the selected row, scrolls toward it while nothing is touched, and plays a
 * confirm sound for a touch on the selected row or a select sound for any other row. main ignores
 * the selection and always opens the detail view for the first entry.
 */
using System;
using UnityEngine;
using ValteRio;

class TutorialMatchUpList : MatchUpList {

	private TutorialNaviObject m_navi;
	private FingerAnimObject m_finger;

	public TutorialMatchUpList(MenuScene manager):base(manager, System.TimeSpan.FromHours(3)) {
	}

	public override NetworkThreadObject[] startConnect() {
		return null;
	}

	public override NetworkThreadObject[] returnConnect() {
		return null;
	}

	public override void init() {
		m_list.Clear();
		m_isBattleList.Clear();
		for (int a=0;a<5;a++) {
			// The first opponent builds a fresh UserInfo again, and the other four use this one.
			ColiseumObject.UserInfo info_temp=new ColiseumObject.UserInfo();
			if (a==0) {
				info_temp=new ColiseumObject.UserInfo();
				info_temp.m_name="對戰使用者";
				info_temp.m_id=0;
				info_temp.m_class=1;
				info_temp.m_force.m_unit[0]=30009303;
				info_temp.m_force.m_unit[1]=30010302;
				info_temp.m_force.m_unit[2]=30010302;
				info_temp.m_force.m_unit[6]=20002101;
				info_temp.m_force.setup();
				info_temp.m_leader=info_temp.m_force.m_unit[0];
				// Only the first opponent's attack is summed from getPower over its nonempty
				// slots, and b==6 marks the ship slot. The other opponents use fixed values.
				for (int b=0;b<7;b++) {
					if (info_temp.m_force.m_unit[b]==0) {
						continue;
					}
					info_temp.m_attack+=MachineParameter.createObjectNormal(info_temp.m_force.m_unit[b], info_temp.m_force.m_unit_level[b], b==6, info_temp.m_force.m_chara[b], info_temp.m_force.m_chara_level[b], 0, 0, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, (byte)0, (byte)0).getPower(null);
				}
				info_temp.m_num=4;
			}
			else if (a==1) {
				info_temp.m_name="對戰使用者２";
				info_temp.m_id=1;
				info_temp.m_class=3;
				info_temp.m_force.m_unit[0]=30000102;
				info_temp.m_force.m_unit[1]=30010302;
				info_temp.m_force.m_unit[2]=30010302;
				info_temp.m_force.m_unit[6]=20002101;
				info_temp.m_force.setup();
				info_temp.m_leader=info_temp.m_force.m_unit[0];
				info_temp.m_attack=183;
				info_temp.m_num=4;
			}
			else if (a==2) {
				info_temp.m_name="對戰使用者３";
				info_temp.m_id=4;
				info_temp.m_class=5;
				info_temp.m_force.m_unit[0]=30009301;
				info_temp.m_force.m_unit[1]=30010302;
				info_temp.m_force.m_unit[2]=30010302;
				info_temp.m_force.m_unit[6]=20002101;
				info_temp.m_force.setup();
				info_temp.m_leader=info_temp.m_force.m_unit[0];
				info_temp.m_attack=210;
				info_temp.m_num=4;
			}
			else if (a==3) {
				info_temp.m_name="對戰使用者４";
				info_temp.m_id=2;
				info_temp.m_class=8;
				info_temp.m_force.m_unit[0]=30017001;
				info_temp.m_force.m_unit[1]=30010302;
				info_temp.m_force.m_unit[2]=30010302;
				info_temp.m_force.m_unit[6]=20002101;
				info_temp.m_force.setup();
				info_temp.m_leader=info_temp.m_force.m_unit[0];
				info_temp.m_attack=254;
				info_temp.m_num=4;
			}
			else {
				info_temp.m_name="對戰使用者５";
				info_temp.m_id=3;
				info_temp.m_class=12;
				info_temp.m_force.m_unit[0]=30017001;
				info_temp.m_force.m_unit[1]=30010302;
				info_temp.m_force.m_unit[2]=30010302;
				info_temp.m_force.m_unit[6]=20002101;
				info_temp.m_force.setup();
				info_temp.m_leader=info_temp.m_force.m_unit[0];
				info_temp.m_attack=352;
				info_temp.m_num=4;
			}
			ColiseumObject.SimpleInfo temp=new ColiseumObject.SimpleInfo(info_temp);
			// Rows sit at y = 50 + a*105, giving 50, 155, 260, 365 and 470.
			temp.m_pos.copy(10, 50+a*105);
			temp.update();
			m_list.Add(temp);
			m_isBattleList.Add(false);
		}
		m_frame.m_scroll.set(0, 0, 0);
		m_frame.setWindowSize(720.0f, 480.0f, 720.0f, 905.0f);
		// base.init runs after the list is filled and the frame is sized.
		base.init();
		m_finger=new FingerAnimObject(668.0f, 315.0f, 225.0f);
		m_navi=new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
					85,
					86,
				}), false);
		// The first row starts selected.
		m_index=0;
	}
	
	public override void main( ValteRioInput input ) {
		if (!m_navi.getEndCheck()) {
			m_navi.main(input);
			return;
		}
		m_finger.main();
		if (m_info.isTouchUp(input)) {
			// m_list[0] is always opened, whatever m_index holds.
			m_manager.clearAddScene(new TutorialMatchDetaile(m_manager, m_list[0].m_info));
		}
	}

	protected override int frame_main(ValteRioInput input) {
		if (m_list.Count==0) {
			return 0;
		}
		else {
			if (!input.isTouch(0)) {
				if (m_index!=-1) {
					// The target is the row's y minus 50, clamped to 0..HeightMax-Height. The
					// scroll moves at most 10 per frame, so reaching the last row's target of 420
					// from 0 takes 42 frames if the clamp allows it.
					float target=ValteRio.Math.Common.CLAMP(m_frame.HeightMax-m_frame.Height, 0, m_list[m_index].m_pos.y-50);
					m_frame.m_scroll.set(0, m_frame.m_scroll.y+ValteRio.Math.Common.CLAMP(10, -10, target-m_frame.m_scroll.y), 0);
				}
			}
			else {
				// The touch is shifted by 300 and 100 before the hit test. The last matching row
				// wins, and with no match the current index is kept.
				int index=m_index;
				for (int a=0;a<m_list.Count;a++) {
					if (m_list[a].isTouch(input.m_touchOffset.x+300, input.m_touchOffset.y+100)) {
						index=a;
					}
				}
				m_index=index;
			}
		}
		for (int a=0;a<m_list.Count;a++) {
			bool touch=false;
			// The callback only records the touch. The first touched row returns 1, and no later
			// row is checked.
			m_list[a].main(input, delegate(ColiseumObject.UserInfo info) {
				touch=true;
			});
			if (touch&&m_index==a) {
				ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				return 1;
			}
			else if (touch&&m_index!=a) {
				ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
				m_index=a;
				return 1;
			}
		}
		return 0;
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
