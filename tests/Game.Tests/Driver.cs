// The tests' driver: a fresh device, the server stand-in on a free port with a copy of the shipped replies, the process-wide
// state as a new process finds it, and the player stepped frame by frame (taps, script lines, waits, the texts laid out).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public abstract class Driver : IDisposable
{
	protected readonly string m_dir;
	// the server's replies, which a test may change
	protected readonly string m_replies;
	protected readonly GameServer m_server;
	protected readonly Player m_player;
	// the frames a Tap plays: the press, the release, then the screen's answer
	protected int m_tapFrames = 2;
	// texts laid out on any frame so far (a cached layout is laid out on one frame only)
	readonly HashSet<string> m_seen = new HashSet<string>();
	readonly TextWriter m_console = Console.Out;

	protected Driver()
	{
		m_dir = Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N"));
		m_replies = Path.Combine(m_dir, "server");
		Copy(ShippedReplies(), m_replies);
		Directory.CreateDirectory(Path.Combine(m_dir, "device"));
		Application.persistentDataPath = Path.Combine(m_dir, "device");
		LocalSaveData.init();
		// a fresh device: no resource pack downloaded yet
		LocalSaveData.m_graphicCpkManager = new ValteRioCpkManager("Graphic");
		LocalSaveData.m_soundCpkManager = new ValteRioCpkManager("Sound");
		// the store as a new process finds it: the store check of an earlier player is not waited on
		AndroidStore.Clear();
		AndroidStoreManager.is_init = false;
		AndroidStoreManager.reset();
		TouchScreenKeyboard.typedText = null;
		// no page of an earlier player left open, no login bonus of an earlier player waiting
		WebViewMnagaer.s_open = null;
		typeof(LoginBonusObject).GetField("s_result", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Recorder.ClearAll();
		// an earlier player's scene ends, so this player's objects are the ones found by name
		foreach (string name in new[] { "Main Camera", "NetworkSetting", "GUIText", "GUIText2", "FontManager" })
		{
			for (GameObject go = GameObject.Find(name); go != null; go = GameObject.Find(name))
			{
				UnityEngine.Object.Destroy(go);
			}
		}
		// the player's and the server's printout is not kept
		Console.SetOut(TextWriter.Null);
		int port = FreePort();
		m_server = new GameServer(port, m_replies);
		m_server.start();
		m_player = new Player("http://127.0.0.1:" + port, new string[0]);
		m_player.Boot();
	}

	public virtual void Dispose()
	{
		Console.SetOut(m_console);
		m_server.stop();
		Directory.Delete(m_dir, true);
	}

	// One frame of the player.
	protected void Step()
	{
		Assert.True(m_player.Step(), "quit at frame " + m_player.Frame);
		m_seen.UnionWith(Recorder.Texts);
	}

	protected void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Step();
		}
	}

	// Frames a millisecond apart, for the server's answers.
	protected void Steps(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Step();
			Thread.Sleep(1);
		}
	}

	protected void Tap(float x, float y)
	{
		m_player.AddLine(m_player.Frame + " tap " + x + " " + y);
		Frames(m_tapFrames);
	}

	// Script lines from after frames on, 8 frames apart, played through.
	protected void Script(int after, params string[] commands)
	{
		for (int i = 0; i < commands.Length; i++)
		{
			m_player.AddLine((m_player.Frame + after + i * 8) + " " + commands[i]);
		}
		Frames(after + commands.Length * 8);
	}

	protected void Until(Func<bool> done)
	{
		DateTime limit = DateTime.UtcNow.AddSeconds(30);
		while (!done())
		{
			Assert.True(DateTime.UtcNow < limit, "stopped at frame " + m_player.Frame + "; texts: " + string.Join(" | ", Recorder.Texts)
				+ "; last log: " + (Recorder.Logs.Count > 0 ? Recorder.Logs[Recorder.Logs.Count - 1] : "") + "; requests: " + string.Join(",", Requests()));
			Step();
			Thread.Sleep(1);
		}
	}

	protected void Reply(string name, params string[] lines)
	{
		File.WriteAllLines(Path.Combine(m_replies, name + ".txt"), lines);
	}

	// The names of the requests the server was sent, in order.
	protected List<string> Requests()
	{
		lock (m_server.Requests)
		{
			return new List<string>(m_server.Requests);
		}
	}

	// on the screen this frame
	protected static bool Texts(string start)
	{
		return Recorder.Texts.Exists(t => t.StartsWith(start));
	}

	// laid out on any frame so far
	protected bool Seen(string start)
	{
		foreach (string t in m_seen)
		{
			if (t.StartsWith(start))
			{
				return true;
			}
		}
		return false;
	}

	// the menu animations and tables of the resource pack, as after its download
	protected static void BindPack()
	{
		FileLoader.addBindCpk(new[] { Path.Combine(ShippedReplies(), "files", "1", "header_ggene_break.cpk") });
	}

	protected static void Copy(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from))
		{
			File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
		}
		foreach (string dir in Directory.GetDirectories(from))
		{
			Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
		}
	}

	protected static string ShippedReplies()
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "stubs", "GameServer")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return Path.Combine(dir, "stubs", "GameServer", "replies");
	}

	public static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}
}
