/*
 * Holds one owned unit and converts it to and from the server's unit_save_data.
 * createObject(unit_save_data) and getServerData copy the same ten fields, so a round trip keeps
 * them all. The seven-argument createObject sets only seven fields and leaves the rest at their
 * defaults.
 */
using PrilaLio;

/// <summary>
/// ユーザー所持ユニット(MS)の保存データ
/// </summary>
public class UnitData {
	public string m_item_id = "0";		// ユーザーアイテムID
	/// <summary>
	/// Property and field share one value; both factories assign through the property.
	/// </summary>
	public string item_id {get{return(m_item_id);} set{m_item_id = value;}}
	public int id;						// ユニットID
	public short level = 1;
	/// <summary>
	/// Starts at 9 unless server data sets it; the seven-argument factory keeps 9.
	/// </summary>
	public byte lasting = 9;			// 耐久
	public int exp;
	public byte levelcap;				// 限界突破数
	public byte new_flag;
	public byte develop_flag;
	public byte lock_flag;
	public short status;

	public static UnitData createObject(GameConnectProt.unit_save_data data) {
		UnitData ret = new UnitData();
		ret.item_id = data.user_item_id;
		ret.id = data.unit_id;
		ret.level = data.unit_level;
		ret.lasting = data.unit_lasting;
		ret.exp = data.unit_exp;
		ret.levelcap = data.level_cap;
		ret.new_flag = data.new_flag;
		ret.develop_flag = data.develop_flag;
		ret.lock_flag = data.lock_flag;
		ret.status = data.status;
		return(ret);
	}

	/// <summary>
	/// lasting stays 9, and develop_flag and status stay 0.
	/// </summary>
	public static UnitData createObject(int id, short level, int exp, string item_id, byte levelcap, byte new_flag, byte lock_flag) {
		UnitData ret = new UnitData();
		ret.id = id;
		ret.level = level;
		ret.exp = exp;
		ret.item_id = item_id;
		ret.levelcap = levelcap;
		ret.new_flag = new_flag;
		ret.lock_flag = lock_flag;
		return(ret);
	}

	public GameConnectProt.unit_save_data getServerData() {
		GameConnectProt.unit_save_data ret = new GameConnectProt.unit_save_data();
		ret.user_item_id = item_id;
		ret.unit_id = id;
		ret.unit_level = level;
		ret.unit_lasting = lasting;
		ret.unit_exp = exp;
		ret.level_cap = levelcap;
		ret.new_flag = new_flag;
		ret.develop_flag = develop_flag;
		ret.lock_flag = lock_flag;
		ret.status = status;
		return(ret);
	}
}
