/*
 * Holds one owned character's saved state and converts it field by field to and from the server's
 * character_save_data record. createObject and getServerData mirror each other, so a field added
 * here must be copied in both to survive a round trip.
 */
using PrilaLio;

/// <summary>
/// ユーザー所持キャラクターの保存データ
/// </summary>
public class CharData {
	public string m_item_id = "0";		// ユーザーアイテムID
	public string item_id {get{return(m_item_id);} set{m_item_id = value;}}
	public int id;						// キャラクターID
	public short level = 1;
	/// <summary>
	/// The defaults of level 1 and lasting 9 apply only to objects not built by createObject, which
	/// overwrites every field.
	/// </summary>
	public byte lasting = 9;			// 耐久
	public int exp;
	public byte levelcap;				// 限界突破数
	public byte new_flag;
	public byte lock_flag;
	public short status;

	public static CharData createObject(GameConnectProt.character_save_data data) {
		CharData ret = new CharData();
		ret.item_id = data.user_item_id;
		ret.id = data.character_id;
		ret.level = data.character_level;
		ret.lasting = data.character_lasting;
		ret.exp = data.character_exp;
		ret.levelcap = data.level_cap;
		ret.new_flag = data.new_flag;
		ret.lock_flag = data.lock_flag;
		ret.status = data.status;
		return(ret);
	}

	public GameConnectProt.character_save_data getServerData() {
		GameConnectProt.character_save_data ret = new GameConnectProt.character_save_data();
		ret.user_item_id = item_id;
		ret.character_id = id;
		ret.character_level = level;
		ret.character_lasting = lasting;
		ret.character_exp = exp;
		ret.level_cap = levelcap;
		ret.new_flag = new_flag;
		ret.lock_flag = lock_flag;
		ret.status = status;
		return(ret);
	}
}
