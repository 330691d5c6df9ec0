/*
 * Holds super limit break master entries in three static lists, one per card kind, and picks
 * material cards from the player's owned units, characters or ships. LimitBreakInfo.createObject
 * turns one protocol record into an entry. searchInfo maps type 0, 1 or 2 to a list through
 * getList and returns the first entry whose target id matches. getMaterialList scans the matching
 * owned collection in GlobalDatas.m_userdata, keeps cards that pass isMaterial, and pads the
 * result with "-1" up to the requested count. clear empties all three shared lists together.
 */
using System.Collections.Generic;

/// <summary>
/// 超限界突破マスター格納クラス 対象IDの範囲で MS / キャラ / 戦艦 に分けて持つ
/// </summary>
public class DataBaseLimitBreak {
	public class LimitBreakInfo {
		public int m_id;					// マスターID
		public int m_target_id;				// 対象カードID
		public int m_capital;				// 必要資金
		public int[] m_id_list;				// 素材カードID(0は空き)
		public byte[] m_lv_list;			// 素材の必要レベル
		public byte[] m_num_list;			// 素材の必要枚数

		public static LimitBreakInfo createObject(PrilaLio.GameConnectProt.super_limit_break_data data) {
			LimitBreakInfo info = new LimitBreakInfo();
			info.m_id = data.id;
			info.m_target_id = data.target_id;
			info.m_capital = data.capital;
			// The three arrays are assigned by reference, so the entry shares them with the
			// protocol record rather than holding copies.
			info.m_id_list = data.id_list;
			info.m_lv_list = data.lv;
			info.m_num_list = data.card_num;
			return(info);
		}
	}

	public static List<LimitBreakInfo> m_limitBreakInfoListMS = new List<LimitBreakInfo>();
	public static List<LimitBreakInfo> m_limitBreakInfoListCHAR = new List<LimitBreakInfo>();
	public static List<LimitBreakInfo> m_limitBreakInfoListSHIP = new List<LimitBreakInfo>();

	public static void clear() {
		m_limitBreakInfoListMS.Clear();
		m_limitBreakInfoListCHAR.Clear();
		m_limitBreakInfoListSHIP.Clear();
	}

	/// <summary>
	/// type 0:MS 1:キャラ 2:戦艦 見つからないときはnull
	/// </summary>
	public static LimitBreakInfo searchInfo(int type, int target_id) {
		List<LimitBreakInfo> list = getList(type);
		if(list == null) {
			return(null);
		}
		// List.Find returns the first match or null, so if two entries share a target id, only the
		// earlier one in the list is ever found.
		return(list.Find(i => i.m_target_id == target_id));
	}

	/// <summary>
	/// Any type other than 0, 1 or 2 yields null, which searchInfo passes on as a null result.
	/// </summary>
	private static List<LimitBreakInfo> getList(int type) {
		switch(type) {
			case 0: return(m_limitBreakInfoListMS);
			case 1: return(m_limitBreakInfoListCHAR);
			case 2: return(m_limitBreakInfoListSHIP);
		}
		return(null);
	}

	/// <summary>
	/// 素材候補を num 枚まで選ぶ 足りない分は "-1"
	/// 候補 : 強化元以外で id が同じ、レベル lv 以上、ロックなし、編成外、トレード等に出していないもの
	/// </summary>
	public static List<string> getMaterialList(int type, string main_item_id, int id, int lv, int num) {
		List<string> ret = new List<string>();
		UserData user = GlobalDatas.m_userdata;
		if(type == 0) {
			foreach(UnitData data in user.m_units) {
				// The id, level and lock tests are folded into match before isMaterial runs. The
				// Count check stops adding at num cards, but the loop still visits every remaining
				// card.
				if(ret.Count < num && isMaterial(0, main_item_id, data.item_id, data.id == id && data.level >= lv && data.lock_flag == 0)) {
					ret.Add(data.item_id);
				}
			}
		}
		else if(type == 1) {
			foreach(CharData data in user.m_chars) {
				if(ret.Count < num && isMaterial(1, main_item_id, data.item_id, data.id == id && data.level >= lv && data.lock_flag == 0)) {
					ret.Add(data.item_id);
				}
			}
		}
		else if(type == 2) {
			foreach(ShipData data in user.m_ships) {
				if(ret.Count < num && isMaterial(2, main_item_id, data.item_id, data.id == id && data.level >= lv && data.lock_flag == 0)) {
					ret.Add(data.item_id);
				}
			}
		}
		// Example: num 3 with one candidate found gives [item_id, "-1", "-1"]. An unknown type
		// gives num copies of "-1", and num of zero or less gives an empty list.
		while(ret.Count < num) {
			ret.Add("-1");
		}
		return(ret);
	}

	/// <summary>
	/// A card qualifies only when match is true, it isn't main_item_id, forceCheck returns false
	/// for it and isItemStatus returns false for its type.
	/// </summary>
	private static bool isMaterial(int type, string main_item_id, string item_id, bool match) {
		// GameParameter.isItemStatus の種類は 0:MS 1:キャラ 2:戦艦
		return(match && item_id != main_item_id && !GlobalDatas.m_userdata.forceCheck(item_id) && !GameParameter.isItemStatus(type, item_id));
	}
}
