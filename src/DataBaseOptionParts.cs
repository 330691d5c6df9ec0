/*********************************************************
 * class.DataBaseOptionParts
 * 選項データベースクラス
 * ******************************************************/
using System;
using System.Collections.Generic;
using System.Linq;

//--------------------------------------------------------------------
//
//  ・選項データベース
//
//--------------------------------------------------------------------
public class DataBaseOptionParts
{
	// 拡張データベース構造体
	public class OptionPartsInfo : DBAccess.DataBaseStructInterface
	{
		public int appli_item_id;
		public string name = "選項虛擬";    // 選項名称
		public string description = "選項説明文";                     // 選項説明文
		public byte trade_flag = 1;                // トレード可否
		public int disaposal_price;                   // 売却金額
		public byte destruction;
		public byte limitbreak;
		public int exp;

		public int ID { get { return this.appli_item_id; } set { this.appli_item_id = value; } }
		// 名前
		public string Name { get { return this.name; } set { this.name = value; } }
		// 説明文
		public string Description { get { return this.description; } set { this.description = value; } }
		// 交易フラグ
		public byte TradeFlag { get { return this.trade_flag; } set { this.trade_flag = value; } }
		public int DisaposalPrice { get { return this.disaposal_price; } set { this.disaposal_price = value; } }
		public byte Destruction { get { return this.destruction; } set { this.destruction = value; } }
		public byte Limitbreak { get { return this.limitbreak; } set { this.limitbreak = value; } }
		public int Exp { get { return this.exp; } set { this.exp = value; } }

		//--------（デバッグ用）--------
		// 初期化	（バイトバッファ）
		public void create(byte[] buffer, int offset)
		{
			// Reads one fixed-layout record in the machine's byte order: int ID, 40-byte UTF-16
			// name, 90-byte UTF-16 description, trade byte, int price, two bytes, int exp, 145
			// bytes in all, in the order getDataBase writes. The static m_byteSize, shared by
			// every instance, gets the end offset, e.g. 145 when reading from offset 0.
			this.appli_item_id = BitConverter.ToInt32(buffer, offset); offset += sizeof(int);
			this.name = (System.Text.Encoding.Unicode.GetString(buffer, offset, 40) + '\0').TrimEnd('\0'); offset += 40;
			this.description = (System.Text.Encoding.Unicode.GetString(buffer, offset, 90) + '\0').TrimEnd('\0'); offset += 90;
			this.trade_flag = (byte)buffer[offset]; offset++;
			this.disaposal_price = BitConverter.ToInt32(buffer, offset); offset += 4;
			this.Destruction = (byte)buffer[offset]; offset++;
			this.Limitbreak = (byte)buffer[offset]; offset++;
			this.Exp = BitConverter.ToInt32(buffer, offset); offset += 4;
			// サイズ計算
			m_byteSize = offset;
		}
		// データベースから実体を作成( 生成メソッドを提供 )
		public static object createObject()
		{
			// Parameterless factory that both static create methods hand to DBAccess.loadDataBase;
			// the new entry carries the declared field defaults.
			return new OptionPartsInfo();
		}
		public static OptionPartsInfo createObject(PrilaLio.GameConnectProt.option_part_base_param r)
		{
			// Copies a server parameter record field by field; the source's disposal_price lands
			// in disaposal_price here.
			var result = new OptionPartsInfo() { ID = r.appli_item_id, description = r.description, disaposal_price = r.disposal_price, trade_flag = r.trade_flag, name = r.name, limitbreak = r.limitbreak, exp = r.exp, destruction = r.destruction };
			return result;
		}

		// 比較
		public static bool comp(OptionPartsInfo info1, OptionPartsInfo info2)
		{
			// Equality is by ID alone; a null on either side, even both, yields false.
			if ((null == info1) || (null == info2)) return false;
			if (info1.ID != info2.ID) return false;
			return true;
		}

		//インターフェース的なやつ
		public int getSize() { return 0; }
		public byte[] getBytes() { return null; }
	}

	// 選項リスト
	public static List<OptionPartsInfo> m_opInfoList = new List<OptionPartsInfo>();
	// ダミー
	public static OptionPartsInfo m_dummy = new OptionPartsInfo();
	// 実サイズ
	public static int m_byteSize = 0;

	//--------（デバッグ用）--------
	// 初期化	（ ローダから初期化 ）
	public static OptionPartsInfo[] create(string path)
	{
		// Loads from any given path and returns the array; unlike create() it leaves m_opInfoList
		// untouched and keeps entries whose ID is 0.
		return DBAccess.loadDataBase<OptionPartsInfo>(path, OptionPartsInfo.createObject);
	}
	//--------（実稼働用）--------
	// 初期化	（ ローダから初期化 ）
	public static void create()
	{
		// Replaces the list object, so a reference taken from m_opInfoList before this call still
		// holds the old entries.
		m_opInfoList = DBAccess.loadDataBase<OptionPartsInfo>(GameResourcesRoot.DATA_BASE_PATH + "optionparts.bytes",
			OptionPartsInfo.createObject).ToList();
		// Entries with ID 0 are dropped, so searchIDInfo(0) falls through to m_dummy, whose ID is
		// also 0.
		m_opInfoList.RemoveAll(info => info.ID == 0);
	}
	// ID検索
	public static OptionPartsInfo searchIDInfo(int id)
	{
		// Linear scan returning the first match; a later entry with a duplicate ID is never
		// returned here.
		var info = m_opInfoList.Find(i => i.ID == id);
		// Misses return the one shared m_dummy instance rather than null, so a change a caller
		// makes to it shows up on every later miss.
		return info != null ? info : m_dummy;
	}
	// 選項情報取得
	public static OptionPartsInfo getInfo(int index)
	{
		// Any index at or past Count yields m_dummy; with 3 entries, getInfo(3) returns the dummy.
		if (index >= m_opInfoList.Count) return m_dummy;
		OptionPartsInfo	info = m_opInfoList[index];
		return ( null == info ) ? m_dummy : info;
	}
	// 選項数取得
	public static int InfoNum()
	{
		return (null == m_opInfoList) ? 0 : m_opInfoList.Count;
	}
	// 情報を追加する　
	public static void addInfo(OptionPartsInfo info)
	{
		if ( null == m_opInfoList ) return;
		// Upsert keyed on ID: a new ID is appended, while an existing one has its first matching
		// slot replaced, keeping list order and count.
		var num = m_opInfoList.FindIndex(i => i.ID == info.ID);
		if (num == -1)
			m_opInfoList.Add(info);
		else
			m_opInfoList[num] = info;
	}
	// データベースクリア
	public static void clear()
	{
		if (null == m_opInfoList) return;
		// Empties the list in place, then forces a garbage collection to release the removed
		// entries.
		m_opInfoList.Clear(); GC.Collect();
	}
	// バイトバッファにコピー
	public static byte[] getDataBase()
	{
		List<byte> buffer = new List<byte>();	// バイナリはここに格納される
		// Each entry is written with the same field order and widths that setDataBase and
		// create(byte[]) read; changing one side breaks the others.
		for( int i = 0; i < m_opInfoList.Count; i++ )
		{
			// 選項のバイトデータを配列に追加する
			buffer.AddRange(CacheCommon.createBuffer(m_opInfoList[i].appli_item_id));
			buffer.AddRange(CacheCommon.createBuffer(m_opInfoList[i].name, 40));
			buffer.AddRange(CacheCommon.createBuffer(m_opInfoList[i].description, 90));
			buffer.AddRange(CacheCommon.createBuffer(m_opInfoList[i].trade_flag));
			buffer.AddRange(CacheCommon.createBuffer(m_opInfoList[i].disaposal_price));
			buffer.AddRange(CacheCommon.createBuffer(m_opInfoList[i].destruction));
			buffer.AddRange(CacheCommon.createBuffer(m_opInfoList[i].limitbreak));
			buffer.AddRange(CacheCommon.createBuffer(m_opInfoList[i].exp));
		}
		return buffer.ToArray();
	}
	// 情報を初期化(クラス配列書き戻し)
	public static void setDataBase(byte[] buffer, int offset)
	{
		m_opInfoList.Clear();	// 初期化
		// Reads records until the offset reaches the buffer end; each loadBuffer returns one field
		// and passes the advanced offset back through out, with the field's current value as its
		// last argument.
		while (offset < buffer.Length)
		{
			OptionPartsInfo info = new OptionPartsInfo();
			info.appli_item_id       = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.appli_item_id);
			info.name                = CacheCommon.loadBuffer(buffer, offset, 40, out offset, info.name);
			info.description         = CacheCommon.loadBuffer(buffer, offset, 90, out offset, info.description);
			info.trade_flag          = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.trade_flag);
			info.disaposal_price     = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.disaposal_price);
			info.destruction         = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.destruction);
			info.limitbreak          = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.limitbreak);
			info.exp                 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.exp);
			m_opInfoList.Add(info);
		}
	}
}
