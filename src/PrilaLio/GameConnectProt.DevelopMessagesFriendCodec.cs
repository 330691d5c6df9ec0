// Protocol messages develop_unit to login_bonus, and the friend and present codecs.
namespace PrilaLio
{
	public partial class GameConnectProt : UnityEngine.MonoBehaviour
	{

	//######### GAMECONNECT_DEVELOP_UNIT

	public partial class develop_unit_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Decoding a develop_unit reply is delegated to the static
		/// gameConnect_develop_unit_Response, and whatever object it returns becomes the reply;
		/// this request object's own fields are not filled from the received bytes.
		/// </summary>
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)	{return	 gameConnect_develop_unit_Response(pDat, off, size);}
	}
	/// <summary>
	/// Reply to develop_unit. The success byte comes first and unit_data holds the resulting unit
	/// records.
	/// </summary>
	public class develop_unit_R :GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Hands the response command id to the base and preallocates one unit_save_data, so
		/// unit_data[0] exists and can be written without a separate make_unit_data call.
		/// </summary>
		public	 develop_unit_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_UNIT_RESPONSE){ make_unit_data(1); }
		public 	byte			success ; 
		public 	unit_save_data[] unit_data;
		/// <summary>
		/// Replaces unit_data with count freshly constructed entries. Earlier entries are dropped,
		/// not kept. A count of 0 leaves an empty array, and any later unit_data[0] access then
		/// throws IndexOutOfRangeException.
		/// </summary>
		public	void make_unit_data(int count)
		{
			unit_data = new unit_save_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )	unit_data[i1] = new unit_save_data() ; 
		}
	}

	//######### GAMECONNECT_DEVELOP_SHIP

	public class develop_ship_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Unlike the strengthening requests below, this constructor allocates nothing, so force
		/// stays null until make_force is called.
		/// </summary>
		public 	 develop_ship_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_SHIP_REQUEST){}
		public	int		user_id ; 
		public	string	ticket_id ; 
		public	string	develop_before_ship_id ; 
		public	int		develop_after_ship_id ; 
		public	int		capital ; 
		public	short	num ; 
		/// <summary>
		/// Null until make_force runs. After that, every slot holds a default force_save_data for
		/// the caller to fill before the request is encoded.
		/// </summary>
		public	force_save_data[] force;
		public	void make_force(int count)
		{
			force = new force_save_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )	force[i1] = new force_save_data() ; 
		}
		/// <summary>
		/// Returned verbatim as the endpoint name. In each connect_getURL shown here, that name
		/// equals the class name without its _Q suffix.
		/// </summary>
		protected override string connect_getURL()										{return	"develop_ship";	}
		/// <summary>
		/// Passes this to the static encoder so it can read the fields. The encoders in this family
		/// return the offset just past the last byte they wrote, not a byte count.
		/// </summary>
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_develop_ship_Request(pDat, off, size, this);}
		/// <summary>
		/// The reply comes back as the object returned by the static decoder, typed only as
		/// GssProtocolBase. Callers must cast it to develop_ship_R to reach success and ship_data.
		/// </summary>
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_develop_ship_Response(pDat, off, size);}
	}
	public class develop_ship_R :GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Preallocates a single battle_ship_save_data so ship_data[0] is ready to be written
		/// directly.
		/// </summary>
		public	 develop_ship_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_SHIP_RESPONSE){ make_ship_data(1); }
		public 	byte			success ; 
		public 	battle_ship_save_data[] ship_data;
		/// <summary>
		/// Swaps in a new array of count default ships, discarding whatever ship_data held before.
		/// </summary>
		public	void make_ship_data(int count)
		{
			ship_data = new battle_ship_save_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )	ship_data[i1] = new battle_ship_save_data() ; 
		}
	}

	//######### GAMECONNECT_DESIGN_UNIT

	public class design_unit_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Allocates nothing. material_list stays null until the caller assigns an array, because
		/// this class has no make_ helper for it.
		/// </summary>
		public 	 design_unit_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DESIGN_UNIT_REQUEST){}
		public	int		user_id ; 
		public	string	ticket_id ; 
		public	int		design_num ; 
		public	string[] material_list;
		public	int		completion_id ; 
		public	int		design_id ; 
		protected override string connect_getURL()										{return	"design_unit";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_design_unit_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_design_unit_Response(pDat, off, size);}
	}
	public class design_unit_R :GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Same single-entry preallocation as develop_unit_R, so unit_data[0] exists right after
		/// construction.
		/// </summary>
		public	 design_unit_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DESIGN_UNIT_RESPONSE){ make_unit_data(1); }
		public 	byte			success ; 
		public 	unit_save_data[] unit_data;
		/// <summary>
		/// Rebuilds unit_data with count new entries. Earlier contents are lost.
		/// </summary>
		public	void make_unit_data(int count)
		{
			unit_data = new unit_save_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )	unit_data[i1] = new unit_save_data() ; 
		}
	}

	//######### GAMECONNECT_STRENGTHENING_UNIT / CHARACTER / SHIP

	public class strengthening_unit_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Preallocates one unit_data entry, so by default this request carries exactly one unit
		/// record. Calling make_unit_data(n) afterwards replaces it with n blank records.
		/// </summary>
		public 	 strengthening_unit_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_UNIT_REQUEST){ make_unit_data(1); }
		public	int		user_id ; 
		public	string	ticket_id ; 
		public	int		num ; 
		/// <summary>
		/// Caller-assigned list with no helper; it stays null until set.
		/// </summary>
		public	string[] material_list;
		public	int		capital ; 
		public	byte	break_num ; 
		public	unit_save_data[] unit_data;
		/// <summary>
		/// Replaces unit_data entirely. Any record already filled in the single preallocated slot
		/// is discarded.
		/// </summary>
		public	void make_unit_data(int count)
		{
			unit_data = new unit_save_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )	unit_data[i1] = new unit_save_data() ; 
		}
		protected override string connect_getURL()										{return	"strengthening_unit";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_strengthening_unit_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_strengthening_unit_Response(pDat, off, size);}
	}
	/// <summary>
	/// The reply carries only the success byte and no updated unit data.
	/// </summary>
	public class strengthening_unit_R :GameConnect.GssProtocolBase
	{
		public	 strengthening_unit_R() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_UNIT_RESPONSE){}
		public 	byte			success ; 
	}
	public class strengthening_character_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// The character counterpart of strengthening_unit_Q. Its fields are the same except that
		/// the record array is character_save_data, and one entry is preallocated.
		/// </summary>
		public 	 strengthening_character_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_CHARACTER_REQUEST){ make_character_data(1); }
		public	int		user_id ; 
		public	string	ticket_id ; 
		public	int		num ; 
		public	string[] material_list;
		public	int		capital ; 
		public	byte	break_num ; 
		public	character_save_data[] character_data;
		/// <summary>
		/// Replaces character_data with count default records and drops the previous array.
		/// </summary>
		public	void make_character_data(int count)
		{
			character_data = new character_save_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )	character_data[i1] = new character_save_data() ; 
		}
		protected override string connect_getURL()										{return	"strengthening_character";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_strengthening_character_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_strengthening_character_Response(pDat, off, size);}
	}
	/// <summary>
	/// As with the unit variant, only a success byte comes back.
	/// </summary>
	public class strengthening_character_R :GameConnect.GssProtocolBase
	{
		public	 strengthening_character_R() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_CHARACTER_RESPONSE){}
		public 	byte			success ; 
	}
	public class strengthening_ship_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// The ship counterpart. One battle_ship_save_data is preallocated in ship_data.
		/// </summary>
		public 	 strengthening_ship_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_SHIP_REQUEST){ make_ship_data(1); }
		public	int		user_id ; 
		public	string	ticket_id ; 
		public	int		num ; 
		public	string[] material_list;
		public	int		capital ; 
		public	byte	break_num ; 
		public	battle_ship_save_data[] ship_data;
		/// <summary>
		/// Replaces ship_data with count default ships.
		/// </summary>
		public	void make_ship_data(int count)
		{
			ship_data = new battle_ship_save_data[count] ;
			for ( int i1 = 0 ; i1 < count ; i1++ )	ship_data[i1] = new battle_ship_save_data() ; 
		}
		protected override string connect_getURL()										{return	"strengthening_ship";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_strengthening_ship_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_strengthening_ship_Response(pDat, off, size);}
	}
	/// <summary>
	/// Success byte only.
	/// </summary>
	public class strengthening_ship_R :GameConnect.GssProtocolBase
	{
		public	 strengthening_ship_R() : base(GAMECONNECT_CMDID.GAMECONNECT_STRENGTHENING_SHIP_RESPONSE){}
		public 	byte			success ; 
	}

	//######### GAMECONNECT_SUPER_LIMIT_BREAK

	public class super_limit_break_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Allocates nothing. use_user_item_id (strings) and use_item_id (ints) are two separately
		/// typed arrays that both stay null until assigned. num and item_num are separate short
		/// fields next to them.
		/// </summary>
		public 	 super_limit_break_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SUPER_LIMIT_BREAK_REQUEST){}
		public	int		user_id ; 
		public	string	target_item_id ; 
		public	short	num ; 
		public	string[] use_user_item_id;
		public	short	item_num ; 
		public	int[]	use_item_id;
		public	int		use_capital ; 
		public	int		id ; 
		protected override string connect_getURL()										{return	"super_limit_break";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_super_limit_break_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_super_limit_break_Response(pDat, off, size);}
	}
	/// <summary>
	/// The reply holds success plus up_level, both single bytes and so limited to 0–255.
	/// </summary>
	public class super_limit_break_R :GameConnect.GssProtocolBase
	{
		public	 super_limit_break_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SUPER_LIMIT_BREAK_RESPONSE){}
		public 	byte			success ; 
		public 	byte			up_level ; 
	}

	//######### GAMECONNECT_USE_ITEM_ONE

	public class use_item_one_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Carries one item_id and a short now_en next to the user and ticket ids. There is no
		/// array to allocate.
		/// </summary>
		public 	 use_item_one_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_USE_ITEM_ONE_REQUEST){}
		public	int		user_id ; 
		public	string	ticket_id ; 
		public	int		item_id ; 
		public	short	now_en ; 
		protected override string connect_getURL()										{return	"use_item_one";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_use_item_one_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_use_item_one_Response(pDat, off, size);}
	}
	public class use_item_one_R :GameConnect.GssProtocolBase
	{
		public	 use_item_one_R() : base(GAMECONNECT_CMDID.GAMECONNECT_USE_ITEM_ONE_RESPONSE){}
		public 	byte			success ; 
	}

	//######### GAMECONNECT_IS_ACCOUNTING

	public class is_accounting_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Sends only user_id and a one-byte os_type. Like the get_ requests and
		/// super_limit_break_Q, it has no ticket_id field.
		/// </summary>
		public 	 is_accounting_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_IS_ACCOUNTING_REQUEST){}
		public	int		user_id ; 
		public	byte	os_type ; 
		protected override string connect_getURL()										{return	"is_accounting";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_is_accounting_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_is_accounting_Response(pDat, off, size);}
	}
	/// <summary>
	/// The reply is a single flag byte rather than a success byte.
	/// </summary>
	public class is_accounting_R :GameConnect.GssProtocolBase
	{
		public	 is_accounting_R() : base(GAMECONNECT_CMDID.GAMECONNECT_IS_ACCOUNTING_RESPONSE){}
		public 	byte			flag ; 
	}

	//######### GAMECONNECT_SET_BACKGROUND_ID / SET_OPERATOR_ID

	public class set_background_id_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// background_id is a short here, and get_player_information_R uses the same type for its
		/// background_id field.
		/// </summary>
		public 	 set_background_id_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SET_BACKGROUND_ID_REQUEST){}
		public	int		user_id ; 
		public	string	ticket_id ; 
		public	short	background_id ; 
		protected override string connect_getURL()										{return	"set_background_id";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_set_background_id_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_set_background_id_Response(pDat, off, size);}
	}
	/// <summary>
	/// The reply class declares just one byte field, dummy.
	/// </summary>
	public class set_background_id_R :GameConnect.GssProtocolBase
	{
		public	 set_background_id_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SET_BACKGROUND_ID_RESPONSE){}
		public 	byte			dummy ; 
	}
	public class set_operator_id_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Sends both an int operator_id and a string operator_item_id, together with user and
		/// ticket ids.
		/// </summary>
		public 	 set_operator_id_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SET_OPERATOR_ID_REQUEST){}
		public	int		user_id ; 
		public	string	ticket_id ; 
		public	int		operator_id ; 
		public	string	operator_item_id ; 
		protected override string connect_getURL()										{return	"set_operator_id";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_set_operator_id_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_set_operator_id_Response(pDat, off, size);}
	}
	/// <summary>
	/// Like set_background_id_R, it declares only a dummy byte.
	/// </summary>
	public class set_operator_id_R :GameConnect.GssProtocolBase
	{
		public	 set_operator_id_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SET_OPERATOR_ID_RESPONSE){}
		public 	byte			dummy ; 
	}

	//######### GAMECONNECT_GET_QUEST_PLAYER_NUM

	public class get_quest_player_num_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Sends user_id only.
		/// </summary>
		public 	 get_quest_player_num_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_QUEST_PLAYER_NUM_REQUEST){}
		public	int		user_id ; 
		protected override string connect_getURL()										{return	"get_quest_player_num";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_quest_player_num_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_quest_player_num_Response(pDat, off, size);}
	}
	/// <summary>
	/// quest and player_num are allocated by separate make calls, so both must be called, normally
	/// with num, before either is indexed. New quest slots start as null and new player_num slots
	/// start at 0.
	/// </summary>
	public class get_quest_player_num_R :GameConnect.GssProtocolBase
	{
		public	 get_quest_player_num_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_QUEST_PLAYER_NUM_RESPONSE){}
		public 	int				num ; 
		public 	string[]		quest;
		public 	int[]			player_num;
		/// <summary>
		/// Allocates only. The strings themselves are assigned later, one per index.
		/// </summary>
		public	void make_quest(int count)		{ quest = new string[count] ; }
		public	void make_player_num(int count)	{ player_num = new int[count] ; }
	}

	//######### GAMECONNECT_GET_PLAYER_INFORMATION

	public class get_player_information_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// target_user_id names the player being looked up, and user_id is the requester.
		/// </summary>
		public 	 get_player_information_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PLAYER_INFORMATION_REQUEST){}
		public	int		user_id ; 
		public	int		target_user_id ; 
		protected override string connect_getURL()										{return	"get_player_information";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_player_information_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_player_information_Response(pDat, off, size);}
	}
	public class get_player_information_R :GameConnect.GssProtocolBase
	{
		// 編成の配列は固定数(ユニット 6 キャラクタ 15)で読まれる
		public	 get_player_information_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PLAYER_INFORMATION_RESPONSE)
		{
			// These arrays have fixed lengths and are allocated here, so values can be written by
			// index with no make_ call. Their lengths are 6, 15, 6, 6 and 15, in declaration
			// order.
			unit_appli_item_ids = new int[6] ;
			character_appli_item_ids = new int[15] ;
			option_part_appli_item_ids = new int[6] ;
			unit_levels = new byte[6] ;
			character_levels = new byte[15] ;
		}
		/// <summary>
		/// Echo of the looked-up player's id. The numeric fields below are plain values with no
		/// arrays of their own.
		/// </summary>
		public 	int				target_user_id ; 
		public 	short			bases_level ; 
		public 	int				colosseum_level ; 
		public 	short			ms_num ; 
		public 	short			ws_num ; 
		public 	short			character_num ; 
		public 	byte			friend_num ; 
		public 	byte			friend_max ; 
		public 	int				colosseum_win ; 
		public 	short			background_id ; 
		public 	int				operator_id ; 
		public 	int[]			unit_appli_item_ids ; 
		public 	int[]			character_appli_item_ids ; 
		public 	int[]			option_part_appli_item_ids ; 
		public 	byte[]			unit_levels ; 
		public 	byte[]			character_levels ; 
		/// <summary>
		/// The ship slot is a single value rather than an array. Its item id, character id, option
		/// part id and levels are each stored in their own scalar field.
		/// </summary>
		public 	int				ship_appli_item_id ; 
		public 	int				ship_character_appli_item_id ; 
		public 	int				ship_option_part_appli_item_id ; 
		public 	byte			ship_level ; 
		public 	byte			ship_character_level ; 
		public 	byte			gj_info ; 
		/// <summary>
		/// Stays null until assigned, because the constructor initialises only the arrays.
		/// </summary>
		public 	string			nick_name ; 
	}

	//######### GAMECONNECT_GET_BULLETIN

	public class get_bulletin_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Sends user_id only.
		/// </summary>
		public 	 get_bulletin_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BULLETIN_REQUEST){}
		public	int		user_id ; 
		protected override string connect_getURL()										{return	"get_bulletin";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_get_bulletin_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_get_bulletin_Response(pDat, off, size);}
	}
	public class get_bulletin_R :GameConnect.GssProtocolBase
	{
		public	 get_bulletin_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BULLETIN_RESPONSE){}
		/// <summary>
		/// num is a byte, so at most 255 bulletins fit in one reply.
		/// </summary>
		public 	byte			num ; 
		public 	string[]		bulletin_array;
		public 	int				time ; 
		/// <summary>
		/// Allocates count null strings to be assigned by index.
		/// </summary>
		public	void make_bulletin_array(int count)	{ bulletin_array = new string[count] ; }
	}

	//######### GAMECONNECT_LOGIN_BONUS

	public class login_bonus_Q : GameConnect.GssProtocolBase
	{
		/// <summary>
		/// Sends user id and ticket only.
		/// </summary>
		public 	 login_bonus_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOGIN_BONUS_REQUEST){}
		public	int		user_id ; 
		public	string	ticket_id ; 
		protected override string connect_getURL()										{return	"login_bonus";	}
		protected override int connectParam_req(byte[] pDat, int off, int size)			{return	gameConnect_login_bonus_Request(pDat, off, size, this);}
		protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)		{return	 gameConnect_login_bonus_Response(pDat, off, size);}
	}
	public class login_bonus_R :GameConnect.GssProtocolBase
	{
		public	 login_bonus_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOGIN_BONUS_RESPONSE){}
		/// <summary>
		/// flag, continuation_num and total_num are scalars. The three groups below each pair an
		/// int count with two int arrays.
		/// </summary>
		public 	byte			flag ; 
		public 	short			continuation_num ; 
		public 	int				total_num ; 
		public 	int				c_num ; 
		/// <summary>
		/// c_app_id_array and c_app_num_array belong to the c_num group. They stay null until their
		/// make_ calls run.
		/// </summary>
		public 	int[]			c_app_id_array;
		public 	int[]			c_app_num_array;
		public 	int				next_t_num ; 
		public 	int[]			next_t_appid_array;
		public 	int[]			next_t_num_array;
		public 	int				next_t_login_num ; 
		public 	int				get_t_num ; 
		/// <summary>
		/// The field name is spelled get_t_appid_aray, and make_get_t_appid_aray matches that
		/// spelling.
		/// </summary>
		public 	int[]			get_t_appid_aray;
		public 	int[]			get_t_num_array;
		/// <summary>
		/// Each make_ helper allocates a zero-filled int array and replaces any earlier one. All
		/// six are independent, so each must be called before its array is indexed.
		/// </summary>
		public	void make_c_app_id_array(int count)		{ c_app_id_array = new int[count] ; }
		public	void make_c_app_num_array(int count)	{ c_app_num_array = new int[count] ; }
		public	void make_next_t_appid_array(int count)	{ next_t_appid_array = new int[count] ; }
		public	void make_next_t_num_array(int count)	{ next_t_num_array = new int[count] ; }
		public	void make_get_t_appid_aray(int count)	{ get_t_appid_aray = new int[count] ; }
		public	void make_get_t_num_array(int count)	{ get_t_num_array = new int[count] ; }
	}

//
// 構造体の読み書き(フレンド情報・プレゼント情報)
//
static int gameConnect_friend_info_Response(byte[] pDat, int off, int size, friend_info _f)
{
    // Reads one friend record from pDat at off into _f and returns the offset just past the
    // record, so callers can chain it in a loop. Ints take 4 bytes, shorts 2 and bytes 1, and each
    // string is a 4-byte length followed by that many bytes. The fixed part totals 30 bytes. For
    // example, a 5-byte name, a 19-byte login_time and an empty board_url give 30 + 5 + 19 = 54
    // bytes.
    _f.user_id = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    int _name_len = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    // A zero or negative length skips the string entirely. _f.name keeps whatever it held before,
    // and only the 4-byte length is consumed.
    if(_name_len > 0){
        _f.name = GameConnectUtil.mekeString(pDat, off, _name_len);
        off = off + _name_len;
    }
    // level is read as a 2-byte short, while class_level that follows is a 4-byte int.
    _f.level = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    _f.class_level = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    // friend_num and friend_max take one byte each, so each is limited to 0–255.
    _f.friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _f.friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _f.leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    // login_time uses the same length-prefixed form as name, and a non-positive length again
    // leaves the field unchanged.
    int _login_time_len = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    if(_login_time_len > 0){
        _f.login_time = GameConnectUtil.mekeString(pDat, off, _login_time_len);
        off = off + _login_time_len;
    }
    // This per-record has_board_update byte is separate from the list-level one that
    // gameConnect_get_friend_info_Response reads after all records.
    _f.has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    // board_url is the third and last variable-length field. Everything after it is fixed-width.
    int _board_url_len = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    if(_board_url_len > 0){
        _f.board_url = GameConnectUtil.mekeString(pDat, off, _board_url_len);
        off = off + _board_url_len;
    }
    // gj_info is the final byte of the record.
    _f.gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    // Returns an absolute position in pDat, so callers assign the result to off instead of adding
    // it.
    return off;
}

static int gameConnect_present_data_Response(byte[] pDat, int off, int size, present_data _p)
{
    // Reads one present record into _p and returns the offset after it. The fixed part is 28
    // bytes: four 4-byte lengths or ints, one type byte, a 2-byte lv, two more ints and a final
    // level_cap byte. The id, time and text bytes come on top. For example, an 8-byte id, a
    // 19-byte time and an empty text give 28 + 8 + 19 = 55 bytes.
    int _id_len = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    if(_id_len > 0){
        _p.id = GameConnectUtil.mekeString(pDat, off, _id_len);
        off = off + _id_len;
    }
    // type is a single byte between the id string and the 4-byte card_id.
    _p.type = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _p.card_id = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    // lv is a short (2 bytes), unlike exp and value, which are 4-byte ints.
    _p.lv = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    _p.exp = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    _p.value = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    // time and text are both length-prefixed, and a non-positive length leaves the field as it
    // was.
    int _time_len = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    if(_time_len > 0){
        _p.time = GameConnectUtil.mekeString(pDat, off, _time_len);
        off = off + _time_len;
    }
    int _text_len = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    if(_text_len > 0){
        _p.text = GameConnectUtil.mekeString(pDat, off, _text_len);
        off = off + _text_len;
    }
    // level_cap is the last byte of the record. gameConnect_add_present_list_Request writes the
    // same fields in this order.
    _p.level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    return off;
}

//
// 開発マスター取得
//
static public int gameConnect_get_all_master_develop_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Casts the base reference back to the concrete request. Passing any other request type throws
    // InvalidCastException.
    get_all_master_develop_Q _t = (get_all_master_develop_Q)_c;
    // The request body is just this one dummy byte. e_ helpers return the number of bytes written,
    // which is why off is accumulated with +.
    off = off + GameConnectUtil.e_byte2byte(pDat, off, size, _t.dummy);
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_get_all_master_develop_Response(byte[] pDat, int off, int size)
{
    // Layout: 1 success byte, a 4-byte num, then 13 bytes per record (id, unit_id and target_id as
    // ints plus a 1-byte lv). For example, num = 2 spans 1 + 4 + 26 = 31 bytes.
    get_all_master_develop_R _c = new get_all_master_develop_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.num = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    // make_master has to run before the loop, because the loop writes into the fields of master[i]
    // and so needs every slot to be an existing object.
    _c.make_master( _c.num );
    // num comes straight from the data. With 0 the loop does nothing and only the 5 header bytes
    // are consumed.
    for( int i=0; i<_c.num; i++)
    {
        _c.master[i].id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.master[i].unit_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.master[i].target_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.master[i].lv = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }
    return _c;
}

//
// プレゼント一覧取得
//
static public int gameConnect_get_present_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Two ints are sent: user_id and then the request's offset field. That offset field is a value
    // sent to the server and is unrelated to the write position off.
    get_present_list_Q _t = (get_present_list_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.offset);
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_get_present_list_Response(byte[] pDat, int off, int size)
{
    // Layout: a success byte, a 2-byte num, num present records, then a 4-byte all_num.
    get_present_list_R _c = new get_present_list_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    // This allocation must come first, because the helper fills present_list[i] in place.
    _c.make_present_list( _c.num );
    for( int i=0; i<_c.num; i++)
    {
        // Each call returns the position after its record, and that position becomes the start of
        // the next one.
        off = gameConnect_present_data_Response(pDat, off, size, _c.present_list[i]);
    }
    // all_num sits after the variable-length list, so it can only be located once every record has
    // been parsed. A wrong string length in any record shifts this read.
    _c.all_num = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    return _c;
}

//
// プレゼント受け取り
//
static public int gameConnect_update_present_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user_id, ticket_id, a short num and then num strings from catch_array.
    update_present_Q _t = (update_present_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_short2byte(pDat, off, size, _t.num);
    // The loop runs on _t.num, not on catch_array.Length. The array must hold at least num entries
    // or IndexOutOfRangeException is thrown, and any extra entries are not sent.
    for( int i=0; i<_t.num; i++)
    {
        off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.catch_array[i]);
    }
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_update_present_Response(byte[] pDat, int off, int size)
{
    // Only the success byte is decoded from the reply.
    update_present_R _c = new update_present_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    return _c;
}

//
// プレゼント追加
//
static public int gameConnect_add_present_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user and ticket, then num as a single byte, so at most 255 presents can go in one
    // request. That is followed by num encoded present records.
    add_present_list_Q _t = (add_present_list_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_byte2byte(pDat, off, size, _t.num);
    // present_array must hold at least num entries, and each one must be non-null because its
    // fields are read directly.
    for( int i=0; i<_t.num; i++)
    {
        // The fields are written in the same order gameConnect_present_data_Response reads them:
        // id, type, card_id, lv, exp, value, time, text, level_cap.
        off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.present_array[i].id);
        off = off + GameConnectUtil.e_byte2byte(pDat, off, size, _t.present_array[i].type);
        off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.present_array[i].card_id);
        off = off + GameConnectUtil.e_short2byte(pDat, off, size, _t.present_array[i].lv);
        off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.present_array[i].exp);
        off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.present_array[i].value);
        off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.present_array[i].time);
        off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.present_array[i].text);
        off = off + GameConnectUtil.e_byte2byte(pDat, off, size, _t.present_array[i].level_cap);
    }
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_add_present_list_Response(byte[] pDat, int off, int size)
{
    // Only success is decoded.
    add_present_list_R _c = new add_present_list_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    return _c;
}

//
// 所持枠取得
//
static public int gameConnect_get_storage_info_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user_id only.
    get_storage_info_Q _t = (get_storage_info_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_get_storage_info_Response(byte[] pDat, int off, int size)
{
    // The reply is 9 bytes: success followed by four 2-byte storage counts for units, ships,
    // characters and option parts.
    get_storage_info_R _c = new get_storage_info_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.unit_storage = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    _c.ship_storage = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    _c.character_storage = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    _c.option_part_storage = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    return _c;
}

//
// プレゼント売却
//
static public int gameConnect_disposal_present_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Unlike update_present, num is encoded here as an int rather than a short. The list of
    // disposal ids comes next, and capital is appended after it.
    disposal_present_Q _t = (disposal_present_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.num);
    // disposal_list must contain at least num strings.
    for( int i=0; i<_t.num; i++)
    {
        off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.disposal_list[i]);
    }
    // capital is written only after the whole list, so its position in the buffer depends on the
    // lengths of the strings before it.
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.capital);
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_disposal_present_Response(byte[] pDat, int off, int size)
{
    // The reply holds success and then a 4-byte capital value.
    disposal_present_R _c = new disposal_present_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.capital = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    return _c;
}

//
// フレンド情報取得
//
static public int gameConnect_get_friend_info_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user_id, a short num and then num int friend ids. friend_id_array must have at least
    // num entries.
    get_friend_info_Q _t = (get_friend_info_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_short2byte(pDat, off, size, _t.num);
    for( int i=0; i<_t.num; i++)
    {
        off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.friend_id_array[i]);
    }
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_get_friend_info_Response(byte[] pDat, int off, int size)
{
    // Layout: success, a 2-byte num, num friend records, then a list-level has_board_update byte
    // and a length-prefixed board_url.
    get_friend_info_R _c = new get_friend_info_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    // Must run before the loop, because each friend_array[i] is filled in place by the shared
    // record reader.
    _c.make_friend_array( _c.num );
    for( int i=0; i<_c.num; i++)
    {
        off = gameConnect_friend_info_Response(pDat, off, size, _c.friend_array[i]);
    }
    // Read after all records, so its position depends on every variable-length string before it.
    _c.has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    int _board_url_len = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    // A non-positive length leaves _c.board_url unset.
    if(_board_url_len > 0){
        _c.board_url = GameConnectUtil.mekeString(pDat, off, _board_url_len);
        off = off + _board_url_len;
    }
    return _c;
}

//
// フレンド検索(名前・レベル)
//
static public int gameConnect_search_friend_name_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user_id and the name string to search for.
    search_friend_name_Q _t = (search_friend_name_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.name);
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_search_friend_name_Response(byte[] pDat, int off, int size)
{
    // Same record framing as get_friend_info_Response, but nothing follows the list.
    search_friend_name_R _c = new search_friend_name_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    _c.make_friend_array( _c.num );
    for( int i=0; i<_c.num; i++)
    {
        off = gameConnect_friend_info_Response(pDat, off, size, _c.friend_array[i]);
    }
    return _c;
}

static public int gameConnect_search_friend_level_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Only user_id is sent, and no level value is part of the request.
    search_friend_level_Q _t = (search_friend_level_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_search_friend_level_Response(byte[] pDat, int off, int size)
{
    // Decoded exactly like the name search: success, a 2-byte count, then friend records.
    search_friend_level_R _c = new search_friend_level_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    _c.make_friend_array( _c.num );
    for( int i=0; i<_c.num; i++)
    {
        off = gameConnect_friend_info_Response(pDat, off, size, _c.friend_array[i]);
    }
    return _c;
}

//
// フレンド申請
//
static public int gameConnect_friend_application_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user, ticket and the target friend_id. friend_admission and friend_reject use this
    // same three-field layout.
    friend_application_Q _t = (friend_application_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.friend_id);
    return off;
}

/// <summary>
/// Only success is decoded.
/// </summary>
static public GameConnect.GssProtocolBase gameConnect_friend_application_Response(byte[] pDat, int off, int size)
{
    friend_application_R _c = new friend_application_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    return _c;
}

//
// ブラックリスト取得・解除
//
static public int gameConnect_get_blacklist_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user_id only.
    get_blacklist_Q _t = (get_blacklist_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_get_blacklist_Response(byte[] pDat, int off, int size)
{
    // Blacklist entries reuse the friend record layout through gameConnect_friend_info_Response.
    get_blacklist_R _c = new get_blacklist_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    // Allocation comes before the fill loop, which writes into existing entries.
    _c.make_blacklist_array( _c.num );
    for( int i=0; i<_c.num; i++)
    {
        off = gameConnect_friend_info_Response(pDat, off, size, _c.blacklist_array[i]);
    }
    return _c;
}

static public int gameConnect_blacklist_cancel_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user, ticket and cancel_user_id. friend_delete uses the same field names and order.
    blacklist_cancel_Q _t = (blacklist_cancel_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.cancel_user_id);
    return off;
}

/// <summary>
/// Only success is decoded.
/// </summary>
static public GameConnect.GssProtocolBase gameConnect_blacklist_cancel_Response(byte[] pDat, int off, int size)
{
    blacklist_cancel_R _c = new blacklist_cancel_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    return _c;
}

//
// ＧＪ送信
//
static public int gameConnect_gj_trans_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user and ticket, then a short num and num friend ids. friend_id_array must be at least
    // num long.
    gj_trans_Q _t = (gj_trans_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_short2byte(pDat, off, size, _t.num);
    for( int i=0; i<_t.num; i++)
    {
        off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.friend_id_array[i]);
    }
    return off;
}

/// <summary>
/// Only success is decoded.
/// </summary>
static public GameConnect.GssProtocolBase gameConnect_gj_trans_Response(byte[] pDat, int off, int size)
{
    gj_trans_R _c = new gj_trans_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    return _c;
}

//
// フレンド削除
//
static public int gameConnect_friend_delete_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Same layout as blacklist_cancel: user, ticket, cancel_user_id.
    friend_delete_Q _t = (friend_delete_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.cancel_user_id);
    return off;
}

/// <summary>
/// Only success is decoded.
/// </summary>
static public GameConnect.GssProtocolBase gameConnect_friend_delete_Response(byte[] pDat, int off, int size)
{
    friend_delete_R _c = new friend_delete_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    return _c;
}

//
// フレンド情報一覧取得
//
static public int gameConnect_get_friend_info_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user_id only.
    get_friend_info_list_Q _t = (get_friend_info_list_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    return off;
}

static public GameConnect.GssProtocolBase gameConnect_get_friend_info_list_Response(byte[] pDat, int off, int size)
{
    // Layout: success, a 2-byte num, num friend records, then num length-prefixed time strings in
    // a second block.
    get_friend_info_list_R _c = new get_friend_info_list_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;
    _c.make_friend_info_array( _c.num );
    for( int i=0; i<_c.num; i++)
    {
        off = gameConnect_friend_info_Response(pDat, off, size, _c.friend_info_array[i]);
    }
    // 申請一覧と同じく時刻は全レコードの後に並ぶ
    _c.make_time_array( _c.num );
    // Both loops run to the same num, so time_array[i] lines up by position with
    // friend_info_array[i].
    for( int i=0; i<_c.num; i++)
    {
        int _time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        // A non-positive length leaves time_array[i] as make_time_array set it, and only the
        // 4-byte length is consumed.
        if(_time_len > 0){
            _c.time_array[i] = GameConnectUtil.mekeString(pDat, off, _time_len);
            off = off + _time_len;
        }
    }
    // Only the object is returned. The advanced off is not passed back to the caller.
    return _c;
}

//
// フレンド申請の承認・拒否
//
static public int gameConnect_friend_admission_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user, ticket and the friend_id whose application is being accepted.
    friend_admission_Q _t = (friend_admission_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.friend_id);
    return off;
}

/// <summary>
/// Only success is decoded.
/// </summary>
static public GameConnect.GssProtocolBase gameConnect_friend_admission_Response(byte[] pDat, int off, int size)
{
    friend_admission_R _c = new friend_admission_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    return _c;
}

static public int gameConnect_friend_reject_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Identical layout to the admission request, differing only in its class and endpoint.
    friend_reject_Q _t = (friend_reject_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.friend_id);
    return off;
}

/// <summary>
/// Only success is decoded.
/// </summary>
static public GameConnect.GssProtocolBase gameConnect_friend_reject_Response(byte[] pDat, int off, int size)
{
    friend_reject_R _c = new friend_reject_R();
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    return _c;
}

//
// フレンド申請一覧取得(リクエストデータ作成処理)
//
static public int gameConnect_get_friend_application_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Sends user_id only, and the returned offset is just past that one field.
    get_friend_application_list_Q _t = (get_friend_application_list_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    return off;
}

	}
}
