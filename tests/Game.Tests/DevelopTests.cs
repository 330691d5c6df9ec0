// Develop, design, strengthen, super limit break, items: the screens driven frame by frame against the game-server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("network")]
public class DevelopTests : IDisposable
{
	const int MS_A = 30000101;	// レアリティ1、Lv5 で MS_B に開発
	const int MS_B = 30000201;	// レアリティ2 : 開発費 400 × 1.5 = 600
	readonly string m_dir = Path.Combine(Path.GetTempPath(), "develop-tests-" + Guid.NewGuid().ToString("N"));
	readonly GameServer m_server;
	readonly Player m_player;
	MenuScene m_manager { get { return MenuScene.m_instance; } }

	public DevelopTests()
	{
		Directory.CreateDirectory(m_dir);
		Application.persistentDataPath = m_dir;
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		m_server = new GameServer(port, m_dir);
		m_server.start();
		Reply("ticket", "b 1", "s ticket-1");
		DataBaseUnit.m_unitInfoList.Clear();
		DataBaseUnit.addInfo(new DataBaseUnit.UnitInfo { m_id = MS_A, m_name = "A", m_rarity = 1, m_developId1 = MS_B, m_developLv1 = 5 });
		DataBaseUnit.addInfo(new DataBaseUnit.UnitInfo { m_id = MS_B, m_name = "B", m_rarity = 2 });
		m_player = new Player("http://127.0.0.1:" + port, new string[0]);
		m_player.Boot();
		GlobalDatas.m_userdata = new UserData();
		GlobalDatas.m_userdata.m_capital = 1000;
		for (int i = 0; i < 3; i++)
		{
			GlobalDatas.m_userdata.m_force_item_id.Add("force" + i);
			GlobalDatas.m_userdata.m_force_id.Add((byte)i);
		}
	}

	public void Dispose()
	{
		m_server.stop();
		Directory.Delete(m_dir, true);
	}

	[Fact]
	public void AUnitIsDevelopedIntoItsTargetAndTheCapitalIsSpent()
	{
		UnitData unit = AddUnit("u1", MS_A, 10);
		Reply("develop_unit", "b 1", "s u9", "i " + MS_B, "h 1", "b 9", "i 0", "b 0", "b 1", "b 0", "b 0", "h 0");
		Open(new DevelopList(m_manager, DevelopList.START.FADE, 0, MSObject.createObject("u1"), null));
		Tap(630, 80);
		Tap(284, 432);
		Until(() => GlobalDatas.m_userdata.searchItemIDUnitSaveData("u9") != null);
		Assert.DoesNotContain(unit, GlobalDatas.m_userdata.m_units);
		Assert.Equal(MS_B, GlobalDatas.m_userdata.searchItemIDUnitSaveData("u9").id);
		Assert.Equal(400, GlobalDatas.m_userdata.m_capital);
	}

	// --- helpers --------------------------------------//

	void Reply(string name, params string[] lines)
	{
		File.WriteAllLines(Path.Combine(m_dir, name + ".txt"), lines);
	}

	UnitData AddUnit(string item, int id, short level)
	{
		UnitData unit = UnitData.createObject(id, level, 0, item, 0, 0, 0);
		GlobalDatas.m_userdata.m_units.Add(unit);
		return unit;
	}

	void Open(MenuScene.MenuSubScene scene)
	{
		m_manager.clearAddScene(scene);
		Frames(10);
	}

	void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			m_player.Step();
		}
	}

	void Tap(float x, float y)
	{
		m_player.AddLine((m_player.Frame + 1) + " tap " + x + " " + y);
		Frames(40);
	}

	void Until(Func<bool> done)
	{
		DateTime limit = DateTime.UtcNow.AddSeconds(20);
		while (!done())
		{
			Assert.True(DateTime.UtcNow < limit, "timed out at frame " + m_player.Frame + ": " + string.Join("|", Recorder.Texts) + " :: " + string.Join("\n", Recorder.Logs.GetRange(Math.Max(0, Recorder.Logs.Count - 15), Math.Min(15, Recorder.Logs.Count))));
			m_player.Step();
			Thread.Sleep(1);
		}
	}
}
