/*
 * Pairs of static methods turn game requests into bytes and turn reply bytes back into objects.
 * They cover disposal, stage state, tutorial progress, lock flags and master data lookups. Each
 * Request method casts the shared base object to its concrete query type, appends its fields in a
 * fixed order starting at off through GameConnectUtil encoders, and returns the offset just past
 * what it wrote. Each Response method creates its reply object, reads fields in the same kind of
 * fixed order with explicit widths of one, two or four bytes, and returns the filled object.
 * Repeated data is sent as a count followed by that many entries, so field order and widths here
 * must match the peer exactly.
 */
namespace PrilaLio
{				// Our namespace
	public partial class GameConnectProt : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Writes user_id, ticket_id, the count num, num strings from disposal_list, then capital.
		/// Each encoder returns how many bytes it wrote, and that is added to off, so the return
		/// value is the offset just past capital.
		/// </summary>
		static public int gameConnect_disposal_character_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			// A query of any other concrete type makes this cast throw InvalidCastException before
			// anything is written.
			disposal_character_Q xx = (disposal_character_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, xx.ticket_id);
			// num is written before the list so the reader knows how many strings follow.
			// disposal_list must hold at least num entries or the loop throws
			// IndexOutOfRangeException, and a num of zero writes no strings.
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.num);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_string2byte(pDat, off, size, xx.disposal_list[m]);
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.capital);
			// Clearing xx and _c only drops these local references; the caller's query object is
			// not affected.
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// The reply carries a single success byte, so a valid buffer gives up one byte here.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_disposal_character_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			disposal_character_R rep = null;
			try {
				rep = new disposal_character_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				// ok turns true only after every read has finished; if a read throws, the finally
				// block clears rep and the exception still leaves the method.
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Same byte layout as the character disposal request: user_id, ticket_id, num, num strings
		/// from disposal_list, then capital.
		/// </summary>
		static public int gameConnect_disposal_ship_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			disposal_ship_Q xx = (disposal_ship_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, xx.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.num);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_string2byte(pDat, off, size, xx.disposal_list[m]);
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.capital);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// Reads only the one-byte success field, like the character disposal reply.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_disposal_ship_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			disposal_ship_R rep = null;
			try {
				rep = new disposal_ship_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Same layout as the other disposal requests; only the concrete query type differs, so a
		/// mismatched object fails at the cast.
		/// </summary>
		static public int gameConnect_disposal_option_part_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			disposal_option_part_Q xx = (disposal_option_part_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, xx.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.num);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_string2byte(pDat, off, size, xx.disposal_list[m]);
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.capital);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// One-byte success reply, decoded the same way as the other disposal replies.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_disposal_option_part_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			disposal_option_part_R rep = null;
			try {
				rep = new disposal_option_part_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Same layout as the other disposal requests, ending with capital after the num list
		/// entries.
		/// </summary>
		static public int gameConnect_disposal_item_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			disposal_item_Q xx = (disposal_item_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, xx.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.num);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_string2byte(pDat, off, size, xx.disposal_list[m]);
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.capital);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// One-byte success reply.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_disposal_item_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			disposal_item_R rep = null;
			try {
				rep = new disposal_item_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Only user_id is sent; no ticket_id is written for this query.
		/// </summary>
		static public int gameConnect_load_all_stage_state_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			load_all_stage_state_Q xx = (load_all_stage_state_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// Reads success, a two-byte count, then for each entry a four-byte length, that many
		/// string bytes and one flag byte.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_load_all_stage_state_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			int len;
			load_all_stage_state_R rep = null;
			try {
				rep = new load_all_stage_state_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				// The count here is read as a short, unlike the four-byte counts in the master
				// data replies, so this width must match what the peer writes.
				rep.num = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
				// Must run before the loop, which writes stage_save_array[m] for each m below num.
				rep.make_stage_save_array(rep.num);
				for (int m = 0; m < rep.num; m++){
					// Worked example: num = 2 with stage ids of length 3 and 0 uses 3 header
					// bytes, then 4 + 3 + 1 and 4 + 0 + 1, for 16 bytes in all.
					len  = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					// With len zero or negative, no string bytes are consumed and stage_id keeps
					// whatever value the entry already had.
					if (len > 0) {rep.stage_save_array[m].stage_id = GameConnectUtil.mekeString(pDat,off,len); off += len;}
					rep.stage_save_array[m].stage_free_flag = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				}
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Writes user_id, ticket_id and the integer number, in that order.
		/// </summary>
		static public int gameConnect_tutorial_process_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			tutorial_process_Q xx = (tutorial_process_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, xx.ticket_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.number);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// The reply is only the one-byte success field.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_tutorial_process_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			tutorial_process_R rep = null;
			try {
				rep = new tutorial_process_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// flag goes out through the byte encoder, so only its one-byte form follows user_id and
		/// ticket_id.
		/// </summary>
		static public int gameConnect_tutorial_end_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			tutorial_end_Q xx = (tutorial_end_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, xx.ticket_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, xx.flag);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// One-byte success reply.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_tutorial_end_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			tutorial_end_R rep = null;
			try {
				rep = new tutorial_end_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Same three fields as the plain tutorial end request: user_id, ticket_id and a one-byte
		/// flag.
		/// </summary>
		static public int gameConnect_tutorial_end_colosseum_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			tutorial_end_colosseum_Q xx = (tutorial_end_colosseum_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, xx.ticket_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, xx.flag);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// One-byte success reply.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_tutorial_end_colosseum_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			tutorial_end_colosseum_R rep = null;
			try {
				rep = new tutorial_end_colosseum_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Sends only user_id.
		/// </summary>
		static public int gameConnect_get_tutorial_end_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			get_tutorial_end_Q xx = (get_tutorial_end_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// Reads two bytes: success, then flag.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_tutorial_end_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			get_tutorial_end_R rep = null;
			try {
				rep = new get_tutorial_end_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				// flag is read whatever the success value is, so the peer must send both bytes.
				rep.flag = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Sends only user_id, like the plain tutorial end query.
		/// </summary>
		static public int gameConnect_get_tutorial_end_colosseum_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			get_tutorial_end_colosseum_Q xx = (get_tutorial_end_colosseum_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// Two one-byte fields, success then flag, in the same layout as the plain tutorial end
		/// reply.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_tutorial_end_colosseum_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			get_tutorial_end_colosseum_R rep = null;
			try {
				rep = new get_tutorial_end_colosseum_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				rep.flag = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Writes user_id, ticket_id and a short count. It then writes three parallel arrays, each
		/// as its own run of num entries rather than interleaved per item.
		/// </summary>
		static public int gameConnect_save_ms_lock_flag_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			save_ms_lock_flag_Q xx = (save_ms_lock_flag_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, xx.ticket_id);
			// The count is encoded with the short encoder here, while the disposal requests use
			// the int encoder for num.
			off += GameConnectUtil.e_short2byte(pDat, off, size, xx.num);
			// Worked example: num = 2 gives user_item_id_array[0] and [1], then
			// appli_item_id_array[0] and [1], then flag_array[0] and [1]. All three arrays must
			// hold at least num entries.
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_string2byte(pDat, off, size, xx.user_item_id_array[m]);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_int2byte(pDat, off, size, xx.appli_item_id_array[m]);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_byte2byte(pDat, off, size, xx.flag_array[m]);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// One-byte success reply.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_save_ms_lock_flag_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			save_ms_lock_flag_R rep = null;
			try {
				rep = new save_ms_lock_flag_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Same layout as the previous lock flag request: user_id, ticket_id, short count, then all
		/// strings, all ints and all flag bytes.
		/// </summary>
		static public int gameConnect_save_ws_lock_flag_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			save_ws_lock_flag_Q xx = (save_ws_lock_flag_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, xx.ticket_id);
			off += GameConnectUtil.e_short2byte(pDat, off, size, xx.num);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_string2byte(pDat, off, size, xx.user_item_id_array[m]);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_int2byte(pDat, off, size, xx.appli_item_id_array[m]);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_byte2byte(pDat, off, size, xx.flag_array[m]);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// One-byte success reply.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_save_ws_lock_flag_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			save_ws_lock_flag_R rep = null;
			try {
				rep = new save_ws_lock_flag_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Same three-run layout as the other lock flag requests; only the concrete query type
		/// differs.
		/// </summary>
		static public int gameConnect_save_character_lock_flag_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			save_character_lock_flag_Q xx = (save_character_lock_flag_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, xx.ticket_id);
			off += GameConnectUtil.e_short2byte(pDat, off, size, xx.num);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_string2byte(pDat, off, size, xx.user_item_id_array[m]);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_int2byte(pDat, off, size, xx.appli_item_id_array[m]);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_byte2byte(pDat, off, size, xx.flag_array[m]);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// One-byte success reply.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_save_character_lock_flag_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			save_character_lock_flag_R rep = null;
			try {
				rep = new save_character_lock_flag_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Sends no user_id or ticket_id, only the count followed by num integer ids from id_array.
		/// </summary>
		static public int gameConnect_get_master_unit_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			get_master_unit_Q xx = (get_master_unit_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.num);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_int2byte(pDat, off, size, xx.id_array[m]);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// Reads success, a four-byte count, then num unit records in a fixed field order.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_master_unit_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			int len;
			get_master_unit_R rep = null;
			try {
				rep = new get_master_unit_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				rep.num = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
				// Must run before the loop, which fills unit_master[m] for each m below num.
				rep.make_unit_master(rep.num);
				for (int m = 0; m < rep.num; m++){
					rep.unit_master[m].appli_item_id = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].series = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					// Each string is a four-byte length followed by that many bytes. A length of
					// zero or less skips the string and leaves the field untouched.
					len  = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					if (len > 0) {rep.unit_master[m].name = GameConnectUtil.mekeString(pDat,off,len); off += len;}
					rep.unit_master[m].disposal_price = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].rarity = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.unit_master[m].lasting = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					len  = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					if (len > 0) {rep.unit_master[m].weapon_name = GameConnectUtil.mekeString(pDat,off,len); off += len;}
					// Fixed-width fields in a unit record total 74 bytes, so a record whose name
					// is 6 bytes and whose weapon_name is empty takes 80 bytes.
					rep.unit_master[m].weapon_range = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.unit_master[m].weapon_category = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					// weapon_effect is four bytes here but two bytes in ship records, so the two
					// record layouts cannot be swapped.
					rep.unit_master[m].weapon_effect = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].weapon_hit = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.unit_master[m].wake = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.unit_master[m].hp = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].weapon_power = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.unit_master[m].defense = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.unit_master[m].response = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.unit_master[m].speed = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					// cost is a single byte for units but two bytes for ships.
					rep.unit_master[m].cost = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.unit_master[m].rightness = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.unit_master[m].ability1 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].ability2 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].ability3 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].ability4 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].ability5 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].size = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.unit_master[m].reference_id = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].suicide_id = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.unit_master[m].crash_effect = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
				}
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Same request layout as the unit lookup: the count, then num integer ids.
		/// </summary>
		static public int gameConnect_get_master_ship_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			get_master_ship_Q xx = (get_master_ship_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.num);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_int2byte(pDat, off, size, xx.id_array[m]);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// Reads success, a four-byte count, then num ship records, which carry more fields than
		/// unit records.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_master_ship_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			int len;
			get_master_ship_R rep = null;
			try {
				rep = new get_master_ship_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				rep.num = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
				// Must run before the loop, which fills ship_master[m] for each m below num.
				rep.make_ship_master(rep.num);
				for (int m = 0; m < rep.num; m++){
					rep.ship_master[m].appli_item_id = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.ship_master[m].series = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					len  = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					if (len > 0) {rep.ship_master[m].name = GameConnectUtil.mekeString(pDat,off,len); off += len;}
					rep.ship_master[m].disposal_price = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.ship_master[m].rarity = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.ship_master[m].lasting = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					len  = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					if (len > 0) {rep.ship_master[m].weapon_name = GameConnectUtil.mekeString(pDat,off,len); off += len;}
					rep.ship_master[m].weapon_range = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.ship_master[m].weapon_category = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					// Two-byte weapon_effect, unlike the four-byte one in unit records.
					rep.ship_master[m].weapon_effect = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.ship_master[m].weapon_hit = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.ship_master[m].wake = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.ship_master[m].hp = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.ship_master[m].weapon_power = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.ship_master[m].defense = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.ship_master[m].response = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.ship_master[m].speed = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					// cost takes two bytes and is followed by deployment, a field unit records do
					// not have.
					rep.ship_master[m].cost = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.ship_master[m].deployment = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.ship_master[m].rightness = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.ship_master[m].ability1 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.ship_master[m].ability2 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.ship_master[m].ability3 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					// Three level and id pairs are read alternately, one byte then four bytes
					// each.
					rep.ship_master[m].develop_lv1 = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.ship_master[m].develop_id1 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.ship_master[m].develop_lv2 = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.ship_master[m].develop_id2 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.ship_master[m].develop_lv3 = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.ship_master[m].develop_id3 = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					// Fixed-width fields in a ship record total 84 bytes, plus the lengths of name
					// and weapon_name.
					rep.ship_master[m].size = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.ship_master[m].reference_id = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.ship_master[m].suicide_id = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.ship_master[m].crash_effect = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					// Three one-byte fields end each ship record; the next record's appli_item_id
					// starts right after leader_sub_seat.
					rep.ship_master[m].subcrew_num = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.ship_master[m].leader_num = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.ship_master[m].leader_sub_seat = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				}
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Same request layout as the unit and ship lookups: the count, then num integer ids.
		/// </summary>
		static public int gameConnect_get_master_character_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			get_master_character_Q xx = (get_master_character_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.num);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_int2byte(pDat, off, size, xx.id_array[m]);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// Reads success, a four-byte count, then num character records, each with one
		/// length-prefixed name.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_master_character_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			int len;
			get_master_character_R rep = null;
			try {
				rep = new get_master_character_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				rep.num = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
				// Must run before the loop, which fills character_master[m] for each m below num.
				rep.make_character_master(rep.num);
				for (int m = 0; m < rep.num; m++){
					rep.character_master[m].appli_item_id = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.character_master[m].series = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					len  = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					if (len > 0) {rep.character_master[m].name = GameConnectUtil.mekeString(pDat,off,len); off += len;}
					rep.character_master[m].disposal_price = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.character_master[m].rarity = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.character_master[m].lasting = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					// In place of the weapon fields, character records hold three two-byte power
					// values.
					rep.character_master[m].short_power = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.character_master[m].middle_power = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.character_master[m].long_power = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.character_master[m].defense = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.character_master[m].response = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.character_master[m].wake = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.character_master[m].cost = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.character_master[m].growth_type = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.character_master[m].growth_rate = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.character_master[m].wake_growth = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.character_master[m].skill = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					rep.character_master[m].subskill = GameConnectUtil.d_byte2short(pDat,off,size); off += 2;
					// A character record holds 35 fixed bytes plus its name length, so a 4-byte
					// name gives 39 bytes per record.
					rep.character_master[m].sub_cost = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				}
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
		/// <summary>
		/// Same request layout as the other master lookups: the count, then num integer ids.
		/// </summary>
		static public int gameConnect_get_master_option_part_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			get_master_option_part_Q xx = (get_master_option_part_Q)(object)_c;
			off += GameConnectUtil.e_int2byte(pDat, off, size, xx.num);
			for (int m = 0; m < xx.num; m++)
				off += GameConnectUtil.e_int2byte(pDat, off, size, xx.id_array[m]);
			xx = null;
			_c = null;
			return off;
		}

		/// <summary>
		/// Reads success, a four-byte count, then num option part records, each with two
		/// length-prefixed strings.
		/// </summary>
		static public GameConnect.GssProtocolBase gameConnect_get_master_option_part_Response(byte[] pDat, int off, int size)
		{
			bool ok = false;
			int len;
			get_master_option_part_R rep = null;
			try {
				rep = new get_master_option_part_R();
				rep.success = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				rep.num = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
				// Must run before the loop, which fills option_part_master[m] for each m below
				// num.
				rep.make_option_part_master(rep.num);
				for (int m = 0; m < rep.num; m++){
					rep.option_part_master[m].appli_item_id = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					len  = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					if (len > 0) {rep.option_part_master[m].name = GameConnectUtil.mekeString(pDat,off,len); off += len;}
					// description has its own length prefix, read straight after name, so an empty
					// name still leaves four description length bytes to read next.
					len  = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					if (len > 0) {rep.option_part_master[m].description = GameConnectUtil.mekeString(pDat,off,len); off += len;}
					rep.option_part_master[m].trade_flag = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.option_part_master[m].disposal_price = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					rep.option_part_master[m].destruction = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
					rep.option_part_master[m].exp = GameConnectUtil.d_byte2int(pDat,off,size); off += 4;
					// Each option part record has 23 fixed bytes plus the name and description
					// lengths, so strings of 5 and 10 bytes give 38 bytes.
					rep.option_part_master[m].limitbreak = GameConnectUtil.d_byte2byte(pDat,off,size); off += 1;
				}
				ok = true;
			}finally {
				if (!ok) rep = null;
			}
			return rep;
		}
	}
}
