// Stand-in for the sound middleware's output device (packed HCA audio): it takes every call and plays nothing.
namespace SoundDevice
{
	public static class SoundOutput
	{
		public static void Mount(string packPath) { }
		public static void Play(int track, string path, float volume, bool loop) { }
		public static void Stop(int track) { }
		public static void SetVolume(int track, float volume) { }
	}
}
