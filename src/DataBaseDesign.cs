/*
 * Holds the design table as a static list, filled from design.bytes or from a cache buffer through
 * setDataBase; addInfo inserts or replaces single rows. After a file load, rows whose first part
 * ID is 0 are removed and the list is sorted by first part. m_skipIndexList then records the index
 * where each distinct part ID begins. sortParts1 and sortParts2 re-sort by the first or second
 * part and rebuild that list, so its entries describe only whichever sort ran last. Lookups fall
 * back to one shared dummy row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using static PrilaLio.GameConnectProt;

/// <summary>
/// パーツデザインデータベース格納クラス
/// </summary>
internal class DataBaseDesign {
	public class DesignInfo : DBAccess.DataBaseStructInterface {
		//----------------------------------------------
		public int			m_id = 0;			// ID
		public int			ID {get{return(m_id);} set{m_id = value;}}

		public int			m_unit_id_1 = 0;	// チップ
		public int			PARTS1 {get{return(m_unit_id_1);} set{m_unit_id_1 = value;}}

		public int			m_unit_id_2 = 0;	// キャラID
		public int			PARTS2 {get{return(m_unit_id_2);} set{m_unit_id_2 = value;}}
		 
		public int			m_design_unit_id = 0;	// 生成キャラID
		public int			DESIGNID {get{return(m_design_unit_id);} set{m_design_unit_id = value;}}

		public byte			m_unit_lv_1 = 1;	// パーツ１レベル
		public byte			LEVEL1 {get{return(m_unit_lv_1);} set{m_unit_lv_1 = value;}}

		public byte			m_unit_lv_2 = 1;	// パーツ２レベル
		public byte			LEVEL2 {get{return(m_unit_lv_2);} set{m_unit_lv_2 = value;}}

		public byte			m_design_num = 1;	// 生成個数	
		public byte			DESIGNNUM {get{return(m_design_num);} set{m_design_num = value;}}

		//-----------------------------------------------
		public void create(byte[] buffer, int offset) {
			// Reads 19 bytes: the ID, both part IDs and the result ID at 4 bytes each, then both
			// levels and the count at 1 byte each.
			ID = System.BitConverter.ToInt32(buffer, offset);
			offset += 4;
			
			PARTS1 = System.BitConverter.ToInt32(buffer, offset);
			offset += 4;

			PARTS2 = System.BitConverter.ToInt32(buffer, offset);
			offset += 4;

			DESIGNID = System.BitConverter.ToInt32(buffer, offset);
			offset += 4;

			LEVEL1 = buffer[offset];
			offset += 1;

			LEVEL2 = buffer[offset];
			offset += 1;

			DESIGNNUM = buffer[offset];
			offset += 1;

			// This is the end position, not the size, so a record starting at 19 leaves 38.
			DataBaseDesign.m_byteSize = offset;
		}
		public static object createObject() {
			return(new DesignInfo());
		}
		
		//webgame
		public static DesignInfo createObject(design_base_param r) {
			// Copies a server parameter object field by field into a new row.
			DesignInfo info = new DesignInfo();
			info.m_id = r.id;
			info.m_unit_id_1 = r.unit_id_1;
			info.m_unit_id_2 = r.unit_id_2;
			info.m_design_unit_id = r.design_unit_id;
			info.m_unit_lv_1 = r.unit_lv_1;
			info.m_unit_lv_2 = r.unit_lv_2;
			info.m_design_num = r.design_num;
			return(info);
		}
		/// <summary>
		/// Compares all seven fields. Either argument being null gives false.
		/// </summary>
		public static bool comp(DataBaseDesign.DesignInfo info1, DataBaseDesign.DesignInfo info2) {
			//引数異常
			if(info1 == null || info2 == null) {
				return(false);
			}
			if(info1.m_id != info2.m_id) {
				return(false);
			}
			if(info1.m_unit_id_1 != info2.m_unit_id_1) {
				return(false);
			}
			if(info1.m_unit_id_2 != info2.m_unit_id_2) {
				return(false);
			}
			if(info1.m_design_unit_id != info2.m_design_unit_id) {
				return(false);
			}
			if(info1.m_unit_lv_1 != info2.m_unit_lv_1) {
				return(false);
			}
			if(info1.m_unit_lv_2 != info2.m_unit_lv_2) {
				return(false);
			}
			if(info1.m_design_num != info2.m_design_num) {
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

	//ソート時のスキップデータ保存用
	public struct SkipData {
		/// <summary>
		/// Part ID shared by a run of rows after sorting. Whether it is the first or second part
		/// depends on the last sort.
		/// </summary>
		public int	m_unitId;		// ユニットIDもしくはキャラID
		/// <summary>
		/// Index of the first row in that run.
		/// </summary>
		public int	m_startIndex;	// ユニットIDが始まっているインデックス
	}

	//デザインデータベースが入る
	public static List<DesignInfo> m_designInfoList = new List<DesignInfo>();
	
	public static DesignInfo m_dummy = new DesignInfo();
	
	public static int m_byteSize;
	
	//ソート時のスキップデータ保存用
	public static List<SkipData> m_skipIndexList = new List<SkipData>();
	
	//------------------------------------------
	public static DataBaseDesign.DesignInfo[] create(string path) {
		return(DBAccess.loadDataBase<DesignInfo>(path, DesignInfo.createObject));
	}
	
	/// <summary>
	/// Rows whose first part is 0 are discarded before sorting, so they never get a skip entry.
	/// </summary>
	public static void create() {
		//ファイルから入れる
		m_designInfoList = DataBaseDesign.create(GameResourcesRoot.DATA_BASE_PATH + "design.bytes").ToList();
		//余計なデータはここで捨てる
		m_designInfoList.RemoveAll( (DesignInfo info) => {
			if(info.m_unit_id_1 == 0) {
				return(true);
			}
			return(false);
		});

		//チップIDでソートしておく
		sortParts1();
	}
	
	public static DesignInfo searchIDInfo(int id) {
		DesignInfo info = m_designInfoList.Find( (DesignInfo d) => {
			return(d.m_id == id);
		});
		if(info != null) {
			return(info);
		}
		else {
			return(m_dummy);
		}
	}
	
	/// <summary>
	/// Returns m_dummy for an index at or past the end, or for a null row. A negative index is not
	/// checked, so the list indexer throws ArgumentOutOfRangeException.
	/// </summary>
	public static DesignInfo getInfo(int index) {
		//引数の値がリストの数を超えてるとき
		if(index >= m_designInfoList.Count) {
			return(m_dummy);
		}
		//引数の値が異常なとき
		DesignInfo info = m_designInfoList[index];
		if(info == null) {
			return(m_dummy);
		}
		return(info);
	}

	//デザイン情報数を数える
	public static int InfoNum() {
		if(m_designInfoList != null) {
			return(m_designInfoList.Count);
		}
		else {
			return(0);
		}
	}
	
	/// <summary>
	/// Inserts or replaces by m_id. It neither sorts nor rebuilds m_skipIndexList, so skip entries
	/// can point at the wrong rows until sortParts1 or sortParts2 runs again.
	/// </summary>
	public static void addInfo(DesignInfo info) {
		if(m_designInfoList != null) {
			//登録済みならば上書きする
			int index = m_designInfoList.FindIndex(i => i.m_id == info.m_id);
			if(index == -1) {
				//登録
				m_designInfoList.Add(info);
			}
			else {
				//上書き
				m_designInfoList[index] = info;
			}
		}
	}
	
	//デザイン情報をクリアする
	public static void clear() {
		if(m_designInfoList != null) {
			m_designInfoList.Clear();
			System.GC.Collect();
		}
	}

	/// <summary>
	/// List.Sort is not stable, so rows that share a first part may change their relative order on
	/// every sort.
	/// </summary>
	public static void sortParts1() {
		//ソートをかける
		m_designInfoList.Sort((DesignInfo x, DesignInfo y) => {
			if(x.m_unit_id_1 < y.m_unit_id_1){
				return(-1);
			}
			if(x.m_unit_id_1 > y.m_unit_id_1){
				return(1);
			}
			return(0);
		});
		
		//スキップ情報をクリア
		m_skipIndexList.Clear();

		//スキップ情報
		if(m_skipIndexList.Count == 0 && m_designInfoList.Count > 0) {
			// Seeds the skip list with row 0. The test passes whenever there are rows, because the
			// skip list was just cleared.
			SkipData skip = new SkipData();
			skip.m_unitId = m_designInfoList[0].m_unit_id_1;
			skip.m_startIndex = 0;
			m_skipIndexList.Add(skip);
		}
	
		bool flag = true;
		// Adds a skip entry for each part ID not yet listed, at the index where it first appears;
		// in a sorted list that is the start of each run. For example, first parts 3,3,5,7,7 give
		// (3,0), (5,2) and (7,3).
		for(int i = 0; i < m_designInfoList.Count; ++i) {
			for(int j = 0; j < m_skipIndexList.Count; ++j) {
				if(m_designInfoList[i].m_unit_id_1 == m_skipIndexList[j].m_unitId) {
					flag = false;
					break;
				}
			}
			if(flag) {
				SkipData skip = new SkipData();
				skip.m_unitId = m_designInfoList[i].m_unit_id_1;
				skip.m_startIndex = i;
				m_skipIndexList.Add(skip);
			}
			flag = true;
		}
	}
	
	/// <summary>
	/// Same steps as sortParts1, keyed on the second part ID. It replaces the skip list built by
	/// the first sort.
	/// </summary>
	public static void sortParts2() {
		//ソートをかける
		m_designInfoList.Sort((DesignInfo x, DesignInfo y) => {
			if(x.m_unit_id_2 < y.m_unit_id_2){
				return(-1);
			}
			if(x.m_unit_id_2 > y.m_unit_id_2){
				return(1);
			}
			return(0);
		});
		
		//スキップ情報をクリア
		m_skipIndexList.Clear();
		
		//スキップ情報
		if(m_skipIndexList.Count == 0 && m_designInfoList.Count > 0) {
			SkipData skip = new SkipData();
			skip.m_unitId = m_designInfoList[0].m_unit_id_2;
			skip.m_startIndex = 0;
			m_skipIndexList.Add(skip);
		}
		
		bool flag = true;
		for(int i = 0; i < m_designInfoList.Count; ++i) {
			for(int j = 0; j < m_skipIndexList.Count; ++j) {
				if(m_designInfoList[i].m_unit_id_2 == m_skipIndexList[j].m_unitId) {
					flag = false;
					break;
				}
			}
			if(flag) {
				SkipData skip = new SkipData();
				skip.m_unitId = m_designInfoList[i].m_unit_id_2;
				skip.m_startIndex = i;
				m_skipIndexList.Add(skip);
			}
			flag = true;
		}
	}

	/// <summary>
	/// Writes the seven fields in the order setDataBase reads them. The skip list is not stored.
	/// </summary>
	public static byte[] getDataBase() {
		List<byte> list = new List<byte>();
		for(int i = 0; i < m_designInfoList.Count; ++i) {
			//デザイン情報リスト作成
			list.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_id, -1));
			list.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_unit_id_1, -1));
			list.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_unit_id_2, -1));
			list.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_design_unit_id, -1));
			list.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_unit_lv_1, -1));
			list.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_unit_lv_2, -1));
			list.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_design_num, -1));
		}
		return(list.ToArray());
	}
	
	/// <summary>
	/// Rows come back in buffer order and are not re-sorted. The previous skip list is left
	/// unchanged.
	/// </summary>
	public static void setDataBase(byte[] buffer, int offset) {
		//データベースをリセット
		m_designInfoList.Clear();
		while(offset < buffer.Length) {
			DesignInfo info = new DesignInfo();
			info.m_id = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.m_id);
			info.m_unit_id_1 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.m_unit_id_1);
			info.m_unit_id_2 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.m_unit_id_2);
			info.m_design_unit_id = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.m_design_unit_id);
			info.m_unit_lv_1 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.m_unit_lv_1);
			info.m_unit_lv_2 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.m_unit_lv_2);
			info.m_design_num = CacheCommon.loadBuffer(buffer, offset, -1, out offset, info.m_design_num);
			
			m_designInfoList.Add(info);
		}
	}
}
