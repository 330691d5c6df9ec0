/*
 * Reads a binary sprite animation file into a set of plain record arrays and caches each result by
 * path. load parses the buffer in two parts: seven counts fill bytes 0 to 27, then a table of
 * absolute offsets at bytes 28 to 52 locates the file names, rectangles, sprites, cells, frames,
 * sequences and user data. Cell and sequence records carry further offsets to their index lists.
 * loadHeader and loadHeaderResouce fill the shared static cache from the file loader or from Unity
 * Resources and return the cached header on later calls. Animetion wraps one header with indexed
 * accessors.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using ValteRio;

public class SpriteAnimetion
{
	/// <summary>
	/// The two values are separate bits, so a flag word of 3 has both set.
	/// </summary>
	public static int O_SPRITE_FLIP_H = (1);
	public static int	O_SPRITE_FLIP_V = (2);

	public static int O_SPRITE_BLEND_NONE = (0);
	public static int O_SPRITE_BLEND_BLEND = (1);
	public static int O_SPRITE_BLEND_MULTIPLE = (2);
	public static int O_SPRITE_BLEND_ADD = (3);
	public static int O_SPRITE_BLEND_SUBTRACT = (4);

	public class OSrcFileInfo {
		/// <summary>
		/// Fixed 64-byte name as stored in the file; getSrcFileName decodes it as ASCII and trims
		/// trailing NUL bytes.
		/// </summary>
		public byte[] m_filename = new byte[64];
		/// <summary>
		/// Empty until setUnityTextureHandle assigns it.
		/// </summary>
		public System.String m_unityName	= System.String.Empty;
	};

	/// <summary>
	/// Read as 12 bytes: an int source id followed by four shorts.
	/// </summary>
	public class ORectInfo {
		public int	 m_srcId;
		public short m_left;
		public short m_top;
		public short m_right;
		public short m_bottom;
	};

	/// <summary>
	/// Read as 32 bytes: an int, six shorts, three floats and four colour bytes.
	/// </summary>
	public class OSpriteInfo {
		public int	 m_rectIdx;
		public short m_flip;
		public short m_blend;
		public short m_posX;
		public short m_posY;
		public short m_orgX;
		public short m_orgY;
		public float m_angle;
		public float m_scaleX;
		public float m_scaleY;
		public Color m_color;
	}

	/// <summary>
	/// The record is 12 bytes: the sprite count, then two offsets to int lists of that length that
	/// are stored elsewhere in the buffer.
	/// </summary>
	public class OCellInfo {
		public int		m_numSprt;
		public int[]	m_sprtIdxList;
		public int[]	m_parentList;
	}

	/// <summary>
	/// The record is 60 bytes: cell index, duration, twelve matrix floats and alpha.
	/// </summary>
	public class OFrameInfo {
		public int			m_cellIdx;
		public int			m_duration;
		public float		m_alpha;
		/// <summary>
		/// The bottom row keeps its identity values, because only the upper three rows are read
		/// from the file.
		/// </summary>
		public UnityEngine.Matrix4x4 m_mtx = UnityEngine.Matrix4x4.identity;
	}

	public static int O_SEQ_LOOPTYPE_LOOP = (0);
	public static int O_SEQ_LOOPTYPE_STOP = (1);
	public static int O_SEQ_LOOPTYPE_JUMP = (2);

	/// <summary>
	/// The record is 16 bytes: int total frames, byte loop type, byte jump index, short loop count,
	/// int frame count and an int offset to the frame list.
	/// </summary>
	public class OSeqInfo {
		public int		m_totalFrame;
		public byte		m_loopType;
		public byte		m_jumpIdx;
		public short	m_loopCount;
		public int		m_numFrame;
		public int[]	m_frameIdxList;
	};

	public static int O_USERDATA_LENGTH = (64);

	public class OUserData {
		public int		m_seq;
		public int		m_frame;
		/// <summary>
		/// Filled with 64 bytes from the file, one char per byte, and any trailing zeros are kept.
		/// </summary>
		public char[]	m_str = new char[O_USERDATA_LENGTH];
	};

	public class OAnimHeader {
		public int				m_numFile;
		public int				m_numRect;
		public int				m_numSprt;
		public int				m_numCell;
		public int				m_numFrame;
		public int				m_numSeq;
		public int				m_numUser;
		public OSrcFileInfo[]	m_filePtr;
		public ORectInfo[]		m_rectPtr;
		public OSpriteInfo[]	m_sprtPtr;
		public OCellInfo[]		m_cellPtr;
		public OFrameInfo[]		m_framePtr;
		public OSeqInfo[]		m_seqPtr;
		public OUserData[]		m_userPtr;
	};

	/// <summary>
	/// Components are stored as floats from 0 to 1. The constructors and set treat any input above
	/// 1 as a 0 to 255 value and scale it by SpriteAnimePlayer.par_255_1. An input of exactly 1
	/// therefore stays 1.0 and reads back as 255.
	/// </summary>
	public class Color {
		public float R;
		public float G;
		public float B;
		public float A;
		public Color(float _r, float _g, float _b, float _a)
		{
			R = (_r > 1.0f) ? ( SpriteAnimePlayer.par_255_1 * _r ) : ( _r );
			G = (_g > 1.0f) ? ( SpriteAnimePlayer.par_255_1 * _g ) : ( _g );
			B = (_b > 1.0f) ? ( SpriteAnimePlayer.par_255_1 * _b ) : ( _b );
			A = (_a > 1.0f) ? ( SpriteAnimePlayer.par_255_1 * _a ) : ( _a );
		}
		public Color(float _r, float _g, float _b) : this(_r, _g, _b, 1.0f)
		{
		}
		public void set(float _r, float _g, float _b, float _a)
		{
			R = (_r > 1.0f) ? ( SpriteAnimePlayer.par_255_1 * _r ) : ( _r );
			G = (_g > 1.0f) ? ( SpriteAnimePlayer.par_255_1 * _g ) : ( _g );
			B = (_b > 1.0f) ? ( SpriteAnimePlayer.par_255_1 * _b ) : ( _b );
			A = (_a > 1.0f) ? ( SpriteAnimePlayer.par_255_1 * _a ) : ( _a );
		}
		/// <summary>
		/// Each getter multiplies by 255, clamps the result between 0 and 255, and truncates it to
		/// an int.
		/// </summary>
		public int getA() { return (int)ValteRio.Math.Common.CLAMP(255.0f, 0.0f, A * 255.0f); }
		public int getR() { return (int)ValteRio.Math.Common.CLAMP(255.0f, 0.0f, R * 255.0f); }
		public int getG() { return (int)ValteRio.Math.Common.CLAMP(255.0f, 0.0f, G * 255.0f); }
		public int getB() { return (int)ValteRio.Math.Common.CLAMP(255.0f, 0.0f, B * 255.0f); }
		/// <summary>
		/// The byte setters always scale, unlike set, so setA(1) stores par_255_1 and not 1.0.
		/// </summary>
		public void setA(byte a) { A = a * ( SpriteAnimePlayer.par_255_1 ); }
		public void setR(byte r) { R = r * ( SpriteAnimePlayer.par_255_1 ); }
		public void setG(byte g) { G = g * ( SpriteAnimePlayer.par_255_1 ); }
		public void setB(byte b) { B = b * ( SpriteAnimePlayer.par_255_1 ); }

	};

	public class FullBuildAnimetionData
	{
		public class CellData
		{
			public float u0;
			public float u1;
			public float v0;
			public float v1;
			public UnityEngine.Vector3[] vec;
			public float cr;
			public float cg;
			public float cb;
			public float ca;
			public short idx;
			/// <summary>
			/// The four corners are copied into a new array; the texture coordinates are passed in
			/// u0, v0, u1, v1 order, which differs from the field order.
			/// </summary>
			public CellData( UnityEngine.Vector3 V1 , UnityEngine.Vector3 V2 , UnityEngine.Vector3 V3 , UnityEngine.Vector3 V4 ,
			float r , float g , float b , float a , float u0 , float v0 , float u1 , float v1 ,short index)
			{
				vec = new UnityEngine.Vector3[4];
				vec[0] = V1;
				vec[1] = V2;
				vec[2] = V3;
				vec[3] = V4;
				this.u0 = u0;
				this.u1 = u1;
				this.v0 = v0;
				this.v1 = v1;
				this.cr = r;
				this.cg = g;
				this.cb = b;
				this.ca = a;
				this.idx = index;

			}
		}
		public class FrameData
		{
			public List<CellData> datas = new List<CellData>();
		}
		public List<List<FrameData>> m_frame = new List<List<FrameData>>();
	}

	/// <summary>
	/// Shared cache keyed by the exact path string, used by both loaders. The same string loaded
	/// from the archive and from Resources maps to whichever entry was stored first. Entries stay
	/// until clear is called.
	/// </summary>
	private static Dictionary<System.String,OAnimHeader> m_hashMap = new Dictionary<System.String,OAnimHeader>();

	private static int ConvertReadInt(Byte[] buf, int offset)
	{
		// BitConverter reads in the machine's byte order, so the file must match it.
		return BitConverter.ToInt32(buf , offset);
	}
	private static float ConvertReadFloat(Byte[] buf, int offset)
	{
		return BitConverter.ToSingle(buf , offset);
	}
	private static short ConvertReadShort(byte[] buf , int offset)
	{
		return BitConverter.ToInt16(buf , offset);
	}

	/// <summary>
	/// Wraps one parsed header. Accessors index its arrays directly, so an out-of-range index
	/// throws, except in getUserData, which returns null past the end.
	/// </summary>
	public class Animetion {
		
		public OAnimHeader m_header;

		public FullBuildAnimetionData m_buildData;
		//---------------------------------------------------------------------
		/// ロード
		///@param name ファイル名
		///@return 成功で true
		//---------------------------------------------------------------------
		public bool LoadFromFile(System.String filename)
		{
			m_header = SpriteAnimetion.loadHeader (filename);
			if(m_header == null) return false;

			return true;
		}
		//---------------------------------------------------------------------
		/// ロード
		///@param name ファイル名
		///@return 成功で true
		//---------------------------------------------------------------------
		public bool LoadFromFileResouce(System.String filename)
		{
			m_header = SpriteAnimetion.loadHeaderResouce (filename);
			if(m_header == null) return false;
			
			return true;
		}

		/// <summary>
		/// Parses the buffer directly without touching the cache, so each call builds its own
		/// header.
		/// </summary>
		public bool LoadFromBuffer(byte[] buffer)
		{
			m_header = load (buffer);
			if (m_header == null)
				return false;
			else
				return true;
		}
		//---------------------------------------------------------------------
		// 取得
		//---------------------------------------------------------------------
		public int getNumSrcFile() { return m_header.m_numFile; }
		/// <summary>
		/// These counts come straight from the header and need a successful load first, because
		/// m_header is null otherwise.
		/// </summary>
		public int getNumRect() { return m_header.m_numRect; }
		public int getNumSprite() { return m_header.m_numSprt; }
		public int getNumCell() { return m_header.m_numCell; }
		public int getNumFrame() { return m_header.m_numFrame; }
		public int getNumSeq() { return m_header.m_numSeq; }
		public int getNumUserData() { return m_header.m_numUser; }
		//---------------------------------------------------------------------
		/// 取得
		//---------------------------------------------------------------------
		public System.String getSrcFileName(int idx) { return System.Text.Encoding.ASCII.GetString(m_header.m_filePtr[idx].m_filename).TrimEnd('\0'); }
		//---------------------------------------------------------------------
		/// 取得
		//---------------------------------------------------------------------
		public System.String getSrcFileNameOnly(int idx)
		{
			System.String Buf = System.Text.Encoding.ASCII.GetString(m_header.m_filePtr[idx].m_filename).TrimEnd('\0');
			// Example: "chara.ver2.png" becomes "chara.ver2", while a name whose only dot comes
			// first, such as ".png", is kept whole because findIndex must be above 0.
			int findIndex = Buf.LastIndexOf(".");
			if(findIndex > 0){
				Buf = Buf.Substring(0 , findIndex);
			}
			return Buf;
		}
		//---------------------------------------------------------------------
		/// 取得
		//---------------------------------------------------------------------
		public System.String getUnityTextureHandle(int idx) { return m_header.m_filePtr[idx].m_unityName; }
		public void setUnityTextureHandle(int idx , System.String path)
		{
			m_header.m_filePtr[idx].m_unityName = path;
		}
		//---------------------------------------------------------------------
		/// 取得
		//---------------------------------------------------------------------
		public ORectInfo getRect(int idx) { return m_header.m_rectPtr[idx]; }
		//---------------------------------------------------------------------
		/// 取得
		//---------------------------------------------------------------------
		public OSpriteInfo getSprite(int idx) { return m_header.m_sprtPtr[idx]; }
		//---------------------------------------------------------------------
		/// 取得
		//---------------------------------------------------------------------
		public OCellInfo getCell(int idx) { return m_header.m_cellPtr[idx]; }
		//---------------------------------------------------------------------
		/// 取得
		//---------------------------------------------------------------------
		public OFrameInfo getFrame(int idx) { return m_header.m_framePtr[idx]; }
		//---------------------------------------------------------------------
		/// 取得
		//---------------------------------------------------------------------
		public OSeqInfo getSeq(int idx) { return m_header.m_seqPtr[idx]; }
		//---------------------------------------------------------------------
		/// 取得
		//---------------------------------------------------------------------
		public OUserData getUserData(int idx) { if(idx >= m_header.m_userPtr.Length)return null; return m_header.m_userPtr[idx]; }
	};

	/// <summary>
	/// Every position in the offset table is absolute from the start of the buffer. No count or
	/// offset is checked, so a short or damaged buffer makes the array accesses or BitConverter
	/// throw.
	/// </summary>
	private static OAnimHeader load(Byte[] bufs) {

		OAnimHeader ptr = new OAnimHeader ();	

		int offset = 0;

		ptr.m_numFile = ConvertReadInt (bufs, offset);
		offset += 4;
		ptr.m_numRect = ConvertReadInt (bufs, offset);
		offset += 4;
		ptr.m_numSprt = ConvertReadInt (bufs, offset);
		offset += 4;
		ptr.m_numCell = ConvertReadInt (bufs, offset);
		offset += 4;
		ptr.m_numFrame = ConvertReadInt (bufs, offset);
		offset += 4;
		ptr.m_numSeq = ConvertReadInt (bufs, offset);
		offset += 4;
		ptr.m_numUser = ConvertReadInt (bufs, offset);
		offset += 4;
		
		// The seven reads have already reached 28 (7 × 4); this line and each later section reset
		// the offset to their own slot in the offset table.
		offset = 28;

		// The int stored at 28 is where the file-name block starts, and each name in it is 64 raw
		// bytes.
		offset = ConvertReadInt (bufs, offset);
		ptr.m_filePtr = new OSrcFileInfo[ptr.m_numFile];
		for (int i = 0; i < ptr.m_numFile; i++) {
			ptr.m_filePtr [i] = new OSrcFileInfo ();
			for (int j = 0; j < 64; j++) {
				ptr.m_filePtr [i].m_filename [j] = (byte)(bufs [offset] & 0xff);
				offset += 1;
			}
		}
		// Back to the table: 32 holds the rectangle offset, then 36 sprites, 40 cells, 44 frames,
		// 48 sequences and 52 user data.
		offset = 32;

		offset = ConvertReadInt (bufs, offset);
		ptr.m_rectPtr = new ORectInfo[ptr.m_numRect];
		for (int i = 0; i < ptr.m_numRect; i++) {
			ptr.m_rectPtr [i] = new ORectInfo ();
			ptr.m_rectPtr [i].m_srcId = ConvertReadInt (bufs, offset);
			offset += 4;
			ptr.m_rectPtr [i].m_left = ConvertReadShort (bufs, offset);
			offset += 2;
			ptr.m_rectPtr [i].m_top = ConvertReadShort (bufs, offset);
			offset += 2;
			ptr.m_rectPtr [i].m_right = ConvertReadShort (bufs, offset);
			offset += 2;
			ptr.m_rectPtr [i].m_bottom = ConvertReadShort (bufs, offset);
			offset += 2;
		}
		offset = 36;

		offset = ConvertReadInt (bufs, offset);
		ptr.m_sprtPtr = new OSpriteInfo[ptr.m_numSprt];
		for (int i = 0; i < ptr.m_numSprt; i++) {
			ptr.m_sprtPtr [i] = new OSpriteInfo ();
			ptr.m_sprtPtr [i].m_rectIdx = ConvertReadInt (bufs, offset);
			offset += 4;
			ptr.m_sprtPtr [i].m_flip = ConvertReadShort (bufs, offset);
			offset += 2;
			ptr.m_sprtPtr [i].m_blend = ConvertReadShort (bufs, offset);
			offset += 2;
			ptr.m_sprtPtr [i].m_posX = ConvertReadShort (bufs, offset);
			offset += 2;
			ptr.m_sprtPtr [i].m_posY = ConvertReadShort (bufs, offset);
			offset += 2;
			ptr.m_sprtPtr [i].m_orgX = ConvertReadShort (bufs, offset);
			offset += 2;
			ptr.m_sprtPtr [i].m_orgY = ConvertReadShort (bufs, offset);
			offset += 2;
			ptr.m_sprtPtr [i].m_angle = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_sprtPtr [i].m_scaleX = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_sprtPtr [i].m_scaleY = ConvertReadFloat (bufs, offset);
			offset += 4;
			// The colour bytes are scaled directly instead of going through the constructor's test
			// for values above 1, so every byte value is converted, including 1.
			ptr.m_sprtPtr [i].m_color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
			ptr.m_sprtPtr [i].m_color.R = (bufs [offset] * SpriteAnimePlayer.par_255_1);
			offset += 1;
			ptr.m_sprtPtr [i].m_color.G = (bufs [offset] * SpriteAnimePlayer.par_255_1);
			offset += 1;
			ptr.m_sprtPtr [i].m_color.B = (bufs [offset] * SpriteAnimePlayer.par_255_1);
			offset += 1;
			ptr.m_sprtPtr [i].m_color.A = (bufs [offset] * SpriteAnimePlayer.par_255_1);
			offset += 1;
		}
		offset = 40;

		offset = ConvertReadInt (bufs, offset);
		ptr.m_cellPtr = new OCellInfo[ptr.m_numCell];
		for (int i = 0; i < ptr.m_numCell; i++) {
			ptr.m_cellPtr [i] = new OCellInfo ();
			ptr.m_cellPtr [i].m_numSprt = ConvertReadInt (bufs, offset);
			offset += 4;
			int tbuf1 = ConvertReadInt (bufs, offset);
			offset += 4;
			// The current position is saved, the reader jumps to the sprite index list, reads
			// m_numSprt ints there, then returns to carry on with the record.
			int bckup = offset;
			offset = tbuf1;

			ptr.m_cellPtr [i].m_sprtIdxList = new int[ptr.m_cellPtr [i].m_numSprt];
			for (int j = 0; j < ptr.m_cellPtr [i].m_numSprt; j++) {
				ptr.m_cellPtr [i].m_sprtIdxList [j] = ConvertReadInt (bufs, offset);
				offset += 4;
			}
			offset = bckup;
			// The parent list offset is followed the same way, and that list also holds m_numSprt
			// entries.
			int tbuf2 = ConvertReadInt (bufs, offset);
			offset += 4;
			bckup = offset;
			offset = tbuf2;
			ptr.m_cellPtr [i].m_parentList = new int[ptr.m_cellPtr [i].m_numSprt];
			for (int j = 0; j < ptr.m_cellPtr [i].m_numSprt; j++) {
				ptr.m_cellPtr [i].m_parentList [j] = ConvertReadInt (bufs, offset);
				offset += 4;
			}
			offset = bckup;
		}
		offset = 44;

		offset = ConvertReadInt (bufs, offset);
		ptr.m_framePtr = new OFrameInfo[ptr.m_numFrame];
		for (int i = 0; i < ptr.m_numFrame; i++) {
			ptr.m_framePtr [i] = new OFrameInfo ();
			ptr.m_framePtr [i].m_cellIdx = ConvertReadInt (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_duration = ConvertReadInt (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx = UnityEngine.Matrix4x4.identity;
			// The twelve floats come in three groups of four. Group k fills column k for rows 0 to
			// 2, then row k of the last column, so each group's fourth float goes into the last
			// column.
			ptr.m_framePtr [i].m_mtx [0, 0] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [1, 0] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [2, 0] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [0, 3] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [0, 1] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [1, 1] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [2, 1] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [1, 3] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [0, 2] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [1, 2] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [2, 2] = ConvertReadFloat (bufs, offset);
			offset += 4;
			ptr.m_framePtr [i].m_mtx [2, 3] = ConvertReadFloat (bufs, offset);
			offset += 4;
			
			UnityEngine.Vector3 p1 = new UnityEngine.Vector3 (0.0f, 0.0f, 0.0f);

			p1 = ptr.m_framePtr [i].m_mtx.MultiplyPoint (p1);

			// Alpha follows the twelve matrix floats.
			ptr.m_framePtr [i].m_alpha = ConvertReadFloat (bufs, offset);
			offset += 4;
		}
		offset = 48;

		offset = ConvertReadInt (bufs, offset);
		ptr.m_seqPtr = new OSeqInfo[ptr.m_numSeq];
		for (int i = 0; i < ptr.m_numSeq; i++) {
			ptr.m_seqPtr [i] = new OSeqInfo ();
			ptr.m_seqPtr [i].m_totalFrame = ConvertReadInt (bufs, offset);
			offset += 4;
			ptr.m_seqPtr [i].m_loopType = bufs [offset];
			offset += 1;
			ptr.m_seqPtr [i].m_jumpIdx = bufs [offset];
			offset += 1;
			ptr.m_seqPtr [i].m_loopCount = ConvertReadShort (bufs, offset);
			offset += 2;
			ptr.m_seqPtr [i].m_numFrame = ConvertReadInt (bufs, offset);
			offset += 4;

			// Like the cell lists, the frame index list is reached through an offset, and the
			// reader then returns to the record.
			int tbuf3 = ConvertReadInt (bufs, offset);
			offset += 4;
			int bitBuf = offset;
			offset = tbuf3;
			ptr.m_seqPtr [i].m_frameIdxList = new int[ptr.m_seqPtr [i].m_numFrame];
			for (int j = 0; j < ptr.m_seqPtr [i].m_numFrame; j++) {
				ptr.m_seqPtr [i].m_frameIdxList [j] = ConvertReadInt (bufs, offset);
				offset += 4;
			}
			offset = bitBuf;
		}		
		offset = 52;

		offset = ConvertReadInt (bufs, offset);
		ptr.m_userPtr = new OUserData[ptr.m_numUser];
		for (int i = 0; i < ptr.m_numUser; i++) {
			ptr.m_userPtr [i] = new OUserData ();
			ptr.m_userPtr [i].m_seq = ConvertReadInt (bufs, offset);
			offset += 4;
			ptr.m_userPtr [i].m_frame = ConvertReadInt (bufs, offset);
			offset += 4;

			// Each user record is read in place: two ints followed by 64 bytes.
			for (int j = 0; j < 64; j++) {
				// Each byte becomes one char directly, without any text encoding.
				ptr.m_userPtr [i].m_str [j] = (char)bufs [offset] ;
				offset += 1;
			}
			
		}
		
		return ptr;
	}

	//---------------------------------------------------------------------
	// クリア
	//---------------------------------------------------------------------
	public static void clear()
	{
		// Only empties the cache; headers already held by Animetion objects keep working.
		m_hashMap.Clear();
	}
	
	public static OAnimHeader loadHeader( System.String path ) {
		
		// A cached header is returned at once. Otherwise the bytes are read, parsed and cached,
		// but a failed read returns null and caches nothing, so a later call tries again.
		OAnimHeader ret = getAnimeHeader(path);
		if( ret != null ) return ret;
		
		Byte[] tmp = FileLoader.load( path );
		if( tmp != null ) {
			ret = load( tmp );
			m_hashMap.Add(path, ret);
		}else{
		}
		return ret;
	}
	public static OAnimHeader loadHeaderResouce( System.String path )
	{
		OAnimHeader ret = getAnimeHeader(path);
		if( ret != null ) return ret;

		// Resources paths take no extension, so it is stripped before the lookup while the cache
		// key keeps the original path. For example, "anim/a.bytes" loads "anim/a" but is cached as
		// "anim/a.bytes".
		UnityEngine.TextAsset wkAsset = (UnityEngine.TextAsset)UnityEngine.Resources.Load(System.IO.Path.ChangeExtension(path , null), typeof(UnityEngine.TextAsset));
		
		if( wkAsset != null ) {
			ret = load( wkAsset.bytes );
			m_hashMap.Add(path, ret);
		}else{
		}
		return ret;
	}
	
	public static OAnimHeader getAnimeHeader(System.String path ) {
		
		// Returns null for a path that is not cached, which both loaders treat as a cache miss.
		if(m_hashMap.ContainsKey(path))
		{
			OAnimHeader ret;
			m_hashMap.TryGetValue(path, out ret);
			return ret;
		}
		return null;
	}
}
