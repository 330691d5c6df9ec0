/*
 * Converts quest, raid, continue, base, submenu and campaign messages between message objects and
 * a flat byte buffer. Each request encoder casts the passed GssProtocolBase to its matching _Q
 * type, writes the fields in a fixed order through GameConnectUtil e_ writers, and returns the
 * offset just past the last byte written. Each response decoder creates its matching _R object and
 * walks the buffer with a running offset, moving it by 1, 2 or 4 bytes per field, or by 4 plus the
 * length for strings. Variable lists are allocated with a make_ call before they are filled. The
 * methods share no state, and the field order in each method is the wire layout, so the other side
 * must use exactly the same order.
 */
namespace PrilaLio
{
	using UnityEngine;

	public partial class GameConnectProt : MonoBehaviour {
		// クエスト開始
		public static GameConnect.GssProtocolBase gameConnect_quest_start_Response(byte[] pDat, int off, int size)
			{
			// result turns true only after the last field has been read. If any read throws, the
			// exception still leaves the method after the finally block runs, so the method
			// returns only a fully decoded quest_start_R. The other decoders in this file use the
			// same pattern.
			bool result = false;
			quest_start_R _c = null;
			int len;
			try{
				_c = new quest_start_R();
			// The d_ readers take the current offset but never move it, so every read is followed
			// by its own off increment: 1 for a byte, 2 for a short, 4 for an int. A wrong
			// increment shifts every field after it.
			_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			// master_num is a 2-byte count, while most counts in this file are single bytes.
			// Success plus this count form a 3-byte header before the first record.
			_c.master_num = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			// battle_master must be allocated to master_num entries before the loop indexes it.
			// With a count of 0 the loop never runs and the container count is read right after
			// the 3-byte header.
			_c.make_battle_master(_c.master_num);
			for (int i=0;i < _c.master_num;++i)
				{
				// Strings are length-prefixed: a 4-byte length, then that many bytes passed to
				// mekeString. When the length is 0 or negative, only the 4 prefix bytes are
				// consumed and the field keeps its initial value.
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.battle_master[i].pos_id = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.battle_master[i].camp = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				// The fields after the first two strings have fixed widths. Each record is 30
				// fixed bytes plus three 4-byte prefixes, which is 42 bytes plus the string
				// contents. For example, a 2-byte pos_id, a 3-byte camp and an empty
				// friendly_appli_pos_id give a 47-byte record.
				_c.battle_master[i].reinforcement = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.battle_master[i].arg1 = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				_c.battle_master[i].arg2 = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				_c.battle_master[i].pos_x = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.battle_master[i].pos_y = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.battle_master[i].way = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.battle_master[i].aggress = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.battle_master[i].unit_id = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.battle_master[i].unit_level = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.battle_master[i].option_part_id = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.battle_master[i].character_id = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.battle_master[i].character_level = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.battle_master[i].enemy_wait_time = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.battle_master[i].enemy_follow_target = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				// This third string sits between enemy_follow_target and
				// container_appearance_rate. The two bytes after it can only be found once its
				// length has been read.
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.battle_master[i].friendly_appli_pos_id = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				_c.battle_master[i].container_appearance_rate = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.battle_master[i].raid_boss_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
			}
			// flag is read between container_num and the container entries, so the count and its
			// list are not adjacent on the wire. container_index is allocated only after both
			// single bytes have been consumed.
			_c.container_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.make_container_index(_c.container_num);
			for (int i=0;i < _c.container_num;++i)
				{
				// Each container entry is a 4-byte int, so a container_num of 3 adds 12 bytes
				// after the flag byte.
				_c.container_index[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
			result = true;
			}
			finally{
				if (result == false) { _c = null; }
			}
			return _c;
		}

		//クエスト終了 
		public static int gameConnect_quest_end_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
			{
			// The cast throws InvalidCastException for any object that is not a quest_end_Q. Each
			// e_ writer returns the bytes it wrote, and adding that to off places the next field
			// directly after it. The return value is the final offset, not a count, so the message
			// length is the returned value minus the starting offset.
			quest_end_Q __c = (quest_end_Q)_c;
			int i;
			int j;
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, __c.ticket_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.clear);
			off += GameConnectUtil.e_string2byte(pDat, off, size, __c.stage_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.friend_id);
			// Each list is a 1-byte count followed by that many entries. The loop bound comes from
			// the count field, not from the array, so update_unit_array must hold at least
			// update_unit_num entries. The count goes first so the reader can size its array
			// before filling it.
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_unit_num);
			for (i = 0; i < __c.update_unit_num; ++i)
				{
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.update_unit_array[i].user_item_id);
				off += GameConnectUtil.e_int2byte(pDat, off, size, __c.update_unit_array[i].unit_id);
				off += GameConnectUtil.e_short2byte(pDat, off, size, __c.update_unit_array[i].unit_level);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_unit_array[i].unit_lasting);
				off += GameConnectUtil.e_int2byte(pDat, off, size, __c.update_unit_array[i].unit_exp);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_unit_array[i].level_cap);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_unit_array[i].new_flag);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_unit_array[i].develop_flag);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_unit_array[i].lock_flag);
				off += GameConnectUtil.e_short2byte(pDat, off, size, __c.update_unit_array[i].status);
			}
			// Ship entries follow the same ten-field layout as unit entries, with battle_ship
			// fields in place of unit fields.
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_ship_num);
			for (i = 0; i < __c.update_ship_num; ++i)
				{
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.update_ship_array[i].user_item_id);
				off += GameConnectUtil.e_int2byte(pDat, off, size, __c.update_ship_array[i].battle_ship_id);
				off += GameConnectUtil.e_short2byte(pDat, off, size, __c.update_ship_array[i].battle_ship_level);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_ship_array[i].battle_ship_lasting);
				off += GameConnectUtil.e_int2byte(pDat, off, size, __c.update_ship_array[i].battle_ship_exp);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_ship_array[i].level_cap);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_ship_array[i].new_flag);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_ship_array[i].develop_flag);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_ship_array[i].lock_flag);
				off += GameConnectUtil.e_short2byte(pDat, off, size, __c.update_ship_array[i].status);
			}
			// Character entries have no develop_flag, unlike unit and ship entries, so lock_flag
			// comes right after new_flag. The reader must follow this shorter layout.
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_character_num);
			for (i = 0; i < __c.update_character_num; ++i)
				{
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.update_character_array[i].user_item_id);
				off += GameConnectUtil.e_int2byte(pDat, off, size, __c.update_character_array[i].character_id);
				off += GameConnectUtil.e_short2byte(pDat, off, size, __c.update_character_array[i].character_level);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_character_array[i].character_lasting);
				off += GameConnectUtil.e_int2byte(pDat, off, size, __c.update_character_array[i].character_exp);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_character_array[i].level_cap);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_character_array[i].new_flag);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_character_array[i].lock_flag);
				off += GameConnectUtil.e_short2byte(pDat, off, size, __c.update_character_array[i].status);
			}
			// Option part entries carry only five fields: the id string, option_part_id,
			// option_part_lasting, new_flag and status.
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_option_part_num);
			for (i = 0; i < __c.update_option_part_num; ++i)
				{
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.update_option_part_array[i].user_item_id);
				off += GameConnectUtil.e_int2byte(pDat, off, size, __c.update_option_part_array[i].option_part_id);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_option_part_array[i].option_part_lasting);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.update_option_part_array[i].new_flag);
				off += GameConnectUtil.e_short2byte(pDat, off, size, __c.update_option_part_array[i].status);
			}
			// lost_item_id is a plain string list under its own 1-byte count.
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.lost_item_num);
			for (i = 0; i < __c.lost_item_num; ++i)
					{
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.lost_item_id[i]);
				}
			// From here on the counts are fixed and not sent: exactly 4 item ids, then one force
			// block. item_id must have at least 4 entries or indexing fails.
			for (i = 0; i < 4; ++i)
					{
				off += GameConnectUtil.e_int2byte(pDat, off, size, __c.item_id[i]);
				}
			// The outer loop runs once, so only force[0] is written. Its block always holds 6
			// unit, 15 character and 6 option part strings, then 7 more strings and the
			// force_index byte, in this order. The arrays must have at least 6, 15 and 6 slots.
			for (i = 0; i < 1; ++i)
				{
				for (j = 0; j < 6; ++j) {
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force[i].unit_user_item_ids[j]);
			}
				for (j = 0; j < 15; ++j) {
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force[i].character_user_item_ids[j]);
			}
				for (j = 0; j < 6; ++j) {
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force[i].option_part_user_item_ids[j]);
			}
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force[i].ship_user_item_id);
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force[i].ship_character_user_item_id);
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force[i].ship_option_part_user_item_id);
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force[i].leader_id);
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force[i].leader_character_id);
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force[i].leader_option_part);
				off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.force[i].force_index);
				off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force[i].force_id);
			}
			// The remaining fields are written in a fixed order with no counts until
			// container_num. Its 4-byte entries end the message, mirroring the container list that
			// the quest_start reply carries.
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.time);
			off += GameConnectUtil.e_short2byte(pDat, off, size, __c.break_num);
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.break_time);
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.damage);
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.damage_num);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.skill_num);
			off += GameConnectUtil.e_string2byte(pDat, off, size, __c.force_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.os_type);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.ggene_flag);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.container_num);
			for (i = 0; i < __c.container_num; ++i)
					{
				off += GameConnectUtil.e_int2byte(pDat, off, size, __c.container_index[i]);
				}
			// Clearing __c and _c drops only this method's local references; the caller's object
			// is left as it was.
			__c = null;
			_c = null;
			return off;
		}

		//クエスト終了 
		public static GameConnect.GssProtocolBase gameConnect_quest_end_Response(byte[] pDat, int off, int size)
			{
			// Decodes a success byte, then two card lists with the same record layout (main_cord
			// counted by main_num, sub_cord counted by num), then a 4-byte capital.
			bool result = false;
			quest_end_R _c = null;
			int len;
			try{
				_c = new quest_end_R();
			_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.main_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.make_main_cord(_c.main_num);
			for (int i=0;i < _c.main_num;++i)
				{
				// Each card record is: id string, type (1), card_id (4), lv (2), exp (4), value
				// (4), the time and text strings, and level_cap (1). That is 16 fixed bytes plus
				// three 4-byte prefixes, so a record is 28 bytes when all three strings are empty.
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.main_cord[i].id = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				_c.main_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.main_cord[i].card_id = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.main_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				_c.main_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.main_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.main_cord[i].time = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.main_cord[i].text = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				_c.main_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
			}
			// There is no end marker, so the sub list is found only by consuming every byte of the
			// main list. Any change to the record layout has to be made in both loops.
			_c.num = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.make_sub_cord(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.sub_cord[i].id = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				_c.sub_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.sub_cord[i].card_id = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.sub_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				_c.sub_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.sub_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.sub_cord[i].time = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.sub_cord[i].text = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				_c.sub_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
			}
			// capital follows the last sub record directly and closes the message.
			_c.capital = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			result = true;
			}
			finally{
				if (result == false) { _c = null; }
			}
			return _c;
		}

		//レイドボス救助要請 
		public static int gameConnect_relief_request_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
			{
			// Writes user_id, then ticket_id and raid_boss_id as strings, in the order the
			// receiver reads them.
			relief_request_Q __c = (relief_request_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, __c.ticket_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, __c.raid_boss_id);
			__c = null;
			_c = null;
			return off;
		}

		//レイドボス救助要請 
		public static GameConnect.GssProtocolBase gameConnect_relief_request_Response(byte[] pDat, int off, int size)
			{
			// The reply is laid out column by column: all unit_id values, then all levels, names,
			// colosseum levels, break counts, force counts and attacks, each with num entries. The
			// same index i across these arrays describes one entry.
			bool result = false;
			relief_request_R _c = null;
			int len;
			try{
				_c = new relief_request_R();
			_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.num = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			// Every column array is allocated with the same num just before its loop. Each entry
			// takes 4+2+4+4+4+2+4 = 24 bytes plus the name bytes. With num = 2 and names of 3 and
			// 5 bytes, the columns take 48 + 8 = 56 bytes after the 2 header bytes.
			_c.make_unit_id(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				_c.unit_id[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
			_c.make_level(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				_c.level[i] = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
			}
			_c.make_name(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				// An empty name consumes only its 4-byte prefix and leaves name[i] at whatever
				// make_name gave it.
				if (len > 0) {
					_c.name[i] = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
			}
			_c.make_colosseum_level(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				_c.colosseum_level[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
			_c.make_break_num(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				_c.break_num[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
			_c.make_force_num(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				_c.force_num[i] = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
			}
			_c.make_attack(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				_c.attack[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
			result = true;
			}
			finally{
				if (result == false) { _c = null; }
			}
			return _c;
		}

		//レイドボス倒し隊接続 
		public static int gameConnect_raid_connection_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
			{
			// Writes only user_id and raid_boss_id; there is no ticket_id, unlike the relief
			// request.
			raid_connection_Q __c = (raid_connection_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, __c.raid_boss_id);
			__c = null;
			_c = null;
			return off;
		}

		//レイドボス倒し隊接続 
		public static GameConnect.GssProtocolBase gameConnect_raid_connection_Response(byte[] pDat, int off, int size)
			{
			// The reply is three single bytes (success, connection, check). Nothing is
			// length-prefixed, so off always moves by exactly 3.
			bool result = false;
			raid_connection_R _c = null;
			try{
				_c = new raid_connection_R();
			_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.connection = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.check = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			result = true;
			}
			finally{
				if (result == false) { _c = null; }
			}
			return _c;
		}

		//相手部隊取得 -- リクエスト電文 
		public static int gameConnect_get_force_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
			{
			// The target user's id is the second int, after the caller's own user_id.
			get_force_Q __c = (get_force_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.user_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.tagrte_user_id);
			__c = null;
			_c = null;
			return off;
		}

		//相手部隊取得 -- リスポンス電文 
		public static GameConnect.GssProtocolBase gameConnect_get_force_Response(byte[] pDat, int off, int size)
			{
			// This reply carries no counts. Every list has a fixed length, so the message is
			// always 144 bytes: success 1, unit ids 24, unit levels 6, character ids 60, character
			// levels 15, option part ids 24, and 14 bytes of ship fields.
			bool result = false;
			get_force_R _c = null;
			try{
				_c = new get_force_R();
			_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			// No make_ call comes before these loops, so unit_ids, unit_level, character_ids,
			// character_level and option_part_ids must already hold at least 6, 6, 15, 15 and 6
			// entries when the object is constructed.
			for (int i=0;i < 6;++i)
				{
				_c.unit_ids[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
			for (int i=0;i < 6;++i)
				{
				_c.unit_level[i] = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
			}
			for (int i=0;i < 15;++i)
				{
				_c.character_ids[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
			for (int i=0;i < 15;++i)
				{
				_c.character_level[i] = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
			}
			for (int i=0;i < 6;++i)
				{
				_c.option_part_ids[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
			}
			// The ship fields alternate 4-byte ids and 1-byte levels: 4+1+4+1+4 = 14 bytes.
			_c.ship_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			_c.ship_level = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.ship_character_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			_c.ship_character_level = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.ship_option_part_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			result = true;
			}
			finally{
				if (result == false) { _c = null; }
			}
			return _c;
		}

		//怪獣の進化確認  
		public static int gameConnect_ex_raid_boss_check_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
			{
			// Writes user_id and then ticket_id as a string.
			ex_raid_boss_check_Q __c = (ex_raid_boss_check_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, __c.ticket_id);
			__c = null;
			_c = null;
			return off;
		}

		//怪獣の進化確認  
		public static GameConnect.GssProtocolBase gameConnect_ex_raid_boss_check_Response(byte[] pDat, int off, int size)
			{
			// The reply is a success byte, a flag byte, an id string, a 2-byte effect_id, then one
			// info block.
			bool result = false;
			ex_raid_boss_check_R _c = null;
			int len;
			try{
				_c = new ex_raid_boss_check_R();
			_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if (len > 0) {
				_c.id = GameConnectUtil.mekeString(pDat, off, len);
				off += len;
			}
			_c.effect_id = GameConnectUtil.d_byte2short(pDat, off, size);
			off += 2;
			// The loop runs exactly once and fills info[0] only. info is not allocated here, so it
			// must already have an element. The block is four strings, then en (2), location (1),
			// exp (4), capital (4), type (1), level (2) and a 1-byte remuneration count, which is
			// 15 fixed bytes.
			for (int i=0;i < 1;++i)
				{
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.info[i].id = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.info[i].name = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.info[i].free_stage_id1 = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.info[i].free_stage_id2 = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				_c.info[i].en = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				_c.info[i].location = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.info[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.info[i].capital = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.info[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.info[i].level = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				_c.info[i].remuneration_num = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				// remuneration_array is sized from the count just read and then filled with that
				// many 4-byte ints. A count of 2 adds 8 bytes and ends the message.
				_c.info[i].make_remuneration_array(_c.info[i].remuneration_num);
				for (int j=0;j < _c.info[i].remuneration_num;++j)
					{
					_c.info[i].remuneration_array[j] = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
				}
			}
			result = true;
			}
			finally{
				if (result == false) { _c = null; }
			}
			return _c;
		}

		//コンティニュー -- リクエスト電文 
		public static int gameConnect_continue_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
			{
			// Writes user_id, ticket_id, a 1-byte type and stage_id, in that order.
			continue_Q __c = (continue_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, __c.ticket_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.type);
			off += GameConnectUtil.e_string2byte(pDat, off, size, __c.stage_id);
			__c = null;
			_c = null;
			return off;
		}

		//コンティニュー -- リスポンス電文 
		public static GameConnect.GssProtocolBase gameConnect_continue_Response(byte[] pDat, int off, int size)
			{
			bool result = false;
			continue_R _c = null;
			int len;
			try{
				_c = new continue_R();
			_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			// gp is 4 bytes. num is read as one byte and stored, but the loop below runs once
			// whatever its value, filling info[0] with the same layout as the ex_raid_boss_check
			// reply.
			_c.gp = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			_c.num = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			for (int i=0;i < 1;++i)
				{
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.info[i].id = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.info[i].name = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.info[i].free_stage_id1 = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (len > 0) {
					_c.info[i].free_stage_id2 = GameConnectUtil.mekeString(pDat, off, len);
					off += len;
				}
				_c.info[i].en = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				_c.info[i].location = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.info[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.info[i].capital = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				_c.info[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				_c.info[i].level = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
				_c.info[i].remuneration_num = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
				// As in the ex_raid_boss_check reply, the remuneration count sizes the array
				// before its 4-byte entries are read.
				_c.info[i].make_remuneration_array(_c.info[i].remuneration_num);
				for (int j=0;j < _c.info[i].remuneration_num;++j)
					{
					_c.info[i].remuneration_array[j] = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
				}
			}
			result = true;
			}
			finally{
				if (result == false) { _c = null; }
			}
			return _c;
		}

		//拠点情報取得  
		public static int gameConnect_get_bases_info_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
			{
			// Sends nothing but user_id.
			get_bases_info_Q __c = (get_bases_info_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.user_id);
			__c = null;
			_c = null;
			return off;
		}

		//拠点情報取得  
		public static GameConnect.GssProtocolBase gameConnect_get_bases_info_Response(byte[] pDat, int off, int size)
			{
			// Four single-byte flags come before the text string. When the text length is 0 or
			// less, text keeps its initial value and the whole reply is 8 bytes.
			bool result = false;
			get_bases_info_R _c = null;
			int len;
			try{
				_c = new get_bases_info_R();
			_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.present_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.reid_boss_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			len = GameConnectUtil.d_byte2int(pDat, off, size);
			off += 4;
			if (len > 0) {
				_c.text = GameConnectUtil.mekeString(pDat, off, len);
				off += len;
			}
			result = true;
			}
			finally{
				if (result == false) { _c = null; }
			}
			return _c;
		}

		//サブメニュー起動  
		public static int gameConnect_submenu_start_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
			{
			// Sends nothing but user_id.
			submenu_start_Q __c = (submenu_start_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.user_id);
			__c = null;
			_c = null;
			return off;
		}

		//サブメニュー起動  
		public static GameConnect.GssProtocolBase gameConnect_submenu_start_Response(byte[] pDat, int off, int size)
			{
			// The reply is exactly four single bytes, with no variable part.
			bool result = false;
			submenu_start_R _c = null;
			try{
				_c = new submenu_start_R();
			_c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.present_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.picture_book_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.trade_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			result = true;
			}
			finally{
				if (result == false) { _c = null; }
			}
			return _c;
		}

		//キャンペーン発動状態照会 
		public static int gameConnect_get_campaign_state_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
			{
			// Writes user_id followed by a 1-byte flag.
			get_campaign_state_Q __c = (get_campaign_state_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, __c.user_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, __c.flag);
			__c = null;
			_c = null;
			return off;
		}

		//キャンペーン発動状態照会 
		public static GameConnect.GssProtocolBase gameConnect_get_campaign_state_Response(byte[] pDat, int off, int size)
			{
			// Unlike the other replies here, this one has no success byte: the first byte is
			// already the count. The four columns that follow take 1, 1, 2 and 2 bytes per entry,
			// so num = 3 gives 1 + 18 + 1 = 20 bytes including the trailing flag.
			bool result = false;
			get_campaign_state_R _c = null;
			try{
				_c = new get_campaign_state_R();
			_c.num = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			_c.make_event_type(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				_c.event_type[i] = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
			}
			_c.make_condition(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				_c.condition[i] = GameConnectUtil.d_byte2byte(pDat, off, size);
				++off;
			}
			_c.make_complement_value(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				_c.complement_value[i] = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
			}
			_c.make_event_id(_c.num);
			for (int i=0;i < _c.num;++i)
				{
				_c.event_id[i] = GameConnectUtil.d_byte2short(pDat, off, size);
				off += 2;
			}
			// raid_boss_flag comes after all four columns, so its position depends on num. Reading
			// it earlier would take a byte from a column instead.
			_c.raid_boss_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			++off;
			result = true;
			}
			finally{
				if (result == false) { _c = null; }
			}
			return _c;
		}
	}
}
