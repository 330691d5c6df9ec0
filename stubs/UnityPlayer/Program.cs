// Stand-in for the Unity player: builds the scene Unity would load, runs the player loop and feeds input from a script.
// Options: --server URL, --input FILE, --frames N. Script lines: "FRAME tap X Y", "FRAME drag X1 Y1 X2 Y2",
// "FRAME text STRING", "FRAME back", "FRAME web MESSAGE", "FRAME pause", "FRAME resume" (OnApplicationPause(true/false), as
// when the app goes to the background and comes back), "FRAME quit"; coordinates in the 720x480 layout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string server = null;
		string inputFile = null;
		int frames = -1;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--server": server = args[i + 1]; break;
				case "--input": inputFile = args[i + 1]; break;
				case "--frames": frames = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
				default: Console.Error.WriteLine("usage: UnityPlayer [--server URL] [--input FILE] [--frames N]"); return 2;
			}
		}
		Player player = new Player(server, inputFile != null ? File.ReadAllLines(inputFile) : new string[0]);
		player.Run(frames, true);
		return 0;
	}
}

/// <summary>The scene and the player loop.</summary>
public class Player
{
	const int DRAG_FRAMES = 10;

	readonly List<GameObject> m_objects = new List<GameObject>();
	readonly GameObject m_camera;
	readonly SortedDictionary<int, List<string[]>> m_script = new SortedDictionary<int, List<string[]>>();
	// mouse positions (layout) for the coming frames; null releases the button
	readonly Dictionary<int, Vector2?> m_mouse = new Dictionary<int, Vector2?>();
	string m_lastPicture;
	public int Frame;

	public Player(string server, string[] script)
	{
		foreach (string line in script)
		{
			AddLine(line);
		}

		// The objects of the scene, with their inspector values.
		GameObject network = new GameObject("NetworkSetting");
		NetworkSetting setting = network.AddComponent<NetworkSetting>();
		setting.isConnect = server != null;
		if (server != null) setting.serverURL = server.TrimEnd('/');
		m_objects.Add(network);

		GameObject text1 = new GameObject("GUIText");
		GUIText guitext = text1.AddComponent<GUIText>();
		guitext.font = new Font("Font");
		guitext.fontSize = 32;
		GameObject text2 = new GameObject("GUIText2");
		GUIText guitext2 = text2.AddComponent<GUIText>();
		guitext2.font = new Font("Font2");
		guitext2.fontSize = 32;
		GameObject fonts = new GameObject("FontManager");
		ValteRioUnityFontManager fontManager = fonts.AddComponent<ValteRioUnityFontManager>();
		fontManager.guitext = guitext;
		fontManager.guitext2 = guitext2;
		m_objects.Add(text1);
		m_objects.Add(text2);
		m_objects.Add(fonts);

		m_camera = new GameObject("Main Camera");
		m_camera.AddComponent<Camera>();
		m_camera.AddComponent<ValteRioSceneManager>();
		m_objects.Add(m_camera);
	}

	// As Unity: an exception in a message is logged and the frame goes on.
	void Send(GameObject go, string message, object value = null)
	{
		try
		{
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
		catch (System.Reflection.TargetInvocationException e)
		{
			Debug.LogException(e.InnerException);
		}
	}

	void Send(string message, object value = null)
	{
		foreach (GameObject go in m_objects.ToArray())
		{
			Send(go, message, value);
		}
	}

	/// <summary>One script line, "FRAME command ...".</summary>
	public void AddLine(string line)
	{
		string s = line.Trim();
		if (s.Length == 0 || s.StartsWith("#")) return;
		string[] head = s.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		int frame = int.Parse(head[0], CultureInfo.InvariantCulture);
		string[] cmd = head.Length < 2 ? new string[0] : head[1] == "text" || head[1] == "web"
			? new string[] { head[1], head.Length > 2 ? head[2] : "" }
			: (head[1] + (head.Length > 2 ? " " + head[2] : "")).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (!m_script.ContainsKey(frame)) m_script[frame] = new List<string[]>();
		m_script[frame].Add(cmd);
	}

	public void Boot()
	{
		Send("Awake");
		Send("Start");
	}

	/// <summary>Awake and Start, then frames until quit or the frame count; paced at Time.deltaTime when realTime.</summary>
	public void Run(int frames, bool realTime)
	{
		Boot();
		DateTime start = DateTime.UtcNow;
		while (frames < 0 || Frame < frames)
		{
			if (!Step())
			{
				break;
			}
			if (realTime)
			{
				TimeSpan wait = start.AddSeconds(Frame * Time.deltaTime) - DateTime.UtcNow;
				if (wait > TimeSpan.Zero) Thread.Sleep(wait);
			}
		}
	}

	/// <summary>One frame; false when the game or the script quits.</summary>
	public bool Step()
	{
		Input.NextFrame();
		bool quit = false;
		EventType? mouseEvent = FeedMouse();
		List<string[]> cmds;
		if (m_script.TryGetValue(Frame, out cmds))
		{
			foreach (string[] cmd in cmds)
			{
				quit |= Command(cmd, ref mouseEvent);
			}
		}

		Recorder.ClearFrame();
		AndroidStore.SendMessages();
		Send("FixedUpdate");
		Send("Update");
		Send(m_camera, "OnPostRender");
		if (mouseEvent.HasValue)
		{
			Event.current = new Event { type = mouseEvent.Value };
			Send("OnGUI");
		}
		Event.current = new Event { type = EventType.Repaint };
		Send("OnGUI");
		Print();
		Frame++;
		return !quit && !Recorder.QuitCalled;
	}

	EventType? FeedMouse()
	{
		Vector2? pos;
		if (!m_mouse.TryGetValue(Frame, out pos))
		{
			return Input.GetMouseButton(0) ? EventType.MouseDrag : (EventType?)null;
		}
		m_mouse.Remove(Frame);
		bool wasDown = Input.GetMouseButton(0);
		if (pos.HasValue)
		{
			Input.mousePosition = ToScreen(pos.Value);
		}
		Input.SetMouseButton(0, pos.HasValue);
		return pos.HasValue ? (wasDown ? EventType.MouseDrag : EventType.MouseDown) : EventType.MouseUp;
	}

	bool Command(string[] cmd, ref EventType? mouseEvent)
	{
		switch (cmd.Length > 0 ? cmd[0] : "")
		{
			case "tap":
				Press(new Vector2(F(cmd[1]), F(cmd[2])), new Vector2(F(cmd[1]), F(cmd[2])), 0, ref mouseEvent);
				return false;
			case "drag":
				Press(new Vector2(F(cmd[1]), F(cmd[2])), new Vector2(F(cmd[3]), F(cmd[4])), DRAG_FRAMES, ref mouseEvent);
				return false;
			case "text":
				TouchScreenKeyboard.Type(cmd[1]);
				return false;
			case "back":
				Input.PressKey(KeyCode.Escape);
				return false;
			case "web":
				if (!WebViewMnagaer.post(cmd[1]))
				{
					Console.WriteLine("[" + Frame + "] web: no web view to take \"" + cmd[1] + "\"");
				}
				return false;
			case "pause":
			case "resume":
				Send("OnApplicationPause", cmd[0] == "pause");
				return false;
			case "quit":
				return true;
		}
		Console.Error.WriteLine("[" + Frame + "] unknown script line: " + string.Join(" ", cmd));
		return false;
	}

	// Button down at from on this frame, moving to to over steps frames, up on the frame after.
	void Press(Vector2 from, Vector2 to, int steps, ref EventType? mouseEvent)
	{
		Input.mousePosition = ToScreen(from);
		Input.SetMouseButton(0, true);
		mouseEvent = EventType.MouseDown;
		for (int i = 1; i <= steps; i++)
		{
			m_mouse[Frame + i] = Vector2.Lerp(from, to, (float)i / steps);
		}
		m_mouse[Frame + steps + 1] = null;
	}

	// Layout (720x480, y down) to screen pixels (y up), the inverse of ValteRioInput's conversion.
	static Vector3 ToScreen(Vector2 p)
	{
		return new Vector3(p.x / ValteRioSceneManager.x_par + ValteRioSceneManager.offset_touchx,
			(ValteRioSceneManager.WINDOW_HEIGHT - p.y) / ValteRioSceneManager.y_par + ValteRioSceneManager.offset_touchy, 0);
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	void Print()
	{
		string picture = "textures: " + string.Join(", ", Recorder.Textures) + "\n" + "texts: " + string.Join(" | ", Recorder.Texts);
		if (picture == m_lastPicture)
		{
			return;
		}
		m_lastPicture = picture;
		string line = "[" + Frame + "] " + picture.Replace("\n", "\n[" + Frame + "] ");
		Console.WriteLine(line);
	}
}
