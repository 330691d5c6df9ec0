// Requests many screens share: save data, user info, server time, card lists and the master tables.
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class NetworkThread
{
	/// 通信しない区切り(成功時に callback)
	public static NetworkThreadObject createDummeyThread(MenuScene manager, MenuScene.addCallback callback = null)
	{
		// The setup returns null, so nothing is sent even with dummy false, and the success
		// wrapper gets null. Queued behind other requests, it runs callback once every earlier one
		// has ended without dropping the queue. Like every factory here, it passes an empty error
		// handler, so a failure shows MenuScene's dialog and drops the rest of the queue.
		return new NetworkThreadObject(() => null, manager.createSuccessCall((GssProtocolBase r) => {
			if (callback != null) {
				callback();
			}
		}), manager.createErrorCall(() => { }), true);
	}

	/// セーブデータ取得
	public static NetworkThreadObject createLoadSaveDataThread(MenuScene manager, bool dummy)
	{
		// Each factory with a dummy flag passes it on: when true, no request is sent and the
		// handler gets null, so stored data stays as it is.
		return new NetworkThreadObject(() => new load_save_data_Q { user_id = LocalSaveData.getUserID() },
		manager.createSuccessCall((GssProtocolBase r) => {
			if (r == null) {
				return;
			}
			load_save_data_R res = (load_save_data_R)r;
			// Only the first save_data entry is used, and only when success is 1. Any other value
			// leaves the user data untouched with no dialog.
			if (res.success == 1) {
				GlobalDatas.m_userdata.createDataToServer(res.save_data[0]);
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	/// ユーザー情報取得
	public static NetworkThreadObject createLoadUserInfoThread(MenuScene manager, bool dummy)
	{
		return new NetworkThreadObject(() => new load_user_info_Q { user_id = LocalSaveData.getUserID() },
		manager.createSuccessCall((GssProtocolBase r) => {
			if (r == null) {
				return;
			}
			load_user_info_R res = (load_user_info_R)r;
			if (res.success == 1) {
				// The whole response object is handed to the user data, not a single field.
				GlobalDatas.m_userdata.loadUserData(res);
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	/// サーバー時間取得
	public static NetworkThreadObject createTimeThread(MenuScene manager, bool dummy, MenuScene.addCallback callback = null)
	{
		return new NetworkThreadObject(() => new get_time_Q { user_id = LocalSaveData.getUserID() },
		manager.createSuccessCall((GssProtocolBase r) => {
			// Time is updated only when a reply came. callback runs even on a null reply, so it
			// also runs in dummy mode.
			if (r != null) {
				GlobalDatas.m_userdata.updateMathTime(GameParameter.createTime(((get_time_R)r).time));
			}
			if (callback != null) {
				callback();
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	//-----------------------------
	// 所持カードの取得(件数 0 で全件)
	//-----------------------------
	public static NetworkThreadObject createLoadMSThread(MenuScene manager, bool dummy)
	{
		return new NetworkThreadObject(() => new load_unit_list_Q { user_id = LocalSaveData.getUserID(), num = 0 },
		manager.createSuccessCall((GssProtocolBase r) => {
			// A reply with success other than 1 is dropped silently, as is a null reply after a
			// decode failure.
			if (r != null && ((load_unit_list_R)r).success == 1) {
				GlobalDatas.m_userdata.createDataToServer((load_unit_list_R)r);
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	public static NetworkThreadObject createLoadShipThread(MenuScene manager, bool dummy, string[] ids)
	{
		// ids is read when setup runs on the worker thread, not here, and its length is sent as
		// num cast to short.
		return new NetworkThreadObject(() => new load_ship_list_Q { user_id = LocalSaveData.getUserID(), num = (short)ids.Length, user_item_ids = ids },
		manager.createSuccessCall((GssProtocolBase r) => {
			if (r != null && ((load_ship_list_R)r).success == 1) {
				GlobalDatas.m_userdata.createDataToServer((load_ship_list_R)r);
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	public static NetworkThreadObject createLoadCharaThread(MenuScene manager, bool dummy)
	{
		return new NetworkThreadObject(() => new load_character_list_Q { user_id = LocalSaveData.getUserID(), num = 0 },
		manager.createSuccessCall((GssProtocolBase r) => {
			if (r != null && ((load_character_list_R)r).success == 1) {
				GlobalDatas.m_userdata.createDataToServer((load_character_list_R)r);
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	public static NetworkThreadObject createLoadOpThread(MenuScene manager, bool dummy)
	{
		return new NetworkThreadObject(() => new load_option_part_list_Q { user_id = LocalSaveData.getUserID(), num = 0 },
		manager.createSuccessCall((GssProtocolBase r) => {
			if (r != null && ((load_option_part_list_R)r).success == 1) {
				GlobalDatas.m_userdata.createDataToServer((load_option_part_list_R)r);
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	//-----------------------------
	// マスターデータの取得(同じIDは置き換え)
	//-----------------------------
	public static NetworkThreadObject createloadMasterUnitThread(MenuScene manager, bool dummy)
	{
		// The request carries no user id. The reply's num, not the array length, bounds the loop,
		// and each entry goes through addInfo.
		return new NetworkThreadObject(() => new get_all_master_unit_Q(),
		manager.createSuccessCall((GssProtocolBase r) => {
			if (r == null) {
				return;
			}
			get_all_master_unit_R res = (get_all_master_unit_R)r;
			for (int i = 0; i < res.num; i++) {
				DataBaseUnit.addInfo(DataBaseUnit.UnitInfo.createObject(res.unit_master[i]));
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	public static NetworkThreadObject createloadMasterShipThread(MenuScene manager, bool dummy)
	{
		// Same shape as the unit table, reading ship_master into DataBaseWarShip.
		return new NetworkThreadObject(() => new get_all_master_ship_Q(),
		manager.createSuccessCall((GssProtocolBase r) => {
			if (r == null) {
				return;
			}
			get_all_master_ship_R res = (get_all_master_ship_R)r;
			for (int i = 0; i < res.num; i++) {
				DataBaseWarShip.addInfo(DataBaseWarShip.WarShipInfo.createObject(res.ship_master[i]));
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	public static NetworkThreadObject createloadMasterCharacterThread(MenuScene manager, bool dummy)
	{
		// Same shape, reading character_master into DataBaseChara.
		return new NetworkThreadObject(() => new get_all_master_character_Q(),
		manager.createSuccessCall((GssProtocolBase r) => {
			if (r == null) {
				return;
			}
			get_all_master_character_R res = (get_all_master_character_R)r;
			for (int i = 0; i < res.num; i++) {
				DataBaseChara.addInfo(DataBaseChara.CharaInfo.createObject(res.character_master[i]));
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	public static NetworkThreadObject createloadMasterOpThread(MenuScene manager, bool dummy)
	{
		// Same shape, reading option_part_master into DataBaseOptionParts.
		return new NetworkThreadObject(() => new get_all_master_option_part_Q(),
		manager.createSuccessCall((GssProtocolBase r) => {
			if (r == null) {
				return;
			}
			get_all_master_option_part_R res = (get_all_master_option_part_R)r;
			for (int i = 0; i < res.num; i++) {
				DataBaseOptionParts.addInfo(DataBaseOptionParts.OptionPartsInfo.createObject(res.option_part_master[i]));
			}
		}), manager.createErrorCall(() => { }), dummy);
	}

	public static NetworkThreadObject createloadMasterItemThread(MenuScene manager, bool dummy)
	{
		// Same shape, reading item_master into DataBaseItem. Each table factory is independent, so
		// tables load in the order they are queued.
		return new NetworkThreadObject(() => new get_all_master_item_Q(),
		manager.createSuccessCall((GssProtocolBase r) => {
			if (r == null) {
				return;
			}
			get_all_master_item_R res = (get_all_master_item_R)r;
			for (int i = 0; i < res.num; i++) {
				DataBaseItem.addInfo(DataBaseItem.ItemInfo.createObject(res.item_master[i]));
			}
		}), manager.createErrorCall(() => { }), dummy);
	}
}
