// Stand-in for the Unity engine: Application, Debug, Time, Resources, TextAsset, WWW.
// Resources.Load reads files under Assets/Resources/ (root settable; by default found by walking up from the current directory).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static partial class Application
	{
		static string s_persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-persistent-data");
		// the device's writable folder, made on first use; the player or a test may point it elsewhere
		public static string persistentDataPath
		{
			get { System.IO.Directory.CreateDirectory(s_persistentDataPath); return s_persistentDataPath; }
			set { s_persistentDataPath = value; }
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}
		public static void Quit()
		{
			Recorder.QuitCalled = true;
			Debug.Log("Application.Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			Recorder.Logs.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Time
	{
		// The player's fixed step.
		public static float deltaTime { get; set; } = 1f / 30f;
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset(byte[] bytes) { m_bytes = bytes; }
		public byte[] bytes { get { return m_bytes; } }
	}

	public class AsyncOperation
	{
	}

	public static class Resources
	{
		static string s_root;

		// Directory that stands for Assets/Resources.
		public static string root
		{
			get
			{
				if (s_root == null)
				{
					for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
					{
						string p = Path.Combine(d.FullName, "Assets", "Resources");
						if (Directory.Exists(p)) { s_root = p; break; }
					}
				}
				return s_root;
			}
			set { s_root = value; }
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// As Unity: the path has no extension; a file "path.<ext>" is found; null when missing or of another type.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = root;
			if (dir == null || string.IsNullOrEmpty(path)) return null;
			string full = Path.Combine(dir, path.Replace('\\', '/'));
			string folder = Path.GetDirectoryName(full);
			string leaf = Path.GetFileName(full);
			if (!Directory.Exists(folder)) return null;
			foreach (string f in Directory.GetFiles(folder, leaf + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(f) != leaf || f.EndsWith(".meta")) continue;
				Object o = LoadFile(f, leaf, systemTypeInstance);
				if (o != null) return o;
			}
			return null;
		}

		static Object LoadFile(string file, string name, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object o;
			if (ext == ".mat")
			{
				o = new Material(name);
			}
			else if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(File.ReadAllBytes(file));
				o = t;
			}
			else
			{
				o = new TextAsset(File.ReadAllBytes(file));
			}
			if (!type.IsInstanceOfType(o)) return null;
			o.name = name;
			return o;
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class WWW
	{
		// Form-style escaping as Unity does it: space becomes '+', other bytes %xx (lower-case hex).
		public static string EscapeURL(string s)
		{
			return System.Web.HttpUtility.UrlEncode(s, Encoding.UTF8);
		}
	}
}
