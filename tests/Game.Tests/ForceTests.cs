// Forces: a squad edited and saved with save_force_Q, the force errors that stop a save, SortObject's orders, a card opened from a list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Tests formation editing without the Player. Each frame is made by hand: the helper moves Input's
/// mouse and button, updates a ValteRioInput, runs one main method, and then runs the callbacks
/// queued on ValteRioSceneManager. The constructor sets the main thread and sound manager, loads
/// three MS, one ship and two pilots into the masters, and installs a UserData that owns one card
/// of each with three formations. One test drives ForceBrigade through a save_force request. The
/// others call the editor, the error checker, ForceBulider, SortObject and UnitList2 directly.
/// </summary>
[Collection("network")]
public class ForceTests : NetworkServerTestBase
{
	/// <summary>
	/// Both fields are new for each test, since xUnit creates a class instance per test.
	/// </summary>
	readonly ValteRioInput m_input = new ValteRioInput();
	readonly MenuScene m_manager = new MenuScene();

	public ForceTests()
	{
		// The test thread is recorded as the main thread, and the frame helper below runs the
		// queued callbacks on it.
		ValteRioSceneManager.mainThread = Thread.CurrentThread;
		ValteRioSceneManager.m_soundManager = new ValteRioSoundManager();
		DataBaseUnit.clear();
		DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(new unit_base_param { appli_item_id = 30000101, name = "ＭＳ甲", cost = 10, weapon_power = 100, hp = 900 }));
		DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(new unit_base_param { appli_item_id = 30000102, name = "ＭＳ乙", cost = 10, weapon_power = 300, hp = 700 }));
		// By weapon power the order is 102 (300), 103 (200), 101 (100). Only 103 has a wake of 50,
		// against the pilots' 10.
		DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(new unit_base_param { appli_item_id = 30000103, name = "ＭＳ丙", cost = 10, weapon_power = 200, wake = 50 }));
		DataBaseWarShip.m_warshipInfoList.Clear();
		// One ship, with cost 30, deployment 3 and leader_num 1.
		DataBaseWarShip.addInfo(DataBaseWarShip.WarShipInfo.createObject(new ship_base_param { appli_item_id = 20000101, name = "戰艦甲", cost = 30, deployment = 3, leader_num = 1 }));
		DataBaseChara.clear();
		DataBaseChara.addInfo(DataBaseChara.CharaInfo.createObject(new character_base_param { appli_item_id = 40000101, name = "角色甲", cost = 5, wake = 10 }));
		DataBaseChara.addInfo(DataBaseChara.CharaInfo.createObject(new character_base_param { appli_item_id = 40000102, name = "角色甲", cost = 5, wake = 10 }));

		UserData user = new UserData();
		user.m_units.Add(new UnitData { item_id = "101", id = 30000101, level = 5 });
		user.m_units.Add(new UnitData { item_id = "102", id = 30000102, level = 5 });
		// Levels 5, 5 and 9, so 101 and 102 tie on level.
		user.m_units.Add(new UnitData { item_id = "103", id = 30000103, level = 9 });
		user.m_ships.Add(new ShipData { item_id = "201", id = 20000101 });
		user.m_chars.Add(new CharData { item_id = "401", id = 40000101 });
		user.m_chars.Add(new CharData { item_id = "402", id = 40000102 });
		for (int i = 0; i < 3; i++)
		{
			user.m_force_item_id.Add("F" + i);
			user.m_force_id.Add((byte)(i + 1));
		}
		GlobalDatas.m_userdata = user;
	}

	/// <summary>
	/// Writes a unit and a pilot item id into a slot of formation 0, where "0" leaves the entry
	/// empty. These tests keep the ship in slot 6.
	/// </summary>
	static void set(int slot, string unit, string chara)
	{
		GlobalDatas.m_userdata.m_force[0][slot].UnitNumber = unit;
		GlobalDatas.m_userdata.m_force[0][slot].CharNumber = chara;
	}

	ForceEidt openEditor()
	{
		ForceEidt editor = new ForceEidt(0, false, true, false, 0, null);
		editor.init();
		return editor;
	}

	/// <summary>
	/// Screen y counts from the top and Input's y from the bottom, so y is flipped with
	/// WINDOW_HEIGHT. A negative x keeps the last mouse position. The button is set on every frame,
	/// so it is up unless down is passed.
	/// </summary>
	void frame(Action<ValteRioInput> body, float x = -1, float y = -1, bool down = false)
	{
		Input.NextFrame();
		if (x >= 0)
		{
			Input.mousePosition = new Vector3(x, ValteRioSceneManager.WINDOW_HEIGHT - y, 0);
		}
		Input.SetMouseButton(0, down);
		m_input.update();
		body(m_input);
		m_input.endUpdate();
	}

	/// <summary>
	/// A press frame, then a release frame at the same point.
	/// </summary>
	void tap(Action<ValteRioInput> body, float x, float y)
	{
		frame(body, x, y, true);
		frame(body, x, y, false);
	}

	/// 1 フレーム：入力、MenuScene、通信の返事（メインスレッドへ渡された処理）
	void frame(float x = -1, float y = -1, bool down = false)
	{
		frame(m_manager.main, x, y, down);
		ValteRioSceneManager.CallBack[] calls;
		// Callbacks are copied and cleared under the lock, then run after it. Any callback that
		// one of them queues waits for the next frame.
		lock (ValteRioSceneManager.m_callBack)
		{
			calls = ValteRioSceneManager.m_callBack.ToArray();
			ValteRioSceneManager.m_callBack.Clear();
		}
		foreach (ValteRioSceneManager.CallBack call in calls)
		{
			call();
		}
	}

	/// <summary>
	/// Plays the given number of idle menu frames, then a press and a release at the point.
	/// </summary>
	void tapAfter(int frames, float x, float y)
	{
		for (int i = 0; i < frames; i++)
		{
			frame();
		}
		frame(x, y, true);
		frame(x, y, false);
	}

	[Fact]
	public void SquadEditedInTheForceBrigadeIsSavedWithSaveForceAndTheSceneCloses()
	{
		// Serves ticket T-7. The final assert checks that isTicket reads false once the save has
		// gone through.
		File.WriteAllLines(Path.Combine(m_dir, "ticket.txt"), new[] { "b 1", "s T-7" });
		NetworkSetting setting = new GameObject("NetworkSetting").AddComponent<NetworkSetting>();
		setting.Awake();
		// Console output is captured so the assert can find the POST save_force line in it.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			ValteRioSceneManager.m_callBack.Clear();
			set(6, "201", "0");
			// Below sits under the brigade and records restart, which is the call the loop waits
			// for once the brigade closes.
			Below below = new Below();
			m_manager.clearAddScene(below, new ForceBrigade(m_manager, false, 0));
			// 隊長の枠のＭＳを押し、一覧の2枚目（等級の高い順で 103, 101, 102）を開いて決定する
			// （判定の中心そのものは当たらないので少しずらして押す）
			tapAfter(30, 318, 88);
			tapAfter(40, 170, 150);
			tapAfter(15, 565, 350);
			for (int i = 0; i < 50; i++)
			{
				frame();
			}
			Assert.Equal("101", GlobalDatas.m_userdata.m_force[0][0].UnitNumber);
			// 決定ボタン
			tapAfter(0, 365, 415);
			// Up to 300 frames, 5 ms apart, for the save reply to arrive and the brigade to close.
			for (int i = 0; i < 300 && !below.m_restart; i++)
			{
				frame();
				Thread.Sleep(5);
			}
			Assert.True(below.m_restart);
			Assert.Contains("POST save_force", log.ToString());
			Assert.False(LocalSaveData.isTicket());
		}
		finally
		{
			// Puts the console back and runs Awake again with isConnect false.
			Console.SetOut(console);
			setting.isConnect = false;
			setting.Awake();
		}
	}

	class Below : MenuScene.MenuSubScene
	{
		public bool m_restart;
		public override void restart() { m_restart = true; }
	}

	[Theory]
	[InlineData("no ship", "戰艦沒有進行編隊設定。")]
	[InlineData("cost", "搭載COST已經超過。")]
	[InlineData("wake", "有角色覺醒値不足夠的組合。")]
	[InlineData("pilot", "ＭＳ因為沒有進行編隊設定、有無法出擊的角色。")]
	[InlineData("leader", "隊長機沒有進行編隊設定。")]
	public void EachForceErrorKeepsTheEditorOpenWithItsText(string error, string text)
	{
		// Starts from a valid formation, with ship 201 in slot 6 and leader 101 flown by 401. Each
		// case then breaks it in one way.
		ForceEidt editor = openEditor();
		set(6, "201", "0");
		set(0, "101", "401");
		switch (error)
		{
			case "no ship": set(6, "0", "0"); break;
			case "cost": set(1, "102", "402"); set(2, "103", "0"); break;
			// 103 needs a wake of 50, but 401 has only 10.
			case "wake": set(0, "103", "401"); break;
			case "pilot": set(1, "0", "402"); break;
			// A unit in slot 1 but none in slot 0.
			case "leader": set(0, "0", "0"); set(1, "101", "401"); break;
		}
		// The checker already sees the error before enterFunc runs.
		Assert.True(ForceBrigade.ErrorChecker.isError(0));
		ValteRioSceneManager.m_callBack.Clear();
		// With an error, enterFunc queues a callback and leaves m_return_end_mode false. The queue
		// is cleared afterwards so later tests start with it empty.
		editor.enterFunc();
		Assert.Contains(text, ForceEidt.getErrorText(0));
		Assert.NotEmpty(ValteRioSceneManager.m_callBack);
		ValteRioSceneManager.m_callBack.Clear();
		Assert.False(editor.m_return_end_mode);
	}

	[Fact]
	public void AutoForceByAttackTakesTheStrongestMsFirstWithinTheShipsCost()
	{
		openEditor();
		// 攻擊重視 (AutoForceObject の 1): 102, 103, 101 の順に試し、103 は角色の覺醒が足りず、3機目は COST 超過
		new ForceBulider().createForce(1, 0, null, 0);
		ForceInfo[] force = GlobalDatas.m_userdata.m_force[0];
		// The ship comes first, then leader slot 0, then slots 1 and 2.
		Assert.Equal(new[] { "201", "102", "101", "0" }, new[] { force[6].UnitNumber, force[0].UnitNumber, force[1].UnitNumber, force[2].UnitNumber });
		Assert.False(ForceBrigade.ErrorChecker.isError(0));
	}

	[Fact]
	public void SortOrdersFollowTheDirectionWithIdTiesAndLockedFirst()
	{
		List<MSObject> list = new List<MSObject> { MSObject.createObject("103"), MSObject.createObject("102"), MSObject.createObject("101") };
		// UP by level keeps the tied 101 and 102 in id order, with 103 (level 9) last. DOWN puts
		// 103 first but still has 101 before 102, so ties go by id in both directions.
		SortObject.SortLv(list, (byte)SortObject.SORT.UP);
		Assert.Equal(new[] { "101", "102", "103" }, list.ConvertAll(m => m.getSeverItemID()));
		SortObject.SortLv(list, (byte)SortObject.SORT.DOWN);
		Assert.Equal(new[] { "103", "101", "102" }, list.ConvertAll(m => m.getSeverItemID()));
		SortObject.SortAttack(list, (byte)SortObject.SORT.DOWN);
		// Attack DOWN is 300, 200, 100.
		Assert.Equal(new[] { "102", "103", "101" }, list.ConvertAll(m => m.getSeverItemID()));

		// Locks 101 and rebuilds the objects from the same ids. SortIchioshi UP then puts the
		// locked 101 first.
		GlobalDatas.m_userdata.m_units[0].lock_flag = 1;
		list = list.ConvertAll(m => MSObject.createObject(m.getSeverItemID()));
		SortObject.SortIchioshi(list, (byte)SortObject.SORT.UP);
		Assert.Equal(new[] { "101", "102", "103" }, list.ConvertAll(m => m.getSeverItemID()));
	}

	[Fact]
	public void CardTappedInAListOpensItsDetailAndTheCloseButtonEndsIt()
	{
		UnitList2 list = UnitList2.create(m_manager, (int)CardList2.CALLTYPE.VIEW, null, -1, -1);
		// Taps the first card of the view list.
		tap(list.main, 70, 160);
		Assert.NotNull(list.m_detaileObj);
		Assert.False(list.isListEnd());
		// Waits up to 30 frames for the detail's opening move to end before the close button is
		// tapped.
		for (int i = 0; i < 30 && !list.m_detaileObj.getInitMoveEnd(); i++)
		{
			frame(list.main);
		}
		tap(list.main, 662, 92);
		for (int i = 0; i < 30 && list.m_detaileObj != null; i++)
		{
			frame(list.main);
		}
		// Closing the detail clears m_detaileObj but leaves the list running.
		Assert.Null(list.m_detaileObj);
		Assert.False(list.m_isEnd);
	}
}
