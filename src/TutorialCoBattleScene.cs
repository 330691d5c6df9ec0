/*
 * Runs a coliseum tutorial battle that uses no network threads. The constructor prepares a text
 * panel, and loadFunc builds the HUD, a fixed player force and an enemy force read from the
 * passed-in user info, then aims the camera. Each frame, main delegates to base_main, which
 * advances events, the countdown, the special gauge and units, and moves bvy between MAIN, CLEAR,
 * R_CLEAR and STAKE. When the countdown reaches -1, main plays the panel's text to its end and
 * then forces a clear once. In CLEAR or R_CLEAR, nextScene runs after the guide messages drain and
 * always passes m_win 1 to TutorialCoResult.
 */
using System;
using UnityEngine;
using ValteRio;

class TutorialCoBattleScene : BattleSceneType2 {

	private FingerAnimObject m_finger;
	private TutorialNaviObject m_navi;
	private int m_tutorial_mode;
	/// <summary>
	/// Set on the first frame after the timeout text ends, so the forced clear, its BGM and its
	/// message are issued only once.
	/// </summary>
	private bool one;

	public TutorialCoBattleScene(MenuScene manager, ColiseumObject.UserInfo info):base(manager, info) {
		m_finger=new FingerAnimObject(180.0f, 340.0f, 225.0f);
		// The panel holds one text entry; it is updated and drawn only after the countdown reaches
		// -1.
		m_navi=new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{
					90,
				}), false);
	}

	public override NetworkThreadObject[] startConnect() {
		return null;
	}

	public override NetworkThreadObject[] returnConnect() {
		return null;
	}

	public override void loadFunc() {
		m_clearFlag=false;
		// The other HUD sprites copy m_timeWindow after this load and then pick their own
		// sequence, so this load must come first.
		m_timeWindow.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/battle.bytes");
		m_timeWindow.ChangeSeq((short)1);
		m_timeUpAnim.copy(m_timeWindow);
		m_gaugeWindow.copy(m_timeWindow);
		m_gaugeWindow.ChangeSeq((short)3);
		m_gaugeBer.copy(m_timeWindow);
		m_gaugeBer.ChangeSeq((short)2);
		m_gaugeMax.copy(m_timeWindow);
		m_gaugeMax.m_pos.Set(680, 440, 0);
		m_gaugeMax.ChangeSeq((short)6);
		m_timeNumber1.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/btnum2.bytes");
		m_timeNumber1.m_pos.Set(520, 462, -10);
		m_timeNumber1.ChangeSeq((short)1);
		m_timeNumber2.copy(m_timeNumber1);
		m_timeNumber2.m_pos.Set(535, 462, -10);
		m_timeNumber2.ChangeSeq((short)8);
		m_timeNumber3.copy(m_timeNumber1);
		m_timeNumber3.m_pos.Set(550, 462, -10);
		m_timeNumber3.ChangeSeq((short)0);
		m_timeWindow.Update();
		m_gaugeBer.Update();
		m_gaugeMax.Update();
		m_gaugeWindow.Update();
		m_timeNumber1.Update();
		m_timeNumber2.Update();
		m_timeNumber3.Update();
		// The countdown starts at 999 and its digits split into hundreds, tens and ones, so 999
		// shows 9, 9, 9.
		time=999;
		m_timeNumber1.ChangeSeq((time==0)?(short)0:(short)(time/100));
		m_timeNumber2.ChangeSeq((time==0)?(short)0:(short)((time%100)/10));
		m_timeNumber3.ChangeSeq((time==0)?(short)0:(short)((time%100)%10));
		// The unit and event managers keep references to each other, and both links are set before
		// any unit or event is added.
		m_unitManager.initialize(m_objManager);
		m_eventManager.init();
		m_unitManager.m_eventManager=m_eventManager;
		m_eventManager.setUnitManager(m_unitManager);
		m_scriptManager=new ScriptManager(String.Empty, false);
		// This information object is registered as an event and is also run directly by base_main
		// while BattleScene.stop is set.
		m_tempInformation=BattleInformation2.createObject("敵人全滅", "母艦被擊沉", "無");
		m_eventManager.setEventObject(m_tempInformation);
		bg_name=GameResourcesRoot.MAP_PATH
			+"001.png"
			;
		{
			// Only indices 0, 1, 2 and 6 of these positions are used; the unit added with id 1
			// stands at index 6, which is y 810.
			Vector2[] pos_temp1 = new Vector2[] {
			new Vector2(240, 660),
			new Vector2(390, 660),
			new Vector2(60, 660),
			new Vector2(570, 660),
			new Vector2(120, 810),
			new Vector2(480, 810),
			new Vector2(300, 810),
			};
			m_unitManager.addUnit(MachineParameter.createObjectNormal(30016701, (short)10, false, 40000101, (short)10, 0, 0, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, (byte)0, (byte)0), 2, UnitManager.ARMY_TYPE_PLAYER, pos_temp1[0].x, pos_temp1[0].y, false, (byte)0, (byte)0, 0, -1, (byte)0);
			m_unitManager.addUnit(MachineParameter.createObjectNormal(30016603, (short)10, false, 0, (short)0, 0, 0, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, (byte)0, (byte)0), 3, UnitManager.ARMY_TYPE_PLAYER, pos_temp1[1].x, pos_temp1[1].y, false, (byte)0, (byte)0, 0, -1, (byte)0);
			m_unitManager.addUnit(MachineParameter.createObjectNormal(30016603, (short)10, false, 0, (short)0, 0, 0, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, (byte)0, (byte)0), 4, UnitManager.ARMY_TYPE_PLAYER, pos_temp1[2].x, pos_temp1[2].y, false, (byte)0, (byte)0, 0, -1, (byte)0);
			// This unit is added with id 1, which is the id the camera code below looks up as the
			// leader.
			m_unitManager.addUnit(MachineParameter.createObjectNormal(20003502, (short)10, true, 40000501, (short)10, 0, 0, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, (byte)0, (byte)0), 1, UnitManager.ARMY_TYPE_PLAYER, pos_temp1[6].x, pos_temp1[6].y, false, (byte)0, (byte)0, 0, -1, (byte)0);
		}
		{
			// Positions are indexed by force slot: slots 0 to 5 hold units, and slot 6 at y 30
			// holds the ship.
			Vector2[] pos_temp2 = new Vector2[] {
			new Vector2(360, 180),
			new Vector2(210, 180),
			new Vector2(540, 180),
			new Vector2(30, 180),
			new Vector2(450, 30),
			new Vector2(90, 30),
			new Vector2(270, 30),
			};
			// Slots 0 to 5 are added only when nonzero and found by DataBaseUnit, so the number of
			// enemies follows the opponent's force.
			for (int a=0;a<6;a++) {
				if (m_info.m_force.m_unit[a]!=0&&
					DataBaseUnit.searchIDInfo(m_info.m_force.m_unit[a]).ID!=0) {
					MachineParameter mp_temp = MachineParameter.createObjectNormal(m_info.m_force.m_unit[a], m_info.m_force.m_unit_level[a], false, m_info.m_force.m_chara[a], 0, 0, 0, (int)m_info.m_force.m_chara_level[a], m_info.m_force.m_op[a], GameParameter.UNIT_TYPE.NORMAL_UNIT, (byte)0, (byte)0);
					m_unitManager.addUnit(mp_temp,
						a,
						UnitManager.ARMY_TYPE_ENEMY,
						pos_temp2[a].x,
						pos_temp2[a].y,
						false, (byte)6, (byte)255, 0, -1, (byte)0);
				}
			}
			// Slot 6 is checked against DataBaseWarShip instead and is created at level 1 with
			// true as the third argument.
			if (m_info.m_force.m_unit[6]!=0&&
				DataBaseWarShip.searchIDInfo(m_info.m_force.m_unit[6]).ID!=0) {
				MachineParameter mp_temp2 = MachineParameter.createObjectNormal(m_info.m_force.m_unit[6], (short)1, true, m_info.m_force.m_chara[6], (short)1, 0, 0, 0, m_info.m_force.m_op[6], GameParameter.UNIT_TYPE.NORMAL_UNIT, (byte)0, (byte)0);
				m_unitManager.addUnit(mp_temp2,
					6, UnitManager.ARMY_TYPE_ENEMY, pos_temp2[6].x, pos_temp2[6].y, false, (byte)6, (byte)255, 0, -1, (byte)0);
			}
		}
		m_eventManager.setEventObject((BattleStartEvent.createObject(EventTrigger.createObject(null, m_eventManager))));
		m_startTime=DateTime.Now;
		BattleUnit p1_leader=m_unitManager.getUnitToID(UnitManager.ARMY_TYPE_PLAYER, 1);
		if (p1_leader!=null) {
			// The camera Y is the leader's y minus 240, clamped to 0..480. For the leader at y 810
			// this gives 570, which clamps to 480.
			ValteRioSceneManager.setCameraOffset(0, ValteRio.Math.Common.CLAMP(480.0f, 0, p1_leader.m_pos.y-240), -100);
			m_unitManager.m_offset=ValteRio.Math.Common.CLAMP(480.0f, 0, p1_leader.m_pos.y-240);
		}
		else {
			// Without a leader, the camera uses the same 480 offset as the upper clamp.
			ValteRioSceneManager.setCameraOffset(0, 480.0f, -100);
			m_unitManager.m_offset=480.0f;
		}
		bvy=(int)eMode.MAIN;
		ValteRioSceneManager.m_loadingEnable=false;
		m_main=main_func;
		// One update pass positions and animates the units before the first frame runs.
		m_unitManager.update();
		m_unitManager.updateUnitAnimetion();
			ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(8));
	}

	/// <summary>
	/// Each early return freezes everything below it: an open caution, BattleScene.stop, STAKE mode
	/// and an EVENT_STOP result each end the frame here.
	/// </summary>
	public void base_main(ValteRioInput input) {
		if (m_caution!=null) {
			m_caution.main(input);
			return;
		}
		if (BattleScene.stop) {
			keyMain(input);
			m_tempInformation.exec(input);
			return;
		}
		m_effectObjManager.update();
		// STAKE is set after nextScene. Units keep animating, but nothing else advances.
		if (bvy==(int)eMode.STAKE) {
			m_unitManager.updateUnitAnimetion();
			return;
		}
		m_unitManager.updateCameraTarget();
		byte mode_flag=m_eventManager.main(input);
		if (mode_flag==EventManager.EVENT_STOP) {
			m_unitManager.updateUnitAnimetion();
			return;
		}
		m_addTimeAnim.main();
		// Guide messages play one at a time from the front of the list, and each is removed once
		// it reports its end.
		if (m_guideObjects.Count>0) {
			m_guideObjects[0].main();
			if (m_guideObjects[0].isEnd()) {
				m_guideObjects.RemoveAt(0);
			}
		}
		if (m_limitBreak!=null) {
			m_limitBreak.main();
			// && binds tighter than ||, so the limit break closes on a touch once addCount exceeds
			// 60, or when it ends by itself. The method returns this frame either way.
			if (input.getState(0)==ValteRioInput.InputTouchState.INPUT_STATE_TOUCH&&
				m_limitBreak.addCount>60||
				m_limitBreak.isEnd()) {
				bvy=(int)eMode.MAIN;
				m_limitBreak.exit();
				m_limitBreak=null;
			}
			return;
		}
		keyMain(input);
		// The skill timer counts down one per frame, and at zero the skill state resets to a new
		// CharacterSkill.
		if (m_skillTime>0) {
			m_skillTime--;
			if (m_skillTime<=0) {
				m_isSkill=false;
				m_skillTime=0;
				m_skillTemp=new CharacterSkill();
			}
		}
		if (bvy==(int)eMode.MAIN) {
			m_objectHide=false;
			time_count++;
			// One countdown tick takes 80 frames. MAX floors time at -1, and the digits show 0 for
			// any time at or below 0, so -1 displays as 000.
			if (time_count>=80.0f) {
				time_count=0.0f;
				// Reaching -1 is the condition main checks to start the ending text.
				time=ValteRio.Math.Common.MAX(-1, time-1);
				m_timeNumber1.ChangeSeq((time<=0)?(short)0:(short)(time/100));
				m_timeNumber2.ChangeSeq((time<=0)?(short)0:(short)((time%100)/10));
				m_timeNumber3.ChangeSeq((time<=0)?(short)0:(short)((time%100)%10));
				m_addTimeDraw=ValteRio.Math.Common.MAX(0, m_addTimeDraw-1);
				m_unitManager.updateAutoRepair();
				m_unitManager.updateTime();
				// For time 5 down to 0, the time-up sequence is 13 minus time, so 5 gives 8 and 0
				// gives 13.
				if (time<=5&&time>=0) {
					m_timeUpAnim.ChangeSeq((short)(13-time));
				}
				m_unitManager.updateTarget();
			}
			if (time<=5&&time>=0) {
				m_timeUpAnim.m_pos.Set(0, ValteRioSceneManager.getCameraOffset().y, 0);
				m_timeUpAnim.Update();
			}
			// The gauge gains one point every 10 frames, clamped to SPECIAL_GAUGE_MAX, and does
			// not charge while a skill is active.
			if (m_isSkill) {
				m_autoCharge=0;
			}
			else {
				m_autoCharge++;
				if (m_autoCharge>=10) {
					m_gauge=(short)ValteRio.Math.Common.CLAMP(SPECIAL_GAUGE_MAX, 0, m_gauge+1);
					m_autoCharge=0;
				}
			}
		}
		m_timeWindow.Update();
		m_gaugeBer.Update();
		m_gaugeMax.Update();
		m_gaugeWindow.Update();
		m_timeNumber1.Update();
		m_timeNumber2.Update();
		m_timeNumber3.Update();
		if (bvy==(int)eMode.MAIN) {
			// Both flags are consumed and reset here; the G-break flag chooses which reinforcement
			// message is shown.
			if (BattleChecker.getAddForceFlag()) {
				BattleChecker.setAddForceFlag(false, -1);
				if (BattleChecker.getGbreakFlag()) {
					BattleScene.addGuideMessage("出現強力敵方增援。");
					BattleChecker.setGbreakFlag(false);
				}
				else {
					BattleScene.addGuideMessage("出現敵方增援。");
				}
			}
			m_unitManager.moveAction();
			m_unitManager.updateAttack();
			m_unitManager.update();
			m_objManager.update();
			m_unitManager.dedCheck();
			m_unitManager.updateUnitAnimetion();
			// This check comes before the clear checks and leads to R_CLEAR with BGM 10 instead of
			// queuing a clear event.
			if (m_unitManager.isArryAllDestroy()) {
				bvy=(int)eMode.R_CLEAR;
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(10));
				m_guideObjects.Clear();
				BattleScene.addGuideMessage("母艦已經被擊破。部隊撤退。");
			}
			else if (m_clearFlag) {
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(9));
					m_eventManager.setEventObject((GameClearEvent.createObject(EventTrigger.createObject(m_unitManager, m_eventManager), true)));
				bvy=(int)eMode.CLEAR;
				m_guideObjects.Clear();
				BattleScene.addGuideMessage("恭喜您！敵軍已經全滅。");
			}
			else {
				// Defeating every enemy counts as a clear only if, after updateEvent, the event
				// manager has no units left to add.
				if (m_unitManager.isEnemyAllDestroy()) {
					m_eventManager.updateEvent(null);
					if (!m_eventManager.isAddUnit()) {
							m_eventManager.setEventObject((GameClearEvent.createObject(EventTrigger.createObject(m_unitManager, m_eventManager), true)));
						ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(9));
						bvy=(int)eMode.CLEAR;
						m_guideObjects.Clear();
						BattleScene.addGuideMessage("恭喜您！敵軍已經全滅。");
					}
				}
			}
		}
		else if (bvy==(int)eMode.CLEAR||bvy==(int)eMode.R_CLEAR) {
				// Changing to STAKE right after nextScene keeps this branch from running again on
				// later frames.
				if (m_guideObjects.Count==0) {
					nextScene();
					bvy=(int)eMode.STAKE;
				}
		}
	}

	/// <summary>
	/// Until time reaches -1, this only calls base_main. After that, base_main is skipped while the
	/// text plays, so the battle freezes. The first frame after the text ends forces a clear with
	/// BGM 9, a clear event, CLEAR mode and a guide message.
	/// </summary>
	public override void main(ValteRioInput input) {
		if (time==-1) {
			if (!m_navi.getEndCheck()) {
				m_navi.main(input);
			}
			else if (!one) {
				one=true;
				ValteRioSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(9));
				m_eventManager.setEventObject((GameClearEvent.createObject(EventTrigger.createObject(m_unitManager, m_eventManager), true)));
				bvy=(int)eMode.CLEAR;
				m_guideObjects.Clear();
				BattleScene.addGuideMessage("恭喜您！獲得勝利。");
				base_main(input);
			}
			else {
				base_main(input);
			}
		}
		else {
			base_main(input);
		}
	}

	public override void draw() {
		base.draw();
		// The buffer is flushed before and after the text is drawn, so the camera-Y draw offset
		// applies only to the text panel and is then reset to zero.
		if (time==-1) {
			ValteRio2DManager.sendBuffer();
			ValteRio2DManager.m_drawOffset.set(0.0f, ValteRioSceneManager.getCameraOffset().y, 0.0f);
			m_navi.draw();
			ValteRio2DManager.sendBuffer();
			ValteRio2DManager.m_drawOffset.set(0.0f, 0.0f, 0.0f);
		}
	}

	public override void nextScene() {
		ColisenumResult.NextParam nextParam=new ColisenumResult.NextParam();
		// The win value is fixed at 1 whether the battle reached CLEAR or R_CLEAR.
		nextParam.m_win=1;
		nextParam.m_info=m_info;
		m_manager.clearAddScene(new TutorialCoResult(m_manager, nextParam));
		BattleScene.UnitMassManager.exit();
	}
}
