// Quests: a stage chosen to its battle start, the list's stages, the EN check, the raid boss details, the raid result's relief after a failed reply, a colosseum opponent to the match-up start, the match-up list's cost check, the colosseum result's retry.
using System.Collections.Generic;
using System.Reflection;
using Xunit;
using static PrilaLio.GameConnectProt;

[Collection("network")]
public class QuestTests : Driver
{
	public QuestTests()
	{
		BindPack();
		LocalSaveData.user_id = 100001;
		QuestDetailsObject.m_friendList = null;
		// the served masters and the first force: the unit 200 and the ship 100
		DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(new unit_base_param { appli_item_id = 30000001, name = "訓練機", rarity = 1, hp = 1000, weapon_power = 100, defense = 50 }));
		DataBaseWarShip.addInfo(DataBaseWarShip.WarShipInfo.createObject(new ship_base_param { appli_item_id = 20000001, name = "練習艦", rarity = 1, hp = 3000, cost = 20, deployment = 6 }));
		UserData u = GlobalDatas.m_userdata = new UserData();
		u.m_units.Add(UnitData.createObject(30000001, 1, 0, "200", 0, 0, 0));
		u.m_ships.Add(ShipData.createObject(new battle_ship_save_data { user_item_id = "100", battle_ship_id = 20000001, battle_ship_level = 1 }));
		u.m_force_id.Add(0);
		u.m_force_item_id.Add("10");
		u.m_force[0][0].UnitNumber = "200";
		u.m_force[0][6].UnitNumber = "100";
		u.m_coliseum = 3;
	}

	[Fact]
	public void AStageChosenFromTheListStartsItsBattleWithTheServedStageAndForce()
	{
		StartStage();
		// the served helpers, the first one chosen
		Until(() => Seen("僚機甲"));
		Steps(40);
		Tap(330, 385);
		Until(() => Top() is BattleScene);
		BattleScene.NextParam p = (BattleScene.NextParam)typeof(BattleScene).GetField("m_paramTemp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Top());
		Assert.Equal("01001", p.m_stage.id);
		// the served placements by camp: the player's ship, the force's place, the helper's place, the enemy
		Assert.Equal(4, p.m_battleInfo.Count);
		Assert.Equal(30000001, p.m_battleInfo[3][0].unit_id);
		Assert.Contains("quest_start", Requests());
	}

	[Fact]
	public void BackFromAStagesDetailsTheListOpensAStageAgain()
	{
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new QuestSelectScene(m));
		Until(() => Seen("訓練任務"));
		Steps(40);
		Tap(480, 110);
		Until(() => Top() is QuestDetailsScene);
		Steps(40);
		Script(0, "back");
		Until(() => Top() is QuestSelectScene);
		// the list slides back in, then its row takes the tap
		Steps(40);
		Tap(480, 110);
		Until(() => Top() is QuestDetailsScene);
		// the home that the menu's jump stacks beneath finds its packs in and today's login bonus given
		LocalSaveData.m_graphicCpkManager.addCpk_Version("Graphic_1.cpk", 0, "1");
		LocalSaveData.m_soundCpkManager.addCpk_Version("Sound_1.cpk", 0, "1");
		Reply("login_bonus", "b 0", "h 0", "i 0", "i 0", "i 0", "i 0", "i 0");
		// the open global menu's 部隊編隊 lies over the start button: the tap reaches the menu alone
		Steps(40);
		Tap(667, 23);
		Steps(40);
		Tap(463, 198);
		Until(() => Top() is ForceWindow);
		Assert.False(Seen("僚機甲"));
		// the force window is not taken for the home: the home's 任務 spot is no button here, and its own MENU shows
		Until(() => Texts("MENU"));
		Steps(40);
		Tap(642, 352);
		Steps(60);
		Assert.IsType<ForceWindow>(Top());
		Assert.True(Texts("EN "));
	}

	[Fact]
	public void AGuerrillaStageThatAClearedStageUnlocksIsNotListedWhileNoGuerrillaIsOn()
	{
		// 訓練任務, cleared, unlocks the guerrilla stage 01002; get_guerrilla_state names none
		Reply("get_all_master_stage_info", "b 1", "i 2",
			"s 01001", "s 訓練任務", "s 01002", "s", "h 5", "b 1", "i 50", "i 100", "b 0", "h 1", "b 0",
			"s 01002", "s 遊擊任務", "s", "s", "h 5", "b 1", "i 50", "i 100", "b 3", "h 1", "b 0");
		Reply("load_all_stage_state", "b 1", "h 1", "s 01001", "b 3");
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new QuestSelectScene(m));
		Until(() => Seen("訓練任務"));
		// the second row's spot opens no details
		Steps(40);
		Tap(470, 182);
		Steps(60);
		Assert.IsType<QuestSelectScene>(Top());
		Assert.False(Seen("遊擊任務"));
	}

	[Fact]
	public void AStartWithTooLittleENOpensTheShortageWindowAndSendsNothing()
	{
		GlobalDatas.m_userdata.m_maxEN = 30;
		GlobalDatas.m_userdata.LoaclPoint = 3;
		StartStage();
		Until(() => Seen("進行任務所需EN不足。"));
		Steps(30);
		Assert.DoesNotContain("quest_start", Requests());
	}

	[Fact]
	public void TheRaidDetailsShowTheServedStageAndBoss()
	{
		MenuScene m = MenuScene.m_instance;
		// as the page's command "boss" opens them
		m.clearAddScene(new RaidBossDetailsScene(m, "90001", "5"));
		Until(() => Seen("EN消耗10") && Seen("討伐魔王"));
		// the boss and the entrants, once the panels have slid in
		Steps(40);
		Tap(100, 420);
		Until(() => Seen("訓練機"));
		Assert.Contains("get_raid_boss_participation", Requests());
	}

	[Fact]
	public void ARaidReliefWhoseTicketFriendListOrReliefReplyFailsLeavesTheResultAnsweringTaps()
	{
		// the boss lives (no raid_boss_end reply: state 0) with an hour left
		Reply("get_raid_boss_detail", "b 1", "s 010000", "b 1", "b 1", "i 30000001", "i 0", "i 0", "i 1000", "i 800", "h 5", "h 0");
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new RaidBossResult(m, new ResultScene.NextParam { m_info = new stage_info_base_param { id = "90001", name = "討伐魔王" } }));
		// a lost raid's count-up waits for next, which ends it; then the relief button, whose ticket fails
		Until(() => Requests().Contains("get_friend_info"));
		Steps(40);
		Tap(665, 415);
		Until(() => Seen("逃走為止"));
		Reply("ticket", "e 3101");
		Tap(665, 325);
		Until(() => Texts("與伺服器通訊出現錯誤。"));
		Steps(20);
		Tap(362, 432);
		// the friend list answers failure
		Reply("ticket", "b 1", "s ticket-0001");
		Reply("get_friend_list", "b 0", "h 0");
		Steps(30);
		Tap(665, 325);
		Until(() => Requests().Contains("get_friend_list"));
		// one friend, then a relief reply cut short after its count
		Reply("get_friend_list", "b 1", "h 1", "i 100002", "b 0");
		Reply("relief_request", "b 1", "b 1");
		Steps(30);
		Tap(665, 325);
		Until(() => Requests().Contains("relief_request"));
		// after each failure the relief button answers again
		Steps(30);
		Tap(665, 325);
		Until(() => Requests().FindAll(r => r == "get_friend_list").Count == 3);
		Assert.IsType<RaidBossResult>(Top());
	}

	[Fact]
	public void AColosseumOpponentChosenReachesTheMatchUpStart()
	{
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new ColiseumMain(m));
		Until(() => Seen("還有3勝獲得"));
		Tap(660, 110);
		Until(() => Seen("對手一號"));
		// the opponent's detail, its battle button, yes
		Steps(20);
		Tap(200, 110);
		Until(() => Seen("練習艦"));
		Steps(20);
		Tap(660, 110);
		Until(() => Seen("確定要使用Ｇ競技場券戰鬥嗎？"));
		Steps(20);
		Tap(270, 420);
		Until(() => Top() is BattleSceneType2);
		Assert.Equal(new List<string> { "get_matchup_force", "ticket", "matchup_start" }, Requests().GetRange(Requests().IndexOf("get_matchup_force"), 3));
	}

	[Fact]
	public void TheMatchUpListsBattleButtonRefusesTheChosenForceWithNoShip()
	{
		// the second force, chosen in the force window, has no ship; the first is fit
		LocalSaveData.m_selectForceOffset = 1;
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new ColiseumMain(m));
		Until(() => Seen("還有3勝獲得"));
		Tap(660, 110);
		Until(() => Seen("對手一號"));
		Steps(20);
		Tap(665, 115);
		Until(() => Texts("搭載COST已經超過。") || Texts("確定要使用Ｇ競技場券戰鬥嗎？"));
		Assert.True(Texts("搭載COST已經超過。"));
	}

	[Fact]
	public void AColosseumResultSentIsNotSentAgainByTheRetryAfterAFailedInfo()
	{
		Reply("get_colosseum_info", "e 3101");
		MenuScene m = MenuScene.m_instance;
		// as the match's end opens it
		m.clearAddScene(new ColisenumResult(m, new ColisenumResult.NextParam { m_info = new ColiseumObject.UserInfo { m_id = 200002, m_name = "對手一號" } }));
		Until(() => Texts("與伺服器通訊出現錯誤。"));
		Steps(20);
		Tap(362, 432);
		Until(() => Texts("再次嘗試連線嗎？"));
		Steps(20);
		Tap(272, 422);
		Until(() => Requests().FindAll(r => r == "get_colosseum_info").Count == 2);
		Assert.Equal(new List<string> { "ticket", "matchup_result", "ticket", "check_base_levelup", "get_colosseum_info", "ticket", "get_colosseum_info" }, Requests().GetRange(Requests().IndexOf("matchup_result") - 1, 7));
	}

	// --- helpers --------------------------------------//

	// The quest select as the home's button opens it, the stage 訓練任務, the start button of its details
	void StartStage()
	{
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new QuestSelectScene(m));
		Until(() => Seen("訓練任務"));
		Steps(40);
		Tap(480, 110);
		Until(() => Seen("確認任務的內容後"));
		Steps(40);
		Tap(365, 205);
	}

	static MenuScene.MenuSubScene Top()
	{
		List<MenuScene.MenuSubScene> scenes = (List<MenuScene.MenuSubScene>)typeof(MenuScene).GetField("m_sceneList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MenuScene.m_instance);
		return scenes.Count > 0 ? scenes[scenes.Count - 1] : null;
	}
}
