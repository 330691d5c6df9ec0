// Stand-in for the Unity engine: GL, Material, Texture, Texture2D, Font, Screen. Nothing is drawn;
// what would be drawn is kept in Recorder (texture names per pass, texts laid out) for the player to read and clear.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Recorder
	{
		public static readonly List<string> Textures = new List<string>();	// one entry per drawn pass (Material.SetPass)
		public static readonly List<string> Texts = new List<string>();	// strings laid out with a Font
		public static readonly List<string> Logs = new List<string>();	// Debug.Log* lines
		public static bool QuitCalled;	// Application.Quit

		// Clears what was drawn in a frame; logs and quit stay until ClearAll.
		public static void ClearFrame() { Textures.Clear(); Texts.Clear(); }
		public static void ClearAll() { ClearFrame(); Logs.Clear(); QuitCalled = false; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextureFormat { RGBA32 = 4, DXT5 = 12 }
	public enum TextureWrapMode { Clamp }
	public enum FilterMode { Bilinear }

	public static class Screen
	{
		public static int width = 720;
		public static int height = 480;
	}

	public static class GL
	{
		public const int TRIANGLES = 4;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadProjectionMatrix(Matrix4x4 mat) { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
		public static void TexCoord2(float x, float y) { }
		public static void Color(Color c) { }
		public static void Vertex(Vector3 v) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
		}
		internal Material(string name) { this.name = name; }

		// Records the texture the pass would draw with.
		public bool SetPass(int pass)
		{
			Recorder.Textures.Add(mainTexture != null ? mainTexture.name : "(material " + name + ")");
			return true;
		}
	}

	public class Texture : Object
	{
		protected int m_width;
		protected int m_height;
		public virtual int width { get { return m_width; } set { m_width = value; } }
		public virtual int height { get { return m_height; } set { m_height = value; } }
		public TextureWrapMode wrapMode;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_width = width;
			m_height = height;
		}

		Color[] Pixels
		{
			get
			{
				if (m_pixels == null || m_pixels.Length != m_width * m_height) m_pixels = new Color[m_width * m_height];
				return m_pixels;
			}
		}
		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, m_width - 1);
			y = Mathf.Clamp(y, 0, m_height - 1);
			return Pixels[y * m_width + x];
		}
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
			Pixels[y * m_width + x] = color;
		}
		public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		public void Apply() { }

		// Takes the size from a PNG or JPEG header; the pixels are not decoded.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageSize(data, out w, out h))
			{
				// Unity shows an 8x8 placeholder when the data is not an image.
				m_width = 8;
				m_height = 8;
				m_pixels = null;
				return false;
			}
			m_width = w;
			m_height = h;
			m_pixels = null;
			return true;
		}

		internal static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null) return false;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return true;
			}
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					byte marker = d[i + 1];
					int len = (d[i + 2] << 8) | d[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}

	// Old-style glyph info: uv and vert rects, advance width.
	public struct CharacterInfo
	{
		public Rect uv;
		public Rect vert;
		public float width;
		public bool flipped;
	}

	// A dynamic font with fixed-width metrics: full-width glyphs for non-ASCII, half-width for ASCII.
	public class Font : Object
	{
		public delegate void FontTextureRebuildCallback();

		public Material material;
		public FontTextureRebuildCallback textureRebuildCallback;
		public int fontSize = 16;

		public Font(string name)
		{
			this.name = name;
			material = new Material(name + " Material") { mainTexture = new Texture2D(256, 256) { name = name + " Texture" } };
		}

		public bool HasCharacter(char c) { return !char.IsControl(c) && !char.IsSurrogate(c); }

		// Records each string laid out.
		public void RequestCharactersInTexture(string characters, int size)
		{
			Recorder.Texts.Add(characters);
		}

		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
		{
			info = new CharacterInfo();
			if (!HasCharacter(ch)) return false;
			if (size <= 0) size = fontSize;
			float advance = ch < 0x100 ? size * 0.5f : size;
			info.width = advance;
			// vert: top edge 0.8 size above the baseline, height negative (downward), as the old API gives.
			info.vert = new Rect(0f, size * 0.8f, advance, -size);
			// uv: a cell of a 64x64 grid picked by the character code.
			int cell = ch % 4096;
			info.uv = new Rect((cell % 64) / 64f, (cell / 64) / 64f, 1f / 64f, 1f / 64f);
			return true;
		}
	}
}
