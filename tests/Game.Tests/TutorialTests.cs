// Tutorial: a new player's run from the save-data load to tutorial_end_Q and the home screen, the skip, the colosseum tutorial; against the server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("network")]
public class TutorialTests : IDisposable
{
	readonly string m_dir = Path.Combine(Path.GetTempPath(), "tutorial-tests-" + Guid.NewGuid().ToString("N"));
	readonly string m_replies;
	readonly StringWriter m_out = new StringWriter();
	readonly TextWriter m_sync;
	readonly TextWriter m_console = Console.Out;
	readonly GameServer m_server;
	readonly Player m_player;
	MenuScene m_manager { get { return MenuScene.m_instance; } }

	public TutorialTests()
	{
		Directory.CreateDirectory(Path.Combine(m_dir, "device"));
		Application.persistentDataPath = Path.Combine(m_dir, "device");
		LocalSaveData.init();
		Recorder.ClearAll();
		m_replies = Path.Combine(m_dir, "server");
		Directory.CreateDirectory(m_replies);
		foreach (string file in Directory.GetFiles(Shipped(), "*.txt"))
		{
			File.Copy(file, Path.Combine(m_replies, Path.GetFileName(file)));
		}
		Directory.CreateSymbolicLink(Path.Combine(m_replies, "files"), Path.Combine(Shipped(), "files"));
		Reply("get_tutorial_end", "b 1", "b 0");
		Reply("resource_version_check", "b 0");		// パックは落とさない
		m_sync = TextWriter.Synchronized(m_out);
		Console.SetOut(m_sync);
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		m_server = new GameServer(port, m_replies);
		m_server.start();
		m_player = new Player("http://127.0.0.1:" + port, new string[0]);
		m_player.Boot();
		GlobalDatas.m_userdata = new UserData();
		FileLoader.addBindCpk(new[] { Path.Combine(Shipped(), "files", "1", "header_ggene_break.cpk") });
		foreach (int id in new[] { 30000102, 30009301, 30017001, 30016703, 30016602, 30016601, 30016603, 30016604, 30000301, 30000104, 30009304 })
		{
			DataBaseUnit.addInfo(new DataBaseUnit.UnitInfo { m_id = id, m_name = "MS" + id, m_rarity = 1, m_size = 1, m_hp = 1000, m_weaponPower = 500, m_defense = 100, m_weapon_range = 1, m_weapon_effect = 1,
				m_developId1 = id == 30016601 ? 30016603 : 0, m_developLv1 = id == 30016601 ? (byte)10 : (byte)0 });
		}
		DataBaseWarShip.addInfo(new DataBaseWarShip.WarShipInfo { m_id = 20003501, m_name = "S", m_rarity = 1, m_size = 1, m_hp = 3000, m_weaponPower = 20, m_defense = 1000, m_weapon_range = 1, m_weapon_effect = 1, m_deployment = 6 });
		foreach (int id in new[] { 40013402, 40013401, 40013501, 40013602, 40013601, 40014401 })
		{
			DataBaseChara.addInfo(new DataBaseChara.CharaInfo { ID = id, Name = "C" + id });
		}
	}

	public void Dispose()
	{
		Console.SetOut(m_console);
		m_server.stop();
		Directory.Delete(m_dir, true);
	}

	[Fact]
	public void WithoutTheStarterUnitsTheTutorialEndsAtOnceAndTheHomeScreenOpens()
	{
		m_manager.clearAddScene(new LoadSaveDataScene(m_manager, null));
		Until(() => Posted("tutorial_end"));
		Reply("get_tutorial_end", "b 1", "b 1");
		Until(() => Posted("get_top_info"));		// MainWindow の開始の通信
	}

	[Fact]
	public void Explore()
	{
		foreach (float d in new float[] { 0, -45, 45, 90, 135, 225, 315 }) { var fo = new FingerAnimObject(0, 0, d); var B0 = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance; var nn = (ValteRio.Math.Vector3)typeof(FingerAnimObject).GetField("normal", B0).GetValue(fo); m_console.WriteLine("dir " + d + " n " + nn.x + "," + nn.y); }
		StarterSave();
		m_manager.clearAddScene(new LoadSaveDataScene(m_manager, null));
		string last = "";
		for (int i = 0; i < 700; i++)
		if (i == 699) File.WriteAllLines("/tmp/tut_logs.txt", Recorder.Logs); else
		{
			Frames(30);
			if (Top() != last) { last = Top(); m_console.WriteLine("=== " + last + " at " + m_player.Frame); }
			m_console.WriteLine("frame " + m_player.Frame + " scene " + Top() + " :: " + string.Join("|", Recorder.Texts.Where(s => s.Length > 6).Take(4)).Replace("\n", " "));
			if (Top() == "TutorialGasha" && WebViewMnagaer.s_open != null) Script(10, "web closeWebView");
			string at = Tap();
			if (at != "360 240" && m_where.ContainsKey(Top())) at = m_where[Top()];
			if (Top() == "TutorialStrengthenListMS" && at == "360 240" && i % 2 == 0) at = "520.3 330.7";
			if (Recorder.Texts.Contains("是") && Recorder.Texts.Contains("不是")) at = "218.3 395.7";
			if (Recorder.Texts.Exists(s => s.StartsWith("已進行"))) at = "294.3 395.7";
			Script(0, "tap " + at);
			if (Top() == "TutorialStrengthenListMS") { var B = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance; object top = typeof(MenuScene).GetMethod("getTopScene", B).Invoke(m_manager, null); var nv = (TutorialNaviObject)typeof(TutorialStrengthenListMS).GetField("m_navi", B).GetValue(top); m_console.WriteLine("ms tap " + at + " tut " + typeof(StrengthenListMS).GetField("m_tutorial", B).GetValue(top) + " navi " + (nv == null ? "null" : nv.getEndCheck() + " " + nv.m_text_no) + " texts " + string.Join("|", Recorder.Texts).Replace("\n", " ")); }
			if (Top() == "TutorialDevelopWindow01") { var B = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance; object top = typeof(MenuScene).GetMethod("getTopScene", B).Invoke(m_manager, null); var btns = (ValteRioTouchButton[])typeof(DevelopWindow).GetField("m_buttonObjects", B).GetValue(top); if (btns[2] != null) m_console.WriteLine("dw tap " + Tap() + " active " + top.GetType().GetField("m_active_no", B).GetValue(top) + " b2 " + btns[2].Pos.x + "," + btns[2].Pos.y + " " + btns[2].Width + " bx " + btns[2].base_x + " act " + btns[2].m_active + " end " + top.GetType().GetField("m_anim_end", B).GetValue(top)); }
			if (Top() == "TutorialForceBrigade") { var okf = typeof(TutorialForceBrigade).GetField("ok", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static); var ok = (CautionObjectOk)okf.GetValue(null); if (ok != null) m_console.WriteLine("ok y " + ok.QuestOpenCaution.pos.y + " touch " + ok.m_touch.getPos().x + "," + ok.m_touch.getPos().y + " end " + ok.isEnd() + " tf " + typeof(CautionObjectOk).GetField("touchflag", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ok) + " hit " + ok.m_touch.isHitMode() + " io " + ok._isInOutAnimetionEnd() + " init " + ok.isInit()); var B = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance; object top = typeof(MenuScene).GetMethod("getTopScene", B).Invoke(m_manager, null); object a = top.GetType().GetField("m_auto", B).GetValue(top); object ed = top.GetType().GetField("m_edit", B).GetValue(top); m_console.WriteLine("tap " + Tap() + " auto " + (a == null ? "null" : ((AutoForceObject)a).af_anime.now_time + " " + ((AutoForceObject)a).af_anime.end + " " + ((AutoForceObject)a).af_anime.mode + " x " + ((AutoForceObject)a).AutoForce.pos.x + " b1 " + ((AutoForceObject)a).af_button_01_touch.getPos().x+","+((AutoForceObject)a).af_button_01_touch.getPos().y) + " edit " + ((ForceEidt)ed)._isInOutAnimetionEnd()); }
		}
	}

	// --- helpers --------------------------------------//

	// The shipped save with the starter units, ship and pilots in place of its empty lists.
	void StarterSave()
	{
		List<string> lines = File.ReadAllLines(Path.Combine(Shipped(), "load_save_data.txt")).ToList();
		int counts = lines.IndexOf("# units, ships, characters, option parts (short counts), items (byte count): none");
		lines.RemoveRange(counts, 5);
		List<string> lists = new List<string> { "h 3" };
		foreach (int id in new[] { 30000102, 30016703, 30016602 }) lists.AddRange(Save("u" + id, id, true));
		lists.Add("h 1");
		lists.AddRange(Save("s20003501", 20003501, true));
		lists.Add("h 4");
		foreach (int id in new[] { 40013402, 40013501, 40013602, 40014401 }) lists.AddRange(Save("c" + id, id, false));
		lists.Add("h 0");
		lines.InsertRange(counts, lists);
		Reply("load_save_data", lines.ToArray());
	}

	static string[] Save(string item, int id, bool develop)
	{
		List<string> l = new List<string> { "s " + item, "i " + id, "h 1", "b 9", "i 0", "b 0", "b 0" };
		if (develop) l.Add("b 0");
		l.AddRange(new[] { "b 0", "h 0" });
		return l.ToArray();
	}

	Dictionary<string, string> m_where = new Dictionary<string, string> { { "TutorialDevelopWindow01", "345.3 96.7" }, { "TutorialDelelopDevelopList", "630.3 80.7" }, { "TutorialDelelopDevelopListTop02", "630.3 380.7" }, { "TutorialDevelopWindow03", "625.3 360.7" } };

	// 指の位置か、無ければ画面の真ん中
	string Tap()
	{
		var B = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
		object top = typeof(MenuScene).GetMethod("getTopScene", B).Invoke(m_manager, null);
		string at = "360 240";
		for (Type ty = top.GetType(); ty != null; ty = ty.BaseType)
		foreach (var f in ty.GetFields(B | System.Reflection.BindingFlags.DeclaredOnly))
		{
			object v = f.GetValue(top);
			if (v is TutorialNaviObject && !((TutorialNaviObject)v).getEndCheck()) return "360 240";
			if (v is FingerAnimObject)
			{
				ValteRio.Math.Vector3 p = (ValteRio.Math.Vector3)typeof(FingerAnimObject).GetField("m_pos", B).GetValue(v);
				ValteRio.Math.Vector3 n = (ValteRio.Math.Vector3)typeof(FingerAnimObject).GetField("normal", B).GetValue(v);
				at = (p.x - n.x * 15 + 0.3f).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + (p.y - n.y * 15 + 0.7f).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		return at;
	}

	string Top()
	{
		object top = typeof(MenuScene).GetMethod("getTopScene", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(m_manager, null);
		return top == null ? "-" : top.GetType().Name;
	}

	void Reply(string name, params string[] lines)
	{
		File.WriteAllLines(Path.Combine(m_replies, name + ".txt"), lines);
	}

	// What the server stand-in was asked, one "POST name" a line.
	string m_log
	{
		get { lock (m_sync) { return m_out.ToString(); } }
	}

	bool Posted(string name)
	{
		return m_log.Split('\n').Any(l => l.StartsWith("POST " + name + " ") || l.TrimEnd() == "POST " + name);
	}

	void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			m_player.Step();
		}
	}

	// Script lines from after frames on, 8 frames apart, played through.
	void Script(int after, params string[] commands)
	{
		for (int i = 0; i < commands.Length; i++)
		{
			m_player.AddLine((m_player.Frame + after + i * 8) + " " + commands[i]);
		}
		Frames(after + commands.Length * 8);
	}

	void Until(Func<bool> done)
	{
		DateTime limit = DateTime.UtcNow.AddSeconds(20);
		while (!done())
		{
			if (DateTime.UtcNow >= limit) File.WriteAllLines("/tmp/tut_logs.txt", Recorder.Logs);
			Assert.True(DateTime.UtcNow < limit, "stopped at frame " + m_player.Frame + " in " + Top() + ": " + string.Join(",", m_log.Split('\n').Where(l => l.StartsWith("POST"))) + " :: " + string.Join("|", Recorder.Texts) + " :: " + string.Join("\n", Recorder.Logs.Skip(Math.Max(0, Recorder.Logs.Count - 10))));
			m_player.Step();
			Thread.Sleep(1);
		}
	}

	static bool Texts(string start)
	{
		return Recorder.Texts.Exists(t => t.StartsWith(start));
	}

	static string Shipped()
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "stubs", "GameServer")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return Path.Combine(dir, "stubs", "GameServer", "replies");
	}
}
