/*
 * Runs the opening tutorial battle on top of BattleScene with a fixed setup, opening navigation
 * text between phases. main tracks m_tutorial: while a navi is open the battle gets no update and
 * only the navi runs; when it closes, the phase number picks a follow-up (finger, camera start,
 * result scene) and advances by one. Between navis each phase checks one condition every frame and
 * opens the next navi once it holds. nextScene jumps to phase 9 so that the final navi leads to
 * the result scene.
 */
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// チュートリアルの最初のクエストバトル. ステージ "01001" に編成 0 と決まった敵を置き、サーバーへは進行 12 だけを送る.
/// ナビは 開始(31-34,108) → 移動させたら(35-40) → 増援(41-45) → 画面を動かしたら(46-49, ゲージ満タン) → 技能組合を使ったら(50) → 終わり(52 か 51, 53,54).
/// 負けても結果は TutorialResultScene01（勝ち）へ
/// </summary>
class TutorialBattleScene : BattleScene
{
	TutorialNaviObject m_navi = null;
	FingerAnimObject m_finger = null;
	/// <summary>
	/// Phase number: 0 opening navi, 1 wait for a moved unit, 2 wait for reinforcements, 3 wait for
	/// scrolling, 4 wait for a skill, 5 free battle, 9 ending.
	/// </summary>
	int m_tutorial = 0;
	/// <summary>
	/// Camera y saved when the phase-2 navi closes; phase 3 measures scrolling against it.
	/// </summary>
	float m_scrollStart = 0;

	public TutorialBattleScene(MenuScene manager) : base(manager, createParam())
	{
	}

	/// <summary>
	/// 戦闘開始データ. 自軍は camp 0（母艦, pos_id 1）と camp 1（編成の 0..5）、敵は camp 10（最初から）と camp 11（2 機撃破で増援）
	/// </summary>
	static NextParam createParam()
	{
		NextParam param = new NextParam();
		param.type = NextParam.BATTLE_STAGE_TYPE.Normal_Stage;
		param.m_stage = TutorialMenuScene.getTutorialStageInfo();
		param.m_friend = new FriendData_Quest();
		param.farst_play = true;
		// Lists in order: camp 0, camp 1, camp 10, camp 11; player entries have unit_id 0 and
		// level 0, enemy entries a unit ID and level 1.
		param.m_battleInfo.Add(new List<battle_base_param>{ createPos("1", "0", 0, 0, 10, 27, 0) });
		param.m_battleInfo.Add(new List<battle_base_param>{
			createPos("2", "1", 0, 0, 8, 22, 0), createPos("3", "1", 0, 0, 13, 22, 0), createPos("4", "1", 0, 0, 2, 22, 0),
			createPos("5", "1", 0, 0, 19, 22, 0), createPos("6", "1", 0, 0, 4, 27, 0), createPos("7", "1", 0, 0, 16, 27, 0) });
		param.m_battleInfo.Add(new List<battle_base_param>{
			createPos("101", "10", 30000301, 1, 12, 6, 0), createPos("102", "10", 30000301, 1, 7, 6, 0), createPos("103", "10", 30000301, 1, 17, 6, 0) });
		param.m_battleInfo.Add(new List<battle_base_param>{
			createPos("111", "11", 30000301, 1, 12, 1, 1), createPos("112", "11", 30000301, 1, 6, 1, 1), createPos("113", "11", 30016601, 1, 18, 1, 1) });
		return param;
	}

	static battle_base_param createPos(string id, string camp, int unit_id, byte level, byte x, byte y, byte reinforcement)
	{
		battle_base_param p = new battle_base_param();
		p.pos_id = id;
		p.camp = camp;
		p.unit_id = unit_id;
		p.unit_level = level;
		p.pos_x = x;
		p.pos_y = y;
		p.reinforcement = reinforcement;
		p.arg1 = 2;		//増援は撃破数 2 で
		// Only entries with a unit ID, here the enemy ones, get aggress, way and follow target.
		if (unit_id != 0)
		{
			p.aggress = 1;
			p.way = 6;
			p.enemy_follow_target = 255;
		}
		return p;
	}

	public override NetworkThreadObject[] startConnect()
	{
		// Requests a ticket and tutorial progress 12; nothing else is sent for this battle.
		return new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false),
			TutorialMenuScene.createNextTutorialThread(m_manager, 12, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}

	public override void loadFunc()
	{
		base.loadFunc();
		// The opening navi is built after base loading, and main shows it before any battle frame
		// runs.
		m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(31, 32, 33, 108, 34), false);
	}

	/// <summary>
	/// チュートリアルでコンティニューは出さない
	/// </summary>
	public override BattleContinue createContinue(BattleContinue.continue_callback call)
	{
		return null;
	}

	public override void main(ValteRioInput input)
	{
		// ナビの間は戦闘を止める
		if (m_navi != null)
		{
			m_navi.main(input);
			// Until the navi ends base.main is not called, so the battle gets no update.
			if (!m_navi.getEndCheck())
			{
				return;
			}
			m_navi = null;
			switch (m_tutorial)
			{
				case 0:	m_finger = new FingerAnimObject(240, 180, -45); break;		//先頭の MS (660 - カメラ 480)
				// Camera y is saved when the reinforcement navi closes, so scrolling counts from
				// this point.
				case 2:	m_scrollStart = ValteRioSceneManager.getCameraOffset().y; break;
				case 3:	m_finger = new FingerAnimObject(680, 440, 315); break;		//技能ゲージ
				case 9:
					// Returns without incrementing; clearAddScene replaces the scenes with the
					// result scene.
					m_manager.clearAddScene(new MenuScene.MenuSubScene[]{ new TutorialResultScene01(m_manager) });
					return;
			}
			// Phases with no case, such as 1 and 4, only advance.
			m_tutorial++;
			return;
		}
		if (m_finger != null)
		{
			m_finger.main();
		}
		switch (m_tutorial)
		{
			case 1:	//MS を動かしたら
				foreach (BattleUnit u in m_unitManager.getArrys(UnitManager.ARMY_TYPE_PLAYER))
				{
					// Any player unit with m_priorty set ends the phase, and the finger goes with
					// it.
					if (u.m_priorty)
					{
						m_finger = null;
						setNavi(35, 36, 37, 38, 39, 40);
						return;
					}
				}
				break;
			case 2:	//増援が出たら（増援の印は同じ main_func の中で消えるので、増援の機体で見る）
				// Enemy ID 111 is the first camp 11 entry made in createParam.
				if (m_unitManager.getUnitToID(UnitManager.ARMY_TYPE_ENEMY, 111) != null)
				{
					setNavi(41, 42, 43, 44, 45);
				}
				break;
			case 3:	//戦場を動かしたら
				// Start y 0 and current y -35 give 35, which passes; a move of 20 does not.
				if (Mathf.Abs(ValteRioSceneManager.getCameraOffset().y - m_scrollStart) >= 30.0f)
				{
					m_gauge = SPECIAL_GAUGE_MAX;
					setNavi(46, 47, 48, 49);
				}
				break;
			case 4:	//技能組合を使ったら
				if (m_isSkill || !m_useSkill)
				{
					m_finger = null;
					setNavi(50);
				}
				break;
		}
		// Only reached with no navi open; the finger runs its own main before the battle does.
		base.main(input);
	}

	void setNavi(params int[] ids)
	{
		m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(ids), false);
	}

	/// <summary>
	/// 勝ちなら 52、負け・時間切れなら 51（勝ちにする）を出してから結果へ
	/// </summary>
	public override void nextScene()
	{
		UnitMassManager.exit();
		m_unitManager.setAddLevel(0, 0);
		m_finger = null;
		m_tutorial = 9;
		// m_pageIndex 2 picks 52 and any other value 51; the open navi then stops the battle in
		// main until it ends.
		setNavi(m_pageIndex == 2 ? 52 : 51, 53, 54);
	}

	public override void draw()
	{
		base.draw();
		if (m_navi == null && m_finger == null)
		{
			return;
		}
		// ナビと指はカメラの位置に合わせて描く
		ValteRio2DManager.sendBuffer();
		ValteRio2DManager.m_drawOffset.set(0.0f, ValteRioSceneManager.getCameraOffset().y, 0.0f);
		if (m_navi != null)
		{
			m_navi.draw();
		}
		else
		{
			// The finger shows only when no navi is open.
			m_finger.draw();
		}
		ValteRio2DManager.sendBuffer();
		ValteRio2DManager.m_drawOffset.set(0.0f, 0.0f, 0.0f);
	}
}
