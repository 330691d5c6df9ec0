/*
 * Defines request and response message classes, nested in GameConnectProt, for disposing of owned
 * units, characters, ships, option parts and items, for reading stage and tutorial state, for
 * saving lock flags, and for fetching master parameter tables by ID or in full. Each *_Q class
 * passes a REQUEST command ID to GssProtocolBase, names its endpoint through connect_getURL, and
 * hands itself to a gameConnect_*_Request method that packs it into pDat from off within size. Its
 * connectParam_res override passes received bytes to the matching gameConnect_*_Response method.
 * The *_R classes carry RESPONSE command IDs, a success byte and any reply arrays. Public fields
 * must be set before connectParam_req runs, because that call passes the whole object rather than
 * copies of its fields.
 */
using UnityEngine;

namespace PrilaLio{
public partial class GameConnectProt : MonoBehaviour {
	public partial class load_all_item_list_R : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// The base constructor gets the RESPONSE command ID, which tags this object as the reply
		/// to a load-all-item-list call.
		/// </summary>
		public load_all_item_list_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_ITEM_LIST_RESPONSE)
		{
		}
		/// <summary>
		/// Sizes item_array to count and builds a fresh item_save_data for every slot, so code
		/// decoding a reply can write fields on item_array[i] at once without a null check. A count
		/// of 0 gives an empty array. A negative count throws OverflowException before any slot
		/// exists. A second call replaces the earlier array and drops whatever it held.
		/// </summary>
		public void make_item_array(int count)
		{
			item_array = new item_save_data[count];
			// The loop is needed because new item_save_data[count] alone leaves each slot as its
			// default value, which is null if item_save_data is a reference type.
			for(int i=0;i<count;i++)
			{
				item_array[i] = new item_save_data();
			}
		}
	}
	/// <summary>
	/// Asks the server to dispose of the entries named in disposal_list on behalf of user_id,
	/// sending ticket_id with them. Nothing in this class ties num to disposal_list.Length, so the
	/// caller sets both itself: num = 3 after make_disposal_list(3) and filling three entries.
	/// </summary>
	public class disposal_unit_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		/// <summary>
		/// Sent as its own field, separate from the list it counts, so it can fall out of step with
		/// disposal_list if only one of them is changed.
		/// </summary>
		public int num;
		public string[] disposal_list;
		public int capital;
		public disposal_unit_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_UNIT_REQUEST)
		{
		}
		/// <summary>
		/// Only allocates the array. Every slot starts as null and the caller must assign all count
		/// strings before the request is packed. Calling this again discards the previous list.
		/// </summary>
		public void make_disposal_list(int count)
		{
			disposal_list = new string[count];
		}
		/// <summary>
		/// Returns the endpoint name. In every request class here it equals the class name without
		/// the _Q suffix, so a renamed class and its endpoint do not change together unless both
		/// are edited.
		/// </summary>
		protected override string connect_getURL()
		{
			return "disposal_unit";
		}
		/// <summary>
		/// Passes the buffer, offset, size and this object to gameConnect_disposal_unit_Request and
		/// returns that method's int unchanged. How the fields are laid out in pDat, and what the
		/// int means, is decided there and not here.
		/// </summary>
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_disposal_unit_Request(pDat,off,size,this);
		}
		/// <summary>
		/// Returns whatever gameConnect_disposal_unit_Response builds from the received bytes, with
		/// no type or null check here. Any caller that needs the reply fields must cast the result
		/// itself.
		/// </summary>
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_disposal_unit_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Reply to disposal_unit_Q that carries only a success byte, with no list of what was
	/// disposed.
	/// </summary>
	public class disposal_unit_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public disposal_unit_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_UNIT_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Has the same fields and helper as disposal_unit_Q and differs only in command ID, endpoint
	/// and the gameConnect methods it calls. A field added to one disposal request does not appear
	/// in the others.
	/// </summary>
	public class disposal_character_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		public int num;
		public string[] disposal_list;
		public int capital;
		public disposal_character_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_CHARACTER_REQUEST)
		{
		}
		/// <summary>
		/// Leaves each slot null, as in the other disposal requests. Entries must be assigned one
		/// by one before sending.
		/// </summary>
		public void make_disposal_list(int count)
		{
			disposal_list = new string[count];
		}
		protected override string connect_getURL()
		{
			return "disposal_character";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			// Hands this object to the character-disposal packer, so the num, disposal_list and
			// capital values present at this moment are the ones packed.
			return gameConnect_disposal_character_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_disposal_character_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Holds only the success byte of the character-disposal reply.
	/// </summary>
	public class disposal_character_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public disposal_character_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_CHARACTER_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Request to dispose of ships. It shares the user_id, ticket_id, num, disposal_list and
	/// capital layout of the other disposal requests.
	/// </summary>
	public class disposal_ship_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		public int num;
		public string[] disposal_list;
		public int capital;
		public disposal_ship_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_SHIP_REQUEST)
		{
		}
		/// <summary>
		/// The count given here fixes disposal_list.Length. num stays whatever the caller set it
		/// to.
		/// </summary>
		public void make_disposal_list(int count)
		{
			disposal_list = new string[count];
		}
		protected override string connect_getURL()
		{
			return "disposal_ship";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_disposal_ship_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_disposal_ship_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Ship-disposal reply with a single success byte.
	/// </summary>
	public class disposal_ship_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public disposal_ship_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_SHIP_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Option-part disposal request. Its fields match the other disposal requests, and only its
	/// command ID, endpoint and packer differ.
	/// </summary>
	public class disposal_option_part_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		public int num;
		public string[] disposal_list;
		public int capital;
		public disposal_option_part_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_OPTION_PART_REQUEST)
		{
		}
		/// <summary>
		/// Replaces disposal_list with count null strings, and any entries set earlier are lost.
		/// </summary>
		public void make_disposal_list(int count)
		{
			disposal_list = new string[count];
		}
		protected override string connect_getURL()
		{
			return "disposal_option_part";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_disposal_option_part_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_disposal_option_part_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Holds only the success byte of the option-part disposal reply.
	/// </summary>
	public class disposal_option_part_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public disposal_option_part_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_OPTION_PART_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Item disposal request with the same field set and calling pattern as the other disposal
	/// requests.
	/// </summary>
	public class disposal_item_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		public int num;
		public string[] disposal_list;
		public int capital;
		public disposal_item_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_ITEM_REQUEST)
		{
		}
		/// <summary>
		/// Allocates count empty slots. A count of 0 yields an empty list, which the caller can
		/// pair with num = 0.
		/// </summary>
		public void make_disposal_list(int count)
		{
			disposal_list = new string[count];
		}
		protected override string connect_getURL()
		{
			return "disposal_item";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_disposal_item_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_disposal_item_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Item-disposal reply with a single success byte.
	/// </summary>
	public class disposal_item_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public disposal_item_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_ITEM_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Read request that sends user_id alone, with no ticket_id, unlike the disposal,
	/// tutorial-update and lock-flag requests in this file.
	/// </summary>
	public class load_all_stage_state_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public load_all_stage_state_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_STAGE_STATE_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "load_all_stage_state";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_load_all_stage_state_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_load_all_stage_state_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Reply to load_all_stage_state_Q. num here is a short, where the master replies use int, so
	/// it can count at most 32767 entries even though stage_save_array is sized from an int.
	/// </summary>
	public class load_all_stage_state_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public short num;
		public stage_save_data[] stage_save_array;
		public load_all_stage_state_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_STAGE_STATE_RESPONSE)
		{
		}
		/// <summary>
		/// Builds a new stage_save_data for each of count slots so the decoder can fill them in
		/// place. It does not set num, so the two stay in step only if both are given the same
		/// value.
		/// </summary>
		public void make_stage_save_array(int count)
		{
			stage_save_array = new stage_save_data[count];
			for(int i=0;i<count;i++)
			{
				stage_save_array[i] = new stage_save_data();
			}
		}
	}
	/// <summary>
	/// Sends user_id, ticket_id and a single int number to the tutorial_process endpoint. The
	/// meaning of number is left to the server and the packer.
	/// </summary>
	public class tutorial_process_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		public int number;
		public tutorial_process_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_PROCESS_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "tutorial_process";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_tutorial_process_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_tutorial_process_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Tutorial-process reply with a single success byte.
	/// </summary>
	public class tutorial_process_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public tutorial_process_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_PROCESS_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Sends a one-byte flag with user_id and ticket_id. The value of that flag is not interpreted
	/// anywhere in this class.
	/// </summary>
	public class tutorial_end_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		public byte flag;
		public tutorial_end_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_END_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "tutorial_end";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_tutorial_end_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_tutorial_end_Response(pDat,off,size);
		}
	}
	public class tutorial_end_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public tutorial_end_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_END_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Same fields as tutorial_end_Q, but it has its own command ID, endpoint and packer, so each
	/// of the two flags is sent through its own call.
	/// </summary>
	public class tutorial_end_colosseum_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		public byte flag;
		public tutorial_end_colosseum_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_END_COLOSSEUM_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "tutorial_end_colosseum";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_tutorial_end_colosseum_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_tutorial_end_colosseum_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Reply to the colosseum tutorial-end request, holding only success.
	/// </summary>
	public class tutorial_end_colosseum_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public tutorial_end_colosseum_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_TUTORIAL_END_COLOSSEUM_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Read counterpart of tutorial_end_Q. It sends only user_id, and the stored flag comes back in
	/// get_tutorial_end_R.
	/// </summary>
	public class get_tutorial_end_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public get_tutorial_end_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TUTORIAL_END_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "get_tutorial_end";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_tutorial_end_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_tutorial_end_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// success and flag are separate bytes, so a reader checks success before trusting flag.
	/// </summary>
	public class get_tutorial_end_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public byte flag;
		public get_tutorial_end_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TUTORIAL_END_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Reads the colosseum tutorial-end flag for user_id alone, with no ticket_id.
	/// </summary>
	public class get_tutorial_end_colosseum_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public get_tutorial_end_colosseum_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TUTORIAL_END_COLOSSEUM_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "get_tutorial_end_colosseum";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_tutorial_end_colosseum_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_tutorial_end_colosseum_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Returns the colosseum flag next to its own success byte.
	/// </summary>
	public class get_tutorial_end_colosseum_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public byte flag;
		public get_tutorial_end_colosseum_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_TUTORIAL_END_COLOSSEUM_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Sends lock flags as three parallel arrays, where index i of user_item_id_array,
	/// appli_item_id_array and flag_array together describe one entry. num is a short and is set
	/// apart from the arrays, so the caller keeps it equal to their common length.
	/// </summary>
	public class save_ms_lock_flag_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		public short num;
		public string[] user_item_id_array;
		public int[] appli_item_id_array;
		public byte[] flag_array;
		public save_ms_lock_flag_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_MS_LOCK_FLAG_REQUEST)
		{
		}
		/// <summary>
		/// Allocates count null strings. Calling all three make_* methods with the same count keeps
		/// every index valid across the arrays, because nothing here checks that their lengths
		/// match.
		/// </summary>
		public void make_user_item_id_array(int count)
		{
			user_item_id_array = new string[count];
		}
		/// <summary>
		/// New int arrays start all zero, so any slot the caller skips is sent as 0.
		/// </summary>
		public void make_appli_item_id_array(int count)
		{
			appli_item_id_array = new int[count];
		}
		/// <summary>
		/// Flag bytes likewise start at 0 until the caller assigns them.
		/// </summary>
		public void make_flag_array(int count)
		{
			flag_array = new byte[count];
		}
		protected override string connect_getURL()
		{
			return "save_ms_lock_flag";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_save_ms_lock_flag_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_save_ms_lock_flag_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Lock-flag reply with a single success byte.
	/// </summary>
	public class save_ms_lock_flag_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public save_ms_lock_flag_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_MS_LOCK_FLAG_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Same three-array layout and short num as save_ms_lock_flag_Q. Only the command ID, endpoint
	/// and packer differ.
	/// </summary>
	public class save_ws_lock_flag_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		public short num;
		public string[] user_item_id_array;
		public int[] appli_item_id_array;
		public byte[] flag_array;
		public save_ws_lock_flag_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_WS_LOCK_FLAG_REQUEST)
		{
		}
		/// <summary>
		/// Sizes the string array, with entries left null until assigned.
		/// </summary>
		public void make_user_item_id_array(int count)
		{
			user_item_id_array = new string[count];
		}
		/// <summary>
		/// Sizes the int array, zero-filled.
		/// </summary>
		public void make_appli_item_id_array(int count)
		{
			appli_item_id_array = new int[count];
		}
		/// <summary>
		/// Sizes the flag array, zero-filled.
		/// </summary>
		public void make_flag_array(int count)
		{
			flag_array = new byte[count];
		}
		protected override string connect_getURL()
		{
			return "save_ws_lock_flag";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_save_ws_lock_flag_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_save_ws_lock_flag_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Holds the success byte for this lock-flag save.
	/// </summary>
	public class save_ws_lock_flag_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public save_ws_lock_flag_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_WS_LOCK_FLAG_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Character lock flags use the same parallel-array scheme. For example, locking two characters
	/// means num = 2 and all three arrays made with count 2, with slots 0 and 1 filled.
	/// </summary>
	public class save_character_lock_flag_Q : GameConnect.GssProtocolBase
	{
		public int user_id;
		public string ticket_id;
		public short num;
		public string[] user_item_id_array;
		public int[] appli_item_id_array;
		public byte[] flag_array;
		public save_character_lock_flag_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_CHARACTER_LOCK_FLAG_REQUEST)
		{
		}
		/// <summary>
		/// Allocates null entries to be filled with the per-user identifiers.
		/// </summary>
		public void make_user_item_id_array(int count)
		{
			user_item_id_array = new string[count];
		}
		/// <summary>
		/// Allocates zeroed entries to be filled alongside the matching user_item_id_array slot.
		/// </summary>
		public void make_appli_item_id_array(int count)
		{
			appli_item_id_array = new int[count];
		}
		/// <summary>
		/// Allocates zeroed flags, one per entry.
		/// </summary>
		public void make_flag_array(int count)
		{
			flag_array = new byte[count];
		}
		protected override string connect_getURL()
		{
			return "save_character_lock_flag";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_save_character_lock_flag_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_save_character_lock_flag_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Reply to the character lock-flag save, holding only success.
	/// </summary>
	public class save_character_lock_flag_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public save_character_lock_flag_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_CHARACTER_LOCK_FLAG_RESPONSE)
		{
		}
	}
	/// <summary>
	/// Asks for master unit rows matching the ints in id_array. num travels as a separate field, so
	/// the caller sets it to the number of IDs placed in id_array.
	/// </summary>
	public class get_master_unit_Q : GameConnect.GssProtocolBase
	{
		public int num;
		public int[] id_array;
		public get_master_unit_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_UNIT_REQUEST)
		{
		}
		/// <summary>
		/// Allocates count zeroed ints. An unassigned slot is sent as ID 0.
		/// </summary>
		public void make_id_array(int count)
		{
			id_array = new int[count];
		}
		protected override string connect_getURL()
		{
			return "get_master_unit";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_unit_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_unit_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Reply carrying the requested unit rows. num is an int here, and nothing in this class ties
	/// it to unit_master.Length.
	/// </summary>
	public class get_master_unit_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public unit_base_param[] unit_master;
		public get_master_unit_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_UNIT_RESPONSE)
		{
		}
		/// <summary>
		/// Builds a fresh unit_base_param per slot so the decoder can write into unit_master[i]
		/// directly. A negative count throws OverflowException.
		/// </summary>
		public void make_unit_master(int count)
		{
			unit_master = new unit_base_param[count];
			for(int i=0;i<count;i++)
			{
				unit_master[i] = new unit_base_param();
			}
		}
	}
	/// <summary>
	/// ID-based fetch of ship master rows, built like get_master_unit_Q.
	/// </summary>
	public class get_master_ship_Q : GameConnect.GssProtocolBase
	{
		public int num;
		public int[] id_array;
		public get_master_ship_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_SHIP_REQUEST)
		{
		}
		/// <summary>
		/// Replaces id_array with count zeroed ints.
		/// </summary>
		public void make_id_array(int count)
		{
			id_array = new int[count];
		}
		protected override string connect_getURL()
		{
			return "get_master_ship";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_ship_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_ship_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Ship master reply holding success, an int num and the ship_master rows.
	/// </summary>
	public class get_master_ship_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public ship_base_param[] ship_master;
		public get_master_ship_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_SHIP_RESPONSE)
		{
		}
		/// <summary>
		/// Pre-creates each ship_base_param so no slot is left at its default value while the
		/// decoder fills the array.
		/// </summary>
		public void make_ship_master(int count)
		{
			ship_master = new ship_base_param[count];
			for(int i=0;i<count;i++)
			{
				ship_master[i] = new ship_base_param();
			}
		}
	}
	/// <summary>
	/// ID-based fetch of character master rows.
	/// </summary>
	public class get_master_character_Q : GameConnect.GssProtocolBase
	{
		public int num;
		public int[] id_array;
		public get_master_character_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_CHARACTER_REQUEST)
		{
		}
		public void make_id_array(int count)
		{
			id_array = new int[count];
		}
		protected override string connect_getURL()
		{
			return "get_master_character";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_character_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_character_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Character master reply. Its array is filled in place after make_character_master runs.
	/// </summary>
	public class get_master_character_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public character_base_param[] character_master;
		public get_master_character_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_CHARACTER_RESPONSE)
		{
		}
		/// <summary>
		/// Allocates and constructs count character_base_param entries. Calling it again discards
		/// the rows decoded earlier.
		/// </summary>
		public void make_character_master(int count)
		{
			character_master = new character_base_param[count];
			for(int i=0;i<count;i++)
			{
				character_master[i] = new character_base_param();
			}
		}
	}
	/// <summary>
	/// ID-based fetch of option-part master rows.
	/// </summary>
	public class get_master_option_part_Q : GameConnect.GssProtocolBase
	{
		public int num;
		public int[] id_array;
		public get_master_option_part_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_OPTION_PART_REQUEST)
		{
		}
		public void make_id_array(int count)
		{
			id_array = new int[count];
		}
		protected override string connect_getURL()
		{
			return "get_master_option_part";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_option_part_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_option_part_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Option-part master reply with success, num and option_part_master.
	/// </summary>
	public class get_master_option_part_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public option_part_base_param[] option_part_master;
		public get_master_option_part_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_OPTION_PART_RESPONSE)
		{
		}
		/// <summary>
		/// Constructs every option_part_base_param up front so each index can be written directly.
		/// </summary>
		public void make_option_part_master(int count)
		{
			option_part_master = new option_part_base_param[count];
			for(int i=0;i<count;i++)
			{
				option_part_master[i] = new option_part_base_param();
			}
		}
	}
	/// <summary>
	/// ID-based fetch of item master rows.
	/// </summary>
	public class get_master_item_Q : GameConnect.GssProtocolBase
	{
		public int num;
		public int[] id_array;
		public get_master_item_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_ITEM_REQUEST)
		{
		}
		public void make_id_array(int count)
		{
			id_array = new int[count];
		}
		protected override string connect_getURL()
		{
			return "get_master_item";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_item_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_item_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Item master reply with success, num and item_master.
	/// </summary>
	public class get_master_item_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public item_base_param[] item_master;
		public get_master_item_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_ITEM_RESPONSE)
		{
		}
		/// <summary>
		/// Fills all count slots with new item_base_param objects. A count of 0 leaves an empty
		/// array rather than null.
		/// </summary>
		public void make_item_master(int count)
		{
			item_master = new item_base_param[count];
			for(int i=0;i<count;i++)
			{
				item_master[i] = new item_base_param();
			}
		}
	}
	/// <summary>
	/// ID-based fetch of design master rows.
	/// </summary>
	public class get_master_design_Q : GameConnect.GssProtocolBase
	{
		public int num;
		public int[] id_array;
		public get_master_design_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_DESIGN_REQUEST)
		{
		}
		public void make_id_array(int count)
		{
			id_array = new int[count];
		}
		protected override string connect_getURL()
		{
			return "get_master_design";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_design_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_design_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Design master reply with success, num and design_master.
	/// </summary>
	public class get_master_design_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public design_base_param[] design_master;
		public get_master_design_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_DESIGN_RESPONSE)
		{
		}
		/// <summary>
		/// Constructs each design_base_param so the decoder never meets an unset slot.
		/// </summary>
		public void make_design_master(int count)
		{
			design_master = new design_base_param[count];
			for(int i=0;i<count;i++)
			{
				design_master[i] = new design_base_param();
			}
		}
	}
	/// <summary>
	/// Unlike the other get_master_* requests, id_array here holds strings, so stage IDs are sent
	/// as text and any unassigned slot stays null rather than 0.
	/// </summary>
	public class get_master_stage_info_Q : GameConnect.GssProtocolBase
	{
		public int num;
		public string[] id_array;
		public get_master_stage_info_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_STAGE_INFO_REQUEST)
		{
		}
		/// <summary>
		/// Allocates count null strings, each to be assigned before sending.
		/// </summary>
		public void make_id_array(int count)
		{
			id_array = new string[count];
		}
		protected override string connect_getURL()
		{
			return "get_master_stage_info";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_stage_info_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_master_stage_info_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Stage info master reply with success, num and stage_info_master.
	/// </summary>
	public class get_master_stage_info_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public stage_info_base_param[] stage_info_master;
		public get_master_stage_info_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_MASTER_STAGE_INFO_RESPONSE)
		{
		}
		/// <summary>
		/// Creates a stage_info_base_param per slot so the rows can be filled by index.
		/// </summary>
		public void make_stage_info_master(int count)
		{
			stage_info_master = new stage_info_base_param[count];
			for(int i=0;i<count;i++)
			{
				stage_info_master[i] = new stage_info_base_param();
			}
		}
	}
	/// <summary>
	/// Full-table fetch that sends no IDs. Its only field is a byte named dummy, and the reply has
	/// the same shape as get_master_unit_R.
	/// </summary>
	public class get_all_master_unit_Q : GameConnect.GssProtocolBase
	{
		public byte dummy;
		public get_all_master_unit_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_UNIT_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "get_all_master_unit";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_all_master_unit_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_all_master_unit_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Holds the whole unit table in the same unit_base_param layout as the ID-based reply.
	/// </summary>
	public class get_all_master_unit_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public unit_base_param[] unit_master;
		public get_all_master_unit_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_UNIT_RESPONSE)
		{
		}
		/// <summary>
		/// Sized from the decoded count, with every slot constructed before filling.
		/// </summary>
		public void make_unit_master(int count)
		{
			unit_master = new unit_base_param[count];
			for(int i=0;i<count;i++)
			{
				unit_master[i] = new unit_base_param();
			}
		}
	}
	/// <summary>
	/// Full-table ship fetch that carries only the dummy byte.
	/// </summary>
	public class get_all_master_ship_Q : GameConnect.GssProtocolBase
	{
		public byte dummy;
		public get_all_master_ship_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_SHIP_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "get_all_master_ship";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_all_master_ship_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_all_master_ship_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Whole ship table, in the same layout as get_master_ship_R.
	/// </summary>
	public class get_all_master_ship_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public ship_base_param[] ship_master;
		public get_all_master_ship_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_SHIP_RESPONSE)
		{
		}
		/// <summary>
		/// Constructs every ship_base_param so each slot can be filled by index.
		/// </summary>
		public void make_ship_master(int count)
		{
			ship_master = new ship_base_param[count];
			for(int i=0;i<count;i++)
			{
				ship_master[i] = new ship_base_param();
			}
		}
	}
	/// <summary>
	/// The full-table fetch whose only field is an int num rather than a dummy byte. That value is
	/// handed to the packer like any other field.
	/// </summary>
	public class get_all_master_character_Q : GameConnect.GssProtocolBase
	{
		public int num;
		public get_all_master_character_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_CHARACTER_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "get_all_master_character";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_all_master_character_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_all_master_character_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Whole character table, in the same layout as get_master_character_R.
	/// </summary>
	public class get_all_master_character_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public character_base_param[] character_master;
		public get_all_master_character_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_CHARACTER_RESPONSE)
		{
		}
		/// <summary>
		/// Creates count character_base_param objects for the decoder to fill.
		/// </summary>
		public void make_character_master(int count)
		{
			character_master = new character_base_param[count];
			for(int i=0;i<count;i++)
			{
				character_master[i] = new character_base_param();
			}
		}
	}
	/// <summary>
	/// Full-table option-part fetch carrying only the dummy byte.
	/// </summary>
	public class get_all_master_option_part_Q : GameConnect.GssProtocolBase
	{
		public byte dummy;
		public get_all_master_option_part_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_OPTION_PART_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "get_all_master_option_part";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_all_master_option_part_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_all_master_option_part_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Whole option-part table in option_part_base_param rows.
	/// </summary>
	public class get_all_master_option_part_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public option_part_base_param[] option_part_master;
		public get_all_master_option_part_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_OPTION_PART_RESPONSE)
		{
		}
		/// <summary>
		/// Builds each row object before decoding writes into it.
		/// </summary>
		public void make_option_part_master(int count)
		{
			option_part_master = new option_part_base_param[count];
			for(int i=0;i<count;i++)
			{
				option_part_master[i] = new option_part_base_param();
			}
		}
	}
	/// <summary>
	/// Full-table item fetch carrying only the dummy byte.
	/// </summary>
	public class get_all_master_item_Q : GameConnect.GssProtocolBase
	{
		public byte dummy;
		public get_all_master_item_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_ITEM_REQUEST)
		{
		}
		protected override string connect_getURL()
		{
			return "get_all_master_item";
		}
		protected override int connectParam_req(byte[] pDat, int off, int size)
		{
			return gameConnect_get_all_master_item_Request(pDat,off,size,this);
		}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
		{
			return gameConnect_get_all_master_item_Response(pDat,off,size);
		}
	}
	/// <summary>
	/// Whole item table in item_base_param rows.
	/// </summary>
	public class get_all_master_item_R : GameConnect.GssProtocolBase
	{
		public byte success;
		public int num;
		public item_base_param[] item_master;
		public get_all_master_item_R()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_ITEM_RESPONSE)
		{
		}
		/// <summary>
		/// Pre-creates each item_base_param. A negative count throws OverflowException.
		/// </summary>
		public void make_item_master(int count)
		{
			item_master = new item_base_param[count];
			for(int i=0;i<count;i++)
			{
				item_master[i] = new item_base_param();
			}
		}
	}
	public partial class get_all_master_design_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Like the other full-table requests, this carries a single byte and no ID list.
		/// </summary>
		public byte dummy;
		public get_all_master_design_Q()
			:base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_DESIGN_REQUEST)
		{
		}
		/// <summary>
		/// Returns the design full-table endpoint name, which matches the class name without _Q.
		/// </summary>
		protected override string connect_getURL()
		{
			return "get_all_master_design";
		}
	}
}
}
