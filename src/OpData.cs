/*
 * Holds one owned option part and copies it field by field to and from the server's
 * option_part_save_data record; comparing checks all five saved fields for equality.
 */
using PrilaLio;

/// <summary>
/// ユーザー所持オプションパーツの保存データ
/// </summary>
public class OpData {
	public string m_item_id = "0";		// ユーザーアイテムID
	public string item_id {get{return(m_item_id);} set{m_item_id = value;}}
	public int id;						// オプションパーツID
	/// <summary>
	/// A new object starts at 9 until createObject overwrites it with the server value.
	/// </summary>
	public byte lasting = 9;			// 耐久
	public byte new_flag;
	public short status;

	public static OpData createObject(GameConnectProt.option_part_save_data data) {
		OpData ret = new OpData();
		ret.item_id = data.user_item_id;
		ret.id = data.option_part_id;
		ret.lasting = data.option_part_lasting;
		ret.new_flag = data.new_flag;
		ret.status = data.status;
		return(ret);
	}

	public GameConnectProt.option_part_save_data getServerData() {
		GameConnectProt.option_part_save_data ret = new GameConnectProt.option_part_save_data();
		ret.user_item_id = item_id;
		ret.option_part_id = id;
		ret.option_part_lasting = lasting;
		ret.new_flag = new_flag;
		ret.status = status;
		return(ret);
	}

	/// <summary>
	/// どちらかがnullならfalse
	/// </summary>
	public static bool comparing(ref OpData data1, ref OpData data2) {
		if(data1 == null || data2 == null) {
			return(false);
		}
		// item_id is a string, so == compares contents, not references; the ref parameters are
		// only read.
		return(data1.item_id == data2.item_id && data1.id == data2.id && data1.lasting == data2.lasting &&
			data1.new_flag == data2.new_flag && data1.status == data2.status);
	}
}
