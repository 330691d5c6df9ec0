/*
 * Holds the character table as a static list that every caller shares. The list is filled in one
 * of two ways: from the binary file chara.bytes through DBAccess.loadDataBase, which is given the
 * createObject factory, or from a cache buffer through setDataBase. addInfo inserts or replaces
 * single rows. getDataBase and setDataBase use the same field order, so a cache buffer can be
 * written and read back. Lookups by ID scan the list and return one shared dummy row instead of
 * null. create, setDataBase and clear each replace or empty what all callers see.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using static PrilaLio.GameConnectProt;

/// <summary>
/// キャラデータベース格納クラス
/// </summary>
public class DataBaseChara {
	/// <summary>
	/// One character row. The binary reader fills every field except sub_skill and sub_cost; only
	/// the server-parameter factory sets those two.
	/// </summary>
	public class CharaInfo : DBAccess.DataBaseStructInterface {
		private int appli_item_id = 0;	// キャラクターID
		private static int s_indexTemp = 1;

		public int ID {get{return(appli_item_id);}
					   set{appli_item_id = value;}}	//キャラクターID
		/// <summary>
		/// Derived, not stored. For example, ID 40012345 gives 40012345 % 40000000 = 12345, then /
		/// 100 = 123. Results above 32767 wrap when cast to short.
		/// </summary>
		public short Icon {get{return((short)(ID % 40000000 / 100));}}			//キャラクターのアイコンのID
		public byte series	= 0;		// シリーズ番号
		public byte Series {get{return(series);} set{series = value;}}

		public string name	= "虛擬人物";		// キャラクター名
		public string Name {get{return(name);} set{name = value;}}

		public byte rarity	= 1;		// レアリティ
		public byte Rarity {get{return(rarity);} set{rarity = value;}}
			
		public byte lasting	= 0;		// 装備耐久
		public byte Endurance {get{return(lasting);} set{lasting = value;}}

		public short short_power	= 0;		// 短距離初期射撃補正
		public short ShortPower {get{return(short_power);} set{short_power = value;}}

		public short middle_power	= 0;		// 中距離初期射撃補正
		public short MiddlePower {get{return(middle_power);} set{middle_power = value;}}

		public short long_power		= 0;		// 長距離初期射撃補正
		public short LongPower {get{return(long_power);} set{long_power = value;}}

		public byte wake		= 0;		// 覺醒段階
		public byte Arousal {get{return(wake);} set{wake = value;}}

		public short response	= 0;		// 格鬥初期補正
		public short Abs {get{return(response);} set{response = value;}}

		public short defense		= 0;		// 受性初期補正
		public short Defense {get{return(defense);} set{defense = value;}}

		public byte cost			= 0;		// 装備コスト
		public byte Cost {get{return(cost);} set{cost = value;}}

		public int disaposal_price	= 100;	// 処分料金
		public int Disposal {get{return(disaposal_price);} set{disaposal_price = value;}}

		public byte growth_type		= 0;		// 成長タイプ
		public byte GrowthType {get{return(growth_type);} set{growth_type = value;}}

		public byte growth_rate		= 0;		// 成長率
		public byte GrowthRate {get{return(growth_rate);} set{growth_rate = value;}}

		public byte wake_growth		= 0;		// 成長補正に覺醒段階を考慮するかどうか
		public byte GrowthArousal {get{return(wake_growth);} set{wake_growth = value;}}

		public short skil			= 0;		// 固有スキル
		public short AbilityId {get{return(skil);} set{skil = value;}}

		// サブスキル
		public short sub_skill		= 0;		// サブスキル
		public short SubSkill {get{return(sub_skill);} set{sub_skill = value;}}

		public byte sub_cost		= 0;		// サブスキル消費
		public byte SubCost {get{return(sub_cost);} set{sub_cost = value;}}

		//=============================================
		public void create(byte[] buffer, int offset) {
			// Reads one record of 78 bytes in a fixed order: 4 for ID, 1 series, 50 name, 4
			// disposal, 1 rarity, 1 endurance, five 2-byte values, five 1-byte values, then 2 for
			// the ability. Changing any size or the order shifts every field after it.
			ID = System.BitConverter.ToInt32(buffer, offset);
			offset += 4;

			Series = buffer[offset];
			offset += 1;

			// The 50-byte name holds up to 25 UTF-16 characters. Trailing NUL padding is trimmed,
			// so "AB" followed by 46 zero bytes becomes "AB".
			Name = (System.Text.Encoding.Unicode.GetString(buffer, offset, 50) + "\0").TrimEnd('\0');
			offset += 50;

			Disposal = System.BitConverter.ToInt32(buffer, offset);
			offset += 4;

			Rarity = buffer[offset];
			offset += 1;

			Endurance = buffer[offset];
			offset += 1;

			ShortPower = System.BitConverter.ToInt16(buffer, offset);
			offset += 2;
			MiddlePower = System.BitConverter.ToInt16(buffer, offset);
			offset += 2;
			LongPower = System.BitConverter.ToInt16(buffer, offset);
			offset += 2;
			Defense = System.BitConverter.ToInt16(buffer, offset);
			offset += 2;
			Abs = System.BitConverter.ToInt16(buffer, offset);
			offset += 2;
			
			Arousal = buffer[offset];
			offset += 1;

			Cost = buffer[offset];
			offset += 1;
			
			GrowthType = buffer[offset];
			offset += 1;

			GrowthRate = buffer[offset];
			offset += 1;
			
			GrowthArousal = buffer[offset];
			offset += 1;
			
			AbilityId = System.BitConverter.ToInt16(buffer, offset);
			offset += 2;

			// Stores the read position after the last field, not the record length. A record
			// starting at 0 leaves 78, and one starting at 78 leaves 156. Each parsed record
			// overwrites the value.
			DataBaseChara.m_byteSize = offset;
		}
		public static object createObject() {
			return(new CharaInfo());
		}
		//webgame
		public static CharaInfo createObject(character_base_param p) {
			// Builds a row from a server parameter object. Unlike the binary reader, it also sets
			// sub_skill and sub_cost.
			CharaInfo info = new CharaInfo();
			info.ID = p.appli_item_id;
			info.Series = p.series;
			info.Name = p.name;
			if(info.Name != null) {
				// Keeps only the text before the first full-width '［', so "Name［Tag］" becomes
				// "Name". A name without that character is unchanged.
				info.Name = info.Name.Split(new char[]{'［'})[0];
			}
			info.Disposal = p.disposal_price;
			info.Rarity = p.rarity;
			info.Endurance = p.lasting;
			info.ShortPower = p.short_power;
			info.MiddlePower = p.middle_power;
			info.LongPower = p.long_power;
			info.Defense = p.defense;
			info.Abs = p.response;
			info.Arousal = p.wake;
			info.Cost = p.cost;
			info.GrowthType = p.growth_type;
			info.GrowthRate = p.growth_rate;
			info.GrowthArousal = p.wake_growth;
			info.AbilityId = p.skill;
			info.sub_skill = p.subskill;
			info.sub_cost = p.sub_cost;
			return(info);
		}
		/// <summary>
		/// Compares every field except Name. It returns false when either argument is null,
		/// including when both are.
		/// </summary>
		public static bool comp(DataBaseChara.CharaInfo info1, DataBaseChara.CharaInfo info2) {
			//引数異常
			if(info1 == null || info2 == null) {
				return(false);
			}
			if(info1.ID != info2.ID) {
				return(false);
			}
			if(info1.Series != info2.Series) {
				return(false);
			}
			if(info1.Rarity != info2.Rarity) {
				return(false);
			}
			if(info1.Endurance != info2.Endurance) {
				return(false);
			}
			if(info1.Arousal != info2.Arousal) {
				return(false);
			}
			if(info1.ShortPower != info2.ShortPower) {
				return(false);
			}
			if(info1.MiddlePower != info2.MiddlePower) {
				return(false);
			}
			if(info1.LongPower != info2.LongPower) {
				return(false);
			}
			if(info1.Abs != info2.Abs) {
				return(false);
			}
			if(info1.Defense != info2.Defense) {
				return(false);
			}
			if(info1.Cost != info2.Cost) {
				return(false);
			}
			if(info1.Disposal != info2.Disposal) {
				return(false);
			}
			if(info1.GrowthType != info2.GrowthType) {
				return(false);
			}
			if(info1.GrowthRate != info2.GrowthRate) {
				return(false);
			}
			if(info1.GrowthArousal != info2.GrowthArousal) {
				return(false);
			}
			if(info1.AbilityId != info2.AbilityId) {
				return(false);
			}
			if(info1.SubSkill != info2.SubSkill) {
				return(false);
			}
			if(info1.SubCost != info2.SubCost) {
				return(false);
			}
			return(true);
		}

		public int getSize() {
			return(0);
		}
		
		public byte[] getBytes() {
			return(null);
		}
	}

	//キャラデータベースが入る
	public static List<CharaInfo> m_charaInfoList = new List<CharaInfo>();
	
	/// <summary>
	/// The same instance is returned by searchIDInfo on every miss, so a change made to it is seen
	/// by every later miss.
	/// </summary>
	public static CharaInfo m_dummy = new CharaInfo();
	
	/// <summary>
	/// End offset written by CharaInfo.create for the most recently parsed record.
	/// </summary>
	public static int m_byteSize;
	
	//------------------------------------------
	public static DataBaseChara.CharaInfo[] create(string path) {
		return(DBAccess.loadDataBase<CharaInfo>(path, CharaInfo.createObject));
	}
	
	/// <summary>
	/// Replaces the whole list with the file's rows and then filters it, so rows added earlier
	/// through addInfo are lost.
	/// </summary>
	public static void create() {
		//ファイルから入れる
		m_charaInfoList = DataBaseChara.create(GameResourcesRoot.DATA_BASE_PATH + "chara.bytes").ToList();
		//余計なデータはここで捨てる
		m_charaInfoList.RemoveAll(checkLine);
	}
	
	//片づけるべきキャラを捨てる
	private static bool checkLine(CharaInfo info) {
		// A row is dropped when its rarity is 0, unless its name is exactly "虛擬". Every row with a
		// nonzero rarity is kept.
		if(info.Rarity == 0 && info.Name != "虛擬") {
			return(true);
		}
		return(false);
	}
	
	/// <summary>
	/// Never returns null. A missing ID yields m_dummy, whose ID is 0 and whose name is the
	/// default.
	/// </summary>
	public static CharaInfo searchIDInfo(int id) {
		CharaInfo info = FindUnitInfoValue(m_charaInfoList, id);
		if(info != null) {
			return(info);
		}
		else {
			return(m_dummy);
		}
	}

	public static CharaInfo FindUnitInfoValue(List<CharaInfo> InfoList, int id) {
		// List.Find returns the first row with this ID, or null when none matches. When IDs are
		// duplicated, later rows are never returned.
		return InfoList.Find(info => info.ID == id);
	}

	//キャラ情報数を数える
	public static int InfoNum() {
		if(m_charaInfoList != null) {
			return(m_charaInfoList.Count);
		}
		else {
			return(0);
		}
	}

	/// <summary>
	/// Inserts or replaces by ID. The first row with the same ID is replaced in place and keeps its
	/// position; otherwise the row is appended. Nothing happens while the list is null.
	/// </summary>
	public static void addInfo(CharaInfo info) {
		if(m_charaInfoList != null) {
			//登録済みならば上書きする
			int index = m_charaInfoList.FindIndex(i => i.ID == info.ID);
			if(index == -1) {
				//登録
				m_charaInfoList.Add(info);
			}
			else {
				//上書き
				m_charaInfoList[index] = info;
			}
		}
	}

	//キャラ情報をクリアする
	public static void clear() {
		if(m_charaInfoList != null) {
			m_charaInfoList.Clear();
			// Forces a full garbage collection after the list is emptied.
			System.GC.Collect();
		}
	}

	/// <summary>
	/// Writes each row in the order setDataBase reads it. Name gets a fixed size of 50, and the
	/// other fields pass -1. SubSkill and SubCost are not written, so rows restored from this
	/// buffer have them at 0.
	/// </summary>
	public static byte[] getDataBase() {
		List<byte> list = new List<byte>();
		for(int i = 0; i < m_charaInfoList.Count; ++i) {
			//キャラ情報リスト作成
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].ID, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].Series, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].Name, 50));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].Disposal, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].Rarity, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].Endurance, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].ShortPower, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].MiddlePower, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].LongPower, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].Defense, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].Abs, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].Arousal, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].Cost, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].GrowthType, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].GrowthRate, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].GrowthArousal, -1));
			list.AddRange(CacheCommon.createBuffer(m_charaInfoList[i].AbilityId, -1));
		}
		return(list.ToArray());
	}
	
	/// <summary>
	/// Empties the list, then reads rows until offset reaches the buffer end. Each loadBuffer call
	/// returns one field and advances offset through its out parameter. The loop checks the end
	/// only between rows, so the buffer is expected to hold whole rows as written by getDataBase.
	/// </summary>
	public static void setDataBase(byte[] buffer, int offset) {
		//データベースをリセット
		m_charaInfoList.Clear();
		while(offset < buffer.Length) {
			CharaInfo info = new CharaInfo();
			info.ID = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.ID);
			info.Series = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.Series);
			info.Name = CacheCommon.loadBuffer(buffer, offset, 50, out offset, info.Name);
			info.Disposal = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.Disposal);
			info.Rarity = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.Rarity);
			info.Endurance = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.Endurance);
			info.ShortPower = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.ShortPower);
			info.MiddlePower = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.MiddlePower);
			info.LongPower = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.LongPower);
			info.Defense = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.Defense);
			info.Abs = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.Abs);
			info.Arousal = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.Arousal);
			info.Cost = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.Cost);
			info.GrowthType = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.GrowthType);
			info.GrowthRate = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.GrowthRate);
			info.GrowthArousal = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.GrowthArousal);
			info.AbilityId = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.AbilityId);
			
			m_charaInfoList.Add(info);
		}
	}
}
