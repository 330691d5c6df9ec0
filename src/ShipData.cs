/*
 * Holds one owned battleship's saved fields and copies the same ten fields to and from the
 * server's battle_ship_save_data.
 */
using PrilaLio;

/// <summary>
/// ユーザー所持戦艦の保存データ
/// </summary>
public class ShipData {
	public string m_item_id = "0";		// ユーザーアイテムID
	/// <summary>
	/// Property over m_item_id; both conversions below go through it.
	/// </summary>
	public string item_id {get{return(m_item_id);} set{m_item_id = value;}}
	public int id;						// 戦艦ID
	public short level = 1;
	public byte lasting = 9;			// 耐久
	public int exp;
	public byte levelcap;				// 限界突破数
	public byte new_flag;
	public byte develop_flag;
	public byte lock_flag;
	public short status;

	/// <summary>
	/// Builds a new object from server data, one field at a time.
	/// </summary>
	public static ShipData createObject(GameConnectProt.battle_ship_save_data data) {
		ShipData ret = new ShipData();
		ret.item_id = data.user_item_id;
		ret.id = data.battle_ship_id;
		ret.level = data.battle_ship_level;
		ret.lasting = data.battle_ship_lasting;
		ret.exp = data.battle_ship_exp;
		ret.levelcap = data.level_cap;
		ret.new_flag = data.new_flag;
		ret.develop_flag = data.develop_flag;
		ret.lock_flag = data.lock_flag;
		ret.status = data.status;
		return(ret);
	}

	/// <summary>
	/// どちらかがnullならfalse
	/// </summary>
	public static bool comparing(ref ShipData data1, ref ShipData data2) {
		if(data1 == null || data2 == null) {
			return(false);
		}
		return(data1.item_id == data2.item_id && data1.id == data2.id && data1.level == data2.level &&
			data1.lasting == data2.lasting && data1.exp == data2.exp && data1.levelcap == data2.levelcap &&
			data1.new_flag == data2.new_flag && data1.develop_flag == data2.develop_flag &&
			data1.lock_flag == data2.lock_flag && data1.status == data2.status);
	}

	/// <summary>
	/// Inverse of createObject; converting back and forth keeps every field.
	/// </summary>
	public GameConnectProt.battle_ship_save_data getServerData() {
		GameConnectProt.battle_ship_save_data ret = new GameConnectProt.battle_ship_save_data();
		ret.user_item_id = item_id;
		ret.battle_ship_id = id;
		ret.battle_ship_level = level;
		ret.battle_ship_lasting = lasting;
		ret.battle_ship_exp = exp;
		ret.level_cap = levelcap;
		ret.new_flag = new_flag;
		ret.develop_flag = develop_flag;
		ret.lock_flag = lock_flag;
		ret.status = status;
		return(ret);
	}
}
