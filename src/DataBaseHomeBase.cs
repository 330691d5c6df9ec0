/*
 * Loads the home base table from homebase.bytes into a static list, keeping every row, and serves
 * rows by index. A shared dummy row is returned when the index is past the end or the row is null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ホーム基地データベース格納クラス
/// </summary>
internal class DataBaseHomeBase {
	public class HomeBaseInfo : DBAccess.DataBaseStructInterface {
		//------------------------
		private short m_id = 0;							// ホーム基地ID
		public short ID {get{return(m_id);} set{m_id = value;}}

		private string m_name = "ダミー";	// ホーム基地名
		public string Name {get{return(m_name);} set{m_name = value;}}

		// 背景のレベルに関して
		private short m_lv = 0;
		public short Lv { get {return m_lv;} set {m_lv = value;} }

		//-------------------------
		public void create(byte[] buffer, int offset) {
			// Each record is 34 bytes: a 2-byte ID, a 30-byte name of up to 15 UTF-16 characters
			// with trailing NUL padding trimmed, and a 2-byte level. Unlike the other tables, no
			// byte size is recorded.
			ID = System.BitConverter.ToInt16(buffer, offset);
			offset += 2;

			Name = (System.Text.Encoding.Unicode.GetString(buffer, offset, 30) + "\0").TrimEnd('\0');
			offset += 30;

			Lv = System.BitConverter.ToInt16(buffer, offset);
			offset += 2;
		}
		public int getSize() {
			return(0);
		}
		public byte[] getBytes() {
			return(null);
		}
		public static object createObject() {
			return(new HomeBaseInfo());
		}
	}

	public static List<HomeBaseInfo> m_homebaseInfo = new List<HomeBaseInfo>();
	
	public static HomeBaseInfo m_dummy = new HomeBaseInfo();
	
	//------------------------------------------
	public static DataBaseHomeBase.HomeBaseInfo[] create(string path) {
		return(DBAccess.loadDataBase<HomeBaseInfo>(path, HomeBaseInfo.createObject));
	}
	
	public static void create() {
		//ファイルから入れる
		m_homebaseInfo = create(GameResourcesRoot.DATA_BASE_PATH + "homebase.bytes").ToList();
	}
	
	/// <summary>
	/// A negative index is not checked, so the list indexer throws.
	/// </summary>
	public static HomeBaseInfo getInfo(int index) {
		//引数の値がリストの数を超えてるとき
		if(index >= m_homebaseInfo.Count) {
			return(m_dummy);
		}
		//引数の値が異常なとき
		HomeBaseInfo info = m_homebaseInfo[index];
		if(info == null) {
			return(m_dummy);
		}
		return(info);
	}
	
	//ホーム基地情報数を数える
	public static int InfoNum() {
		if(m_homebaseInfo != null) {
			return(m_homebaseInfo.Count);
		}
		else {
			return(0);
		}
	}

	public static void clear() {
		if(m_homebaseInfo != null) {
			m_homebaseInfo.Clear();
			// Forces a full garbage collection after the list is emptied.
			System.GC.Collect();
		}
	}
}
