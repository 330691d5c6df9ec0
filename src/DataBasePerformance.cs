/*********************************************************
 * class.DataBasePerformance
 * 演出データベースクラス
 * ******************************************************/
using System.Collections.Generic;

//--------------------------------------------------------------------
//
//  ・演出データベース
//
//--------------------------------------------------------------------
class DataBasePerformance
{
	/// <summary>
	/// Last performance list, set by setDataList or rebuilt by setDataBase; null before either is
	/// called and after clear.
	/// </summary>
	private static PrilaLio.GameConnectProt.get_performance_list_R m_database = null;

	// データベース取得
	public static PrilaLio.GameConnectProt.get_performance_list_R getDataList()
	{
		return m_database;
	}
	// データベースセッター
	public static void setDataList(PrilaLio.GameConnectProt.get_performance_list_R param)
	{
		m_database = param;
	}
	// データベースクリア
	public static void clear()
	{
		m_database = null;
	}

	// バイトバッファにコピー
	public static byte[] getDataBase()
	{
		List<byte> buffer = new List<byte>();	// バイナリはここに格納される
		// name, new_flag, rank and flag are parallel arrays indexed together; m_database.num, not
		// their lengths, bounds the loop, and each record is a 96-wide name then three bytes, the
		// order setDataBase reads.
		for (int i = 0; i < m_database.num; i++)
		{
			// 演出情報のバイトデータを追加
			buffer.AddRange(CacheCommon.createBuffer(m_database.name[i], 96));
			buffer.AddRange(CacheCommon.createBuffer(m_database.new_flag[i]));
			buffer.AddRange(CacheCommon.createBuffer(m_database.rank[i]));
			buffer.AddRange(CacheCommon.createBuffer(m_database.flag[i]));
		}
		return buffer.ToArray();
	}
	// 情報を初期化	
	public static void setDataBase(byte[] buffer, int offset)
	{
		m_database = new PrilaLio.GameConnectProt.get_performance_list_R();
		List<string> name = new List<string>();
		List<byte> flag = new List<byte>();
		List<byte> new_flag = new List<byte>();
		List<byte> rank = new List<byte>();
		// Fills four parallel lists record by record until the buffer ends, passing an empty
		// string or byte.MaxValue as each loadBuffer's last argument.
		while (offset < buffer.Length)
		{
			name.Add(CacheCommon.loadBuffer(buffer, offset, 96, out offset, string.Empty));
			new_flag.Add(CacheCommon.loadBuffer(buffer, offset, -1, out offset, byte.MaxValue));
			rank.Add(CacheCommon.loadBuffer(buffer, offset, -1, out offset, byte.MaxValue));
			flag.Add(CacheCommon.loadBuffer(buffer, offset, -1, out offset, byte.MaxValue));
		}
		m_database.flag = flag.ToArray();
		m_database.new_flag = new_flag.ToArray();
		m_database.rank = rank.ToArray();
		m_database.name = name.ToArray();
		// num comes from the rebuilt arrays' length, narrowed to short, so a following getDataBase
		// writes back every record read here.
		m_database.num = (short)m_database.rank.Length;
	}
}
