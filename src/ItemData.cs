/*
 * Holds one owned item's ID and count, built from raw values or from a server item record.
 */
using PrilaLio;

/// <summary>
/// ユーザー所持アイテムの保存データ
/// </summary>
public class ItemData {
	public int id;			// アイテムID
	public int m_num;		// 所持数

	public static ItemData createObject(int id, int num) {
		ItemData ret = new ItemData();
		ret.id = id;
		ret.m_num = num;
		return(ret);
	}

	public static ItemData createObject(GameConnectProt.item_save_data data) {
		return(createObject(data.item_id, data.num));
	}

	/// <summary>
	/// どちらかがnullならfalse
	/// </summary>
	public static bool comparing(ref ItemData data1, ref ItemData data2) {
		if(data1 == null || data2 == null) {
			return(false);
		}
		// Equal only when both ID and count match, so (5, 3) against (5, 2) gives false.
		return(data1.id == data2.id && data1.m_num == data2.m_num);
	}
}
