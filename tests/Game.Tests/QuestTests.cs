// Quests: a stage chosen to its battle start, the EN check, the raid boss details, a colosseum opponent to the match-up start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

[Collection("network")]
public class QuestTests : IDisposable
{
	readonly string m_dir = Path.Combine(Path.GetTempPath(), "quest-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer m_server;
	readonly GameObject m_camera;

	public QuestTests()
	{
		Directory.CreateDirectory(m_dir);
		string replies = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(replies, "stubs", "GameServer")))
		{
			replies = Path.GetDirectoryName(replies);
		}
		replies = Path.Combine(replies, "stubs", "GameServer", "replies");
		foreach (string f in Directory.GetFiles(replies, "*.txt"))
		{
			File.Copy(f, Path.Combine(m_dir, Path.GetFileName(f)));
		}
		// the menu animations and tables of the resource pack, as after its download
		FileLoader.addBindCpk(new[] { Path.Combine(replies, "files", "1", "header_ggene_break.cpk") });
		if (ValteRioUnityFontObject.getInstance() == null)
		{
			Texture2D tex = new Texture2D(256, 256);
			ValteRioUnityFontObject.createInstance(new Font("font"), tex, 20, null, new Font("font2"), tex);
		}
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		m_server = new GameServer(port, m_dir);
		m_server.start();
		new NetworkSetting { serverURL = "http://127.0.0.1:" + port }.Awake();
		Application.persistentDataPath = m_dir;
		Recorder.ClearAll();
		m_camera = new GameObject("Main Camera " + m_dir);
		m_camera.AddComponent<Camera>();
		m_camera.AddComponent<ValteRioSceneManager>();
		m_camera.SendMessage("Awake");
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

	public void Dispose()
	{
		UnityEngine.Object.Destroy(m_camera);
		m_server.stop();
		Directory.Delete(m_dir, true);
	}

	[Fact]
	public void AStageChosenFromTheListStartsItsBattleWithTheServedStageAndForce()
	{
		StartStage();
		// the served helpers, the first one chosen
		Until(() => Texts("僚機甲"));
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
		Until(() => Texts("訓練任務"));
		Steps(40);
		Tap(480, 110);
		Until(() => Top() is QuestDetailsScene);
		Steps(40);
		Frame(() => Input.PressKey(KeyCode.Escape));
		Until(() => Top() is QuestSelectScene);
		// the list slides back in, then its row takes the tap
		Steps(40);
		Tap(480, 110);
		Until(() => Top() is QuestDetailsScene);
	}

	[Fact]
	public void AStartWithTooLittleENOpensTheShortageWindowAndSendsNothing()
	{
		GlobalDatas.m_userdata.m_maxEN = 30;
		GlobalDatas.m_userdata.LoaclPoint = 3;
		StartStage();
		Until(() => Texts("進行任務所需EN不足。"));
		Steps(30);
		Assert.DoesNotContain("quest_start", Requests());
	}

	[Fact]
	public void TheRaidDetailsShowTheServedStageAndBoss()
	{
		MenuScene m = MenuScene.m_instance;
		// as the page's command "boss" opens them
		m.clearAddScene(new RaidBossDetailsScene(m, "90001", "5"));
		Until(() => Texts("EN消耗10") && Texts("討伐魔王"));
		// the boss and the entrants, once the panels have slid in
		Steps(40);
		Tap(100, 420);
		Until(() => Texts("訓練機"));
		Assert.Contains("get_raid_boss_participation", Requests());
	}

	[Fact]
	public void AColosseumOpponentChosenReachesTheMatchUpStart()
	{
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new ColiseumMain(m));
		Until(() => Texts("還有3勝獲得"));
		Tap(660, 110);
		Until(() => Texts("對手一號"));
		// the opponent's detail, its battle button, yes
		Steps(20);
		Tap(200, 110);
		Until(() => Texts("練習艦"));
		Steps(20);
		Tap(660, 110);
		Until(() => Texts("確定要使用Ｇ競技場券戰鬥嗎？"));
		Steps(20);
		Tap(270, 420);
		Until(() => Top() is BattleSceneType2);
		Assert.Equal(new List<string> { "get_matchup_force", "ticket", "matchup_start" }, Requests().GetRange(Requests().IndexOf("get_matchup_force"), 3));
	}

	// --- helpers --------------------------------------//

	// The quest select as the home's button opens it, the stage 訓練任務, the start button of its details
	void StartStage()
	{
		MenuScene m = MenuScene.m_instance;
		m.clearAddScene(new QuestSelectScene(m));
		Until(() => Texts("訓練任務"));
		Steps(40);
		Tap(480, 110);
		Until(() => Texts("確認任務的內容後"));
		Steps(40);
		Tap(365, 205);
	}

	static MenuScene.MenuSubScene Top()
	{
		List<MenuScene.MenuSubScene> scenes = (List<MenuScene.MenuSubScene>)typeof(MenuScene).GetField("m_sceneList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MenuScene.m_instance);
		return scenes.Count > 0 ? scenes[scenes.Count - 1] : null;
	}

	List<string> Requests()
	{
		lock (m_server.Requests)
		{
			return new List<string>(m_server.Requests);
		}
	}

	// laid out on any frame so far (a cached layout is laid out once)
	static bool Texts(string start)
	{
		return Recorder.Texts.Exists(t => t.StartsWith(start));
	}

	// One frame of the player loop: the scene manager's Update, the frame sent
	void Frame(Action feed = null)
	{
		Input.NextFrame();
		if (feed != null)
		{
			feed();
		}
		m_camera.SendMessage("Update");
		m_camera.SendMessage("OnPostRender");
		Thread.Sleep(1);
	}

	void Tap(float x, float y)
	{
		Frame(() =>
		{
			Input.mousePosition = new Vector3(x / ValteRioSceneManager.x_par + ValteRioSceneManager.offset_touchx,
				(ValteRioSceneManager.WINDOW_HEIGHT - y) / ValteRioSceneManager.y_par + ValteRioSceneManager.offset_touchy, 0);
			Input.SetMouseButton(0, true);
		});
		Frame(() => Input.SetMouseButton(0, false));
	}

	void Steps(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Frame();
		}
	}

	void Until(Func<bool> done)
	{
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < 3000, "last log: " + (Recorder.Logs.Count > 0 ? Recorder.Logs[Recorder.Logs.Count - 1] : "") + "; requests: " + string.Join(",", Requests()));
			Frame();
		}
	}
}
