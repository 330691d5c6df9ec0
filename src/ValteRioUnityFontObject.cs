/*
 * Builds textured glyph quads from strings and measures text extents with a Unity primary font and
 * a fallback font, through one shared instance. The constructor registers the two fonts' textures
 * with ValteRioTextureManager under "font" and "font2". Each character is taken from the primary
 * font when it has a glyph, and otherwise from the fallback font, and each quad records which
 * texture it samples. The createTextBuffer overloads place glyphs line by line from a pen
 * position, record each line's width and a running glyph count, then shift the finished quads to
 * match the TextAnchor. The Inside variants instead wrap to a new line when a glyph would pass
 * rect.xMax. The measuring methods repeat that layout without building quads, and when called off
 * the main thread they queue work on ValteRioSceneManager.m_callBack and sleep until the main
 * thread has run it.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using UnityEngine;


public class ValteRioUnityFontObject
{
	/// <summary>
	/// Two-corner rectangle used both for a quad's layout-space position and for its texture
	/// coordinates; nothing orders the corners, so x1 or y1 may be the larger value.
	/// </summary>
	public class ValteRioRect
	{
		public float x1;
		public float y1;
		public float x2;
		public float y2;
		public ValteRioRect (float x1,float y1,float x2,float y2)
		{
			this.x1 = x1;
			this.x2 = x2;
			this.y1 = y1;
			this.y2 = y2;
		}
		public override string ToString ()
		{
			return "( x1:"+x1+",y1:"+y1+",x2:"+x2+",y2:"+y2+" )";
		}
	}
	/// <summary>
	/// One glyph quad: its position rectangle, its texture rectangle in the font texture, a depth
	/// z, the flipped flag copied from CharacterInfo, one color, and the name of the registered
	/// texture it samples ("font" or "font2").
	/// </summary>
	public class FontSplite
	{
		public ValteRioRect m_vertex;
		public ValteRioRect m_uv;
		public float	z;
		public bool		flip;
		public Color	color;
		public string	textureName = string.Empty;
		public FontSplite ()
		{

		}
		 
		/// <summary>
		/// A new array is allocated on every read, with corners in the order (x1,y1), (x2,y1),
		/// (x1,y2), (x2,y2). UvArray and ColorArray use the same order, so index i in each array
		/// refers to the same corner, and any triangle indices built on these arrays depend on that
		/// order staying in step.
		/// </summary>
		public Vector3[] VertexArray
		{
			get
			{
				return new Vector3[]{
					new Vector3(m_vertex.x1,m_vertex.y1,z),
					new Vector3(m_vertex.x2,m_vertex.y1,z),
					new Vector3(m_vertex.x1,m_vertex.y2,z),
					new Vector3(m_vertex.x2,m_vertex.y2,z)
				};
			}
		}
		
		public Vector2[] UvArray
		{
			get
			{
				return new Vector2[]{
					new Vector2(m_uv.x1,m_uv.y1),
					new Vector2(m_uv.x2,m_uv.y1),
					new Vector2(m_uv.x1,m_uv.y2),
					new Vector2(m_uv.x2,m_uv.y2)
				};
			}
		}
		
		/// <summary>
		/// Every corner gets the same color, so a glyph is tinted with no gradient.
		/// </summary>
		public Color[] ColorArray
		{
			get
			{
				return new Color[]{
					color,
					color,
					color,
					color
				};
			}
		}

		/// <summary>
		/// Logs the position and texture rectangles together; both must already be set, because
		/// ToString is called on each.
		/// </summary>
		public void dump()
		{
			ValteRioDebugLogSystem.debugLog(m_vertex.ToString()+"\n"+m_uv.ToString());
		}
		 
	}

	/// <summary>
	/// Kept from the constructor; the count-limited createTextBuffer and the segment-array
	/// measurement assign it to m_font.textureRebuildCallback and then replace it with a logging
	/// lambda before requesting characters.
	/// </summary>
	public  Font.FontTextureRebuildCallback callback;
	/// <summary>
	/// Primary font; each character is first looked up here, and its texture is registered as
	/// "font".
	/// </summary>
	public Font m_font;
	public Texture m_texture;
	/// <summary>
	/// Fallback font, used only for characters that m_font.HasCharacter rejects; its texture is
	/// registered as "font2".
	/// </summary>
	public Font m_font2;
	public Texture m_texture2;
	public int m_fontSize;
	/// <summary>
	/// The primary texture must not be null, because its wrap mode and anisotropy are set here;
	/// only the primary texture gets clamp wrapping and anisoLevel 9. Both textures are then
	/// registered under fixed names, and those names are the textureName values later written into
	/// each glyph quad.
	/// </summary>
	public ValteRioUnityFontObject(Font f,Texture t,int size,Font.FontTextureRebuildCallback call,Font f2,Texture t2)
	{
		m_font = f;
		m_texture = t;
		m_font2 = f2;
		m_texture2 = t2;
		m_texture.wrapMode = TextureWrapMode.Clamp;
		m_texture.anisoLevel = 9;
		m_fontSize = size;
		callback = call;
		ValteRioTextureManager.addTextureMapResouce("font",m_texture,true);
		ValteRioTextureManager.addTextureMapResouce("font2",m_texture2,true);
	}

	/// <summary>
	/// The one shared instance; each createInstance call replaces it, and getInstance returns null
	/// until createInstance has run.
	/// </summary>
	static ValteRioUnityFontObject m_instance;
	public static void createInstance(Font f,Texture t,int size,Font.FontTextureRebuildCallback call,Font f2,Texture t2)
	{
		m_instance = new ValteRioUnityFontObject(f,t,size,call,f2,t2);
	}

	public static ValteRioUnityFontObject getInstance()
	{
		return m_instance;
	}

	/// <summary>
	/// Registers both textures again under the same names the constructor uses, without changing
	/// any texture settings.
	/// </summary>
	public void resetTexture()
	{
		ValteRioTextureManager.addTextureMapResouce("font",m_texture,true);
		ValteRioTextureManager.addTextureMapResouce("font2",m_texture2,true);
	}

	/// <summary>
	/// Checks only the primary font, so a character that layout would draw from the fallback font
	/// still returns false.
	/// </summary>
	public bool isCharcter(char c)
	{
		return m_font.HasCharacter(c);
	}

	/// <summary>
	/// Lays out one string in a single color and returns one quad per glyph found. size is the font
	/// pixel size, truncated to int for every font call, and sx and sy scale glyph metrics and the
	/// line step of size*sy. width is the widest pen x minus the start x, and height is the line
	/// count times size*sy.
	/// </summary>
	public List<FontSplite> createTextBuffer(string text,float x,float y,float z,Color color,float size,float sx,float sy,out float width,out float height,TextAnchor anchor)
	{
		// Off the main thread this only logs, and layout still runs on the calling thread.
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
		}
		// Upper anchors move the start 2 units up, and LowerLeft, UpperLeft and MiddleRight move
		// it 4 units right, before any glyph is placed.
		if(anchor == TextAnchor.UpperLeft || anchor == TextAnchor.UpperCenter || anchor == TextAnchor.UpperRight)
		{
			y -= 2.0f;
		}
		if(anchor == TextAnchor.LowerLeft || anchor == TextAnchor.UpperLeft || anchor == TextAnchor.MiddleRight)
		{
			x += 4.0f;
		}
		// The rebuild callback on m_font is shared by every method here; each call overwrites it
		// with a lambda that logs this call's text.
		m_font.textureRebuildCallback = ()=>
		{
					ValteRioDebugLogSystem.debugLog("call rebuild font texture\n"+text);
					if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
					{
						ValteRioDebugLogSystem.debugLog("call back no main Thread");
					}
					return;
				};
		// NUL characters are removed before the request, and the size is truncated; for example,
		// 15.7 requests 15-pixel glyphs. Characters must be requested before GetCharacterInfo, or
		// the lookup for them can fail.
		m_font.RequestCharactersInTexture(text.Replace('\0'.ToString(),string.Empty),(int)size);
		List<FontSplite> result = new List<FontSplite>();
		float _x = x;
		float w = _x;
		float h = 0.0f;
		int num = 0;

		char[] cs = text.ToCharArray();
		List<float> widths = new List<float>();
		List<int> nums = new List<int>();
		foreach(char inChar in cs)
		{
			// A newline closes the current line and moves the pen down by size*sy, since y grows
			// toward later lines. It adds no quad and does not change num.
			if(inChar == '\n')
			{
				widths.Add(x-_x);
				x = _x;
				y += size*sy;
				nums.Add(num);
				continue;
			}
			Font f = m_font;
			string useTexture = "font";
			// A character missing from the primary font is requested in the fallback font at the
			// same size, one character at a time.
			if(!m_font.HasCharacter(inChar))
			{
				f = m_font2;
				useTexture = "font2";
				f.RequestCharactersInTexture(inChar.ToString(),(int)size);
			}
			CharacterInfo c;
			// A character with no glyph info is dropped completely: no quad, no pen advance and no
			// count, so it does not shift later indices in nums.
			if(!f.GetCharacterInfo(inChar,out c,(int)size))
			{
				continue;
			}
			FontSplite sp = new FontSplite();
			// The texture v values are flipped with 1 - v. For example, uv.y 0.2 with height 0.1
			// gives y1 0.7 and y2 0.8.
			sp.m_uv = new 
				ValteRioRect(c.uv.x,1.0f-c.uv.y-c.uv.height,c.uv.x+c.uv.width,1.0f-c.uv.y);
			sp.z = z;
			sp.flip = c.flipped;
			// The glyph offset and size are scaled by sx and sy. vert.y is subtracted, so a
			// positive vertical font metric moves the corner toward smaller y.
			sp.m_vertex = new 
				ValteRioRect(x+(float)c.vert.x*sx,y+-(float)c.vert.y*sy,
			    x+((float)c.vert.width+(float)c.vert.x)*sx,y+(-(float)c.vert.y-(float)c.vert.height)*sy);
			sp.color = color;
			sp.textureName = useTexture;
			result.Add(sp);
			// The pen advances by the glyph's advance width, not by its quad width, so spacing
			// follows the font's metrics.
			x+=(float)c.width*sx;
			if((float)c.vert.y*sy>h)
			{
				h=(float)c.vert.y*sy;

			}
			if(x>w)
			{
				w=x;
			}
			num++;
			continue;
			
		}
		// The last line is closed after the loop, so nums.Count is always the number of newlines
		// plus one, even for empty text.
		widths.Add(x-_x);
		nums.Add(num);
		int index = 0;
		// The block height counts lines and ignores glyph extents. With size 20, sy 1 and three
		// lines, h is 60.
		h = size*sy*(float)(nums.Count);
		switch(anchor)
		{
		case TextAnchor.LowerLeft:
		{
			for(int i = 0;i<result.Count;i++)
			{
				result[i].m_vertex.y1 -=h;
				result[i].m_vertex.y2 -=h;
			}
		}
			break;
		case TextAnchor.MiddleLeft:
		{
			for(int i = 0;i<nums.Count;i++)
			{
				// index carries over from one line to the next, so k covers exactly the quads that
				// lie between the previous line's count and nums[i].
				for(int k = index;k<nums[i];k++)
				{
					result[k].m_vertex.y1 -=h*0.5f;
					result[k].m_vertex.y2 -=h*0.5f;
					index++;
				}
			}
		}
			break;
		case TextAnchor.UpperLeft:
			break;
		case TextAnchor.LowerRight:
		{
			for(int i = 0;i<nums.Count;i++)
			{
				for(int k = index;k<nums[i];k++)
				{
					result[k].m_vertex.x1 -=widths[i];
					result[k].m_vertex.x2 -=widths[i];
					result[k].m_vertex.y1 -=h;
					result[k].m_vertex.y2 -=h;
					index++;
				}
			}
		}
			break;
		case TextAnchor.MiddleRight:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i];
						result[k].m_vertex.x2 -=widths[i];
						result[k].m_vertex.y1 -=h*0.5f;
						result[k].m_vertex.y2 -=h*0.5f;
						index++;
					}
				}
			}
			break;
		case TextAnchor.UpperRight:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i];
						result[k].m_vertex.x2 -=widths[i];
						index++;
					}
				}
			}
			break;
		case TextAnchor.LowerCenter:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i]*0.5f;
						result[k].m_vertex.x2 -=widths[i]*0.5f;
						result[k].m_vertex.y1 -=h;
						result[k].m_vertex.y2 -=h;
						index++;
					}
				}
			}
			break;
		case TextAnchor.MiddleCenter:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i]*0.5f;
						result[k].m_vertex.x2 -=widths[i]*0.5f;
						result[k].m_vertex.y1 -=h*0.5f;
						result[k].m_vertex.y2 -=h*0.5f;
						index++;
					}
				}
			}
			break;
		case TextAnchor.UpperCenter:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i]*0.5f;
						result[k].m_vertex.x2 -=widths[i]*0.5f;
						index++;
					}
				}
			}
			break;
		}

		// The width comes from the furthest pen position on any line, measured from the start x
		// after the anchor offset.
		width = w-_x;
		height = h;
		return result;
	}

	/// <summary>
	/// Lays out styled segments one after another on shared lines. Each ValteRioStringData supplies
	/// its text, a scale applied to the glyph metrics, and its color, and null segments or null
	/// strings are skipped. A newline inside a segment moves the pen down by size times that
	/// segment's scale.
	/// </summary>
	public List<FontSplite> createTextBuffer(float x,float y,float z,float size,out float width,out float height,TextAnchor anchor,params ValteRioFontSystem.ValteRioStringData[] data)
	{
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
		}
		// A null array returns an empty list with zero extents before any offset or font call.
		if(data == null)
		{
			width = 0.0f;
			height = 0.0f;
			return new List<FontSplite>();
		}
		if(anchor == TextAnchor.UpperLeft || anchor == TextAnchor.UpperCenter || anchor == TextAnchor.UpperRight)
		{
			y -= 2.0f;
		}
		if(anchor == TextAnchor.LowerLeft || anchor == TextAnchor.UpperLeft || anchor == TextAnchor.MiddleRight)
		{
			x += 4.0f;
		}
		// All segment texts are joined with NUL characters removed, and newlines are also removed
		// for the request, so the font receives a single request at the truncated size.
		string addTexts = string.Empty;
		for(int k = 0;k<data.Length;k++)
		{
			if(data[k] == null)
			{
				continue;
			}
			if(data[k].str == null)
			{
				continue;
			}
			addTexts+= data[k].str.Replace('\0'.ToString(),string.Empty);
		}

		m_font.textureRebuildCallback = ()=>
			{
			ValteRioDebugLogSystem.debugLog("call rebuild font texture\n"+addTexts);
				return;
		};
		m_font.RequestCharactersInTexture(addTexts.Replace("\n",string.Empty),(int)size);
		List<FontSplite> result = new List<FontSplite>();
		float _x = x;
		float h = y;
		float maxW = _x;
		float maxH = 0.0f;
		int num = 0;
		List<float> widths = new List<float>();
		List<int> nums = new List<int>();
		for(int k = 0;k<data.Length;k++)
		{
			if(data[k] == null)
			{
				continue;
			}
			if(data[k].str == null)
			{
				continue;
			}
			char[] cs = data[k].str.ToCharArray();

			foreach(char inChar in cs)
			{
				if(inChar == '\n')
				{
					widths.Add(x-_x);
					x = _x;
					y += size*data[k].size;
					nums.Add(num);
					continue;
				}
				Font f = m_font;
				string useTexture = "font";
				if(!m_font.HasCharacter(inChar))
				{
					f = m_font2;
					useTexture = "font2";
					f.RequestCharactersInTexture(inChar.ToString(),(int)size);
				}
				CharacterInfo c;
				if(!f.GetCharacterInfo(inChar,out c,(int)size))
				{
					continue;
				}
				FontSplite sp = new FontSplite();
				sp.m_uv = new 
					ValteRioRect(c.uv.x,1.0f-c.uv.y-c.uv.height,c.uv.x+c.uv.width,1.0f-c.uv.y);
				sp.z = z;
				sp.flip = c.flipped;
				sp.m_vertex = new 
					ValteRioRect(x+(float)c.vert.x*data[k].size,y+-(float)c.vert.y*data[k].size,
				         x+((float)c.vert.width+(float)c.vert.x)*data[k].size,y+(-(float)c.vert.y-(float)c.vert.height)*data[k].size);
				sp.color = data[k].color;
				sp.textureName = useTexture;
				result.Add(sp);
				x+=(float)c.width*data[k].size;
				// maxH keeps the largest scaled line height of any segment that produced a glyph,
				// not the height of each line.
				if(size*data[k].size>maxH)
				{
					maxH=size*data[k].size;
				}
				if(x>maxW)
				{
					maxW=x;
				}
				num++;
				continue;
				
			}
		}
		widths.Add(x-_x);
		nums.Add(num);
		// The block height is the largest scaled size times the line count. With size 20, scales 1
		// and 1.5, and two lines, maxH becomes 30 times 2, which is 60.
		maxH*=nums.Count;
		int index = 0;
		switch(anchor)
		{
		case TextAnchor.LowerLeft:
		{
			for (int i = 0; i < result.Count; i++)
			{
				result[i].m_vertex.y1 -= maxH;
				result[i].m_vertex.y2 -= maxH;
			}
		}
			break;
		// The middle-left shift applies to every quad at once, because it needs no per-line width.
		case TextAnchor.MiddleLeft:
		{
            for (int i = 0; i < result.Count; i++)
            {
                result[i].m_vertex.y1 -= maxH * 0.5f;
                result[i].m_vertex.y2 -= maxH * 0.5f;
            }
		}
			break;
		case TextAnchor.UpperLeft:
			break;
		case TextAnchor.LowerRight:
		{
			for(int i = 0;i<nums.Count;i++)
			{
				for(int k = index;k<nums[i];k++)
				{
					result[k].m_vertex.x1 -=widths[i];
					result[k].m_vertex.x2 -=widths[i];
					result[k].m_vertex.y1 -=maxH;
					result[k].m_vertex.y2 -=maxH;
					index++;
				}
			}
		}
			break;
		case TextAnchor.MiddleRight:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i];
						result[k].m_vertex.x2 -=widths[i];
						result[k].m_vertex.y1 -=maxH*0.5f;
						result[k].m_vertex.y2 -=maxH*0.5f;
						index++;
					}
				}
			}
			break;
		case TextAnchor.UpperRight:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i];
						result[k].m_vertex.x2 -=widths[i];
						index++;
					}
				}
			}
			break;
		case TextAnchor.LowerCenter:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i]*0.5f;
						result[k].m_vertex.x2 -=widths[i]*0.5f;
						result[k].m_vertex.y1 -=maxH;
						result[k].m_vertex.y2 -=maxH;
						index++;
					}
				}
			}
			break;
		case TextAnchor.MiddleCenter:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i]*0.5f;
						result[k].m_vertex.x2 -=widths[i]*0.5f;
						result[k].m_vertex.y1 -=maxH*0.5f;
						result[k].m_vertex.y2 -=maxH*0.5f;
						index++;
					}
				}
			}
			break;
		case TextAnchor.UpperCenter:
		{
			for(int i = 0;i<nums.Count;i++)
			{
				for(int k = index;k<nums[i];k++)
				{
					result[k].m_vertex.x1 -=widths[i]*0.5f;
					result[k].m_vertex.x2 -=widths[i]*0.5f;
					index++;
				}
			}
		}
			break;
		}

		width = maxW-_x;
		height = maxH;
		return result;
	}

	/// <summary>
	/// Works like the segment overload but places at most num glyphs in total. When the limit is
	/// reached, the break exits only the current segment's loop, and each later segment breaks on
	/// its first character, so no further newlines are applied. A num of zero or less gives an
	/// empty list, width 0 and height 0.
	/// </summary>
	public List<FontSplite> createTextBuffer(int num,float x,float y,float z,float size,out float width,out float height,TextAnchor anchor,params ValteRioFontSystem.ValteRioStringData[] data)
	{
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
		}
		if(data == null)
		{
			width = 0.0f;
			height = 0.0f;
			return new List<FontSplite>();
		}
		if(anchor == TextAnchor.UpperLeft || anchor == TextAnchor.UpperCenter || anchor == TextAnchor.UpperRight)
		{
			y -= 2.0f;
		}
		if(anchor == TextAnchor.LowerLeft || anchor == TextAnchor.UpperLeft || anchor == TextAnchor.MiddleRight)
		{
			x += 4.0f;
		}
		m_font.textureRebuildCallback = callback;

		// This replaces the stored callback that was assigned just before, so only the lambda is
		// left on the font. The lambda reads data[0].str when the rebuild fires.
		m_font.textureRebuildCallback = ()=>
			{
			ValteRioDebugLogSystem.debugLog("call rebuild font texture\n"+data[0].str);
				return;
		};

		// Each segment is requested separately with NUL characters removed; newlines are not
		// stripped here.
		for(int k = 0;k<data.Length;k++)
		{
			if(data[k] == null)
			{
				continue;
			}
			if(data[k].str == null)
			{
				continue;
			}
			m_font.RequestCharactersInTexture(data[k].str.Replace('\0'.ToString(),string.Empty),(int)size);
		}
		List<FontSplite> result = new List<FontSplite>();
		float _x = x;
		float h = y;
		float maxW = _x;
		float maxH = 0.0f;
		int _num = 0;
		List<float> widths = new List<float>();
		List<int> nums = new List<int>();
		for(int k = 0;k<data.Length;k++)
		{
			if(data[k] == null)
			{
				continue;
			}
			if(data[k].str == null)
			{
				continue;
			}
			char[] cs = data[k].str.ToCharArray();
			
			foreach(char inChar in cs)
			{
				// The limit check comes before the newline check, so once num glyphs are placed,
				// no extra line is recorded.
				if(_num >= num)
				{
					break;
				}
				if(inChar == '\n')
				{
					widths.Add(x-_x);
					x = _x;
					y += size*data[k].size;
					nums.Add(_num);
					continue;
				}
				Font f = m_font;
				string useTexture = "font";
				if(!m_font.HasCharacter(inChar))
				{
					f = m_font2;
					useTexture = "font2";
					f.RequestCharactersInTexture(inChar.ToString(),(int)size);
				}
				CharacterInfo c;
				if(!f.GetCharacterInfo(inChar,out c,(int)size))
				{
					continue;
				}
				FontSplite sp = new FontSplite();
				sp.m_uv = new 
					ValteRioRect(c.uv.x,1.0f-c.uv.y-c.uv.height,c.uv.x+c.uv.width,1.0f-c.uv.y);
				sp.z = z;
				sp.flip = c.flipped;
				sp.m_vertex = new 
					ValteRioRect(x+(float)c.vert.x*data[k].size,y+-(float)c.vert.y*data[k].size,
				         x+((float)c.vert.width+(float)c.vert.x)*data[k].size,y+(-(float)c.vert.y-(float)c.vert.height)*data[k].size);
				sp.color = data[k].color;
				sp.textureName = useTexture;
				result.Add(sp);
				x+=(float)c.width*data[k].size;
				if(size*data[k].size>maxH)
				{
					maxH=size*data[k].size;
				}
				if(x>maxW)
				{
					maxW=x;
				}
				_num++;
				continue;
				
			}
		}
		widths.Add(x-_x);
		nums.Add(_num);
		maxH*=nums.Count;
		int index = 0;
		switch(anchor)
		{
		case TextAnchor.LowerLeft:
		{
			for(int i = 0; i<result.Count;i++)
			{
				result[i].m_vertex.y1 -=maxH;
				result[i].m_vertex.y2 -=maxH;
			}
		}
			break;
		case TextAnchor.MiddleLeft:
		{
			for(int i = 0; i<result.Count;i++)
			{
				result[i].m_vertex.y1 -=maxH*0.5f;
				result[i].m_vertex.y2 -=maxH*0.5f;
			}
		}
			break;
		case TextAnchor.UpperLeft:
			break;
		case TextAnchor.LowerRight:
		{
			for(int i = 0;i<nums.Count;i++)
			{
				for(int k = index;k<nums[i];k++)
				{
					result[k].m_vertex.x1 -=widths[i];
					result[k].m_vertex.x2 -=widths[i];
					result[k].m_vertex.y1 -=maxH;
					result[k].m_vertex.y2 -=maxH;
					index++;
				}
			}
		}
			break;
		case TextAnchor.MiddleRight:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i];
						result[k].m_vertex.x2 -=widths[i];
						result[k].m_vertex.y1 -=maxH*0.5f;
						result[k].m_vertex.y2 -=maxH*0.5f;
						index++;
					}
				}
			}
			break;
		case TextAnchor.UpperRight:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i];
						result[k].m_vertex.x2 -=widths[i];
						index++;
					}
				}
			}
			break;
		case TextAnchor.LowerCenter:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i]*0.5f;
						result[k].m_vertex.x2 -=widths[i]*0.5f;
						result[k].m_vertex.y1 -=maxH;
						result[k].m_vertex.y2 -=maxH;
						index++;
					}
				}
			}
			break;
		case TextAnchor.MiddleCenter:
			{
				for(int i = 0;i<nums.Count;i++)
				{
					for(int k = index;k<nums[i];k++)
					{
						result[k].m_vertex.x1 -=widths[i]*0.5f;
						result[k].m_vertex.x2 -=widths[i]*0.5f;
						result[k].m_vertex.y1 -=maxH*0.5f;
						result[k].m_vertex.y2 -=maxH*0.5f;
						index++;
					}
				}
			}
			break;
		case TextAnchor.UpperCenter:
		{
			for(int i = 0;i<nums.Count;i++)
			{
				for(int k = index;k<nums[i];k++)
				{
					result[k].m_vertex.x1 -=widths[i]*0.5f;
					result[k].m_vertex.x2 -=widths[i]*0.5f;
					index++;
				}
			}
		}
			break;
		}
		
		width = maxW-_x;
		height = maxH;
		return result;
	}

	/// <summary>
	/// Lays out one string with no anchor, always starting 2 units higher. It moves to a new line
	/// on each newline, and also when the next glyph would pass rect.xMax, returning the pen to the
	/// start x instead of to rect.xMin. height is the tallest scaled vert.y, not the number of
	/// lines.
	/// </summary>
	public List<FontSplite> createTextBufferInside(string text,float x,float y,float z,Color color,float size,float sx,float sy,out float width,out float height,Rect rect)
	{
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
		}
		y -=2.0f;
		
		m_font.textureRebuildCallback = ()=>
			{
			ValteRioDebugLogSystem.debugLog("call rebuild font texture\n"+text);
					if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
					{
						ValteRioDebugLogSystem.debugLog("call back no main Thread");
					}
				return;
		};
		m_font.RequestCharactersInTexture(text.Replace('\0'.ToString(),string.Empty),(int)size);
		List<FontSplite> result = new List<FontSplite>();
		float _x = x;
		float w = _x;
		float h = 0.0f;
		char[] cs = text.ToCharArray();
		
		foreach(char inChar in cs)
		{
			if(inChar == '\n')
			{
				x = _x;
				y += size*sy;
				continue;
			}
			Font f = m_font;
			string useTexture = "font";
			if(!m_font.HasCharacter(inChar))
			{
				f = m_font2;
				useTexture = "font2";
				f.RequestCharactersInTexture(inChar.ToString(),(int)size);
			}
			CharacterInfo c;
			if(!f.GetCharacterInfo(inChar,out c,(int)size))
			{
				continue;
			}

			// The test adds the unscaled advance c.width, while the pen later moves by c.width*sx.
			// For example, with start x 0, xMax 100, pen at 95 and advance 10, 105 exceeds 100, so
			// the glyph goes to x 0 on the next line.
			if(x+c.width>rect.xMax)
			{
				x=_x;
				y+=size*sy;
			}
			FontSplite sp = new FontSplite();
			sp.m_uv = new 
				ValteRioRect(c.uv.x,1.0f-c.uv.y-c.uv.height,c.uv.x+c.uv.width,1.0f-c.uv.y);
			sp.z = z;
			sp.flip = c.flipped;
			sp.m_vertex = new 
				ValteRioRect(x+(float)c.vert.x*sx,y+-(float)c.vert.y*sy,
			    x+((float)c.vert.width+(float)c.vert.x)*sx,y+(-(float)c.vert.y-(float)c.vert.height)*sy);
			sp.color = color;
			sp.textureName = useTexture;
			result.Add(sp);
			x+=(float)c.width*sx;
			if((float)c.vert.y*sy>h)
			{
				h=(float)c.vert.y*sy;
				
			}
			if(x>w)
			{
				w=x;
			}
			continue;
			
		}
		
		width = w-_x;
		height = h;
		return result;
	}

	/// <summary>
	/// This segment version of the wrapping layout needs a non-null data array, because no null
	/// check precedes the loop. The line step _h is the largest scaled size seen so far: it starts
	/// at 0, so a newline before any glyph advances 0, and each newline resets it to size. A wrap
	/// keeps it unchanged. height returns the final _h.
	/// </summary>
	public List<FontSplite> createTextBufferInside(float x,float y,float z,float size,out float width,out float height,Rect rect,params ValteRioFontSystem.ValteRioStringData[] data)
	{
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
		}
		y-=2.0f;

		string addTexts = string.Empty;
		for(int k = 0;k<data.Length;k++)
		{
			if(data[k] == null)
			{
				continue;
			}
			if(data[k].str == null)
			{
				continue;
			}
			addTexts+=data[k].str.Replace('\0'.ToString(),string.Empty);
		}
		m_font.textureRebuildCallback = ()=>
		{
			ValteRioDebugLogSystem.debugLog("call rebuild font texture\n"+addTexts);
			if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
			{
				ValteRioDebugLogSystem.debugLog("call back no main Thread");
			}
			return;
		};
		// The joined text is requested with its newlines kept, at the truncated size.
		m_font.RequestCharactersInTexture(addTexts,(int)size);
		List<FontSplite> result = new List<FontSplite>();
		float _x = x;
		float _y = y;
		float w = _x;
		float _h = 0.0f;

		int num = 0;
		List<float> widths = new List<float>();
		List<int> nums = new List<int>();

		for(int k = 0;k<data.Length;k++)
		{
			if(data[k] == null)
			{
				continue;
			}
			if(data[k].str == null)
			{
				continue;
			}
			char[] cs = data[k].str.ToCharArray();
			
			foreach(char inChar in cs)
			{
				if(inChar == '\n')
				{
					widths.Add(x-_x);
					x = _x;
					y += _h;
					nums.Add(num);
					_h = size;
					continue;
				}
				Font f = m_font;
				string useTexture = "font";
				if(!m_font.HasCharacter(inChar))
				{
					f = m_font2;
					useTexture = "font2";
					f.RequestCharactersInTexture(inChar.ToString(),(int)size);
				}
				CharacterInfo c;
				if(!f.GetCharacterInfo(inChar,out c,(int)size))
				{
					continue;
				}
				
				// A wrap moves down by the current _h. _h can still grow from glyphs placed later
				// on the new line.
				if(x+c.width>rect.xMax)
				{
					x=_x;
					y+=_h;
				}
				FontSplite sp = new FontSplite();
				sp.m_uv = new 
					ValteRioRect(c.uv.x,1.0f-c.uv.y-c.uv.height,c.uv.x+c.uv.width,1.0f-c.uv.y);
				sp.z = z;
				sp.flip = c.flipped;
				sp.m_vertex = new 
					ValteRioRect(x+(float)c.vert.x*data[k].size,y+-(float)c.vert.y*data[k].size,
				         x+((float)c.vert.width+(float)c.vert.x)*data[k].size,y+(-(float)c.vert.y-(float)c.vert.height)*data[k].size);
				sp.textureName = useTexture;
				sp.color = data[k].color;
				result.Add(sp);
				x+=(float)c.width*data[k].size;
				if(size*data[k].size>_h)
				{
					_h=size*data[k].size;
				}
				if(x>w)
				{
					w=x;
				}
				num++;
				continue;
				
			}
		}
		width = w-_x;
		height = _h;
		return result;
	}

	/// <summary>
	/// Measures wrapped text. When called off the main thread, the work is queued on
	/// ValteRioSceneManager.m_callBack and this thread sleeps until the main thread has run it, because
	/// font calls are made there. The caller blocks for as long as the main thread takes to drain
	/// the queue.
	/// </summary>
	public void getTextBufferInsideWidth_Height(string text,float x,float y,float z,float size,float sx,float sy,out float width,out float height,Rect rect)
	{
		// The layout itself runs only through the queued lambda. This thread waits, and the main
		// thread clears wait once it has run the lambda.
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
			bool wait = true;
			// Lambdas cannot capture out parameters, so results pass through these locals and are
			// copied out after the wait ends.
			float _w = 0.0f,_h = 0.0f;
			ValteRioSceneManager.m_callBack.Add( ()=>
			                               {
				_getTextBufferInsideWidth_Height(text,x,y,z,size,sx,sy,out _w,out _h,rect);
				wait = false;
				return;
			});
			while(wait)
			{
				// One tick is 100 nanoseconds, so the loop checks wait almost without pause until
				// the main thread has run the queued work.
				Thread.Sleep(TimeSpan.FromTicks(1));
			}
			width = _w;
			height = _h;
		}
		else
		{
			_getTextBufferInsideWidth_Height(text,x,y,z,size,sx,sy,out width,out height,rect);
		}
		return;
	}

	/// <summary>
	/// Measures wrapped text with the same rules as createTextBufferInside, but height counts
	/// lines. It starts at one line of size*sy and adds one line for each newline or wrap, so with
	/// size 20, sy 1, one newline and no wrap, height is 40. height is raised further only if a
	/// glyph's scaled vert.y exceeds that total.
	/// </summary>
	public void _getTextBufferInsideWidth_Height(string text,float x,float y,float z,float size,float sx,float sy,out float width,out float height,Rect rect)
	{
		y -=2.0f;
		
		m_font.textureRebuildCallback = ()=>
		{
			ValteRioDebugLogSystem.debugLog("call rebuild font texture\n"+text);
			if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
			{
				ValteRioDebugLogSystem.debugLog("call back no main Thread");
			}
			return;
		};
		// Reached through the wrapper, this always runs on the main thread. A direct call from
		// another thread queues only the character request and then reads glyph info on the
		// calling thread.
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
			bool wait = true;
			ValteRioSceneManager.m_callBack.Add( ()=>
			                               {
				m_font.RequestCharactersInTexture(text.Replace('\0'.ToString(),string.Empty),(int)size);
				wait = false;
				return;
			});
			while(wait)
			{
				Thread.Sleep(TimeSpan.FromTicks(1));
			}
		}
		else
		{
			m_font.RequestCharactersInTexture(text.Replace('\0'.ToString(),string.Empty),(int)size);
		}
		float _x = x;
		float w = _x;
		float h = size*sy;
		char[] cs = text.ToCharArray();
		
		foreach(char inChar in cs)
		{
			if(inChar == '\n')
			{
				x = _x;
				y += size*sy;
				h+=size*sy;
				continue;
			}
			Font f = m_font;
			if(!m_font.HasCharacter(inChar))
			{
				f = m_font2;
				f.RequestCharactersInTexture(inChar.ToString(),(int)size);
			}
			CharacterInfo c;
			if(!f.GetCharacterInfo(inChar,out c,(int)size))
			{
				continue;
			}
			
			if(x+c.width>rect.xMax)
			{
				x=_x;
				y+=size*sy;
				h+=size*sy;
			}
			x+=(float)c.width*sx;
			if((float)c.vert.y*sy>h)
			{
				h=(float)c.vert.y*sy;
				
			}
			if(x>w)
			{
				w=x;
			}
			continue;
			
		}
		
		width = w-_x;
		height = h;
		return;
	}

	/// <summary>
	/// Segment version of the blocking wrapper: off the main thread it queues the measurement and
	/// waits on the same flag and locals pattern.
	/// </summary>
	public void getTextBufferInsideWidth_Height(float x,float y,float z,float size,out float width,out float height,Rect rect,params ValteRioFontSystem.ValteRioStringData[] data)
	{
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
			bool wait = true;
			float _w = 0.0f,_h = 0.0f;
			ValteRioSceneManager.m_callBack.Add( ()=>
			                               {
				_getTextBufferInsideWidth_Height(x,y,z,size,out _w,out _h,rect,data);
				wait = false;
				return;
			});
			while(wait)
			{
				Thread.Sleep(TimeSpan.FromTicks(1));
			}
			width = _w;
			height = _h;
		}
		else
		{
			_getTextBufferInsideWidth_Height(x,y,z,size,out width,out height,rect,data);
		}
		return;
	}

	/// <summary>
	/// Measures wrapped segments; data must be non-null. height is the total vertical travel from
	/// newlines and wraps plus the largest scaled size. With size 20, one newline in a scale-1
	/// segment, and a tallest scale of 1.5, the result is 20 + 30 = 50.
	/// </summary>
	public void _getTextBufferInsideWidth_Height(float x,float y,float z,float size,out float width,out float height,Rect rect,params ValteRioFontSystem.ValteRioStringData[] data)
	{
		y-=2.0f;
		m_font.textureRebuildCallback = callback;
		string tempText = string.Empty;
		for(int k = 0;k<data.Length;k++)
		{
			if(data[k] == null)
			{
				continue;
			}
			if(data[k].str == null)
			{
				continue;
			}
			tempText += data[k].str.Replace('\0'.ToString(),string.Empty);
		}

		// Overwrites the stored callback assigned at the start of this method, so only this
		// logging lambda is left on the font.
		m_font.textureRebuildCallback = ()=>
		{
			ValteRioDebugLogSystem.debugLog("call rebuild font texture\n"+tempText);
			if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
			{
				ValteRioDebugLogSystem.debugLog("call back no main Thread");
			}
			return;
		};
		m_font.RequestCharactersInTexture(tempText,(int)size);
		float _x = x;
		float _y = y;
		float w = _x;
		float h = 0.0f;
		float _size = 0.0f;

		for(int k =0;k<data.Length;k++)
		{
			if(data[k] == null)
			{
				continue;
			}
			if(data[k].str == null)
			{
				continue;
			}
			_size = data[k].size*size;
			char[] cs = data[k].str.ToCharArray();
			
			foreach(char inChar in cs)
			{
				if(inChar == '\n')
				{
					x = _x;
					y += size*data[k].size;
					continue;
				}
				Font f = m_font;
				if(!m_font.HasCharacter(inChar))
				{
					f = m_font2;
					f.RequestCharactersInTexture(inChar.ToString(),(int)size);
				}
				CharacterInfo c;
				if(!f.GetCharacterInfo(inChar,out c,(int)size))
				{
					continue;
				}
				
				// Wraps use the truncated-size advance against rect.xMax and step down by size
				// times the current segment's scale.
				if(x+c.width>rect.xMax)
				{
					x=_x;
					y+=size*data[k].size;
				}
				x+=(float)c.width*data[k].size;
				if(size*data[k].size>h)
				{
					h=size*data[k].size;
				}
				if(x>w)
				{
					w=x;
				}
				continue;
				
			}
		}
		
		width = w-_x;
		height = y-_y+h;

		return;
	}

	/// <summary>
	/// Returns the widest line's width with no wrapping. Off the main thread, NUL characters are
	/// removed before the queued measurement; on the main thread the string is passed unchanged.
	/// </summary>
	public float stringWidth(string str,int fontsize,float sizex)
	{
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
			{
				bool wait = true;
				float width = 0.0f;
				ValteRioSceneManager.m_callBack.Add(()=>
				                                {
					width = _stringWidth(str.Replace('\0'.ToString(),string.Empty),fontsize,sizex);
					wait = false;
					return;
				});
				while(wait)
				{
					Thread.Sleep(TimeSpan.FromTicks(1));
				}
				return width;
			}
		}
		else
		{
			return _stringWidth(str,fontsize,sizex);
		}
	}

	/// <summary>
	/// Sums each line's scaled advances and keeps the largest sum. For "ab\nabc" with advances of
	/// 10 and sizex 1, the lines give 20 and 30, so the result is 30.
	/// </summary>
	public float _stringWidth(string str,int fontsize,float sizex)
	{
		m_font.textureRebuildCallback = ()=>
		{
			ValteRioDebugLogSystem.debugLog("call rebuild font texture\n"+str);
			if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
			{
				ValteRioDebugLogSystem.debugLog("call back no main Thread");
			}
			return;
		};
		// Only the character request is sent to the main thread when this runs elsewhere; glyph
		// lookups then run on the calling thread.
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call no main Thread");
			bool wait = true;
			ValteRioSceneManager.m_callBack.Add(()=>
			                                {
				m_font.RequestCharactersInTexture(str.Replace('\0'.ToString(),string.Empty),fontsize);
				wait = false;
				return;
			});
			while(wait)
			{
				Thread.Sleep(TimeSpan.FromTicks(1));
			}
		}
		else
		{
			m_font.RequestCharactersInTexture(str.Replace('\0'.ToString(),string.Empty),fontsize);
		}
		char[] cs = str.ToCharArray();
		float w = 0.0f;
		float _w = 0.0f;
		foreach(char inChar in cs)
		{
			if(inChar == '\n')
			{
				// A newline only resets the running width, because lines are compared and not
				// added together.
				_w = 0.0f;
				continue;
			}
			Font f = m_font;
			if(!m_font.HasCharacter(inChar))
			{
				f = m_font2;
				f.RequestCharactersInTexture(inChar.ToString(),fontsize);
			}
			CharacterInfo c;
			if(!f.GetCharacterInfo(inChar,out c,fontsize))
			{
				continue;
			}
			
			_w+=(float)c.width*sizex;
			
			if(_w>w)
			{
				w = _w;
			}
		}
		return w;
	}

	public void clearTempCharacters()
	{
	}

	/// <summary>
	/// Matches the Font.FontTextureRebuildCallback signature, with no parameters and no return
	/// value. Whenever it runs, it blocks the invoking thread for 100 milliseconds between the two
	/// log calls.
	/// </summary>
	public void rebuildCallBack()
	{
		ValteRioDebugLogSystem.debugLog("call rebuild font texture");
		Thread.Sleep(TimeSpan.FromMilliseconds(100));
		if(!ValteRioSceneManager.mainThread.Equals(Thread.CurrentThread))
		{
			ValteRioDebugLogSystem.debugLog("call back no main Thread");
		}
	}
}
