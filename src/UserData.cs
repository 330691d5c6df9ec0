/*
 * Keeps one player's state: counters and tickets, the owned units, ships, characters, option parts
 * and items, and three formations of 16 slots each. The createDataToServer overloads rebuild these
 * lists from server responses; the player_save_data overload also fills the formations and then
 * checks every owned level. Action energy is never stored as a running value: it is derived from a
 * base amount plus elapsed minutes at one point per three minutes, clamped against m_maxEN.
 * Formation slots hold item id strings, where "0" marks an empty slot. Many methods read and write
 * GlobalDatas.m_userdata instead of this, so they act on the shared record whichever instance is
 * called.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;
using System.Timers;
using Debug = System.Diagnostics.Debug;

public class UserData {
	public int data_version = 4;
	public long m_userID;
	public string m_userName = string.Empty;
	/// <summary>
	/// Base energy at the moment m_baseTime; the current value is computed from it by LoaclPoint
	/// and UpdateActionEn.
	/// </summary>
	private float m_actionEN;
	/// <summary>
	/// Upper bound used by every energy clamp in this class.
	/// </summary>
	public float m_maxEN = 40f;
	public short m_coin;
	public short m_colonyLevel;
	public int m_colonyExp;
	public int m_colonyNextExp;
	public DateTime endTime = DateTime.Now;
	public int m_capital;
	/// <summary>
	/// Capital before the latest server load; both loaders copy m_capital here before overwriting
	/// it, so the difference shows the change.
	/// </summary>
	public int m_capital_before;
	public int m_money;
	public short m_coliseum;
	public short m_free_ticket;
	public short m_gold_ticket;
	public short m_design_num;
	public short m_flea_market_free;
	public short m_flea_market_pay;
	public short m_platinum_ticket;
	public int m_colosseum_level;
	public int m_colosseum_exp;
	public int m_colosseum_win;
	public byte m_friend_num;
	public byte m_friend_max;
	public List<UnitData> m_units = new List<UnitData>();
	public List<CharData> m_chars = new List<CharData>();
	public List<OpData> m_ops = new List<OpData>();
	public List<ShipData> m_ships = new List<ShipData>();
	public List<ItemData> m_items = new List<ItemData>();
	/// <summary>
	/// Three formations of 16 slots. As filled from the server, slots 0-5 hold units with their
	/// character and option part, slot 6 holds the ship, and slots 7-15 hold support characters.
	/// </summary>
	public List<ForceInfo[]> m_force = new List<ForceInfo[]>();
	/// <summary>
	/// Parallel to m_force_id: entry i of each list comes from force_data[i], and both lists are
	/// cleared and refilled together.
	/// </summary>
	public List<string> m_force_item_id = new List<string>();
	public List<byte> m_force_id = new List<byte>();
	public List<StageState> m_stageOpenFlag = new List<StageState>();
	public short m_unit_storage;
	public short m_ship_storage;
	public short m_char_storage;
	public short m_op_storage;
	public byte m_gj_point;
	public short m_background_id;
	public int m_operator_id;
	/// <summary>
	/// "0" is the empty marker used throughout for item ids.
	/// </summary>
	public string m_operator_item_id = "0";
	/// <summary>
	/// This field, not m_platinum_ticket, receives the server's platinum_ticket value in
	/// createDataToServer.
	/// </summary>
	public int platinum_ticket;

	/// CAUTION情報
	private static CautionObject.Callback s_cautionCancelCallback;
	private static CautionObject.Callback s_cautionOkCallback;
	private static CautionObject.Callback s_cautionEndCallback;
    //初期化関数
    public UserData() {
		// Every slot gets its own ForceInfo object here, so later code can index m_force[i][j] and
		// assign its fields without null checks.
		for(int i = 0; i < 3;++i){
			m_force.Add(new ForceInfo[16]);
			for(int j = 0; j < 16;++j){
				m_force[i][j] = new ForceInfo();
			}
		}

		// ステージオープンフラグの初期化
		m_stageOpenFlag = new List<StageState>();

		m_coin = 10;
		// Goes through the LoaclPoint setter, so the value is clamped against m_maxEN, which the
		// field initializer has already set to 40.
		LoaclPoint = 50f;
		m_maxEN = 40f;
		m_colonyLevel = 1;
		m_colonyExp = 0;
		m_colonyNextExp = 1000;
        m_friend_max = 5;
        //ストレージ
        m_unit_storage = 30;
        m_ship_storage = 3;
        m_char_storage = 30;
        m_op_storage = 20;
		m_friend_num = 1;
    }
    /// <summary>
    /// Current energy: base m_actionEN plus elapsed minutes divided by 3. Elapsed is the
    /// server-side gap (m_baseMathTime - m_baseTime) plus local time since m_localTime was
    /// recorded. Example: base 10, gap 30 min, 6 min locally gives 36 min, so 10 + 12 = 22 before
    /// the clamp. A zero or negative elapsed time adds nothing.
    /// </summary>
    public float LoaclPoint{
		get{
			// アクションゲージ基準値取得
			double gage = m_actionEN;
			// 時間Up分取得
			double time = (m_baseMathTime - m_baseTime).TotalMinutes +
				(System.DateTime.Now - m_localTime).TotalMinutes;
			// 経過時間がある場合のみ
			if (time > 0) {
				// ３分で１上昇
				gage += time / 3;
			}
			// MAX値を超えないように調整
			return (float)ValteRio.Math.Common.CLAMP(m_maxEN, 0, gage);
		}
		// Assigning here resets the base value only; m_baseTime is left alone, so time already
		// counted since it keeps being added on the next read.
		set{
			m_actionEN = (float)ValteRio.Math.Common.CLAMP(m_maxEN, 0, value); 
		}
	}
	/// <summary>
	/// Same computation as LoaclPoint but using only the server-side gap, with no local elapsed
	/// time; the result is truncated to short. Example: base 5 and a 20 min gap gives 5 + 6.67,
	/// which returns 11.
	/// </summary>
	public short UpdateActionEn{
		get{
			// アクションゲージ基準値取得
			double gage = m_actionEN;
			// 時間Up分取得
			double time = (m_baseMathTime - m_baseTime).TotalMinutes;
			// 経過時間がある場合のみ
			if (time > 0) {
				// ３分で１上昇
				gage += time / 3;
			}
			// MAX値を超えないように調整
			return (short)ValteRio.Math.Common.CLAMP(m_maxEN, 0, gage);
		}
	}
	/// <summary>
	/// Sets the base energy and the time it was valid at. The int is stored without the clamp that
	/// the LoaclPoint setter applies.
	/// </summary>
	public void updateTime(int en, DateTime time){
		// アクションゲージ基準値取得
		m_actionEN = en;
		// アクション回復基準時間更新
		m_baseTime = time;
	}
	// 回復基準時間取得用
	public DateTime m_baseMathTime = DateTime.Now;
	// 計算基準時間更新
	public void updateMathTime(DateTime time){
		// 計算基準時間更新
		m_baseMathTime = time;
		// 現在時間更新
		m_localTime = System.DateTime.Now;
	}
	// 基準時間取得用
	public DateTime m_baseTime = DateTime.Now;
	// 現在時間取得用
	public DateTime m_localTime = DateTime.Now;
	/// <summary>
	/// Returns the last server reference time as stored, without any local elapsed time added.
	/// </summary>
	public System.DateTime getTimeDate(){
		// 計算基準時間
		return m_baseMathTime;
	}
	/// <summary>
	/// Works out to m_baseMathTime plus the local time since updateMathTime, because the m_baseTime
	/// terms cancel. Example: base 12:00, math 12:30, 5 min since the local stamp gives 12:35.
	/// </summary>
	public System.DateTime getTimeNow(){
		// 補正値計算(分)
		double time = (m_baseMathTime - m_baseTime).TotalMinutes + 
			(System.DateTime.Now - m_localTime).TotalMinutes;
		// 回復基準時間に補正値を加算
		return m_baseTime + System.TimeSpan.FromMinutes(time);
	}

	/// <summary>
	/// Full load from a save response. Only player_data[0] is read, so the array must have at least
	/// one entry. The order matters: lists are rebuilt before formations are filled, and formations
	/// are resolved against those lists before the level checks.
	/// </summary>
	public void createDataToServer(player_save_data data){
		m_userName						= data.player_data[0].player_name;
		m_userID						= data.player_data[0].player_id;
		m_capital_before				= m_capital;
		m_capital						= data.player_data[0].capital;
		// Coin is forced to 0 whatever the server holds.
		m_coin = (short)0;
		m_coliseum						= data.player_data[0].colosseum_ticket;
		m_colonyExp						= data.player_data[0].bases_exp;
		m_colonyNextExp					= data.player_data[0].bases_next_exp;
		m_colonyLevel					= (byte)data.player_data[0].bases_level;
		m_free_ticket					= data.player_data[0].free_ticket;
		m_gold_ticket					= data.player_data[0].gold_ticket;
		m_design_num					= data.player_data[0].design_num;
		m_money							= data.player_data[0].money;
		m_colosseum_level				= data.player_data[0].colosseum_level;
		m_colosseum_exp					= data.player_data[0].colosseum_exp;
		m_colosseum_win					= data.player_data[0].colosseum_win;
		m_gj_point						= data.player_data[0].gj_point;
		m_background_id					= data.player_data[0].background_id;
		m_operator_id					= data.player_data[0].operator_id;
		m_operator_item_id				= data.player_data[0].operator_item_id;
		platinum_ticket					= data.player_data[0].platinum_ticket;
		m_flea_market_free				= data.player_data[0].free_fm_ticket;
		m_flea_market_pay				= data.player_data[0].paid_fm_ticket;

		LocalSaveData.operator_id		= (byte)Math.Max(1, data.player_data[0].operator_id);
		LocalSaveData.operator_itemid	= data.player_data[0].operator_item_id;
		LocalSaveData.homebase_id		= (byte)Math.Max(1, (int)data.player_data[0].background_id);
		// The energy base time comes from en_end_time, converted by GameParameter.createTime.
		updateTime(data.player_data[0].action_en, GameParameter.createTime(data.player_data[0].en_end_time));
		// Each list is replaced with a new one, not cleared. Records whose user_item_id is "0" or
		// whose type id is 0 are skipped, so the lists hold only real entries.
		m_units = new List<UnitData>();
		for(short i = 0;i < data.unit_save_array.Length;++i) {
			if( data.unit_save_array[i].user_item_id == "0" || data.unit_save_array[i].unit_id == 0 ) continue;
			m_units.Add(UnitData.createObject(data.unit_save_array[i]));
			UnitData addedUnit = m_units[m_units.Count - 1];
			if(addedUnit.lock_flag == 1){
				// Locked entries are only logged here; lock_flag itself comes from the created
				// object.
				ValteRioDebugLogSystem.debugLog("ＭＳ鎖定資訊：   id："+addedUnit.id+"   item_id："+addedUnit.item_id);
			}
		}
		m_ships = new List<ShipData>();
		for(short i = 0;i < data.battle_ship_save_array.Length;++i) {
			if( data.battle_ship_save_array[i].user_item_id == "0" || data.battle_ship_save_array[i].battle_ship_id == 0 ) continue;
			m_ships.Add(ShipData.createObject(data.battle_ship_save_array[i]));
			ShipData addedShip = m_ships[m_ships.Count - 1];
			if(addedShip.lock_flag == 1){
				ValteRioDebugLogSystem.debugLog("戰艦鎖定資訊：   id："+addedShip.id+"   item_id："+addedShip.item_id);
			}
		}
		m_chars = new List<CharData>();
		for(short i = 0;i < data.character_save_array.Length;++i) {
			if( data.character_save_array[i].user_item_id == "0" || data.character_save_array[i].character_id == 0 ) continue;
			m_chars.Add(CharData.createObject(data.character_save_array[i]));
			CharData addedChar = m_chars[m_chars.Count - 1];
			if(addedChar.lock_flag == 1){
				ValteRioDebugLogSystem.debugLog("角色鎖定資訊：   id："+addedChar.id+"   item_id："+addedChar.item_id);
			}
		}
		m_ops = new List<OpData>();
		for(short i = 0;i < data.option_part_save_array.Length;++i) {
			if( data.option_part_save_array[i].user_item_id == "0" ||data.option_part_save_array[i].option_part_id == 0 ) continue;
			m_ops.Add(OpData.createObject(data.option_part_save_array[i]));
		}
		// Every id in this table gets an entry with count 0 first, so items the server leaves out
		// still exist with zero.
		int[] itemid = { 80000101,80000102,
						 80000201,80000202,
						 80000301,80000302,
						 80000401,80000402,
						 80000501,80000502,
						 80000601,80000602,80000603,
						 80000701,80000702,80000703,
						 80000801,
						 80000901,80000902,80000903,
						 80001125,80001132,80001133,80001134,80001135,
						 80000203, 80000303, 80000403, 80000503
						};
		m_items = new List<ItemData>();
		for(short i = 0;i < itemid.Length;++i) {
			m_items.Add(ItemData.createObject(itemid[i], 0));
		}
		
		// Server counts are matched to the table by id. Ids that are not in the table are ignored,
		// and if an id repeats, the last count wins.
		for(short i = 0;i < data.item_save_num;++i) {
			for(int j = 0;j < m_items.Count;++j) {
				if(m_items[j].id == data.item_save_app_id_array[i]){
					m_items[j].m_num = data.item_save_array[i];
				}
			}
		}
		int forceCount = 1;
		
			// The number of formations comes from the server. m_force was built with 3 entries, so
			// this relies on force_data having no more than 3.
			forceCount = data.force_data.Length;
		
		// Clearing first keeps both lists aligned with force_data indices after a reload.
		m_force_id.Clear();
		m_force_item_id.Clear();
		for(int i = 0; i < forceCount; ++i){
			m_force_id.Add(data.force_data[i].force_index);
			m_force_item_id.Add(data.force_data[i].force_id);

			ValteRioDebugLogSystem.debugLog("force_id : " + data.force_data[i].force_id);
			ValteRioDebugLogSystem.debugLog("force_index : " + data.force_data[i].force_index);
			
			for(int j = 0; j < 6; ++j){
				// Lookups go through GlobalDatas.m_userdata, so they find the entries just loaded
				// only when this instance is that shared record.
				UnitData unit = GlobalDatas.m_userdata.searchItemIDUnitSaveData(data.force_data[i].unit_user_item_ids[j]);
				CharData chara = GlobalDatas.m_userdata.searchItemIDCharaSaveData(data.force_data[i].character_user_item_ids[j]);
				OpData op = GlobalDatas.m_userdata.searchItemIDOpSaveData(data.force_data[i].option_part_user_item_ids[j]);
				// An id that matches no owned entry is stored as "0", so a formation never refers
				// to something missing from the lists.
				GlobalDatas.m_userdata.m_force[i][j].UnitNumber = unit == null ? "0" : unit.item_id;
				GlobalDatas.m_userdata.m_force[i][j].CharNumber = chara == null ? "0" : chara.item_id;
				GlobalDatas.m_userdata.m_force[i][j].OpNumber = op == null ? "0" : op.item_id;
			}

			// Any exception while filling the support slots, such as a short character id array,
			// is logged, and the loop moves on to the next formation.
			try {
				// Slot 7+j reads character index 7+offset[j]: slots 7-12 take indices 9-14, slot
				// 13 takes index 6, and slots 14-15 take indices 7-8.
				int[] offset = { 2, 3, 4, 5, 6, 7, -1, 0, 1 };
				for(int j = 0; j < 9; ++j) {
					CharData support = GlobalDatas.m_userdata.searchItemIDCharaSaveData(data.force_data[i].character_user_item_ids[7 + offset[j]]);
					GlobalDatas.m_userdata.m_force[i][7 + j].CharNumber = support == null ? "0" : support.item_id;
				}
			} catch(System.Exception e) {
				ValteRioDebugLogSystem.debugLogError(e);
			}
			
		}
		// The ship slot 6 is filled in a second pass. UnitNumber holds the ship's item id, with
		// its character and option part beside it.
		for(int i = 0; i < forceCount; ++i){
			ShipData ship = GlobalDatas.m_userdata.searchItemIDShipSaveData(data.force_data[i].ship_user_item_id);
			CharData chara = GlobalDatas.m_userdata.searchItemIDCharaSaveData(data.force_data[i].ship_character_user_item_id);
			OpData op = GlobalDatas.m_userdata.searchItemIDOpSaveData(data.force_data[i].ship_option_part_user_item_id);
			GlobalDatas.m_userdata.m_force[i][6].UnitNumber = ship==null ? "0" : ship.item_id;
			GlobalDatas.m_userdata.m_force[i][6].CharNumber = chara==null ? "0" : chara.item_id;
			GlobalDatas.m_userdata.m_force[i][6].OpNumber = op==null ? "0" : op.item_id;
		}
		
		// Each unit's level is checked against GameParameter.getLimitLevel for its rarity and
		// level cap. On the first one found above that limit, a caution dialog is shown that quits
		// the app when confirmed, and the method returns, so later entries and lists are not
		// checked.
		for(int i=0;i<m_units.Count;++i){
			if(m_units[i].item_id == "0")continue;
			MSObject msTemp = MSObject.createObject(m_units[i].item_id);
			if(GameParameter.getLimitLevel(msTemp.getRarity(),msTemp.getLevelcap()) < msTemp.getLevel()){
				ValteRioDebugLogSystem.debugLog("error unit "+msTemp.getName()+" : "+msTemp.getLevel()+" / "+msTemp.getLevelcap()+" / "+m_units[i].id);
				MenuScene.
				 m_instance.m_cautionObject = CautionObject.createCheckBoxObject("因為檢測到異常資料遊戲將結束。\n",
				                         string.Empty,
				                         delegate {
					MenuScene.m_instance.m_cautionObject = null;
					Application.Quit();
				},string.Empty);
				return;
			}
		}
		// Same check for characters; it runs only when every unit passed.
		for(int i=0;i<m_chars.Count;++i){
			if(m_chars[i].item_id == "0")continue;
			CharaObject charaTemp = CharaObject.createObject(m_chars[i].item_id);
			if(GameParameter.getLimitLevel(charaTemp.getRarity(),charaTemp.getLevelcap()) < charaTemp.getLevel()){
				ValteRioDebugLogSystem.debugLog("error cahra "+charaTemp.getName()+" : "+charaTemp.getLevel()+" / "+charaTemp.getLevelcap()+" / "+m_chars[i].id);
				MenuScene.
				 m_instance.m_cautionObject = CautionObject.createCheckBoxObject("因為檢測到異常資料遊戲將結束。", 
				                         string.Empty,
				                         delegate {
					MenuScene.m_instance.m_cautionObject = null;
					Application.Quit();
				},string.Empty);
				return;
			}
		}
		// Same check for ships; it runs only when units and characters passed.
		for(int i=0;i<m_ships.Count;++i){
			if(m_ships[i].item_id == "0")continue;
			WSObject shipTemp = WSObject.createObject(m_ships[i].item_id);
			if(GameParameter.getLimitLevel(shipTemp.getRarity(),shipTemp.getLevelcap()) < shipTemp.getLevel()){
				ValteRioDebugLogSystem.debugLog("error ship "+shipTemp.getName()+" : "+shipTemp.getLevel()+" / "+shipTemp.getLevelcap()+" / "+m_ships[i].id);
				MenuScene.
				 m_instance.m_cautionObject = CautionObject.createCheckBoxObject("因為檢測到異常資料遊戲將結束。", 
				                         string.Empty,
				                         delegate {
					MenuScene.m_instance.m_cautionObject = null;
					Application.Quit();
				},string.Empty);
				return;
			}
		}
		
	}
	/// <summary>
	/// Swaps the m_force_item_id entries and slots 0-6 (units and ship) between two formations.
	/// Support slots 7-15 and m_force_id stay where they are.
	/// </summary>
	public void swap_force(int idx1, int idx2){
		string temp;
		temp = m_force_item_id[idx1];m_force_item_id[idx1] = m_force_item_id[idx2]; m_force_item_id[idx2] = temp;
		for(int j = 0; j < 7; ++j){
			temp = GlobalDatas.m_userdata.m_force[idx1][j].UnitNumber;GlobalDatas.m_userdata.m_force[idx1][j].UnitNumber = GlobalDatas.m_userdata.m_force[idx2][j].UnitNumber;GlobalDatas.m_userdata.m_force[idx2][j].UnitNumber = temp;
			temp = GlobalDatas.m_userdata.m_force[idx1][j].CharNumber;GlobalDatas.m_userdata.m_force[idx1][j].CharNumber = GlobalDatas.m_userdata.m_force[idx2][j].CharNumber;GlobalDatas.m_userdata.m_force[idx2][j].CharNumber = temp;
			temp = GlobalDatas.m_userdata.m_force[idx1][j].OpNumber;GlobalDatas.m_userdata.m_force[idx1][j].OpNumber = GlobalDatas.m_userdata.m_force[idx2][j].OpNumber;GlobalDatas.m_userdata.m_force[idx2][j].OpNumber = temp;
		}
	}
	/// <summary>
	/// Partial reloads replace a single list with the same skip rule as the full load, and
	/// formations are left untouched.
	/// </summary>
	public void createDataToServer(load_unit_list_R data){
		m_units = new List<UnitData>();
		for(short i = 0;i < data.unit_array.Length;++i) {
			if( data.unit_array[i].user_item_id == "0" || data.unit_array[i].unit_id == 0 ) continue;
			m_units.Add(UnitData.createObject(data.unit_array[i]));
		}
	}
	public void createDataToServer(load_ship_list_R data){
		m_ships = new List<ShipData>();
		for(short i = 0;i < data.ship_array.Length;++i) {
			if( data.ship_array[i].user_item_id == "0" || data.ship_array[i].battle_ship_id == 0 ) continue;
			m_ships.Add(ShipData.createObject(data.ship_array[i]));
		}
	}
	public void createDataToServer(load_character_list_R data){
		m_chars = new List<CharData>();
		for(short i = 0;i < data.character_array.Length;++i) {
			if( data.character_array[i].user_item_id == "0" || data.character_array[i].character_id == 0 ) continue;
			m_chars.Add(CharData.createObject(data.character_array[i]));
		}
	}
	public void createDataToServer(load_option_part_list_R data){
		m_ops = new List<OpData>();
		for(short i = 0;i < data.option_part_array.Length;++i) {
			if( data.option_part_array[i].user_item_id == "0" || data.option_part_array[i].option_part_id == 0 ) continue;
			m_ops.Add(OpData.createObject(data.option_part_array[i]));
		}
	}
	/// <summary>
	/// Ids are assigned by position: item_array[i] takes itemid[i], so the response must not be
	/// longer than this 26-entry table and must use its order.
	/// </summary>
	public void createDataToServer(load_item_list_R data){
		int[] itemid = { 	80000101,80000102,
						 	80000201,80000202,
						 	80000301,80000302,
						 	80000401,80000402,
						 	80000501,80000502,
						 	80000601,80000602,80000603,
						 	80000701,80000702,80000703,
						 	80000801,
						 	80001125,80001132,80001133,80001134,80001135,
							80000203, 80000303, 80000403, 80000503
						};
		m_items = new List<ItemData>();
		for(short i = 0;i < data.item_array.Length;++i) {
			m_items.Add(ItemData.createObject(itemid[i],data.item_array[i].num));
		}
	}
	/// <summary>
	/// Reloads the header fields only. Unlike the full load, it leaves LocalSaveData,
	/// platinum_ticket and all lists as they are.
	/// </summary>
	public void loadUserData(load_user_info_R save) {
		m_userName						= save.info[0].player_name;
		m_userID						= save.info[0].player_id;
		m_capital_before				= m_capital;
		m_capital						= save.info[0].capital;
		m_coin = (short)0;
		m_coliseum						= save.info[0].colosseum_ticket;
		m_colonyExp						= save.info[0].bases_exp;
		m_colonyNextExp					= save.info[0].bases_next_exp;
		m_colonyLevel					= save.info[0].bases_level;
		m_free_ticket					= save.info[0].free_ticket;
		m_gold_ticket					= save.info[0].gold_ticket;
		m_design_num					= save.info[0].design_num;
		m_money							= save.info[0].money;
		m_flea_market_free				= save.info[0].free_fm_ticket;
		m_flea_market_pay				= save.info[0].paid_fm_ticket;
		m_colosseum_level				= save.info[0].colosseum_level;
		m_colosseum_exp					= save.info[0].colosseum_exp;
		m_colosseum_win					= save.info[0].colosseum_win;
		m_gj_point						= save.info[0].gj_point;
		m_background_id					= save.info[0].background_id;
		m_operator_id					= save.info[0].operator_id;
		m_operator_item_id				= save.info[0].operator_item_id;
		updateTime(save.info[0].action_en, GameParameter.createTime(save.info[0].en_end_time));
	}
	public void checkForce(){
		
	}
	/// <summary>
	/// With offset -1, all formations are searched; otherwise only that one. A match in any of the
	/// unit, character or option column counts. Passing "0" returns true whenever any slot is
	/// empty.
	/// </summary>
	public bool forceCheck(string itemId, int offset = -1) {
		if(offset == -1) {
			for(int i = 0; i < m_force.Count; ++i){
				for(int j = 0; j < m_force[i].Length; ++j){
					if(m_force[i][j].UnitNumber == itemId)return true;
					if(m_force[i][j].CharNumber == itemId)return true;
					if(m_force[i][j].OpNumber == itemId)return true;
				}
			}
		} else {
			for(int j = 0; j < m_force[offset].Length; ++j){
				if(m_force[offset][j].UnitNumber == itemId)return true;
				if(m_force[offset][j].CharNumber == itemId)return true;
				if(m_force[offset][j].OpNumber == itemId)return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Compares ids divided by 100, so ids 123405 and 123499 both give 1234 and count as the same
	/// character. Empty slots are skipped.
	/// </summary>
	public bool forceCheck_chara(int cardid, int offset) {
		for(int j = 0; j < m_force[offset].Length; ++j) {
			if(m_force[offset][j].CharNumber == "0"){
				continue;
			}
			if((GlobalDatas.m_userdata.searchItemIDCharaSaveData( m_force[offset][j].CharNumber ).id / 100) == (cardid / 100)){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// The leader is slot 0; type 0 checks the unit and type 1 checks the character. With offset
	/// -1, the method recurses over every formation. An empty leader slot, or any other type,
	/// returns false.
	/// </summary>
	public bool forceLeaderCheck(string itemId, int type, int offset) {
		if(offset == -1) {
			for(int i = 0; i < m_force.Count; ++i){
				if(forceLeaderCheck(itemId, type, i)){
					return true;
				}
			}
			return false;
		}
		
		if(type == 0 && m_force[offset][0].UnitNumber != "0"){
			if(m_force[offset][0].UnitNumber == itemId)return true;
			return false;
		}else if(type == 1 && m_force[offset][0].CharNumber != "0"){
			if(m_force[offset][0].CharNumber == itemId)return true;
			return false;
		}

		return false;
	}
	/// <summary>
	/// Returns the slot object itself, not a copy, so changes to it change the formation. Returns
	/// null when nothing matches.
	/// </summary>
	public ForceInfo forceSearchPart(string itemId, int offset) {
		if(offset == -1) {
			for(int i = 0; i < m_force.Count; ++i){
				for(int j = 0; j < m_force[i].Length; ++j){
					if(m_force[i][j].UnitNumber == itemId)return m_force[i][j];
					if(m_force[i][j].CharNumber == itemId)return m_force[i][j];
					if(m_force[i][j].OpNumber == itemId)return m_force[i][j];
				}
			}
		} else {
			for(int j = 0; j < m_force[offset].Length; ++j){
				if(m_force[offset][j].UnitNumber == itemId)return m_force[offset][j];
				if(m_force[offset][j].CharNumber == itemId)return m_force[offset][j];
				if(m_force[offset][j].OpNumber == itemId)return m_force[offset][j];
			}
		}
		return null;
	}
	/// <summary>
	/// Builds a MachineParameter for the first matching slot, passing (slot, formation) in that
	/// order.
	/// </summary>
	public MachineParameter forceSearchMachine(string itemId, int offset) {
		if(offset == -1) {
			for(int i = 0; i < m_force.Count; ++i){
				for(int j = 0; j < m_force[i].Length; ++j){
					if(m_force[i][j].UnitNumber == itemId)return MachineParameter.createObject(j, i);
					if(m_force[i][j].CharNumber == itemId)return MachineParameter.createObject(j, i);
					if(m_force[i][j].OpNumber == itemId)return MachineParameter.createObject(j, i);
				}
			}
		} else {
			for(int j = 0; j < m_force[offset].Length; ++j){
				if(m_force[offset][j].UnitNumber == itemId)return MachineParameter.createObject(j, offset);
				if(m_force[offset][j].CharNumber == itemId)return MachineParameter.createObject(j, offset);
				if(m_force[offset][j].OpNumber == itemId)return MachineParameter.createObject(j, offset);
			}
		}
		return null;
	}
	/// <summary>
	/// Clears the first matching slot only. Removing a unit also clears that slot's option part;
	/// removing a character or option part leaves the rest of the slot alone.
	/// </summary>
	public void forceRemove(string itemId, int offset) {
		for(int j = 0; j < m_force[offset].Length; ++j){
			if(m_force[offset][j].UnitNumber == itemId){
        		m_force[offset][j].UnitNumber = "0";
				m_force[offset][j].OpNumber = "0";
				break;
			}else if(m_force[offset][j].CharNumber == itemId){
        		m_force[offset][j].CharNumber = "0";
				break;
			}else if(m_force[offset][j].OpNumber == itemId){
				m_force[offset][j].OpNumber = "0";
				break;
			}
		}
	}
	/// <summary>
	/// Clears all 16 slots, including the ship and support slots.
	/// </summary>
	public void forceAllRemove(int offset) {
		for(int j = 0; j < m_force[offset].Length; ++j){
			m_force[offset][j].UnitNumber = "0";
			m_force[offset][j].CharNumber = "0";
			m_force[offset][j].OpNumber = "0";
		}
	}
	/// <summary>
	/// Serializes formation 0 only: slots 0-5 go into the per-unit arrays and slot 6 into the ship
	/// fields, while support slots are not written.
	/// </summary>
	public force_save_data createForceItemID() {
		force_save_data data = new force_save_data();
		for(int i = 0; i<6; ++i) {
			data.unit_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].UnitNumber;
			data.character_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].CharNumber;
			data.option_part_user_item_ids[i] = GlobalDatas.m_userdata.m_force[0][i].OpNumber;
		}
		data.ship_user_item_id = GlobalDatas.m_userdata.m_force[0][6].UnitNumber;
		data.ship_character_user_item_id = GlobalDatas.m_userdata.m_force[0][6].CharNumber;
		data.ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[0][6].OpNumber;
		return data;
	}
	/// <summary>
	/// MSのユーザーデータ検索
	/// </summary>
	/// <returns>
	/// ユーザーデータ
	/// </returns>
	/// <param name='item_id'>
	/// Item id.
	/// </param>
	public UnitData searchItemIDUnitSaveData(string item_id){
		// "0" returns null at once; otherwise the first entry whose item_id matches is returned,
		// and null entries are skipped. The three searches below follow the same rule.
		UnitData data = null;
		if(item_id == "0") return null;
		for(int i = 0; i < m_units.Count; ++i){
			if(m_units[i] == null) continue;
			if(m_units[i].item_id == item_id){
				return m_units[i];
			}
		}
		return data;
	}
	/// <summary>
	/// 戦艦のユーザーデータ検索
	/// </summary>
	/// <returns>
	/// ユーザーデータ
	/// </returns>
	/// <param name='item_id'>
	/// Item id.
	/// </param>
	public ShipData searchItemIDShipSaveData(string item_id){
		ShipData data = null;
		if(item_id == "0")return null;
		for(int i = 0; i < m_ships.Count; ++i){
			if(m_ships[i] == null) continue;
			if(m_ships[i].item_id == item_id){
				return m_ships[i];
			}
		}
		return data;
	}
	/// <summary>
	/// CHARのユーザーデータ検索
	/// </summary>
	/// <returns>
	/// ユーザーデータ
	/// </returns>
	/// <param name='item_id'>
	/// Item id.
	/// </param>
	public CharData searchItemIDCharaSaveData(string item_id){
		CharData data = null;
		if(item_id == "0")return null;
		for(int i = 0; i < m_chars.Count; ++i){
			if(m_chars[i] == null) continue;
			if(m_chars[i].item_id == item_id){
				return m_chars[i];
			}
		}
		return data;
	}
	/// <summary>
	/// OPのユーザーデータ検索
	/// </summary>
	/// <returns>
	/// ユーザーデータ
	/// </returns>
	/// <param name='item_id'>
	/// Item id.
	/// </param>
	public OpData searchItemIDOpSaveData(string item_id){
		OpData data = null;
		if(item_id == "0")return null;
		for(int i = 0; i < m_ops.Count; ++i){
			if(m_ops[i] == null) continue;
			if(m_ops[i].item_id == item_id){
				return m_ops[i];
			}
		}
		return data;
	}
	/// <summary>
	/// Same lookup by numeric item id; an id of 0 returns null.
	/// </summary>
	public ItemData searchItemIDItemSaveData(int id){
		ItemData data = null;
		if(id == 0)return null;
		for(int i = 0; i < m_items.Count; ++i){
			if(m_items[i] == null) continue;
			if(m_items[i].id == id){
				return m_items[i];
			}
		}
		return data;
	}
	/// <summary>
	/// Returns true when the formation cannot be used. The checks are: no ship in slot 6, no leader
	/// unit in slot 0, total cost above the ship's capacity, a unit below its required wake, or a
	/// character placed without a unit. Int64.Parse throws if a slot id is not numeric.
	/// </summary>
	public bool isForceError(int offset){
		if(Int64.Parse(GlobalDatas.m_userdata.m_force[offset][6].UnitNumber) <= 0 ){
			//戦艦が未選択の時
			return true;
		}
		if(Int64.Parse(GlobalDatas.m_userdata.m_force[offset][0].UnitNumber) <= 0 ){
			//MSが未選択の時
			return true;
		}
		MachineParameter[] machine = new MachineParameter[7];
		for(int i = 0; i < 7; ++i){
			machine[i] = MachineParameter.createObject(i,offset);
		}
		// Sub-skills are updated only after all seven machines exist, because each update receives
		// the whole array.
		for(int i = 0; i < 7; ++i){
			machine[i].updateSubSkill(machine);
		}
		
		// The cost is the sum over the seven slots 0-6, ship included, and it is compared with
		// machine[6].getShipCost().
		short cost = 0;
		foreach (MachineParameter m in machine) {
			cost += m.getCost();
		}
		
		if(cost > machine[6].getShipCost()){
			//コストオーバーの場合
			return true;
		}
		for(int i = 0; i < machine.Length; ++i){
			if(machine[i].m_unit.getNeedWake() > machine[i].getWake( null )){
				//MSの改造数不足
				return true;
			}
		}
		
		for(int i = 0; i < 7; ++i){
			// A slot with a character but no unit fails the formation.
			if(GlobalDatas.m_userdata.m_force[offset][i].UnitNumber == "0" && GlobalDatas.m_userdata.m_force[offset][i].CharNumber != "0"){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// True if any unit is locked; the ship and character checks below work the same way.
	/// </summary>
	public bool lock_mslist_check(){
		for(int i=0;i<GlobalDatas.m_userdata.m_units.Count;++i){
			if(GlobalDatas.m_userdata.m_units[i].lock_flag == 1){
				return true;
			}
		}
		return false;
	}
	public void lock_release_ms(string item_id) {
		for(int i = 0;i < GlobalDatas.m_userdata.m_units.Count;++i){
			// Matches on m_item_id and unlocks only the first match.
			if(GlobalDatas.m_userdata.m_units[i].m_item_id == item_id){
				GlobalDatas.m_userdata.m_units[i].lock_flag = 0;
				break;
			}
		}
	}
	public void lock_allRelease_ms() {
		for(int i = 0;i < GlobalDatas.m_userdata.m_units.Count;++i){
			GlobalDatas.m_userdata.m_units[i].lock_flag = 0;
		}
	}
	public bool lock_charlist_check(){
		for(int i=0;i<GlobalDatas.m_userdata.m_chars.Count;++i){
			// Locked characters that LocalSaveData.isOpratorCheck reports true for are not
			// counted.
			if(GlobalDatas.m_userdata.m_chars[i].lock_flag == 1 && !LocalSaveData.isOpratorCheck(GlobalDatas.m_userdata.m_chars[i].item_id)){
				return true;
			}
		}
		return false;
	}
	public void lock_release_char(string item_id) {


		for(int i = 0;i < GlobalDatas.m_userdata.m_chars.Count;++i){
			if(GlobalDatas.m_userdata.m_chars[i].m_item_id == item_id){
				GlobalDatas.m_userdata.m_chars[i].lock_flag = 0;
				break;
			}
		}
	}
	public void lock_allRelease_char() {
		for(int i = 0;i < GlobalDatas.m_userdata.m_chars.Count;++i){
			GlobalDatas.m_userdata.m_chars[i].lock_flag = 0;
		}
	}
	public bool lock_shiplist_check(){
		for(int i=0;i<GlobalDatas.m_userdata.m_ships.Count;++i){
			if(GlobalDatas.m_userdata.m_ships[i].lock_flag == 1){
				return true;
			}
		}
		return false;
	}
	public void lock_release_ship(string item_id) {
		for(int i = 0;i < GlobalDatas.m_userdata.m_ships.Count;++i){
			if(GlobalDatas.m_userdata.m_ships[i].m_item_id == item_id){
				GlobalDatas.m_userdata.m_ships[i].lock_flag = 0;
				break;
			}
		}
	}
	public void lock_allRelease_ship() {
		for(int i = 0;i < GlobalDatas.m_userdata.m_ships.Count;++i){
			GlobalDatas.m_userdata.m_ships[i].lock_flag = 0;
		}
	}
	/// <summary>
	/// Returns the count of the first item with id 80001125, or 0 if the list has no such entry.
	/// </summary>
	public int getContinueItemNum() {
		for(int i = 0;i < m_items.Count;++i){
			if(m_items[i].id == 80001125){
				ValteRioDebugLogSystem.debugLog("m_items[i].m_num : "+m_items[i].m_num);
				return m_items[i].m_num;
			}
		}
		ValteRioDebugLogSystem.debugLog("no item m_items[i].m_num : "+0);
		return 0;
	}
	/// <summary>
	/// Decrements the first matching entry by one with no lower bound, so a count of 0 becomes -1.
	/// It does nothing if the item is absent.
	/// </summary>
	public void subContinueItemNum() {
		for(int i = 0;i < m_items.Count;++i){
			if(m_items[i].id == 80001125){
				m_items[i].m_num--;
				return;
			}
		}
	}
	/// <summary>
	/// Returns the character's type id for an owned item id, or 0 when the id is "0" or not found.
	/// </summary>
	public int getItemIDToCharID(string item_id)
	{
		CharData data = searchItemIDCharaSaveData(item_id);
		if(data != null)
		{
			return data.id;
		}
		return 0;
	}
}
