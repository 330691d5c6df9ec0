
/*
 * Serialises master-data request messages into a byte buffer and parses the matching replies into
 * typed result objects, one static encode/decode pair per message kind. Each request encoder casts
 * the shared GssProtocolBase to its concrete request type, writes its fields at a running offset
 * and returns the offset just past the last byte written. Each response decoder reads a success
 * byte and a 4-byte record count, allocates the record array through the reply object's make_
 * method, then reads every record field by field at fixed widths of 1, 2 or 4 bytes, with
 * length-prefixed strings. Decoders return null when fitsInReply rejects a count or string length,
 * so callers must handle a null reply.
 */
namespace PrilaLio{
	public partial class GameConnectProt : UnityEngine.MonoBehaviour  {
		/// <summary>
		/// Writes the item count followed by that many item ids and returns the new write offset,
		/// which is the input offset plus the byte counts the helpers report; _c must really be a
		/// get_master_item_Q or the cast throws InvalidCastException.
		/// </summary>
		public static int gameConnect_get_master_item_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_master_item_Q conv = (get_master_item_Q)_c;
			// The count goes first so that the reader knows how many ids follow.
			off += GameConnectUtil.e_int2byte(pDat ,off ,size ,conv.num );
			// The loop is bounded by num, not by id_array's length, so id_array must hold at least
			// num entries or indexing throws.
			for( int i=0;i<conv.num;i++ ){
				off += GameConnectUtil.e_int2byte(pDat ,off ,size ,conv.id_array[i] );
			}
			// Only the local references are cleared; the caller's request object is not affected.
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Parses an item reply laid out as success byte, int count, then per record an int id, a
		/// length-prefixed name, a length-prefixed description, a trade-flag byte and an int price.
		/// A record with a 3-byte name and an empty description takes 4+4+3+4+0+1+4 = 20 bytes, so
		/// two such records after the 5-byte header end at off+45.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_master_item_Response(byte[] pDat , int off, int size){
			// release turns true only once every record has been read; the finally block uses it
			// to tell a completed parse from an exception that escaped the reads.
			bool release = false;;
			int str_len;
			get_master_item_R conv = null;
			try {
						conv = new get_master_item_R();
						// The success byte is stored but not checked here, so the records are
						// parsed whatever its value; interpreting it is left to the caller.
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						// The header is a 1-byte success flag plus a 4-byte count, so the first
						// record starts 5 bytes after the incoming offset.
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						// Rejects a negative count, or one larger than the bytes left, before any
						// array is allocated from it; since each record is wider than one byte,
						// passing this check bounds the allocation but does not prove that every
						// record fits.
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						// The array must exist before the loop, because each record's fields are
						// then written into item_master[i].
						conv.make_item_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
						conv.item_master[i].appli_item_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
							// Each string is a 4-byte length followed by that many bytes; a length
							// of zero or below leaves the field as make_item_master set it and
							// consumes only the 4 prefix bytes.
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								// The body is checked against the real buffer length before
								// mekeString reads it; an oversized length ends the whole parse
								// with null rather than a partial record.
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.item_master[i].name = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.item_master[i].description = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
						// Because the strings are variable length, this offset differs per record
						// and is known only after both strings have been skipped.
						conv.item_master[i].trade_flag = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.item_master[i].disposal_price = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						}
				// Reached only when the loop finishes, so an early return or a thrown read leaves
				// release false.
				release = true;
			} finally {
				// On an exception the local is cleared and the exception still propagates; on an
				// early return null the value is already null, so the finally only matters for the
				// thrown case.
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// Same layout as the item request: an int count, then that many int ids from id_array.
		/// </summary>
		public static int gameConnect_get_master_design_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_master_design_Q conv = (get_master_design_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat ,off ,size ,conv.num );
			for( int i=0;i<conv.num;i++ ){
				off += GameConnectUtil.e_int2byte(pDat ,off ,size ,conv.id_array[i] );
			}
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Parses a design reply whose records are all fixed width: four ints followed by three
		/// bytes, 19 bytes each. With count 2 the records occupy 38 bytes after the 5-byte header,
		/// so the last byte read is at off+42. The layout matches the all-design decoder below.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_master_design_Response(byte[] pDat , int off, int size){
			bool release = false;;
			get_master_design_R conv = null;
			try {
						conv = new get_master_design_R();
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						// With no strings in a record, the fixed 19-byte stride makes record i
						// begin 5 + 19*i bytes past the start.
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						conv.make_design_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
						conv.design_master[i].id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.design_master[i].unit_id_1 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.design_master[i].unit_id_2 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.design_master[i].design_unit_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.design_master[i].unit_lv_1 = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.design_master[i].unit_lv_2 = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.design_master[i].design_num = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						}
				release = true;
			} finally {
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// Unlike the item and design requests, the ids here are written as strings through
		/// e_string2byte, so each id's encoded size depends on the helper and the offset advances
		/// by whatever it reports.
		/// </summary>
		public static int gameConnect_get_master_stage_info_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_master_stage_info_Q conv = (get_master_stage_info_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat ,off ,size ,conv.num );
			for( int i=0;i<conv.num;i++ ){
				off += GameConnectUtil.e_string2byte(pDat ,off ,size ,conv.id_array[i] );
			}
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Parses stage-info records: four length-prefixed strings (id, name, two free-stage ids)
		/// followed by fixed fields and a nested array of ints. Without strings or rewards a record
		/// is 16 prefix bytes plus 15 fixed bytes, 31 in all; each reward adds 4.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_master_stage_info_Response(byte[] pDat , int off, int size){
			bool release = false;;
			int str_len;
			get_master_stage_info_R conv = null;
			try {
						conv = new get_master_stage_info_R();
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						conv.make_stage_info_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
							// The four strings must be read in this exact order, since each one's
							// offset depends on the lengths of those before it.
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.stage_info_master[i].id = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.stage_info_master[i].name = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.stage_info_master[i].free_stage_id1 = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.stage_info_master[i].free_stage_id2 = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
						// The fixed tail is short, byte, int, int, byte, short, byte: 15 bytes
						// before the reward entries.
						conv.stage_info_master[i].en = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.stage_info_master[i].location = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.stage_info_master[i].exp = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.stage_info_master[i].capital = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.stage_info_master[i].type = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.stage_info_master[i].level = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						// The reward count is a single byte and sizes the nested array read just
						// below.
						conv.stage_info_master[i].remuneration_num = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						// The nested array is allocated from the count just read, and each entry
						// then advances off by 4; a count of 3 consumes 12 bytes before the next
						// record.
						conv.stage_info_master[i].make_remuneration_array(conv.stage_info_master[i].remuneration_num);
							for( int j=0;j<conv.stage_info_master[i].remuneration_num;j++ ){
							conv.stage_info_master[i].remuneration_array[j] = GameConnectUtil.d_byte2int(pDat , off, size);
							off += 4;
							}
						}
				release = true;
			} finally {
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// The request carries only one dummy byte, since it asks for every unit and needs no ids.
		/// </summary>
		public static int gameConnect_get_all_master_unit_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_all_master_unit_Q conv = (get_all_master_unit_Q)_c;
			off += GameConnectUtil.e_byte2byte(pDat ,off ,size ,conv.dummy );
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Parses unit records whose fixed fields total 74 bytes, plus the bodies of two
		/// length-prefixed strings (name and weapon name). A record with a 5-byte name and a 4-byte
		/// weapon name is therefore 83 bytes long.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_all_master_unit_Response(byte[] pDat , int off, int size){
			bool release = false;;
			int str_len;
			get_all_master_unit_R conv = null;
			try {
						conv = new get_all_master_unit_R();
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						// Same guard as in every decoder: a count outside 0 to the remaining byte
						// count yields null before make_unit_master runs.
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						conv.make_unit_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
						conv.unit_master[i].appli_item_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].series = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.unit_master[i].name = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
						conv.unit_master[i].disposal_price = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].rarity = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.unit_master[i].lasting = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.unit_master[i].weapon_name = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
						// The weapon fields read short, short, int, short; weapon_effect is 4
						// bytes here but only 2 in the ship layout, so the two decoders cannot
						// share code unchanged.
						conv.unit_master[i].weapon_range = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.unit_master[i].weapon_category = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.unit_master[i].weapon_effect = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].weapon_hit = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.unit_master[i].wake = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.unit_master[i].hp = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].weapon_power = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.unit_master[i].defense = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.unit_master[i].response = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.unit_master[i].speed = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.unit_master[i].cost = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.unit_master[i].rightness = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						// Five consecutive 4-byte ability ids occupy 20 bytes.
						conv.unit_master[i].ability1 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].ability2 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].ability3 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].ability4 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].ability5 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].size = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.unit_master[i].reference_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].suicide_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.unit_master[i].crash_effect = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						}
				release = true;
			} finally {
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// Like the unit request, this sends one dummy byte and no ids.
		/// </summary>
		public static int gameConnect_get_all_master_ship_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_all_master_ship_Q conv = (get_all_master_ship_Q)_c;
			off += GameConnectUtil.e_byte2byte(pDat ,off ,size ,conv.dummy );
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Parses ship records: 84 fixed bytes plus the name and weapon-name bodies. The ship
		/// layout differs from the unit layout in its field widths and extra fields, so the order
		/// below must follow the sender exactly.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_all_master_ship_Response(byte[] pDat , int off, int size){
			bool release = false;;
			int str_len;
			get_all_master_ship_R conv = null;
			try {
						conv = new get_all_master_ship_R();
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						conv.make_ship_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
						conv.ship_master[i].appli_item_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.ship_master[i].series = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.ship_master[i].name = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
						conv.ship_master[i].disposal_price = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.ship_master[i].rarity = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.ship_master[i].lasting = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.ship_master[i].weapon_name = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
						conv.ship_master[i].weapon_range = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.ship_master[i].weapon_category = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						// weapon_effect is a 2-byte short in ship records.
						conv.ship_master[i].weapon_effect = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.ship_master[i].weapon_hit = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.ship_master[i].wake = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.ship_master[i].hp = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.ship_master[i].weapon_power = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.ship_master[i].defense = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.ship_master[i].response = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.ship_master[i].speed = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						// cost is a 2-byte short here, where the unit layout reads it as one byte,
						// and it is followed by an extra deployment byte.
						conv.ship_master[i].cost = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.ship_master[i].deployment = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.ship_master[i].rightness = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.ship_master[i].ability1 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.ship_master[i].ability2 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.ship_master[i].ability3 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						// The three develop entries are interleaved as a level byte then an id
						// int, 5 bytes per pair and 15 in total.
						conv.ship_master[i].develop_lv1 = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.ship_master[i].develop_id1 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.ship_master[i].develop_lv2 = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.ship_master[i].develop_id2 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.ship_master[i].develop_lv3 = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.ship_master[i].develop_id3 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.ship_master[i].size = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.ship_master[i].reference_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.ship_master[i].suicide_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.ship_master[i].crash_effect = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						// The last three single-byte fields bring the fixed part of the record to
						// 84 bytes.
						conv.ship_master[i].subcrew_num = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.ship_master[i].leader_num = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.ship_master[i].leader_sub_seat = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						}
				release = true;
			} finally {
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// This request writes only the count field and no id list.
		/// </summary>
		public static int gameConnect_get_all_master_character_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_all_master_character_Q conv = (get_all_master_character_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat ,off ,size ,conv.num );
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Parses character records of 35 fixed bytes plus one length-prefixed name; with a 6-byte
		/// name a record is 41 bytes. The only string comes after the id and the series byte, so
		/// everything after it shifts with the name length.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_all_master_character_Response(byte[] pDat , int off, int size){
			bool release = false;;
			int str_len;
			get_all_master_character_R conv = null;
			try {
						conv = new get_all_master_character_R();
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						conv.make_character_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
						conv.character_master[i].appli_item_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.character_master[i].series = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.character_master[i].name = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
						conv.character_master[i].disposal_price = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.character_master[i].rarity = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.character_master[i].lasting = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						// Three 2-byte power values are read back to back, 6 bytes in all.
						conv.character_master[i].short_power = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.character_master[i].middle_power = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.character_master[i].long_power = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.character_master[i].defense = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.character_master[i].response = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.character_master[i].wake = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.character_master[i].cost = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.character_master[i].growth_type = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.character_master[i].growth_rate = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.character_master[i].wake_growth = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.character_master[i].skill = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.character_master[i].subskill = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.character_master[i].sub_cost = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						}
				release = true;
			} finally {
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// Sends a single dummy byte, the same as the other all-master requests.
		/// </summary>
		public static int gameConnect_get_all_master_option_part_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_all_master_option_part_Q conv = (get_all_master_option_part_Q)_c;
			off += GameConnectUtil.e_byte2byte(pDat ,off ,size ,conv.dummy );
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Parses option-part records: the item layout's fields (id, name, description, trade flag,
		/// price) followed by destruction byte, int exp and limitbreak byte, giving 23 fixed bytes
		/// plus the two string bodies.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_all_master_option_part_Response(byte[] pDat , int off, int size){
			bool release = false;;
			int str_len;
			get_all_master_option_part_R conv = null;
			try {
						conv = new get_all_master_option_part_R();
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						conv.make_option_part_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
						conv.option_part_master[i].appli_item_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.option_part_master[i].name = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.option_part_master[i].description = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
						conv.option_part_master[i].trade_flag = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.option_part_master[i].disposal_price = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						// These three fields follow the shared item-style prefix; a record with
						// empty strings ends 23 bytes after it began.
						conv.option_part_master[i].destruction = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.option_part_master[i].exp = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.option_part_master[i].limitbreak = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						}
				release = true;
			} finally {
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// Sends a single dummy byte; no ids are needed for the full list.
		/// </summary>
		public static int gameConnect_get_all_master_item_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_all_master_item_Q conv = (get_all_master_item_Q)_c;
			off += GameConnectUtil.e_byte2byte(pDat ,off ,size ,conv.dummy );
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Reads the same record layout as gameConnect_get_master_item_Response; a layout change
		/// must be made in both places to keep them in step.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_all_master_item_Response(byte[] pDat , int off, int size){
			bool release = false;;
			int str_len;
			get_all_master_item_R conv = null;
			try {
						conv = new get_all_master_item_R();
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						conv.make_item_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
						conv.item_master[i].appli_item_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.item_master[i].name = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.item_master[i].description = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
						conv.item_master[i].trade_flag = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.item_master[i].disposal_price = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						}
				release = true;
			} finally {
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// Sends a single dummy byte.
		/// </summary>
		public static int gameConnect_get_all_master_design_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_all_master_design_Q conv = (get_all_master_design_Q)_c;
			off += GameConnectUtil.e_byte2byte(pDat ,off ,size ,conv.dummy );
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Same 19-byte fixed record layout as gameConnect_get_master_design_Response.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_all_master_design_Response(byte[] pDat , int off, int size){
			bool release = false;;
			get_all_master_design_R conv = null;
			try {
						conv = new get_all_master_design_R();
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						conv.make_design_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
						conv.design_master[i].id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.design_master[i].unit_id_1 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.design_master[i].unit_id_2 = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.design_master[i].design_unit_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.design_master[i].unit_lv_1 = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.design_master[i].unit_lv_2 = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.design_master[i].design_num = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						}
				release = true;
			} finally {
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// Encodes only user_id through e_int2byte; the reply is parsed with the same stage-info
		/// layout as the id-based request.
		/// </summary>
		public static int gameConnect_get_all_master_stage_info_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_all_master_stage_info_Q conv = (get_all_master_stage_info_Q)_c;
			off += GameConnectUtil.e_int2byte(pDat ,off ,size ,conv.user_id );
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Identical record layout to gameConnect_get_master_stage_info_Response, including the
		/// byte-counted reward array at the end of each record.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_all_master_stage_info_Response(byte[] pDat , int off, int size){
			bool release = false;;
			int str_len;
			get_all_master_stage_info_R conv = null;
			try {
						conv = new get_all_master_stage_info_R();
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						conv.make_stage_info_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.stage_info_master[i].id = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.stage_info_master[i].name = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.stage_info_master[i].free_stage_id1 = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
							str_len = GameConnectUtil.d_byte2int(pDat , off,size);
							off += 4;
							if( 0 < str_len ){
								if( !fitsInReply(pDat, off, str_len) ) return null;
								conv.stage_info_master[i].free_stage_id2 = GameConnectUtil.mekeString(pDat,off,str_len);
								off += str_len;
							}
						conv.stage_info_master[i].en = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.stage_info_master[i].location = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.stage_info_master[i].exp = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.stage_info_master[i].capital = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.stage_info_master[i].type = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.stage_info_master[i].level = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						conv.stage_info_master[i].remuneration_num = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.stage_info_master[i].make_remuneration_array(conv.stage_info_master[i].remuneration_num);
							for( int j=0;j<conv.stage_info_master[i].remuneration_num;j++ ){
							conv.stage_info_master[i].remuneration_array[j] = GameConnectUtil.d_byte2int(pDat , off, size);
							off += 4;
							}
						}
				release = true;
			} finally {
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// Sends a single dummy byte.
		/// </summary>
		public static int gameConnect_get_all_master_super_limit_break_Request(byte[] pDat , int off, int size , GameConnect.GssProtocolBase _c ){
			get_all_master_super_limit_break_Q conv = (get_all_master_super_limit_break_Q)_c;
			off += GameConnectUtil.e_byte2byte(pDat ,off ,size ,conv.dummy );
			conv = null;
			_c = null;
		return off;
		}

		/// <summary>
		/// Parses records of int id, int target_id, int capital, short exp and a byte count n,
		/// followed by three arrays of length n. A record is 15 + 6n bytes; with n = 2 it spans 15
		/// + 8 + 2 + 2 = 27 bytes.
		/// </summary>
		public static GameConnect.GssProtocolBase gameConnect_get_all_master_super_limit_break_Response(byte[] pDat , int off, int size){
			bool release = false;;
			get_all_master_super_limit_break_R conv = null;
			try {
						conv = new get_all_master_super_limit_break_R();
						conv.success = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						conv.num = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						if( !fitsInReply(pDat, off, conv.num) ) return null;
						conv.make_master(conv.num);
						for( int i=0;i<conv.num;i++ ){
						conv.master[i].id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.master[i].target_id = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.master[i].capital = GameConnectUtil.d_byte2int(pDat , off, size);
						off += 4;
						conv.master[i].exp = GameConnectUtil.d_byte2short(pDat , off, size);
						off += 2;
						// This per-record count sizes all three arrays that follow, so they always
						// have equal lengths.
						conv.master[i].num = GameConnectUtil.d_byte2byte(pDat , off, size);
						off += 1;
						// The arrays are stored one after another, not interleaved: all n ids
						// first, then n level bytes, then n card-count bytes.
						conv.master[i].make_id_list(conv.master[i].num);
							for( int j=0;j<conv.master[i].num;j++ ){
							conv.master[i].id_list[j] = GameConnectUtil.d_byte2int(pDat , off, size);
							off += 4;
							}
						// The level array starts 4n bytes after the count byte, once the id list
						// has been consumed.
						conv.master[i].make_lv(conv.master[i].num);
							for( int j=0;j<conv.master[i].num;j++ ){
							conv.master[i].lv[j] = GameConnectUtil.d_byte2byte(pDat , off, size);
							off += 1;
							}
						// The card-count array starts after the levels, at 5n bytes past the count
						// byte.
						conv.master[i].make_card_num(conv.master[i].num);
							for( int j=0;j<conv.master[i].num;j++ ){
							conv.master[i].card_num[j] = GameConnectUtil.d_byte2byte(pDat , off, size);
							off += 1;
							}
						}
				release = true;
			} finally {
				if(release==false)	conv = null;
			}
			return conv;
		}

		/// <summary>
		/// True only when the buffer exists, off and len are both non-negative and len bytes are
		/// available from off; for example, Length 100 and off 95 accepts len 5 but rejects len 6.
		/// The check uses pDat.Length, not the size argument the decoders pass to the read helpers.
		/// </summary>
		private static bool fitsInReply(byte[] pDat, int off, int len){
			// Comparing against Length - off, rather than adding off + len, keeps a very large len
			// from overflowing int and wrapping to a small value.
			return pDat != null && 0 <= off && 0 <= len && len <= pDat.Length - off;
		}
	}
}
