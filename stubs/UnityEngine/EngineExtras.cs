// Stand-in for the Unity engine: members the engine layer needs beyond the rest of the stand-in.
using System.IO;

namespace UnityEngine
{
	public static partial class Application
	{
		static string s_persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-data");

		// The device's writable folder (created on first use); the player or a test may point it elsewhere.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(s_persistentDataPath); return s_persistentDataPath; }
			set { s_persistentDataPath = value; }
		}
	}
}
