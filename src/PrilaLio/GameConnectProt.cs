/*
 * Encodes request messages into a byte buffer and decodes response messages from one, with one
 * pair of static methods per message type. Each Request method casts the generic protocol object
 * to its concrete _Q type, writes its fields in a fixed order through the GameConnectUtil e_
 * helpers, and returns the offset just past the last byte written. Each Response method builds the
 * matching _R object and reads fields back in a fixed order. It advances off by 1, 2 or 4 bytes
 * for byte, short and int reads, and for strings by a 4-byte length plus that many bytes. The
 * order of the statements is the wire format, so adding, removing or reordering a read or write
 * shifts every later field. Counted arrays are sized by a count read just before them, while
 * fixed-count sections index arrays that must already exist on the result object.
 */
using System;
using UnityEngine;

namespace PrilaLio
{
	public partial class GameConnectProt: MonoBehaviour
	{
		/// <summary>
		/// Writes current_version and then os_type, starting at off. Each e_ helper returns the
		/// number of bytes it wrote, so off accumulates to the end of the message, and that end
		/// offset is returned for the caller to continue from. If _c is not an app_version_check_Q,
		/// the cast throws InvalidCastException before anything is written.
		/// </summary>
		public static int gameConnect_app_version_check_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			app_version_check_Q c = (app_version_check_Q)_c;

			off += GameConnectUtil.e_string2byte(pDat, off, size, c.current_version);
			off += GameConnectUtil.e_byte2byte(pDat, off, size,   c.os_type);

			// Clearing c and _c affects only these local variables; the caller's object and the
			// bytes already written are unchanged.
			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// Reads a one-byte version_flag and then a length-prefixed app_version. Example: a flag
		/// byte, a length of 5 and five string bytes move off by 1, then 4, then 5, ending 10 bytes
		/// past the start.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_app_version_check_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			int str_len;
			app_version_check_R retval = null;

			// Every Response method uses this pattern. If the body does not reach success = true,
			// the finally block nulls the local retval. There is no catch, so an exception from a
			// read still propagates to the caller and the return statement is not reached on that
			// path.
			try {
				retval = new app_version_check_R();

				retval.version_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				// Every string field uses this rule: a length of zero or less leaves the field at
				// its default, and only the 4 prefix bytes are consumed.
				if (str_len > 0) {
					retval.app_version = GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Writes only current_version, as a string, and returns the offset after it.
		/// </summary>
		public static int gameConnect_resource_version_check_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			resource_version_check_Q c = (resource_version_check_Q)_c;

			off += GameConnectUtil.e_string2byte(pDat, off, size, c.current_version);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// Reads a one-byte count, a length-prefixed url_list, and then that many length-prefixed
		/// version strings.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_resource_version_check_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			int str_len;
			resource_version_check_R retval = null;

			try {
				retval = new resource_version_check_R();

				// num is read before the list so that it can size version_list; here it occupies a
				// single byte on the wire.
				retval.num = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (str_len > 0) {
					retval.url_list = GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}

				// make_version_list must run before the loop, because the loop assigns
				// version_list[_i] by index. Example: with num 2 and versions of 3 and 0 bytes,
				// the loop consumes 4+3 bytes and then 4 bytes after url_list.
				retval.make_version_list(retval.num);
				for (int _i = 0; _i < retval.num; _i++) {
					str_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (str_len > 0) {
						// An entry whose length is zero or less keeps its default value, but the
						// loop still moves on to the next index.
						retval.version_list[_i] = GameConnectUtil.mekeString(pDat, off, str_len);
						off += str_len;
					}
				}

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Has the same shape as the resource request: a single current_version string.
		/// </summary>
		public static int gameConnect_data_version_check_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			data_version_check_Q c = (data_version_check_Q)_c;

			off += GameConnectUtil.e_string2byte(pDat, off, size, c.current_version);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// Uses the same layout as the app version response: a one-byte version_flag followed by a
		/// length-prefixed latest_version.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_data_version_check_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			int str_len;
			data_version_check_R retval = null;

			try {
				retval = new data_version_check_R();

				retval.version_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (str_len > 0) {
					retval.latest_version = GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// The request body is the single byte held in dummy, written with e_byte2byte.
		/// </summary>
		public static int gameConnect_server_information_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			server_information_Q c = (server_information_Q)_c;

			off += GameConnectUtil.e_byte2byte(pDat, off, size, c.dummy);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// Reads flag (1 byte), string_num (4 bytes) and then one length-prefixed information
		/// string. With an empty string this consumes 9 bytes.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_server_information_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			int str_len;
			server_information_R retval = null;

			try {
				retval = new server_information_R();

				retval.flag = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				// string_num is stored as read; it does not drive a loop here, and only one string
				// follows it.
				retval.string_num = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;

				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (str_len > 0) {
					retval.information = GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Writes term_id as a string and then os_type as a byte, in that order.
		/// </summary>
		public static int gameConnect_term_id_check_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			term_id_check_Q c = (term_id_check_Q)_c;

			off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size,   c.os_type);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// The whole response is one 4-byte user_id, so off ends exactly 4 bytes past its start.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_term_id_check_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			term_id_check_R retval = null;

			try {
				retval = new term_id_check_R();

				retval.user_id = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Writes two ints, user_id and then invitation_id, followed by the ticket_id string. The
		/// two int fields take 8 bytes before the string begins.
		/// </summary>
		public static int gameConnect_invitation_code_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			invitation_code_Q c = (invitation_code_Q)_c;

			off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, c.invitation_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// Reads one byte into dummy. The response carries nothing else.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_invitation_code_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			invitation_code_R retval = null;

			try {
				retval = new invitation_code_R();

				retval.dummy = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Writes five fields in this order: user_id int, password string, term_id string, os_type
		/// byte and sec_id string. The takeover request below writes the same layout.
		/// </summary>
		public static int gameConnect_user_login_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			user_login_Q c = (user_login_Q)_c;

			off += GameConnectUtil.e_int2byte(pDat, off, size,    c.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.password);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size,   c.os_type);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.sec_id);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// Reads os_check_flag (1 byte) and then money (4 bytes), 5 bytes in total.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_user_login_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			user_login_R retval = null;

			try {
				retval = new user_login_R();

				retval.os_check_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				retval.money = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Writes user_id, term_id, os_type and ticket_id. Compared with the login request, it has
		/// no password and ends with ticket_id instead of sec_id.
		/// </summary>
		public static int gameConnect_user_login_check_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			user_login_check_Q c = (user_login_check_Q)_c;

			off += GameConnectUtil.e_int2byte(pDat, off, size,    c.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size,   c.os_type);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// Reads a single one-byte flag.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_user_login_check_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			user_login_check_R retval = null;

			try {
				retval = new user_login_check_R();

				retval.flag = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Writes nick_name, password, term_id and then os_type. No user_id is sent, unlike the
		/// login requests.
		/// </summary>
		public static int gameConnect_user_entry_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			user_entry_Q c = (user_entry_Q)_c;

			off += GameConnectUtil.e_string2byte(pDat, off, size, c.nick_name);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.password);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size,   c.os_type);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// Reads a 4-byte user_id followed by a length-prefixed sec_id. The user_login request
		/// sends the same two kinds of field as int and string.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_user_entry_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			int str_len;
			user_entry_R retval = null;

			try {
				retval = new user_entry_R();

				retval.user_id = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;

				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (str_len > 0) {
					retval.sec_id = GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Writes user_id as an int followed by the ticket_id string.
		/// </summary>
		public static int gameConnect_update_login_bonus_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			update_login_bonus_Q c = (update_login_bonus_Q)_c;

			off += GameConnectUtil.e_int2byte(pDat, off, size,    c.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// Reads five single bytes (success, flag, pattern, bonus_num, get_bonus_num), exactly one
		/// bonus item, then bonus_year and bonus_month strings and a final bonus_base_time byte.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_update_login_bonus_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			int str_len;
			update_login_bonus_R retval = null;

			try {
				retval = new update_login_bonus_R();

				retval.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				retval.flag = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				retval.pattern = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				retval.bonus_num = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				retval.get_bonus_num = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				// The loop runs exactly once and is not driven by bonus_num or get_bonus_num. No
				// make_ call comes before it, so bonus_item_array must already hold element 0 for
				// these assignments to succeed. With all three strings empty, one item consumes
				// 4+1+4+2+4+4+4+4+1 = 28 bytes.
				for (int _i = 0; _i < 1; _i++) {
					str_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (str_len > 0) {
						retval.bonus_item_array[_i].id = GameConnectUtil.mekeString(pDat, off, str_len);
						off += str_len;
					}

					retval.bonus_item_array[_i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;

					retval.bonus_item_array[_i].card_id = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;

					// lv is a 2-byte short, unlike the 4-byte card_id, exp and value around it;
					// changing any width here shifts the time, text and level_cap reads that
					// follow.
					retval.bonus_item_array[_i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;

					retval.bonus_item_array[_i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;

					retval.bonus_item_array[_i].value = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;

					str_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (str_len > 0) {
						retval.bonus_item_array[_i].time = GameConnectUtil.mekeString(pDat, off, str_len);
						off += str_len;
					}

					str_len = GameConnectUtil.d_byte2int(pDat, off, size);
					off += 4;
					if (str_len > 0) {
						retval.bonus_item_array[_i].text = GameConnectUtil.mekeString(pDat, off, str_len);
						off += str_len;
					}

					retval.bonus_item_array[_i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;
				}

				// These trailing fields come after the item, so their offsets depend on the
				// lengths of the item's id, time and text strings.
				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (str_len > 0) {
					retval.bonus_year = GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}

				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (str_len > 0) {
					retval.bonus_month = GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}

				retval.bonus_base_time = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Sends only the 4-byte user_id.
		/// </summary>
		public static int gameConnect_get_time_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			get_time_Q c = (get_time_Q)_c;

			off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// The response is one length-prefixed time string. An empty time consumes just the 4
		/// length bytes.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_time_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			int str_len;
			get_time_R retval = null;

			try {
				retval = new get_time_R();

				str_len = GameConnectUtil.d_byte2int(pDat, off, size);
				off += 4;
				if (str_len > 0) {
					retval.time = GameConnectUtil.mekeString(pDat, off, str_len);
					off += str_len;
				}

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// The byte layout is identical to user_login: user_id, password, term_id, os_type and
		/// sec_id.
		/// </summary>
		public static int gameConnect_user_takeover_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			user_takeover_Q c = (user_takeover_Q)_c;

			off += GameConnectUtil.e_int2byte(pDat, off, size,    c.user_id);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.password);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size,   c.os_type);
			off += GameConnectUtil.e_string2byte(pDat, off, size, c.sec_id);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// Reads one byte into dummy.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_user_takeover_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			user_takeover_R retval = null;

			try {
				retval = new user_takeover_R();

				retval.dummy = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Sends only the 4-byte user_id.
		/// </summary>
		public static int gameConnect_load_save_data_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			load_save_data_Q c = (load_save_data_Q)_c;

			off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);

			c = null;
			_c = null;

			return off;
		}

		/// <summary>
		/// After a one-byte success value, this decodes one save record. The record holds a player
		/// block, four counted lists (units, ships, characters, option parts), a counted pair of
		/// item arrays and three fixed force entries, in that order. Every later offset depends on
		/// all earlier counts and string lengths, so a wrong width anywhere shifts everything after
		/// it.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_load_save_data_Response(
			Byte[] pDat, int off, int size)
		{
			bool success = false;
			int str_len;
			load_save_data_R retval = null;

			try {
				retval = new load_save_data_R();

				retval.success = GameConnectUtil.d_byte2byte(pDat, off, size);
				off++;

				// Both outer loops run exactly once, so save_data[0] and its player_data[0] must
				// already exist on the new result. Only the inner counted lists are allocated
				// here.
				for (int _i = 0; _i < 1; _i++) {
					for (int _j = 0; _j < 1; _j++) {
						// The player block has 24 fields. With its three strings (player_name,
						// en_end_time, operator_item_id) empty, it consumes 73 bytes.
						retval.save_data[_i].player_data[_j].player_id = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].player_data[_j].player_name = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						retval.save_data[_i].player_data[_j].bases_level = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].player_data[_j].bases_exp = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].player_data[_j].bases_next_exp = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].player_data[_j].action_en = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].player_data[_j].capital = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].player_data[_j].money = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].player_data[_j].colosseum_ticket = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].player_data[_j].free_ticket = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].player_data[_j].gold_ticket = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].player_data[_j].design_num = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].player_data[_j].guild_id = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].player_data[_j].colosseum_level = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].player_data[_j].colosseum_exp = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].player_data[_j].colosseum_win = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].player_data[_j].gj_point = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].player_data[_j].en_end_time = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						retval.save_data[_i].player_data[_j].free_fm_ticket = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].player_data[_j].paid_fm_ticket = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].player_data[_j].background_id = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].player_data[_j].operator_id = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].player_data[_j].operator_item_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						retval.save_data[_i].player_data[_j].platinum_ticket = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;
					}

					// The unit count is a 2-byte short read right before the list, and
					// make_unit_save_array sizes the array from it. This ordering must hold,
					// because the loop writes into the array by index. A count of zero allocates
					// with zero and skips the loop.
					retval.save_data[_i].unit_num = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;

					retval.save_data[_i].make_unit_save_array(retval.save_data[_i].unit_num);
					// Each unit record with an empty user_item_id takes 4+4+2+1+4+1+1+1+1+2 = 21
					// bytes, so 3 units take 63 bytes.
					for (int _j = 0; _j < retval.save_data[_i].unit_num; _j++) {
						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].unit_save_array[_j].user_item_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						retval.save_data[_i].unit_save_array[_j].unit_id = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].unit_save_array[_j].unit_level = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].unit_save_array[_j].unit_lasting = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].unit_save_array[_j].unit_exp = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].unit_save_array[_j].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].unit_save_array[_j].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].unit_save_array[_j].develop_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].unit_save_array[_j].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].unit_save_array[_j].status = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;
					}

					// Ships follow the unit list and use the same field widths as units, 21 bytes
					// per record with an empty id.
					retval.save_data[_i].ship_num = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;

					retval.save_data[_i].make_battle_ship_save_array(retval.save_data[_i].ship_num);
					for (int _j = 0; _j < retval.save_data[_i].ship_num; _j++) {
						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].battle_ship_save_array[_j].user_item_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						retval.save_data[_i].battle_ship_save_array[_j].battle_ship_id = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].battle_ship_save_array[_j].battle_ship_level = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].battle_ship_save_array[_j].battle_ship_lasting = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].battle_ship_save_array[_j].battle_ship_exp = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].battle_ship_save_array[_j].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].battle_ship_save_array[_j].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].battle_ship_save_array[_j].develop_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].battle_ship_save_array[_j].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].battle_ship_save_array[_j].status = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;
					}

					// Character records have no develop_flag, so each one is 20 bytes with an
					// empty id, one byte shorter than a unit or ship.
					retval.save_data[_i].character_num = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;

					retval.save_data[_i].make_character_save_array(retval.save_data[_i].character_num);
					for (int _j = 0; _j < retval.save_data[_i].character_num; _j++) {
						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].character_save_array[_j].user_item_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						retval.save_data[_i].character_save_array[_j].character_id = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].character_save_array[_j].character_level = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;

						retval.save_data[_i].character_save_array[_j].character_lasting = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].character_save_array[_j].character_exp = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].character_save_array[_j].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].character_save_array[_j].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].character_save_array[_j].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].character_save_array[_j].status = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;
					}

					// Option part records carry only an id, option_part_id, lasting, new_flag and
					// status: 12 bytes each with an empty id.
					retval.save_data[_i].option_part_num = GameConnectUtil.d_byte2short(pDat, off, size);
					off += 2;

					retval.save_data[_i].make_option_part_save_array(retval.save_data[_i].option_part_num);
					for (int _j = 0; _j < retval.save_data[_i].option_part_num; _j++) {
						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].option_part_save_array[_j].user_item_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						retval.save_data[_i].option_part_save_array[_j].option_part_id = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;

						retval.save_data[_i].option_part_save_array[_j].option_part_lasting = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].option_part_save_array[_j].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						retval.save_data[_i].option_part_save_array[_j].status = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;
					}

					// Unlike the other counts, which are shorts, item_save_num is read as one
					// byte. It sizes two parallel arrays.
					retval.save_data[_i].item_save_num = GameConnectUtil.d_byte2byte(pDat, off, size);
					off++;

					// All of the 4-byte app ids come first, then all of the 2-byte values, rather
					// than interleaved pairs. For a count of 3 this consumes 12 and then 6 bytes
					// after the count byte.
					retval.save_data[_i].make_item_save_app_id_array(retval.save_data[_i].item_save_num);
					for (int _j = 0; _j < retval.save_data[_i].item_save_num; _j++) {
						retval.save_data[_i].item_save_app_id_array[_j] = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
					}

					retval.save_data[_i].make_item_save_array(retval.save_data[_i].item_save_num);
					for (int _j = 0; _j < retval.save_data[_i].item_save_num; _j++) {
						retval.save_data[_i].item_save_array[_j] = GameConnectUtil.d_byte2short(pDat, off, size);
						off += 2;
					}

					// Exactly three force entries are read, each with 6 unit, 15 character and 6
					// option part ids, then six single strings, a force_index byte and force_id.
					// force_data must already hold 3 entries whose inner arrays have at least 6,
					// 15 and 6 slots. With every string empty, each entry is 34 length prefixes
					// plus 1 byte, which is 137 bytes, so 411 bytes for all three.
					for (int _j = 0; _j < 3; _j++) {
						for (int _k = 0; _k < 6; _k++) {
							str_len = GameConnectUtil.d_byte2int(pDat, off, size);
							off += 4;
							if (str_len > 0) {
								retval.save_data[_i].force_data[_j].unit_user_item_ids[_k] = GameConnectUtil.mekeString(pDat, off, str_len);
								off += str_len;
							}
						}

						for (int _k = 0; _k < 15; _k++) {
							str_len = GameConnectUtil.d_byte2int(pDat, off, size);
							off += 4;
							if (str_len > 0) {
								retval.save_data[_i].force_data[_j].character_user_item_ids[_k] = GameConnectUtil.mekeString(pDat, off, str_len);
								off += str_len;
							}
						}

						for (int _k = 0; _k < 6; _k++) {
							str_len = GameConnectUtil.d_byte2int(pDat, off, size);
							off += 4;
							if (str_len > 0) {
								retval.save_data[_i].force_data[_j].option_part_user_item_ids[_k] = GameConnectUtil.mekeString(pDat, off, str_len);
								off += str_len;
							}
						}

						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].force_data[_j].ship_user_item_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].force_data[_j].ship_character_user_item_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].force_data[_j].ship_option_part_user_item_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].force_data[_j].leader_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].force_data[_j].leader_character_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].force_data[_j].leader_option_part = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}

						// force_index sits between leader_option_part and force_id; it is the only
						// non-string field in a force entry.
						retval.save_data[_i].force_data[_j].force_index = GameConnectUtil.d_byte2byte(pDat, off, size);
						off++;

						str_len = GameConnectUtil.d_byte2int(pDat, off, size);
						off += 4;
						if (str_len > 0) {
							retval.save_data[_i].force_data[_j].force_id = GameConnectUtil.mekeString(pDat, off, str_len);
							off += str_len;
						}
					}
				}

				success = true;
			} finally {
				if (!success) {
					retval = null;
				}
			}

			return retval;
		}

		/// <summary>
		/// Sends only the 4-byte user_id. As with every Request method, it returns off advanced
		/// past what was written.
		/// </summary>
		public static int gameConnect_load_user_info_Request(
		Byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
		{
			load_user_info_Q c = (load_user_info_Q)_c;

			off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);

			c = null;
			_c = null;

			return off;
		}
	}
}
