/*
 * Declares paired request and response messages, nested in GameConnectProt, for master-data
 * downloads, present lists, storage figures, friends, the blacklist and item trades. Each _Q class
 * holds outgoing fields, names its endpoint through connect_getURL, and hands encoding and
 * decoding to matching gameConnect_*_Request and gameConnect_*_Response methods of the enclosing
 * class through connectParam_req and connectParam_res. Each _R class fixes its response command ID
 * in its constructor and starts with a success byte. Array fields are null until one of the make_*
 * helpers allocates them, so a helper must run before any element is written.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace PrilaLio
{
	public partial class GameConnectProt : UnityEngine.MonoBehaviour
	{
	
	
	//######### GAMECONNECT_GET_ALL_MASTER_DESIGN

	public partial class get_all_master_design_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Passes the buffer, the start offset and the size along with this instance, so the
		/// request helper reads whatever public fields are set on this object at encode time. The
		/// int it returns goes straight back to the GssProtocolBase caller.
		/// </summary>
		protected override int connectParam_req(byte[] pDat, int off, int size)		{return	gameConnect_get_all_master_design_Request(pDat, off, size, this);}
		/// <summary>
		/// Decoding is delegated as a whole. The result is typed only as GssProtocolBase, so any
		/// concrete response class can be returned from here.
		/// </summary>
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)	{return	 gameConnect_get_all_master_design_Response(pDat, off, size);}
	}
	/// <summary>
	/// Holds the decoded design master table. Until something fills it, success is 0, num is 0 and
	/// design_master is null.
	/// </summary>
	public class get_all_master_design_R :GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Each _R constructor passes the _RESPONSE member of GAMECONNECT_CMDID for its command.
		/// Each _Q constructor passes the _REQUEST member of the same command, so a request and its
		/// reply carry different IDs.
		/// </summary>
		public	 get_all_master_design_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_DESIGN_RESPONSE){}
		
		
		public 	byte			success ; 
		/// <summary>
		/// num is stored apart from design_master.Length, and make_design_master does not set it.
		/// The two can differ unless both are assigned.
		/// </summary>
		public 	int			num ; 
		public 	design_base_param[] design_master;
		
		//--- テーブル定義がされていないル領域確保関数()
		public	void make_design_master(int count)
		{
			// Assigning a new array replaces any earlier one and its entries. A count of 0 gives
			// an empty array, and a negative count makes the array creation throw
			// OverflowException.
			design_master = new design_base_param[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				// Each slot gets its own design_base_param, so fields can be set on
				// design_master[i] directly without creating the element first. For example,
				// make_design_master(3) leaves three distinct objects at indexes 0, 1 and 2.
				design_master[i1] = new design_base_param() ; 
			}
		}
		
	}
	

	//######### GAMECONNECT_GET_ALL_MASTER_STAGE_INFO

	public class get_all_master_stage_info_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Sets the request command ID. user_id is the only payload field this request declares.
		/// </summary>
		public 	 get_all_master_stage_info_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_STAGE_INFO_REQUEST){}
		
		public	int user_id ; 
		
		/// <summary>
		/// Returns the endpoint name to the base class. In every _Q class here that overrides this
		/// method, the name equals the class name without the _Q suffix.
		/// </summary>
		protected override string connect_getURL()										{return	"get_all_master_stage_info";	}
		/// <summary>
		/// Same delegation pattern as the design request. user_id must be assigned before the base
		/// class triggers encoding, or the request goes out with 0.
		/// </summary>
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_all_master_stage_info_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_all_master_stage_info_Response(pDat, off, size);}
	}
	public class get_all_master_stage_info_R :GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Response command ID for the stage info master download. Its fields mirror
		/// get_all_master_design_R, with a stage_info_base_param array in place of the design
		/// array.
		/// </summary>
		public	 get_all_master_stage_info_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_STAGE_INFO_RESPONSE){}
		
		
		public 	byte			success ; 
		/// <summary>
		/// num is an int here, as in the other master replies, while the friend and present replies
		/// use short for num.
		/// </summary>
		public 	int			num ; 
		public 	stage_info_base_param[] stage_info_master;
		
		//--- テーブル定義がされていないル領域確保関数()
		public	void make_stage_info_master(int count)
		{
			// Same allocate-then-populate scheme as make_design_master. After
			// make_stage_info_master(2), stage_info_master has Length 2 and both entries are
			// non-null.
			stage_info_master = new stage_info_base_param[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				stage_info_master[i1] = new stage_info_base_param() ; 
			}
		}
		
	}
	//######### GAMECONNECT_GET_ALL_MASTER_SUPER_LIMIT_BREAK

	public class get_all_master_super_limit_break_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// This request uses the command ID for the super limit break master download.
		/// </summary>
		public 	 get_all_master_super_limit_break_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_SUPER_LIMIT_BREAK_REQUEST){}
		
		/// <summary>
		/// dummy is the only payload field. Nothing in this class assigns it, so it stays 0 unless
		/// a caller sets it.
		/// </summary>
		public	byte 	dummy ; 
		
		protected override string connect_getURL()										{return	"get_all_master_super_limit_break";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_all_master_super_limit_break_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_all_master_super_limit_break_Response(pDat, off, size);}
	}
	public class get_all_master_super_limit_break_R :GameConnect.GssProtocolBase
	{
		public	 get_all_master_super_limit_break_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_SUPER_LIMIT_BREAK_RESPONSE){}
		
		
		public 	byte			success ; 
		public 	int			num ; 
		/// <summary>
		/// The array is simply named master. get_all_master_develop_R uses the same field and
		/// helper names with develop_data, so only the element type tells the two replies apart.
		/// </summary>
		public 	super_limit_break_data[] master;
		
		//--- テーブル定義がされていないル領域確保関数()
		public	void make_master(int count)
		{
			// Rebuilds master with count fresh super_limit_break_data objects. Calling the helper
			// again discards the previous array and its contents.
			master = new super_limit_break_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				master[i1] = new super_limit_break_data() ; 
			}
		}
		
	}
	//######### GAMECONNECT_GET_ALL_MASTER_DEVELOP

	public class get_all_master_develop_Q : GameConnect.GssProtocolBase
	{
		public 	 get_all_master_develop_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_DEVELOP_REQUEST){}
		
		/// <summary>
		/// Like the super limit break request, this request declares only a dummy byte, which
		/// defaults to 0.
		/// </summary>
		public	byte 	dummy ; 
		
		protected override string connect_getURL()										{return	"get_all_master_develop";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_all_master_develop_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_all_master_develop_Response(pDat, off, size);}
	}
	public class get_all_master_develop_R :GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Response command ID for the develop master download.
		/// </summary>
		public	 get_all_master_develop_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_ALL_MASTER_DEVELOP_RESPONSE){}
		
		
		public 	byte			success ; 
		public 	int			num ; 
		public 	develop_data[] master;
		
		//--- テーブル定義がされていないル領域確保関数()
		public	void make_master(int count)
		{
			// Allocates count develop_data objects. The num field is not touched, so it must be
			// set separately if it is meant to match.
			master = new develop_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				master[i1] = new develop_data() ; 
			}
		}
		
	}
	//######### GAMECONNECT_GET_PRESENT_LIST

	public class get_present_list_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for the present list.
		/// </summary>
		public 	 get_present_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PRESENT_LIST_REQUEST){}
		
		public	int user_id ; 
		/// <summary>
		/// offset is a payload field sent with user_id. It is unrelated to the off parameter of
		/// connectParam_req, which is a position in the byte buffer.
		/// </summary>
		public	int offset ;

		protected override string connect_getURL()										{return	"get_present_list";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_present_list_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_present_list_Response(pDat, off, size);}
	}
	public class get_present_list_R :GameConnect.GssProtocolBase
	{
		public	 get_present_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PRESENT_LIST_RESPONSE){}
		
		
		public 	byte			success ; 
		/// <summary>
		/// num is a short here, and make_present_list takes an int. A num such as 25 widens without
		/// a cast, and the call yields 25 fresh present_data objects.
		/// </summary>
		public 	short			num ; 
		public 	present_data[] present_list;
		/// <summary>
		/// all_num is a separate int alongside the short num. Neither is derived from
		/// present_list.Length in this class.
		/// </summary>
		public	int all_num;

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_present_list(int count)
		{
			// Replaces present_list with a fully populated array. Count 0 gives an empty, non-null
			// array.
			present_list = new present_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				present_list[i1] = new present_data() ; 
			}
		}
		
	}
	
	//######### GAMECONNECT_UPDATE_PRESENT

	public class update_present_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for updating presents. This request carries ticket_id with user_id,
		/// as the other state-changing requests below do.
		/// </summary>
		public 	 update_present_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_UPDATE_PRESENT_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		/// <summary>
		/// num is a short, but make_catch_array accepts any int. Nothing here keeps num equal to
		/// catch_array.Length.
		/// </summary>
		public	short num ; 
		public	string[] catch_array;

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_catch_array(int count)
		{
			// Unlike the object arrays, string slots are not filled in. After make_catch_array(3),
			// all three elements stay null until assigned.
			catch_array = new string[count] ;
		}
		
		protected override string connect_getURL()										{return	"update_present";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_update_present_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_update_present_Response(pDat, off, size);}
	}
	public class update_present_R :GameConnect.GssProtocolBase
	{
		/// <summary>
		/// The reply holds only the success byte. Many _R classes below share this single-field
		/// shape.
		/// </summary>
		public	 update_present_R() : base(GAMECONNECT_CMDID.GAMECONNECT_UPDATE_PRESENT_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_ADD_PRESENT_LIST

	public class add_present_list_Q : GameConnect.GssProtocolBase
	{
		public 	 add_present_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_ADD_PRESENT_LIST_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		/// <summary>
		/// num is a byte here, so it spans 0 to 255. make_present_array accepts any int count, and
		/// nothing links the two values.
		/// </summary>
		public	byte num ; 
		/// <summary>
		/// present_array uses present_data, the same element type as get_present_list_R, so one
		/// record shape serves both the list reply and this request.
		/// </summary>
		public	 present_data[] present_array;

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_present_array(int count)
		{
			// Allocates the array and pre-fills it, so each present_data can be populated in place
			// before the request is encoded.
			present_array = new present_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				present_array[i1] = new present_data() ; 
			}
		}
		
		protected override string connect_getURL()										{return	"add_present_list";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_add_present_list_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_add_present_list_Response(pDat, off, size);}
	}
	public class add_present_list_R :GameConnect.GssProtocolBase
	{
		public	 add_present_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_ADD_PRESENT_LIST_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_GET_STORAGE_INFO

	public class get_storage_info_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for storage info. Only user_id is sent.
		/// </summary>
		public 	 get_storage_info_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_STORAGE_INFO_REQUEST){}
		
		public	int user_id ; 

		protected override string connect_getURL()										{return	"get_storage_info";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_storage_info_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_storage_info_Response(pDat, off, size);}
	}
	public class get_storage_info_R :GameConnect.GssProtocolBase
	{
		public	 get_storage_info_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_STORAGE_INFO_RESPONSE){}
		
		
		/// <summary>
		/// Besides success, the reply holds one short for each of the four storage categories. Each
		/// is 0 until decoded.
		/// </summary>
		public 	byte			success ; 
		public 	short			unit_storage ; 
		public 	short			ship_storage ; 
		public 	short			character_storage ; 
		public 	short			option_part_storage ; 
	}
	
	//######### GAMECONNECT_DISPOSAL_PRESENT

	public class disposal_present_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for disposing of presents. It carries a string list plus an int
		/// capital.
		/// </summary>
		public 	 disposal_present_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_PRESENT_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int num ; 
		public	string[] disposal_list;
		/// <summary>
		/// capital is declared on both this request and its reply, each as an int. The two fields
		/// are independent objects and are not copied from one to the other here.
		/// </summary>
		public	int capital ; 

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_disposal_list(int count)
		{
			// Allocates disposal_list with null string slots. num is an int here and is not set by
			// this helper.
			disposal_list = new string[count] ;
		}
		
		protected override string connect_getURL()										{return	"disposal_present";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_disposal_present_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_disposal_present_Response(pDat, off, size);}
	}
	public class disposal_present_R :GameConnect.GssProtocolBase
	{
		public	 disposal_present_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DISPOSAL_PRESENT_RESPONSE){}
		
		
		public 	byte			success ; 
		/// <summary>
		/// This capital is filled only through the response path, separately from the request's
		/// capital field.
		/// </summary>
		public 	int			capital ; 
	}

	//######### GAMECONNECT_GET_FRIEND_INFO

	public class get_friend_info_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for friend info. The friend IDs to query go in friend_id_array.
		/// </summary>
		public 	 get_friend_info_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_INFO_REQUEST){}
		
		public	int user_id ; 
		public	short num ; 
		public	int[] friend_id_array;

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_friend_id_array(int count)
		{
			// int arrays need no per-element construction. make_friend_id_array(4) gives four
			// zeros, ready to be overwritten.
			friend_id_array = new int[count] ;
		}
		
		protected override string connect_getURL()										{return	"get_friend_info";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_friend_info_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_friend_info_Response(pDat, off, size);}
	}
	public class get_friend_info_R :GameConnect.GssProtocolBase
	{
		public	 get_friend_info_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_INFO_RESPONSE){}
		
		
		public 	byte			success ; 
		public 	short			num ; 
		public 	friend_info[] friend_array;
		/// <summary>
		/// has_board_update is a raw byte flag and board_url a string. Both stay 0 and null when
		/// nothing sets them.
		/// </summary>
		public 	byte			has_board_update ; 
		public 	string			board_url ; 

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_friend_array(int count)
		{
			// Fills friend_array with new friend_info objects. The same element type recurs in the
			// search, blacklist and application replies.
			friend_array = new friend_info[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				friend_array[i1] = new friend_info() ; 
			}
		}
		
	}
	public class search_friend_name_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for searching by name. The name string is null unless assigned before
		/// encoding.
		/// </summary>
		public 	 search_friend_name_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SEARCH_FRIEND_NAME_REQUEST){}
		
		public	int user_id ; 
		public	string name ; 
		
		protected override string connect_getURL()										{return	"search_friend_name";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_search_friend_name_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_search_friend_name_Response(pDat, off, size);}
	}
	public class search_friend_name_R :GameConnect.GssProtocolBase
	{
		public	 search_friend_name_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SEARCH_FRIEND_NAME_RESPONSE){}
		
		
		public 	byte			success ; 
		public 	short			num ; 
		public 	friend_info[] friend_array;
		
		//--- テーブル定義がされていないル領域確保関数()
		public	void make_friend_array(int count)
		{
			// Same populated-array helper as get_friend_info_R, with the same friend_info element
			// type.
			friend_array = new friend_info[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				friend_array[i1] = new friend_info() ; 
			}
		}
		
	}
	public class search_friend_level_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for the level-based search. Only user_id is sent, so no search
		/// criteria are declared on this request.
		/// </summary>
		public 	 search_friend_level_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SEARCH_FRIEND_LEVEL_REQUEST){}
		
		public	int user_id ; 
		
		protected override string connect_getURL()										{return	"search_friend_level";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_search_friend_level_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_search_friend_level_Response(pDat, off, size);}
	}
	public class search_friend_level_R :GameConnect.GssProtocolBase
	{
		public	 search_friend_level_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SEARCH_FRIEND_LEVEL_RESPONSE){}
		
		
		public 	byte			success ; 
		public 	short			num ; 
		public 	friend_info[] friend_array;
		
		//--- テーブル定義がされていないル領域確保関数()
		public	void make_friend_array(int count)
		{
			// Each search reply allocates its own friend_info objects. Arrays are never shared
			// between reply instances.
			friend_array = new friend_info[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				friend_array[i1] = new friend_info() ; 
			}
		}
		
	}
	
	//######### GAMECONNECT_FRIEND_APPLICATION

	public class friend_application_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for sending a friend application. The target goes in friend_id.
		/// </summary>
		public 	 friend_application_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_APPLICATION_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int friend_id ; 
		
		protected override string connect_getURL()										{return	"friend_application";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_friend_application_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_friend_application_Response(pDat, off, size);}
	}
	public class friend_application_R :GameConnect.GssProtocolBase
	{
		public	 friend_application_R() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_APPLICATION_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_GET_BLACKLIST

	public class get_blacklist_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for fetching the blacklist.
		/// </summary>
		public 	 get_blacklist_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BLACKLIST_REQUEST){}
		
		public	int user_id ; 
		
		protected override string connect_getURL()										{return	"get_blacklist";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_blacklist_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_blacklist_Response(pDat, off, size);}
	}
	public class get_blacklist_R :GameConnect.GssProtocolBase
	{
		public	 get_blacklist_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BLACKLIST_RESPONSE){}
		
		
		public 	byte			success ; 
		public 	short			num ; 
		/// <summary>
		/// Blacklist entries reuse friend_info, so any code that reads friend records can read
		/// these entries too.
		/// </summary>
		public 	friend_info[] blacklist_array;

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_blacklist_array(int count)
		{
			// Count 0 yields an empty, non-null blacklist_array, distinct from the null it holds
			// before the call.
			blacklist_array = new friend_info[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				blacklist_array[i1] = new friend_info() ; 
			}
		}
		
	}
	
	//######### GAMECONNECT_BLACKLIST_CANCEL

	public class blacklist_cancel_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for removing a blacklist entry. The user to remove goes in
		/// cancel_user_id.
		/// </summary>
		public 	 blacklist_cancel_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_BLACKLIST_CANCEL_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int cancel_user_id ; 
		
		protected override string connect_getURL()										{return	"blacklist_cancel";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_blacklist_cancel_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_blacklist_cancel_Response(pDat, off, size);}
	}
	public class blacklist_cancel_R :GameConnect.GssProtocolBase
	{
		public	 blacklist_cancel_R() : base(GAMECONNECT_CMDID.GAMECONNECT_BLACKLIST_CANCEL_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_GJ_TRANS

	public class gj_trans_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Shaped like get_friend_info_Q, with a short num and an int[] of friend IDs, but it also
		/// carries ticket_id and targets the gj_trans endpoint.
		/// </summary>
		public 	 gj_trans_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GJ_TRANS_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	short num ; 
		public	int[] friend_id_array;

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_friend_id_array(int count)
		{
			// Allocates zero-filled ints. num is not updated, so set it to the intended count
			// yourself.
			friend_id_array = new int[count] ;
		}
		
		protected override string connect_getURL()										{return	"gj_trans";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_gj_trans_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_gj_trans_Response(pDat, off, size);}
	}
	public class gj_trans_R :GameConnect.GssProtocolBase
	{
		public	 gj_trans_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GJ_TRANS_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_FRIEND_DELETE

	public class friend_delete_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for deleting a friend. It reuses the cancel_user_id field name seen
		/// in blacklist_cancel_Q.
		/// </summary>
		public 	 friend_delete_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_DELETE_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int cancel_user_id ; 
		
		protected override string connect_getURL()										{return	"friend_delete";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_friend_delete_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_friend_delete_Response(pDat, off, size);}
	}
	public class friend_delete_R :GameConnect.GssProtocolBase
	{
		public	 friend_delete_R() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_DELETE_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_GET_FRIEND_INFO_LIST

	public class get_friend_info_list_Q : GameConnect.GssProtocolBase
	{
		public 	 get_friend_info_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_INFO_LIST_REQUEST){}
		
		public	int user_id ; 
		
		protected override string connect_getURL()										{return	"get_friend_info_list";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_friend_info_list_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_friend_info_list_Response(pDat, off, size);}
	}
	/// <summary>
	/// This reply carries two arrays, friend_info_array and time_array, each with its own make_*
	/// helper.
	/// </summary>
	public class get_friend_info_list_R :GameConnect.GssProtocolBase
	{
		public	 get_friend_info_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_INFO_LIST_RESPONSE){}
		
		
		public 	byte			success ; 
		public 	short			num ; 
		public 	friend_info[] friend_info_array;
		public 	string[]			time_array;

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_friend_info_array(int count)
		{
			// make_friend_info_array and make_time_array are independent, so the two arrays match
			// in length only if both receive the same count.
			friend_info_array = new friend_info[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				friend_info_array[i1] = new friend_info() ; 
			}
		}
		
		//--- テーブル定義がされていないル領域確保関数()
		public	void make_time_array(int count)
		{
			// time_array slots start as null strings. No format is imposed here.
			time_array = new string[count] ;
		}
		
	}
	
	//######### GAMECONNECT_FRIEND_ADMISSION

	public class friend_admission_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for accepting a friend application. The applicant goes in friend_id.
		/// </summary>
		public 	 friend_admission_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_ADMISSION_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int friend_id ; 
		
		protected override string connect_getURL()										{return	"friend_admission";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_friend_admission_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_friend_admission_Response(pDat, off, size);}
	}
	public class friend_admission_R :GameConnect.GssProtocolBase
	{
		public	 friend_admission_R() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_ADMISSION_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_FRIEND_REJECT

	public class friend_reject_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for rejecting a friend application. The fields are the same as in
		/// friend_admission_Q.
		/// </summary>
		public 	 friend_reject_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_REJECT_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int friend_id ; 
		
		protected override string connect_getURL()										{return	"friend_reject";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_friend_reject_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_friend_reject_Response(pDat, off, size);}
	}
	public class friend_reject_R :GameConnect.GssProtocolBase
	{
		public	 friend_reject_R() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_REJECT_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_GET_FRIEND_APPLICATION_LIST

	public class get_friend_application_list_Q : GameConnect.GssProtocolBase
	{
		public 	 get_friend_application_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_APPLICATION_LIST_REQUEST){}
		
		public	int user_id ; 
		
		protected override string connect_getURL()										{return	"get_friend_application_list";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_friend_application_list_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_friend_application_list_Response(pDat, off, size);}
	}
	/// <summary>
	/// Mirrors get_friend_info_list_R: a friend_info array and a string time array, each allocated
	/// by its own helper.
	/// </summary>
	public class get_friend_application_list_R :GameConnect.GssProtocolBase
	{
		public	 get_friend_application_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_APPLICATION_LIST_RESPONSE){}
		
		
		public 	byte			success ; 
		public 	short			num ; 
		public 	friend_info[] friend_application_array;
		public 	string[]			time_array;

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_friend_application_array(int count)
		{
			// Pre-fills each slot with a new friend_info. The time array below must be sized
			// separately.
			friend_application_array = new friend_info[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )
			{
				friend_application_array[i1] = new friend_info() ; 
			}
		}
		
		//--- テーブル定義がされていないル領域確保関数()
		public	void make_time_array(int count)
		{
			// Allocates null string slots. Passing the same count as make_friend_application_array
			// keeps the two arrays index-aligned.
			time_array = new string[count] ;
		}
	
	}
	
	//######### GAMECONNECT_FRIEND_APPLICATION_CANCEL

	public class friend_application_cancel_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for withdrawing a sent application. It uses cancel_user_id like the
		/// blacklist and delete requests.
		/// </summary>
		public 	 friend_application_cancel_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_APPLICATION_CANCEL_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int cancel_user_id ; 
		
		protected override string connect_getURL()										{return	"friend_application_cancel";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_friend_application_cancel_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_friend_application_cancel_Response(pDat, off, size);}
	}
	public class friend_application_cancel_R :GameConnect.GssProtocolBase
	{
		public	 friend_application_cancel_R() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_APPLICATION_CANCEL_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_GET_FRIEND_LIST

	public class get_friend_list_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for the friend list.
		/// </summary>
		public 	 get_friend_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_LIST_REQUEST){}
		
		public	int user_id ; 
		
		protected override string connect_getURL()										{return	"get_friend_list";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_friend_list_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_friend_list_Response(pDat, off, size);}
	}
	public class get_friend_list_R :GameConnect.GssProtocolBase
	{
		public	 get_friend_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_LIST_RESPONSE){}
		
		
		public 	byte			success ; 
		public 	short			num ; 
		/// <summary>
		/// Unlike the friend_array fields of the info and search replies, this one is int[], so its
		/// helper yields zero-filled ints rather than friend_info objects.
		/// </summary>
		public 	int[]			friend_array;
		public 	byte[]			comment_array;

		//--- テーブル定義がされていないル領域確保関数()
		public	void make_friend_array(int count)
		{
			friend_array = new int[count] ;
		}
		
		//--- テーブル定義がされていないル領域確保関数()
		public	void make_comment_array(int count)
		{
			// Allocates a zero-filled byte array of length count. It is sized separately from
			// friend_array.
			comment_array = new byte[count] ;
		}
		
	}
	
	//######### GAMECONNECT_BLACKLIST_ENTRY

	public class blacklist_entry_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for adding a blacklist entry. The user to add goes in entry_user_id.
		/// </summary>
		public 	 blacklist_entry_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_BLACKLIST_ENTRY_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int entry_user_id ; 
		
		protected override string connect_getURL()										{return	"blacklist_entry";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_blacklist_entry_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_blacklist_entry_Response(pDat, off, size);}
	}
	public class blacklist_entry_R :GameConnect.GssProtocolBase
	{
		public	 blacklist_entry_R() : base(GAMECONNECT_CMDID.GAMECONNECT_BLACKLIST_ENTRY_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_TRADE

	public class trade_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for opening a trade with a friend. It names an item through
		/// user_item_id and a raw type byte.
		/// </summary>
		public 	 trade_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int friend_id ; 
		/// <summary>
		/// type is a plain byte, and no named values for it are defined in this class.
		/// </summary>
		public	byte type ; 
		public	string user_item_id ; 
		
		protected override string connect_getURL()										{return	"trade";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_trade_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_trade_Response(pDat, off, size);}
	}
	public class trade_R :GameConnect.GssProtocolBase
	{
		public	 trade_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_TRADE_CANCEL

	public class trade_cancel_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// The follow-up trade requests (cancel, reply, delete, complete) carry admin_id where
		/// trade_Q carries friend_id.
		/// </summary>
		public 	 trade_cancel_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_CANCEL_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int admin_id ; 
		
		protected override string connect_getURL()										{return	"trade_cancel";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_trade_cancel_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_trade_cancel_Response(pDat, off, size);}
	}
	public class trade_cancel_R :GameConnect.GssProtocolBase
	{
		public	 trade_cancel_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_CANCEL_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_TRADE_REPLY

	public class trade_reply_Q : GameConnect.GssProtocolBase
	{
		public 	 trade_reply_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_REPLY_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int admin_id ; 
		/// <summary>
		/// trade_reply_Q repeats the type and user_item_id fields of trade_Q in addition to
		/// admin_id.
		/// </summary>
		public	byte type ; 
		public	string user_item_id ; 
		
		protected override string connect_getURL()										{return	"trade_reply";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_trade_reply_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_trade_reply_Response(pDat, off, size);}
	}
	public class trade_reply_R :GameConnect.GssProtocolBase
	{
		public	 trade_reply_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_REPLY_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_TRADE_DELETE

	public class trade_delete_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for deleting a trade. It sends the same three fields as
		/// trade_cancel_Q.
		/// </summary>
		public 	 trade_delete_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_DELETE_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int admin_id ; 
		
		protected override string connect_getURL()										{return	"trade_delete";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_trade_delete_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_trade_delete_Response(pDat, off, size);}
	}
	public class trade_delete_R :GameConnect.GssProtocolBase
	{
		public	 trade_delete_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_DELETE_RESPONSE){}
		
		
		public 	byte			success ; 
	}
	
	//######### GAMECONNECT_TRADE_COMPLETE

	public class trade_complete_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Request command ID for completing a trade. It sends user_id, ticket_id and admin_id.
		/// </summary>
		public 	 trade_complete_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_COMPLETE_REQUEST){}
		
		public	int user_id ; 
		public	string ticket_id ; 
		public	int admin_id ; 
		
		protected override string connect_getURL()										{return	"trade_complete";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_trade_complete_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_trade_complete_Response(pDat, off, size);}
	}
	public class trade_complete_R :GameConnect.GssProtocolBase
	{
		public	 trade_complete_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TRADE_COMPLETE_RESPONSE){}
		
		
		public 	byte			success ; 
	}

	//######### GET_TRADE_INFO_LIST
	public partial class get_trade_info_list_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// This half of the partial class sets the command ID, the user_id field and the endpoint
		/// name for the trade info list.
		/// </summary>
		public 	 get_trade_info_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_INFO_LIST_REQUEST){}
		
		public	int user_id ; 
		
		/// <summary>
		/// The endpoint name follows the same rule as the other requests: it is the class name
		/// without _Q.
		/// </summary>
		protected override string connect_getURL()			{return	"get_trade_info_list";	}
	}
	}
}
