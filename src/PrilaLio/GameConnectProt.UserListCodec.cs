/*
 * Encodes requests into, and decodes responses from, a byte buffer for a set of player-data
 * messages: user info, owned units, ships, characters, option parts, items, force setups and
 * disposal. Each request encoder casts the shared GssProtocolBase to its concrete query type,
 * writes fields at an advancing offset through GameConnectUtil e_* helpers, and returns the offset
 * just past the last byte written. Each response decoder walks the buffer in a fixed field order
 * and fills a new response object: one byte for success, then a short count and that many records
 * where the message is a list. Strings on the wire are a four-byte length followed by that many
 * bytes. Encoder and decoder layouts for the same message must stay in step field by field,
 * because nothing in the data marks where one field ends.
 */
using UnityEngine;
using PrilaLio.GameConnect;

namespace PrilaLio {
public partial class GameConnectProt : MonoBehaviour {

///////////////////////////////////////////////////////////////////////////////////////
    //  ゲームに入る情報取得
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_user_info_Response( byte[] pDat, int off, int size ) {
		// Set to true only after the last field is read, so the finally block can tell a complete
		// decode from one cut short by an exception.
		var _c = false;
		// Holds each string's length prefix just long enough to decide whether to read the string
		// and how far to move the offset.
		int n;
		load_user_info_R response = null;
		try {
			response = new load_user_info_R();
			// The success flag is always the first byte of every response in this file, so off
			// moves by exactly 1 before any payload field is read.
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			// The loop runs exactly once and decodes only info[0]; info is indexed without being
			// allocated here, so a new load_user_info_R must already provide an element at index
			// 0.
			for( int i=0; i < 1; i++ ) {
				response.info[i].player_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// Length-prefixed string: four bytes give the byte count n, and the text follows.
				// With every string empty, the whole message is 74 bytes: 1 for success, 61 for
				// the numeric fields and 12 for the three length prefixes.
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// For a length of zero or less, only the four prefix bytes are consumed and
				// player_name keeps whatever value the constructor gave it.
				if( n > 0 ) {
					// mekeString is given n as its bound rather than size. off then moves by n, so
					// the next field starts right after the text; for example, a name of 6 bytes
					// moves off by 4 + 6 = 10 in total.
					response.info[i].player_name = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// Field widths follow the reader used: d_byte2byte takes 1 byte, d_byte2short 2
				// and d_byte2int 4. Each off increment must match its reader, or every later field
				// shifts.
				response.info[i].bases_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.info[i].bases_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.info[i].bases_next_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.info[i].action_en = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.info[i].capital = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.info[i].money = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.info[i].colosseum_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.info[i].free_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.info[i].gold_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.info[i].design_num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.info[i].guild_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.info[i].colosseum_level = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.info[i].colosseum_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.info[i].colosseum_win = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// gj_point is a single byte, in contrast to the four-byte colosseum fields just
				// before it.
				response.info[i].gj_point = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					// Second of the three strings in this record; it follows the same rule that a
					// non-positive length leaves the field unset.
					response.info[i].en_end_time = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				response.info[i].free_fm_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.info[i].paid_fm_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.info[i].background_id = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.info[i].operator_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.info[i].operator_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// platinum_ticket is the last field, so after it off points just past the record.
				// This method does not return off, so callers cannot learn from here how many
				// bytes were used.
				response.info[i].platinum_ticket = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}
			// Reached only when no read above threw, which marks the response as fully decoded.
			_c = true;
		} finally {
			// There is no catch, so an exception from a read still propagates to the caller. This
			// line only drops the local reference, and the return below is not reached on that
			// path.
			if( !_c ) { response = null; }
		}
		return response;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
    //  ユニットリスト取得
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_unit_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The cast throws InvalidCastException if the caller passes a query of another type. Each
		// encoder depends on being paired with its own query class.
		load_unit_list_Q request = (load_unit_list_Q)_c;
		// Each e_* helper returns the number of bytes it wrote. Adding that to off keeps the write
		// position moving, so the order of these calls defines the wire layout.
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
	    // num goes out as a two-byte short, the same width the list responses use for their
	    // counts.
	    off += GameConnectUtil.e_short2byte( pDat, off, size, request.num );
		// user_item_ids is handed to e_string2byte in a single call, not element by element. Its
		// encoding here is whatever that helper does for this field's type, unlike the ship,
		// character, option part and item list requests, which loop over num entries.
		off += GameConnectUtil.e_string2byte( pDat, off, size, request.user_item_ids );
		// Clearing these locals has no effect outside the method, because both are parameters or
		// locals passed by value.
		request = null;
		_c = null;
		// The result is an absolute offset, not a length. Starting at off = 10 with a user_id, a
		// count and an empty string, for example, the caller gets back 10 plus the bytes the three
		// helpers report.
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_unit_list_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		int n;
		load_unit_list_R response = null;
		try {
			response = new load_unit_list_R();
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			// The record count is a signed short, so at most 32767 records can be described. A
			// zero or negative count makes the loop below run no times.
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			// The array is sized before the loop so that each unit_array[i] exists before its
			// fields are written. The count passed in is the same one the loop uses.
			response.make_unit_array( response.num );
			for( int i=0; i < response.num; i++ ) {
				// Each unit record is 21 bytes plus the length of its user_item_id. For example,
				// two units with 8-byte ids take 3 + 2 × 29 = 61 bytes after the message start.
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.unit_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				response.unit_array[i].unit_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.unit_array[i].unit_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				// unit_lasting, level_cap and the three flag fields are one byte each; the level
				// and status are two bytes each.
				response.unit_array[i].unit_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.unit_array[i].unit_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.unit_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.unit_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.unit_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.unit_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				// status closes the record, so the next iteration's length prefix starts right
				// after these two bytes.
				response.unit_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}
			// Set only after all num records are read, so a count larger than the buffer holds
			// does not reach this line.
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  宇宙船リスト取得
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_ship_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// This cast fixes the encoder to load_ship_list_Q, following the same pattern as the other
		// list requests.
		load_ship_list_Q request = (load_ship_list_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
	    off += GameConnectUtil.e_short2byte( pDat, off, size, request.num );
		// The loop uses num to index user_item_ids, so the array must have at least num entries or
		// the indexing throws. Each entry becomes its own length-prefixed string.
		for( int i = 0; i < request.num; i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.user_item_ids[i] );
		}
		// These assignments affect only this method's locals; the caller's query object is left as
		// it was.
		request = null;
		_c = null;
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_ship_list_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		int n;
		load_ship_list_R response = null;
		try {
			response = new load_ship_list_R();
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			// Ship responses use the same layout as unit responses with ship field names: a 3-byte
			// header, then records of 21 bytes plus the id length.
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			response.make_ship_array( response.num );
			for( int i=0; i < response.num; i++ ) {
				// A non-positive prefix leaves ship_array[i].user_item_id at its initial value,
				// and off moves by 4 only.
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.ship_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// battle_ship_id is a four-byte int, read right after the id string.
				response.ship_array[i].battle_ship_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.ship_array[i].battle_ship_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.ship_array[i].battle_ship_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.ship_array[i].battle_ship_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.ship_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.ship_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.ship_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.ship_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.ship_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}
			// Marks a complete decode, as in the other decoders.
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  キャラクターリスト取得
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_character_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// Same shape as the ship list request; only the query type differs.
		load_character_list_Q request = (load_character_list_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
	    off += GameConnectUtil.e_short2byte( pDat, off, size, request.num );
		// Writes one length-prefixed string per requested id, using num as the loop bound.
		for( int i = 0; i < request.num; i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.user_item_ids[i] );
		}
		request = null;
		_c = null;
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_character_list_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		int n;
		load_character_list_R response = null;
		try {
			response = new load_character_list_R();
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			// Character records have no develop_flag, so each is 20 bytes plus the id length, one
			// byte shorter than a unit or ship record.
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			response.make_character_array( response.num );
			for( int i=0; i < response.num; i++ ) {
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.character_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// character_id starts right after the variable-length id string, so a wrong string
				// length would misplace it and every later field.
				response.character_array[i].character_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.character_array[i].character_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.character_array[i].character_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.character_array[i].character_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.character_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.character_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				// lock_flag comes right after new_flag here because the develop_flag byte that
				// units and ships carry is absent.
				response.character_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.character_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  ユニット装備リスト取得
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_option_part_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// Same request layout as the other filtered list requests: user_id, a short count, then
		// that many id strings.
		load_option_part_list_Q request = (load_option_part_list_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
	    off += GameConnectUtil.e_short2byte( pDat, off, size, request.num );
		for( int i = 0; i < request.num; i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.user_item_ids[i] );
		}
		request = null;
		_c = null;
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_option_part_list_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		int n;
		load_option_part_list_R response = null;
		try {
			// Option part records are the shortest string-bearing records in this file: 12 bytes
			// plus the id length. They carry no level, exp, cap, develop or lock fields.
			response = new load_option_part_list_R();
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			response.make_option_part_array( response.num );
			for( int i=0; i < response.num; i++ ) {
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.option_part_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// option_part_id is four bytes, followed by single-byte lasting and new_flag
				// fields.
				response.option_part_array[i].option_part_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.option_part_array[i].option_part_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.option_part_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				// status is two bytes and ends the option part record.
				response.option_part_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  アイテムリスト取得
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_item_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The item list request carries the same fields as the other filtered list requests, even
		// though its response holds no id strings.
		load_item_list_Q request = (load_item_list_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
	    off += GameConnectUtil.e_short2byte( pDat, off, size, request.num );
		for( int i = 0; i < request.num; i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.user_item_ids[i] );
		}
		request = null;
		_c = null;
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_item_list_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		load_item_list_R response = null;
		try {
			// Item responses have no strings, so no length variable is declared. Each record is
			// exactly 9 bytes, so three items take 3 + 27 = 30 bytes.
			response = new load_item_list_R();
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			response.make_item_array( response.num );
			for( int i=0; i < response.num; i++ ) {
				// The per-record num is a four-byte int quantity, separate from the two-byte
				// response.num that counts the records.
				response.item_array[i].num = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.item_array[i].item_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				// new_flag is the record's last byte, so the next record starts 9 bytes after the
				// current one.
				response.item_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			}
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  ユニット編成情報取得
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_force_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// This request sends only user_id, four bytes in all.
		load_force_Q request = (load_force_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
		request = null;
		_c = null;
		// Returns the offset four bytes past the one passed in, plus whatever e_int2byte reports
		// beyond that.
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_force_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		int n;
		load_force_R response = null;
		try {
			response = new load_force_R();
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			// The count is the number of force records that follow. Each one holds 34
			// length-prefixed strings and one byte, so an all-empty record is 34 × 4 + 1 = 137
			// bytes.
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			// make_force sizes force before any force[i] is written, and the loop bound is the
			// same value.
			response.make_force( response.num );
			for( int i=0; i < response.num; i++ ) {
				// Exactly 6 unit id slots are read per force. The count is fixed and is not taken
				// from the wire, so the sender must always write all 6.
				for( int cl=0; cl < 6; cl++ ) {
					n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
					if( n > 0 ) {
						// An empty slot keeps the initial value of unit_user_item_ids[cl], so the
						// array must already exist in each force element.
						response.force[i].unit_user_item_ids[cl] = GameConnectUtil.mekeString( pDat, off, n ); off += n;
					}
				}
				// Exactly 15 character id slots follow the unit slots. This count must match the
				// 15 written by the save force request.
				for( int cl=0; cl < 15; cl++ ) {
					n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
					if( n > 0 ) {
						response.force[i].character_user_item_ids[cl] = GameConnectUtil.mekeString( pDat, off, n ); off += n;
					}
				}
				// Another 6 fixed slots, for option part ids, mirroring the unit slot count.
				for( int cl=0; cl < 6; cl++ ) {
					n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
					if( n > 0 ) {
						response.force[i].option_part_user_item_ids[cl] = GameConnectUtil.mekeString( pDat, off, n ); off += n;
					}
				}
				// The six single strings from here on describe the ship, its character and option
				// part, and the leader, in that fixed order.
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.force[i].ship_user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.force[i].ship_character_user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.force[i].ship_option_part_user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// leader_id is read as a length-prefixed string, not as an int, despite the name.
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.force[i].leader_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.force[i].leader_character_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.force[i].leader_option_part = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// force_index is the only non-string field in a force record, a single byte placed
				// between leader_option_part and force_id.
				response.force[i].force_index = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				// force_id is the final string, and after it off is at the next force record.
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.force[i].force_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
			}
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  ユニット編成情報送信
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_save_force_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The save request layout is the load force response layout per force, preceded by user_id
		// and ticket_id. Changing one layout without the other would break the pairing.
		save_force_Q request = (save_force_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
		// ticket_id is a length-prefixed string written before the count, so the count's position
		// depends on the ticket length.
		off += GameConnectUtil.e_string2byte( pDat, off, size, request.ticket_id );
	    // num decides how many force entries are written. The force array must hold at least that
	    // many, each with full slot arrays.
	    off += GameConnectUtil.e_short2byte( pDat, off, size, request.num );
		for( int i = 0; i < request.num; i++ ) {
			// Writes all 6 unit slots, including empty ones, because the decoder expects a fixed
			// count rather than a length.
			for( int cl = 0; cl < 6; cl++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, request.force[i].unit_user_item_ids[cl] );
			}
			// 15 character slots, matching the decoder's fixed loop of 15.
			for( int cl = 0; cl < 15; cl++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, request.force[i].character_user_item_ids[cl] );
			}
			// 6 option part slots, closing the fixed-size groups.
			for( int cl = 0; cl < 6; cl++ ) {
				off += GameConnectUtil.e_string2byte( pDat, off, size, request.force[i].option_part_user_item_ids[cl] );
			}
			// The single-string fields follow in exactly the order the decoder reads them.
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.force[i].ship_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.force[i].ship_character_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.force[i].ship_option_part_user_item_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.force[i].leader_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.force[i].leader_character_id );
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.force[i].leader_option_part );
			// e_byte2byte writes force_index as one byte, the width the decoder reads it back at.
			off += GameConnectUtil.e_byte2byte( pDat, off, size, request.force[i].force_index );
			// force_id is written last in each entry, again matching the decoder.
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.force[i].force_id );
		}
		request = null;
		_c = null;
		// The returned offset covers every force entry, so the caller can compute the message
		// length from it.
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_save_force_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		save_force_R response = null;
		try {
			response = new save_force_R();
			// The save response carries only the success byte, and nothing after it is read.
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  管理ユニットリスト取得(倉庫含む)
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_all_unit_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The all-unit request sends only user_id and no id filter list, unlike the load unit list
		// request.
		load_all_unit_list_Q request = (load_all_unit_list_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
		request = null;
		_c = null;
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_all_unit_list_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		int n;
		load_all_unit_list_R response = null;
		try {
			response = new load_all_unit_list_R();
			// The response layout is the same as the filtered unit list response: success, a short
			// count, then records of 21 bytes plus the id length.
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			response.make_unit_array( response.num );
			// The loop bound comes from the wire, so the decoded record count is whatever the
			// sender wrote.
			for( int i=0; i < response.num; i++ ) {
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.unit_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// unit_id follows the id string exactly as in the filtered unit list decoder.
				// Changing either decoder on its own would make the two layouts drift apart.
				response.unit_array[i].unit_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.unit_array[i].unit_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.unit_array[i].unit_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.unit_array[i].unit_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.unit_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.unit_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.unit_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.unit_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.unit_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  管理宇宙船リスト取得(倉庫含む)
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_all_ship_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// Sends just user_id, with no count and no id strings.
		load_all_ship_list_Q request = (load_all_ship_list_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
		request = null;
		_c = null;
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_all_ship_list_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		int n;
		load_all_ship_list_R response = null;
		try {
			response = new load_all_ship_list_R();
			// Decodes the same ship record layout as the filtered ship list response.
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			response.make_ship_array( response.num );
			for( int i=0; i < response.num; i++ ) {
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.ship_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// Fields after the id string keep the fixed widths 4, 2, 1, 4, 1, 1, 1, 1 and 2
				// bytes.
				response.ship_array[i].battle_ship_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.ship_array[i].battle_ship_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.ship_array[i].battle_ship_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.ship_array[i].battle_ship_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.ship_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.ship_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.ship_array[i].develop_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.ship_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.ship_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  キャラクターリスト取得
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_all_character_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// Sends only user_id, like the other all-list requests.
		load_all_character_list_Q request = (load_all_character_list_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
		request = null;
		_c = null;
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_all_character_list_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		int n;
		load_all_character_list_R response = null;
		try {
			response = new load_all_character_list_R();
			// Character records here match the filtered character list layout: no develop_flag, 20
			// bytes plus the id length.
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			response.make_character_array( response.num );
			for( int i=0; i < response.num; i++ ) {
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.character_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// character_id is read right after the optional id string, so records with empty
				// ids are 20 bytes long.
				response.character_array[i].character_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.character_array[i].character_level = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
				response.character_array[i].character_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.character_array[i].character_exp = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.character_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.character_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.character_array[i].lock_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.character_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  ユニット装備リスト取得
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_all_option_part_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// user_id is the only field, so the request is four bytes long.
		load_all_option_part_list_Q request = (load_all_option_part_list_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
		request = null;
		_c = null;
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_all_option_part_list_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		int n;
		load_all_option_part_list_R response = null;
		try {
			response = new load_all_option_part_list_R();
			// Uses the same 12-bytes-plus-id record layout as the filtered option part response.
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			response.make_option_part_array( response.num );
			for( int i=0; i < response.num; i++ ) {
				n = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				if( n > 0 ) {
					response.option_part_array[i].user_item_id = GameConnectUtil.mekeString( pDat, off, n ); off += n;
				}
				// Fixed fields after the id string: 4 + 1 + 1 + 2 bytes.
				response.option_part_array[i].option_part_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.option_part_array[i].option_part_lasting = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.option_part_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
				response.option_part_array[i].status = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			}
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  アイテムリスト取得
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_load_all_item_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// Like the other all-list requests, only user_id is written.
		load_all_item_list_Q request = (load_all_item_list_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
		request = null;
		_c = null;
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_load_all_item_list_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		load_all_item_list_R response = null;
		try {
			response = new load_all_item_list_R();
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			// Each item record is 9 fixed bytes with no strings, as in the filtered item response.
			response.num = GameConnectUtil.d_byte2short( pDat, off, size ); off += 2;
			response.make_item_array( response.num );
			for( int i=0; i < response.num; i++ ) {
				// The per-record quantity is a four-byte int, unlike the two-byte record count
				// above it.
				response.item_array[i].num = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.item_array[i].item_id = GameConnectUtil.d_byte2int( pDat, off, size ); off += 4;
				response.item_array[i].new_flag = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			}
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}

	///////////////////////////////////////////////////////////////////////////////////////
    //  処分送信
	///////////////////////////////////////////////////////////////////////////////////////
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static int gameConnect_disposal_unit_Request( byte[] pDat, int off, int size, GssProtocolBase _c ) {
		// The disposal request adds a trailing capital field after the list, so its layout differs
		// from the list requests.
		disposal_unit_Q request = (disposal_unit_Q)_c;
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.user_id );
		// ticket_id is written before the count, as in the save force request.
		off += GameConnectUtil.e_string2byte( pDat, off, size, request.ticket_id );
	    // Here num is written with e_int2byte, four bytes, while the list requests above use a
	    // two-byte short for their counts.
	    off += GameConnectUtil.e_int2byte( pDat, off, size, request.num );
		// disposal_list must hold at least num strings; each is written with its own length
		// prefix.
		for( int i = 0; i < request.num; i++ ) {
			off += GameConnectUtil.e_string2byte( pDat, off, size, request.disposal_list[i] );
		}
		// capital comes after the variable-length list, so its position depends on the total
		// length of the disposal strings.
		off += GameConnectUtil.e_int2byte( pDat, off, size, request.capital );
		request = null;
		_c = null;
		return off;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////
	public static GssProtocolBase gameConnect_disposal_unit_Response( byte[] pDat, int off, int size ) {
		var _c = false;
		disposal_unit_R response = null;
		try {
			response = new disposal_unit_R();
			// As with the save force response, only the success byte is decoded.
			response.success = GameConnectUtil.d_byte2byte( pDat, off, size ); off += 1;
			_c = true;
		} finally {
			if( !_c ) { response = null; }
		}
		return response;
	}
}
}
