/*
 * Keeps item master data in a static list. ItemInfo.createObject copies a server item_base_param,
 * addInfo inserts an entry or replaces the one with the same ID, and searchIDInfo returns the
 * match or the shared m_dummy. comp compares all five stored fields.
 */
using System.Collections.Generic;

/// <summary>
/// アイテムデータベース格納クラス
/// </summary>
public class DataBaseItem {
	public class ItemInfo {
		public int appli_item_id = 0;		// アイテムID
		public int ID {get{return(appli_item_id);} set{appli_item_id = value;}}

		public string name = "虛擬";		// アイテム名
		public string Name {get{return(name);} set{name = value;}}

		public string description = string.Empty;	// 説明
		public string Description {get{return(description);} set{description = value;}}

		public byte trade_flag = 0;			// トレード可否
		public int disposal_price = 0;		// 処分料金
		public int DisaposalPrice {get{return(disposal_price);} set{disposal_price = value;}}

		public static ItemInfo createObject(PrilaLio.GameConnectProt.item_base_param p) {
			ItemInfo info = new ItemInfo();
			info.ID = p.appli_item_id;
			info.Name = p.name;
			info.Description = p.description;
			info.trade_flag = p.trade_flag;
			info.DisaposalPrice = p.disposal_price;
			return(info);
		}

		/// <summary>
		/// どちらかがnullならfalse
		/// </summary>
		public static bool comp(ItemInfo info1, ItemInfo info2) {
			// Two nulls also compare as false.
			if(info1 == null || info2 == null) {
				return(false);
			}
			return(info1.ID == info2.ID && info1.Name == info2.Name && info1.Description == info2.Description &&
				info1.trade_flag == info2.trade_flag && info1.DisaposalPrice == info2.DisaposalPrice);
		}
	}

	public static List<ItemInfo> m_itemInfoList = new List<ItemInfo>();

	/// <summary>
	/// 見つからないときはすべて同じダミーを返す
	/// </summary>
	public static ItemInfo m_dummy = new ItemInfo();

	//登録済みならば上書きする
	public static void addInfo(ItemInfo info) {
		// Replacing an entry keeps its position in the list.
		int index = m_itemInfoList.FindIndex(i => i.ID == info.ID);
		if(index == -1) {
			m_itemInfoList.Add(info);
		}
		else {
			m_itemInfoList[index] = info;
		}
	}

	public static ItemInfo searchIDInfo(int id) {
		// A linear search that returns the same m_dummy instance for every miss, so changing the
		// returned object alters what every later miss returns.
		ItemInfo info = m_itemInfoList.Find(i => i.ID == id);
		if(info != null) {
			return(info);
		}
		return(m_dummy);
	}
}
