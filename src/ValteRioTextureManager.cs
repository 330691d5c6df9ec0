/*
 * Loads textures by name from Resources or from FileLoader's archive and caches one TextureInfo
 * per name in a static map, with each texture's owner object kept in a static list for bulk
 * unloading. Loads that find nothing still register an entry with a null texture, so a name is
 * looked up on disk once until it is deleted or allUnload runs. The TextureAtlas classes can also
 * pack small images into a 1024x1024 atlas split into 64x64 blocks of 16 pixels, tracking
 * occupancy with one flag per block; the load paths shown here wrap each texture whole instead.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// テクスチャアトラス管理クラス
/// </summary>
///
public class ValteRioTextureManager
{
	/// <summary>
	/// テクスチャアトラス情報管理クラス
	/// </summary>
    public class TextureAtlas
    {
        /// <summary>
        /// 64 blocks of 16 pixels span exactly 1024, so the block grid covers the whole atlas.
        /// </summary>
        private const int WidthMax                                      = 1024;
        private const int HeightMax                                     = 1024;
        private const int WidthMin                                      = 16;
        private const int HeightMin                                     = 16;
        private const int BlockWidth                                    = 64;
        private const int BlockHeight                                   = 64;

        /// <summary>
        /// テクスチャ情報
        /// </summary>
        public class TextureInfo
        {
            public int offsetx;
            public int offsety;
            public int width;
            public int height;
            public TextureObject obj;
            public bool atlas;
            public float px;
            public float py;

			/// <summary>
			/// コンストラクタ
			/// </summary>
            public TextureInfo(int x, int y, int width, int height, TextureObject o, bool at)
			{
                offsetx = x;
                offsety = y;
                this.width = width;
                this.height = height;
                this.obj = o;
                this.atlas = at;
                // px and py are the size of one texel in UV units, e.g. 1/256 = 0.00390625 for a
                // 256-wide texture; a zero size gives 0 instead of dividing by zero.
                this.px = width > 0 ? 1.0f / width : 0;
                this.py = height > 0 ? 1.0f / height : 0;
            }
        }

        /// <summary>
        /// テクスチャオブジェクト
        /// </summary>
        public class TextureObject
        {
            public Texture2D m_texture;
            private bool[] m_flag;
            public bool isResource;
            private int m_count = -1;

			/// <summary>
			/// コンストラクタ
			/// </summary>
            public TextureObject(Texture2D tex, bool n, bool isres)
			{
                isResource      = isres;
                // With a texture, or with n true, the object just wraps it and leaves m_flag null
                // and m_count at -1, so it cannot take atlas images; otherwise it builds an empty
                // transparent atlas with all 4096 blocks free.
                if (tex != null || n)
                {
                    m_texture   = tex;
                    return;
                }
                m_texture       = new Texture2D(WidthMax, HeightMax, TextureFormat.RGBA32, false);
                for (int yy = 0; yy < HeightMax; yy++)
                {
                    for (int xx = 0; xx < WidthMax; xx++)
                    {
                        m_texture.SetPixel(xx, yy, new Color(0,0,0,0));
                    }
                }
                m_texture.wrapMode         = TextureWrapMode.Clamp;
                m_texture.filterMode       = FilterMode.Bilinear;
                m_texture.anisoLevel       = 9;
                m_texture.Apply();
                m_count                    = BlockWidth * BlockHeight;
                m_flag                     = new bool[m_count];
                m_texture.name             = "texture_" + index;
                for (int ii = 0; ii < m_flag.Length; ii++)
				{
					m_flag[ii] = false;
				}
			}

			/// <summary>
			/// テクスチャアトラス情報を作って返す処理
			/// </summary>
			public TextureInfo createInfo()
			{
				if (m_texture == null)
				{
					return new TextureInfo(0, 0, 0, 0, this, false);
				}
				return new TextureInfo(0, 0, m_texture.width, m_texture.height, this, false);
			}

			/// <summary>
			/// 書き込みチェック
			/// </summary>
			private int isWriteImage(int px, int py, int width, int height)
			{
				// Rows are scanned top to bottom and columns right to left, returning the column
				// of the first occupied block found, or -1 when the whole rectangle is free; flags
				// are stored row-major at yy * 64 + xx.
				for (int yy = py; yy < py + height; yy++)
				{
					for (int xx = px + width - 1; xx >= px; xx--)
					{
						if (m_flag[yy * BlockWidth + xx])
						{
							return xx;
						}
					}
				}
				return -1;
			}

			/// <summary>
			/// 画像を書き込む
			/// </summary>
			private void writeImage(int px, int py, int width, int height)
			{
				// Marks one extra column and row beyond the image, clamped to the grid edge, as a
				// gap: an image 4 blocks wide at column 0 marks columns 0 to 4.
				int width2 = ValteRio.Math.Common.MIN(px + width + 1, BlockWidth);
				int height2 = ValteRio.Math.Common.MIN(py + height + 1, BlockHeight);
				for (int yy = py; yy < height2; yy++)
				{
					for (int xx = px; xx < width2; xx++)
					{
						m_flag[yy * BlockWidth + xx] = true;
					}
				}
			}

			/// <summary>
			/// 画像を削除
			/// </summary>
			public void deleteImage(TextureInfo info)
			{
				// Pixel offsets and sizes become block units by integer division and the same
				// padded rectangle writeImage marked is cleared; m_count gets back bw*bh, the
				// amount AddTexture took.
				int bx  = info.offsetx / WidthMin;
				int by  = info.offsety / HeightMin;
				int bw  = info.width  / WidthMin;
				int bh  = info.height / HeightMin;
				int bw2 = ValteRio.Math.Common.MIN(bx + bw + 1, BlockWidth);
				int bh2 = ValteRio.Math.Common.MIN(by + bh + 1, BlockHeight);

				if (m_flag != null)
				{
					for (int yy = by; yy < bh2; yy++)
					{
						for (int xx = bx; xx < bw2; xx++)
						{
							m_flag[yy * BlockWidth + xx] = false;
						}
					}
				}
				m_count += bw * bh;
			}

			/// <summary>
			/// テクスチャ情報を作るメソッド
			/// </summary>
			public TextureInfo AddTexture(Texture2D tex)
			{
                if (tex == null)
                {
                    return null;
                }
                // Block counts round down with a minimum of 1: a 40-pixel-wide image takes 2
                // blocks (32 pixels), and its remaining 8 pixels land in the padding column
                // writeImage reserves.
                int blockw = ValteRio.Math.Common.MAX(1, (int)(tex.width  / (float)WidthMin));
                int blockh = ValteRio.Math.Common.MAX(1, (int)(tex.height / (float)HeightMin));
                if (blockw * blockh > m_count)
                {
                    return null;
                }
                // First fit: positions are tried row by row from the top-left, and the image goes
                // into the first one whose blocks are all free.
                for (int yy = 0; yy < BlockHeight - blockh; yy++)
                {
                    for (int xx = 0; xx < BlockWidth - blockw; xx++)
                    {
                        if (isWriteImage(xx, yy, blockw, blockh) == -1)
                        {
                            writeImage(xx, yy, blockw, blockh);
                            if (tex.GetPixels() == null)
                            {
                                return new TextureInfo(xx * WidthMin, yy * HeightMin, tex.width, tex.height, this, false);
                            }
                            // Unity's pixel rows count from the bottom, so block row yy is
                            // flipped: with yy 0 and a 64-pixel-high image, pixels go to rows 960
                            // to 1023, the top of the atlas.
                            m_texture.SetPixels(xx * WidthMin, HeightMax - tex.height - (yy * HeightMin), tex.width, tex.height, tex.GetPixels());
                            m_texture.Apply();
                            m_count -= blockw * blockh;
                            return new TextureInfo(xx * WidthMin, yy * HeightMin, tex.width, tex.height, this, true);
                        }
                    }
                }
                return null;
			}
        }
        private static int index = 0;                                     // 管理してるテクスチャアトラス表示用の数値
    }

	/// <summary>
	/// アトラスのテクスチャ
	/// </summary>
	protected static Dictionary<string, TextureAtlas.TextureInfo> m_textureMap		= new Dictionary<string, TextureAtlas.TextureInfo>();		// テクスチャ管理マップ
	/// <summary>
	/// Holds each TextureObject created by addTextureMapResouce so allUnload can destroy their
	/// textures.
	/// </summary>
	protected static List<TextureAtlas.TextureObject> m_textureAtlasMap				= new List<TextureAtlas.TextureObject>();					// テクスチャアトラス

	/// <summary>
	///  指定したテクスチャがロード中か?
	/// </summary>
	public static bool isLoad(string name)
	{
		// True once the name has an entry, including entries whose texture is null because loading
		// failed.
		return m_textureMap.ContainsKey(name);
	}

	/// <summary>
	/// テクスチャを取得する
	/// </summary>
	public static Texture getTexture(string name)
	{
		// getTextureInfo always leaves an entry for the name, so this does not fail on a missing
		// file but returns null as the texture.
		return getTextureInfo(name).obj.m_texture;
	}

	/// <summary>
	/// テクスチャ情報を取得する。無ければ作成する。
	/// </summary>
	public static TextureAtlas.TextureInfo getTextureInfo(string name)
	{
		TextureAtlas.TextureInfo info = null;
		m_textureMap.TryGetValue(name, out info);
		if (info == null)
		{
			// Names not in the archive go to Resources, and a failed Resources load registers a
			// null-texture entry; archive names go through load, which registers an entry whether
			// or not bytes were read.
			if (!FileLoader.isFileInArchive(name))
			{
				if (!loadResouce(name))
				{
					addTextureMapResouce(name, null, false);
				}
			}
			else
			{
				load(name);
			}
			m_textureMap.TryGetValue(name, out info);
		}
		return info;
	}

	/// <summary>
	/// テクスチャ読み込み
	/// </summary>
	public static bool loadResouce(string name)
	{
        if (isLoad(name))
        {
            return true;
        }

        // Resources paths take no extension, so "ui/icon.png" is loaded as "ui/icon".
        Texture2D tex = (Texture2D)Resources.Load(Path.ChangeExtension(name, null), typeof(Texture2D));
        if (tex != null)
        {
            tex.filterMode = FilterMode.Bilinear;
        }
        else
        {
        	return false;
        }
        addTextureMapResouce(name, tex, true);

        Resources.UnloadUnusedAssets();
		return true;
	}
	public static void load(string name)
	{
        if (isLoad(name))
        {
            return;
        }

        byte[] buf = null;
        if (FileLoader.isFileInArchive(name))
        {
            buf = FileLoader.load(name);
        }
        if (buf != null)
        {
			// LoadImage replaces the 0x0 texture's size and contents with the decoded image.
			Texture2D t2d = new Texture2D(0, 0, TextureFormat.DXT5, false);
			t2d.LoadImage(buf);
            t2d.filterMode = FilterMode.Bilinear;
	        t2d.wrapMode = TextureWrapMode.Clamp;
			addTextureMap(name, t2d);
        }
        else
        {
			// No bytes still registers the name with a null texture, so later lookups do not
			// retry.
			addTextureMap(name, null);
		}
	}

    public static void deleteTexture(string name)
    {
        // getTextureInfo creates an entry when none exists, so deleting an unknown name first
        // loads it and then removes it.
        TextureAtlas.TextureInfo ti = getTextureInfo(name);
        if (ti == null)
        {
            return;
        }
        // Frees the atlas blocks, then drops the name and its owner object so neither
        // getTextureInfo nor allUnload reaches the texture again; exceptions from unloading are
        // ignored.
        ti.obj.deleteImage(ti);
		m_textureMap.Remove(name);
        m_textureAtlasMap.Remove(ti.obj);
        ValteRio2DManager.delegateTextureMaterial(name);
        try
        {
            if (ti.obj.isResource)
            {
                Resources.UnloadAsset(ti.obj.m_texture);
            }
            else
            {
                Texture.Destroy(ti.obj.m_texture);
            }
        }
        catch (Exception)
        {
        }
        ti = null;
    }

	public static void addTextureMap(string name, Texture tex)
	{
		addTextureMapResouce(name, tex, false);
	}

	public static void addTextureMapResouce(string name, Texture tex, bool isResource)
	{
		// Passing n as true makes the object wrap the texture whole, never as an atlas;
		// Dictionary.Add throws if the name is already present, so callers check isLoad or delete
		// first.
		TextureAtlas.TextureObject tobj = new TextureAtlas.TextureObject((Texture2D)tex, true, isResource);
		m_textureAtlasMap.Add(tobj);
		m_textureMap.Add(name, tobj.createInfo());
	}

    public static void allUnload()
    {
	    for (int ii = 0; ii < m_textureAtlasMap.Count; ii++)
	    {
		    try
		    {
			    // Resource textures are left for Resources.UnloadUnusedAssets below; errors are
			    // logged per texture so the rest are still processed.
			    if (m_textureAtlasMap[ii].m_texture != null && !m_textureAtlasMap[ii].isResource)
			    {
					UnityEngine.Object.Destroy(m_textureAtlasMap[ii].m_texture);
			    }
		    }
		    catch (Exception e)
		    {
				ValteRioDebugLogSystem.debugLog(e);
		    }
	    }
        m_textureMap.Clear();
		m_textureAtlasMap.Clear();
        Resources.UnloadUnusedAssets();
    }

    public static void createNoTexture()
    {
        Texture2D tex = new Texture2D(32, 32);
        for (int yy = 0; yy < 32; yy++)
        {
            for (int xx = 0; xx < 32; xx++)
            {
                tex.SetPixel(xx, yy, new Color(1,1,1,1));
            }
        }
        tex.Apply();
        addTextureMap("no_texture_image", tex);
        TextureAtlas.TextureInfo info = getTextureInfo("no_texture_image");
        // Shrinks the usable area to the inner 28x28 pixels at offset 2,2, trimming a 2-pixel
        // border; px and py stay at 1/32.
        info.height -= 4;
        info.width -= 4;
        info.offsetx += 2;
        info.offsety += 2;
    }

    public static void createTextureAndWritingTexture(string name, string path, int width, int height, int offsetx, int offsety)
    {
        load(path);
        Texture2D tex  = (Texture2D)getTexture(path);
        if (tex == null)
        {
            return;
        }
        Texture2D new_tex = new Texture2D(width, height, TextureFormat.RGBA32, false);
        for (int yy = 0; yy < height; yy++)
        {
            for (int xx = 0; xx < width; xx++)
            {
                new_tex.SetPixel(xx, yy, new Color(0,0,0,0));
            }
        }

        // The source is copied with its lower-left corner at offsetx, offsety in the new texture;
        // pixels past the right or top edge are dropped.
        for (int yy = 0; yy < tex.height; yy++)
        {
            for (int xx = 0; xx < tex.width; xx++)
            {
		        if (new_tex.width <= xx + offsetx)
		        {
			        continue;
		        }
		        if (new_tex.height <= yy + offsety)
		        {
			        continue;
		        }
                new_tex.SetPixel(offsetx + xx, offsety + yy, tex.GetPixel(xx, yy));
            }
        }
        new_tex.filterMode = FilterMode.Bilinear;
        new_tex.wrapMode = TextureWrapMode.Clamp;
        new_tex.Apply();
        if (isLoad(name))
        {
            deleteTexture(name);
        }
        addTextureMap(name, new_tex);
    }
}
