/*
 * Declares the request and response messages for quest, raid, account and startup calls to the
 * game server, each one a nested class of GameConnectProt derived from GssProtocolBase and tagged
 * with its own GAMECONNECT_CMDID through the base constructor. Request classes, ending in _Q, hold
 * the values to send. Each overrides connect_getURL to name its endpoint and connectParam_req to
 * pass the buffer, offset, size and the instance itself to a gameConnect_..._Request helper. Every
 * request but develop_unit_Q also overrides connectParam_res, which passes only the received
 * buffer range to a gameConnect_..._Response helper and returns the GssProtocolBase it builds.
 * Response classes, ending in _R, only hold fields; their array fields stay null until a
 * constructor or a make_ method allocates them.
 */
using UnityEngine;
using PrilaLio.GameConnect;

namespace PrilaLio {
public partial class GameConnectProt : MonoBehaviour {
	/// <summary>
	/// プロトコル定義
	/// </summary>
	public class raid_boss_state_check_R : GssProtocolBase
	{
		/// <summary>
		/// This response class overrides no hooks and has no make_ methods. It only carries its two
		/// bytes as set by whatever code decodes the reply, and both read 0 until then.
		/// </summary>
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public byte		flag;									// レイドボス討伐フラグ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public raid_boss_state_check_R() : base( GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_STATE_CHECK_RESPONSE )
		{
		}
	}

	/// <summary>
	/// The request helper receives this instance, so user_id has to hold the user to look up before
	/// the request is built.
	/// </summary>
	public class get_friend_leader_Q : GssProtocolBase
	{
		public int	user_id;								// 検索対象のユーザID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_friend_leader_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_LEADER_REQUEST )
		{
		}

		/// <summary>
		/// Every request class here returns its own class name without the _Q suffix. Renaming the
		/// class therefore leaves the endpoint unchanged, and this string alone decides it.
		/// </summary>
		protected override string connect_getURL()
		{
			return "get_friend_leader";
		}

		/// <summary>
		/// Passes the caller's buffer, the offset to start at and the size, together with this
		/// instance, to the shared helper, and returns the helper's int result unchanged.
		/// </summary>
		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_friend_leader_Request( pDat, off, size, this );
		}

		/// <summary>
		/// Only the received buffer range goes to the helper, not this request or its fields. The
		/// caller gets back whatever GssProtocolBase the helper builds.
		/// </summary>
		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_friend_leader_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// The arrays are parallel, so index i in each describes the same friend, and num carries the
	/// count. Each make_ method sizes only its own array, so the lengths agree only when all eight
	/// are called with the same count.
	/// </summary>
	public class get_friend_leader_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		/// <summary>
		/// A byte, so the count it carries can be at most 255.
		/// </summary>
		public byte		num;									// 個数
		public int[]	friend_id;								// フレンドのID
		public int[]	unit_id_array;							// フレンドのリーダーユニットのID
		/// <summary>
		/// Levels here are shorts, while get_force_R keeps unit and character levels as bytes.
		/// </summary>
		public short[]	unit_level_array;						// ユニットのレベル
		public int[]	unit_op_array;							// ユニットのオプションパーツ
		public int[]	character_id_array;						// リーダーユニットの選択キャラクター
		public short[] character_level_array;					// キャラクターのレベル
		/// <summary>
		/// make_friend_name leaves every element null. Only the numeric arrays start out filled,
		/// with zeros.
		/// </summary>
		public string[]	friend_name;							// フレンドの名前
		public int[]	sub_character_id_array;					// リーダーユニットの選択サブキャラクター
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_friend_leader_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_LEADER_RESPONSE )
		{
		}
		/// <summary>
		/// Each call replaces the array with a new zeroed one and drops what it held before. A
		/// count of 0 gives an empty array, and a negative count throws OverflowException.
		/// </summary>
		public void	make_friend_id( int count )
		{ friend_id = new int[count]; }
		public void	make_unit_id_array( int count )
		{ unit_id_array = new int[count]; }
		public void	make_unit_level_array( int count )
		{ unit_level_array = new short[count]; }
		public void	make_unit_op_array( int count )
		{ unit_op_array = new int[count]; }
		public void	make_character_id_array( int count )
		{ character_id_array = new int[count]; }
		public void	make_character_level_array( int count )
		{ character_level_array = new short[count]; }
		public void	make_friend_name( int count )
		{ friend_name = new string[count]; }
		public void	make_sub_character_id_array( int count )
		{ sub_character_id_array = new int[count]; }
	}

	/// <summary>
	/// Starts a stage. The helper reads this instance, so user_id, ticket_id, stage_id and the EN
	/// values must be final before the request is built.
	/// </summary>
	public class quest_start_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		public string	ticket_id;								// チケット
		public int		use_en;									// 必要なEN
		public string	stage_id;								// ステージID
		/// <summary>
		/// now_en is a short while use_en is an int, so only use_en can hold values above 32767.
		/// </summary>
		public short	now_en;									// サーバーの現在ENの値(EN回復関連)
		public byte		hardmode;								// ハードモードフラグ 0:通常 1:ハード 2:エクストラ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public quest_start_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_QUEST_START_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "quest_start";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_quest_start_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_quest_start_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// master_num counts battle_master and container_num counts container_index. Both arrays stay
	/// null until their make_ method runs.
	/// </summary>
	public class quest_start_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		/// <summary>
		/// A short, unlike the byte counts elsewhere, so it can count up to 32767 entries.
		/// </summary>
		public short	master_num;								// マスターデータ個数 0
		public battle_base_param[] battle_master;				// バトル開始マスターデータ
		public byte		container_num;							// コンテナ数
		public byte		flag;									// コンテナ溢れフラグ 0:capital以外消滅し獲得 1:capitalの一部消滅し獲得 2:存在せず獲得 3:なし
		public int[]	container_index;						// コンテナの順番
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public quest_start_R() : base( GAMECONNECT_CMDID.GAMECONNECT_QUEST_START_RESPONSE )
		{
		}
		/// <summary>
		/// Unlike the numeric allocators, this one also builds each element. With count 3 the array
		/// holds three separate battle_base_param objects, so a decoder can write into
		/// battle_master[i] at once.
		/// </summary>
		public void	make_battle_master( int count )
		{
			battle_master = new battle_base_param[count];
			for (int i = 0; i < count; ++i) {battle_master[i] = new battle_base_param();}
		}
		/// <summary>
		/// Replaces container_index with count zeroed slots; container_num is not changed.
		/// </summary>
		public void	make_container_index( int count )
		{ container_index = new int[count]; }
	}

	/// <summary>
	/// Reports a finished stage to the server: updated units, ships, characters and option parts,
	/// lost entries, drops, force data and battle totals. Each *_num byte counts the array after
	/// it, but nothing here keeps the two in step.
	/// </summary>
	public class quest_end_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		public string	ticket_id;								// チケット
		public byte		clear;									// クリアしたか 0:クリアできなかった 1:クリアした 2:ゲーム開始していない
		public string	stage_id;								// ステージID
		public int		friend_id;								// フレンドID 0:いない
		public byte		update_unit_num;						// 更新したユニット数
		public unit_save_data[]	update_unit_array;				// ユニットのセーブデータ
		public byte		update_ship_num;						// 更新した戦艦数(とりあえず1固定)
		public battle_ship_save_data[] update_ship_array;		// 戦艦のセーブデータ
		public byte		update_character_num;							// キャラ数
		public character_save_data[]	update_character_array;	// キャラのセーブデータ
		public byte		update_option_part_num;					// オプションパーツ数
		public option_part_save_data[]	update_option_part_array;// オプションパーツのセーブデータ
		public byte		lost_item_num;							// 戦死したキャラ数
		public string[]	lost_item_id;							// 戦死したキャラのID
		/// <summary>
		/// Always four slots on a new request, allocated by the constructor. Calling make_item_id
		/// with another count replaces that layout.
		/// </summary>
		public int[]	item_id;								// 入手アイテムID ４つ固定 空データは０
		/// <summary>
		/// Starts as one force_save_data built by the constructor, so force[0] can be filled
		/// without calling make_force.
		/// </summary>
		public force_save_data[]	force;						// 戦力のセーブデータ
		public int		time;									// プレイ時間
		public short	break_num;								// 最大ブレイク数
		public int		break_time;								// 最大ブレイク時間
		public int		damage;									// 討伐数
		public int		damage_num;								// 累計討伐数
		public byte		skill_num;								// スキル発動数
		public string	force_id;								// 戦艦との戦力チェック用のユニークID
		/// <summary>
		/// Same 0/1 encoding as os_type in get_top_info_Q and save_androidid_idfv_Q, and as device
		/// in money_Q.
		/// </summary>
		public byte		os_type;								// OSタイプ 0:Android 1:iOS
		public byte		ggene_flag;
		public byte		container_num;							// コンテナ数
		/// <summary>
		/// Sized by make_container_index; container_num is a separate byte.
		/// </summary>
		public int[]	container_index;						// コンテナの順番
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public quest_end_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_QUEST_END_REQUEST )
		{
			// Because of these two calls, item_id and force are never null on a new instance. The
			// other arrays stay null until their make_ methods run.
			make_item_id(4);
			make_force(1);
		}
		/// <summary>
		/// Replaces the array and fills each slot with a new unit_save_data. The ship, character,
		/// option-part and force allocators below follow the same pattern with their own element
		/// types.
		/// </summary>
		public void	make_update_unit_array( int count )
		{
			update_unit_array = new unit_save_data[count];
			for (int i = 0; i < count; ++i) {update_unit_array[i] = new unit_save_data();}
		}
		public void	make_update_ship_array( int count )
		{
			update_ship_array = new battle_ship_save_data[count];
			for (int i = 0; i < count; ++i) {update_ship_array[i] = new battle_ship_save_data();}
		}
		public void	make_update_character_array( int count )
		{
			update_character_array = new character_save_data[count];
			for (int i = 0; i < count; ++i) {update_character_array[i] = new character_save_data();}
		}
		public void	make_update_option_part_array( int count )
		{
			update_option_part_array = new option_part_save_data[count];
			for (int i = 0; i < count; ++i) {update_option_part_array[i] = new option_part_save_data();}
		}
		/// <summary>
		/// The string slots start null, unlike the object arrays above, whose elements are all
		/// built.
		/// </summary>
		public void	make_lost_item_id( int count )
		{ lost_item_id = new string[count]; }
		/// <summary>
		/// The constructor calls this with 4. A later call drops the earlier array and its values.
		/// </summary>
		public void	make_item_id( int count )
		{ item_id = new int[count]; }
		/// <summary>
		/// The constructor calls this with 1. A larger count rebuilds the array, so any
		/// force_save_data already filled is lost.
		/// </summary>
		public void	make_force( int count )
		{
			force = new force_save_data[count];
			for (int i = 0; i < count; ++i) {force[i] = new force_save_data();}
		}
		public void	make_container_index( int count )
		{ container_index = new int[count]; }

		protected override string connect_getURL()
		{
			return "quest_end";
		}

		/// <summary>
		/// The helper gets this instance with all its counts and arrays as they stand. Any array
		/// whose make_ method was never called is still null at this point.
		/// </summary>
		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_quest_end_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_quest_end_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// main_num counts main_cord and num counts sub_cord. Both arrays hold present_data objects
	/// built by the make_ methods below.
	/// </summary>
	public class quest_end_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public byte		main_num;								// メダル数
		public present_data[] main_cord;						// メダルのデータ
		public byte		num;									// コード数
		public present_data[] sub_cord;							// コードのデータ
		public int		capital;								// 所持キャピタル総数
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public quest_end_R() : base( GAMECONNECT_CMDID.GAMECONNECT_QUEST_END_RESPONSE )
		{
		}
		/// <summary>
		/// Fills every slot with a new present_data, so after the call no element is null. The same
		/// holds for make_sub_cord.
		/// </summary>
		public void	make_main_cord( int count )
		{
			main_cord = new present_data[count];
			for (int i = 0; i < count; ++i) {main_cord[i] = new present_data();}
		}
		public void	make_sub_cord( int count )
		{
			sub_cord = new present_data[count];
			for (int i = 0; i < count; ++i) {sub_cord[i] = new present_data();}
		}
	}

	/// <summary>
	/// Sends the raid_boss_id string along with the user and ticket that identify the caller.
	/// </summary>
	public class relief_request_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		public string	ticket_id;								// チケット
		public string	raid_boss_id;							// レイドボスのID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public relief_request_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_RELIEF_REQUEST_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "relief_request";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_relief_request_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_relief_request_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Seven parallel arrays, one entry per index, with num as the count. Their element types
	/// differ: level and force_num are shorts, while colosseum_level, break_num and attack are
	/// ints.
	/// </summary>
	public class relief_request_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public byte		num;									// 個数
		public int[]	unit_id;								// ユニットID
		public short[]	level;									// ユニットのレベル
		public string[]	name;									// 搭乗者名
		public int[]	colosseum_level;						// 搭乗者のレベル
		public int[]	break_num;								// ブレイク数
		/// <summary>
		/// A short, so each entry lies between -32768 and 32767, while attack uses a full int.
		/// </summary>
		public short[]	force_num;								// 戦力値
		public int[]	attack;									// 総ダメージ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public relief_request_R() : base( GAMECONNECT_CMDID.GAMECONNECT_RELIEF_REQUEST_RESPONSE )
		{
		}
		/// <summary>
		/// Like each make_ method in this class, this allocates only its own array. name, from
		/// make_name, is the only one whose elements start null instead of zero.
		/// </summary>
		public void	make_unit_id( int count )
		{ unit_id = new int[count]; }
		public void	make_level( int count )
		{ level = new short[count]; }
		public void	make_name( int count )
		{ name = new string[count]; }
		public void	make_colosseum_level( int count )
		{ colosseum_level = new int[count]; }
		public void	make_break_num( int count )
		{ break_num = new int[count]; }
		public void	make_force_num( int count )
		{ force_num = new short[count]; }
		public void	make_attack( int count )
		{ attack = new int[count]; }
	}

	/// <summary>
	/// Needs only the user and the raid_boss_id. Unlike relief_request_Q, it sends no ticket_id.
	/// </summary>
	public class raid_connection_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		public string	raid_boss_id;							// レイドボスのID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public raid_connection_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_RAID_CONNECTION_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "raid_connection";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_raid_connection_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_raid_connection_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Besides success, the reply has two separate status bytes. Nothing here links connection and
	/// check, so each has to be tested on its own.
	/// </summary>
	public class raid_connection_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public byte		connection;								// 0:受付OK 1:リクエストが1分を超えている 2:既にリクエストされている 3:バトル中
		public byte		check;									// チェック結果 0:正常 1:連続したチェック 2:不正な可能性のあるチェック
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public raid_connection_R() : base( GAMECONNECT_CMDID.GAMECONNECT_RAID_CONNECTION_RESPONSE )
		{
		}
	}

	/// <summary>
	/// Asks for another user's lineup. The reply, get_force_R, arrives with its arrays already
	/// sized by its constructor.
	/// </summary>
	public class get_force_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		public int		tagrte_user_id;							// 確認対象のユーザーID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_force_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_FORCE_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "get_force";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_force_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_force_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// No count field goes with these arrays. Their lengths are fixed by the constructor, and the
	/// ship fields are plain single values.
	/// </summary>
	public class get_force_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public int[]	unit_ids;								// ユニットID 6
		public byte[]	unit_level;								// ユニットLV 6
		public int[]	character_ids;							// キャラID 15
		public byte[]	character_level;						// キャラLV 15
		public int[]	option_part_ids;						// オプションパーツID 6
		public int		ship_id;								// 戦艦ID
		public byte		ship_level;								// 戦艦LV
		public int		ship_character_id;						// キャラID
		public byte		ship_character_level;					// キャラLV
		public int		ship_option_part_id;					// オプションパーツID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_force_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_FORCE_RESPONSE )
		{
			// Fixes the layout at 6 units, 6 unit levels, 15 characters, 15 character levels and 6
			// option parts. With no count field in the reply, these lengths are the only record of
			// the sizes.
			make_unit_ids( 6 );
			make_unit_level( 6 );
			make_character_ids( 15 );
			make_character_level( 15 );
			make_option_part_ids( 6 );
		}
		/// <summary>
		/// Calling it again with another count replaces the array of six that the constructor made.
		/// </summary>
		public void	make_unit_ids( int count )
		{ unit_ids = new int[count]; }
		public void	make_unit_level( int count )
		{ unit_level = new byte[count]; }
		public void	make_character_ids( int count )
		{ character_ids = new int[count]; }
		public void	make_character_level( int count )
		{ character_level = new byte[count]; }
		public void	make_option_part_ids( int count )
		{ option_part_ids = new int[count]; }
	}
	
	/// <summary>
	/// Sends only the user and ticket. The stage details come back in the reply's info array.
	/// </summary>
	public class ex_raid_boss_check_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		public string	ticket_id;								// チケット
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ex_raid_boss_check_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_EX_RAID_BOSS_CHECK_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "ex_raid_boss_check";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_ex_raid_boss_check_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_ex_raid_boss_check_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// flag, id and effect_id describe one extra stage, and info holds its stage data in a single
	/// presized slot.
	/// </summary>
	public class ex_raid_boss_check_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public byte		flag;									// エクストラ出現中かのフラグ
		public string	id;										// リクエストするクエストID
		public short	effect_id;								// リクエストするクエストIDのエフェクト
		public stage_info_base_param[]	info;					// エクストラのステージ情報
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ex_raid_boss_check_R() : base( GAMECONNECT_CMDID.GAMECONNECT_EX_RAID_BOSS_CHECK_RESPONSE )
		{
			// Presizes info to one element, so info[0] exists and is not null on every new
			// instance.
			make_info( 1 );
		}
		/// <summary>
		/// Replaces info and builds each stage_info_base_param. With count 2, info[0] and info[1]
		/// are new objects and the constructor's element is dropped.
		/// </summary>
		public void	make_info( int count )
		{
			info = new stage_info_base_param[count];
			for (int i = 0; i < count; ++i) {info[i] = new stage_info_base_param();}
		}
	}

	/// <summary>
	/// Sends the same user, ticket and stage fields as quest_start_Q, but with type instead of
	/// hardmode. type's encoding lists only 0 and 1, while hardmode also has 2.
	/// </summary>
	public class continue_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		public string	ticket_id;						// チケットID
		public byte		type;									// エリアタイプ 0:通常 1:ハード
		public string	stage_id;								// ステージID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public continue_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_CONTINUE_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "continue";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_continue_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_continue_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// num counts the areas, but the constructor sizes info to a single element. A reply with more
	/// areas fits only after make_info is called again with that count.
	/// </summary>
	public class continue_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public int		gp;										// 消費GP
		public byte		num;									// エリアの数
		public stage_info_base_param[]	info;					// エリアの情報
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public continue_R() : base( GAMECONNECT_CMDID.GAMECONNECT_CONTINUE_RESPONSE )
		{
			// Ensures info[0] exists before any decoding, as in ex_raid_boss_check_R.
			make_info( 1 );
		}
		public void	make_info( int count )
		{
			info = new stage_info_base_param[count];
			for (int i = 0; i < count; ++i) {info[i] = new stage_info_base_param();}
		}
	}

	/// <summary>
	/// Sends only user_id. The reply holds three flag bytes and a text string.
	/// </summary>
	public class get_bases_info_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_bases_info_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_BASES_INFO_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "get_bases_info";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_bases_info_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_bases_info_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// The first three flags and text repeat fields that load_user_data_R also carries, under the
	/// same names, including reid_boss_flag.
	/// </summary>
	public class get_bases_info_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public byte		new_flag;								// お知らせ新着フラグ
		public byte		present_flag;							// プレゼントフラグ
		public byte		reid_boss_flag;							// レイドボス存在フラグ
		public string	text;									// WEBView URL
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_bases_info_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_BASES_INFO_RESPONSE )
		{
		}
	}

	/// <summary>
	/// Sends only user_id, like get_bases_info_Q.
	/// </summary>
	public class submenu_start_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public submenu_start_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_SUBMENU_START_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "submenu_start";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_submenu_start_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_submenu_start_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Three flag bytes besides success. The type has no arrays, so it needs no make_ methods.
	/// </summary>
	public class submenu_start_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public byte		present_flag;							// プレゼントフラグ
		public byte		picture_book_flag;						// 図鑑フラグ
		public byte		trade_flag;								// トレードフラグ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public submenu_start_R() : base( GAMECONNECT_CMDID.GAMECONNECT_SUBMENU_START_RESPONSE )
		{
		}
	}

	/// <summary>
	/// flag is sent as one byte together with the user id.
	/// </summary>
	public class get_campaign_state_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		public byte		flag;									// 上限数変更判定フラグ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_campaign_state_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_CAMPAIGN_STATE_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "get_campaign_state";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_campaign_state_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_campaign_state_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Has no success byte. num counts four parallel arrays, index i in each describing one
	/// campaign, and raid_boss_flag is a single value for the whole reply.
	/// </summary>
	public class get_campaign_state_R : GssProtocolBase
	{
		public byte		num;									// 数
		public byte[]	event_type;								// 0:GP 1:崇華の儀式 2:ドロップアップCP
		public byte[]	condition;								// 動作条件 0:ステージ 1:クエスト
		/// <summary>
		/// Shorts, so each correction value lies between -32768 and 32767.
		/// </summary>
		public short[]	complement_value;						// gp減算などの補正値
		public short[]	event_id;								// ステージ名IDの数が1ベースなのでキャンペーンも1ベースにしておく
		public byte		raid_boss_flag;							// レイドフラグ 0:本部キャンペーン 1:レイドボスが回収済み 2:レイドボスが討伐済み
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_campaign_state_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_CAMPAIGN_STATE_RESPONSE )
		{
		}
		/// <summary>
		/// Allocates only event_type. condition, complement_value and event_id each need their own
		/// make_ call with the same count to stay parallel.
		/// </summary>
		public void	make_event_type( int count )
		{ event_type = new byte[count]; }
		public void	make_condition( int count )
		{ condition = new byte[count]; }
		public void	make_complement_value( int count )
		{ complement_value = new short[count]; }
		public void	make_event_id( int count )
		{ event_id = new short[count]; }
	}

	/// <summary>
	/// The serial code travels as a string with the user and ticket.
	/// </summary>
	public class serial_code_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		public string	ticket_id;								// チケット
		public string	code;									// シリアルコード
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public serial_code_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_SERIAL_CODE_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "serial_code";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_serial_code_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_serial_code_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// No success byte. num counts get_items, and text is a separate string.
	/// </summary>
	public class serial_code_R : GssProtocolBase
	{
		public byte		num;									// 個数
		public present_data[] get_items;						// プレゼント
		public string	text;									// 表示テキスト
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public serial_code_R() : base( GAMECONNECT_CMDID.GAMECONNECT_SERIAL_CODE_RESPONSE )
		{
		}
		/// <summary>
		/// Builds a new present_data in every slot, so get_items[i] can be filled directly after
		/// the call.
		/// </summary>
		public void	make_get_items( int count )
		{
			get_items = new present_data[count];
			for (int i = 0; i < count; ++i) {get_items[i] = new present_data();}
		}
	}

	/// <summary>
	/// Sends only user_id. The reply is a single string.
	/// </summary>
	public class get_password_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーのユニークID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_password_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_PASSWORD_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "get_password";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_password_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_password_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Its only field is password, with no success byte, so an empty or null password is the only
	/// sign left in this type.
	/// </summary>
	public class get_password_R : GssProtocolBase
	{
		public string	password;								// パスワード
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_password_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_PASSWORD_RESPONSE )
		{
		}
	}

	/// <summary>
	/// Sends term_id together with user_id and ticket_id. The endpoint string uses the class name's
	/// spelling exactly.
	/// </summary>
	public class get_app_version_fot_android_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	ticket_id;								// ユーザーチケット
		public string	term_id;								// 端末ユニークID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_app_version_fot_android_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_APP_VERSION_FOT_ANDROID_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "get_app_version_fot_android";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_app_version_fot_android_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_app_version_fot_android_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Two strings and no success byte.
	/// </summary>
	public class get_app_version_fot_android_R : GssProtocolBase
	{
		public string	password;								// 端末パスワード
		public string	sec_id;									// マーケットセキュリティID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_app_version_fot_android_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_APP_VERSION_FOT_ANDROID_RESPONSE )
		{
		}
	}

	/// <summary>
	/// Carries the client's own app and master version strings, along with os_type and term_id.
	/// </summary>
	public class get_top_info_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	ticket_id;						// ユーザーチケット
		public string	term_id;								// 端末ユニークID
		public byte		os_type;								// OSタイプ 0:Android 1:iOS
		public string	current_app_version;					// 現在のAPPバージョン
		public string	current_master_version;					// 現在のMASTERバージョン
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_top_info_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_TOP_INFO_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "get_top_info";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_top_info_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_top_info_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// string_num is an int count kept apart from the information string. Nothing here checks that
	/// it matches information.Length.
	/// </summary>
	public class get_top_info_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public string	app_version;							// APPバージョン
		/// <summary>
		/// The encoding given treats any positive value, not only 1, as a version that cannot be
		/// used.
		/// </summary>
		public byte		version_flag;							// アプリバージョン変更フラグ 0:差異なし 正数:旧バージョンは使えない
		public string	latest_version;							// 最新OSバージョン
		public string	time;									// DB時間
		public int		string_num;								// アナウンス文字数
		public string	information;							// アナウンス文言
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_top_info_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_TOP_INFO_RESPONSE )
		{
		}
	}

	/// <summary>
	/// Identifies the caller by user_id and term_id only, with no ticket_id.
	/// </summary>
	public class load_user_data_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	term_id;								// 端末ユニークID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public load_user_data_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_LOAD_USER_DATA_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "load_user_data";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_load_user_data_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_load_user_data_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// The limits follow from the field types: friend_max, gc_ticket and base_lv are bytes, up to
	/// 255, while en_max, en_num and quest_key are shorts, up to 32767.
	/// </summary>
	public class load_user_data_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public byte		new_flag;								// お知らせフラグ 0:なし != 0 : あり
		public byte		present_flag;							// メールフラグ 0:なし != 0 : あり
		public byte		reid_boss_flag;							// レイドフラグ 0:なし != 0 : あり
		public string	text;									// WEBTEXT URL 0:使わない
		public byte		friend_max;								// フレンド最大数
		public byte		gc_ticket;								// GC連携チケットカウント
		public short	en_max;									// EN最大値
		public short	en_num;									// EN保持量
		public byte		base_lv;								// 本部レベル
		public short	quest_key;								// クエストキー
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public load_user_data_R() : base( GAMECONNECT_CMDID.GAMECONNECT_LOAD_USER_DATA_RESPONSE )
		{
		}
	}

	/// <summary>
	/// term_id is sent with user_id, as in load_user_data_Q and get_gp_Q.
	/// </summary>
	public class get_friend_num_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	term_id;								// 端末暗号化ID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_friend_num_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_NUM_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "get_friend_num";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_friend_num_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_friend_num_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Only success and the friend count, a byte, so at most 255.
	/// </summary>
	public class get_friend_num_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public byte		friend_num;								// フレンド数
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_friend_num_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_FRIEND_NUM_RESPONSE )
		{
		}
	}

	/// <summary>
	/// Same two fields as load_user_data_Q, sent to the get_gp endpoint.
	/// </summary>
	public class get_gp_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	term_id;								// 端末ユニークID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_gp_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_GP_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "get_gp";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_gp_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_gp_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// gp is an int, unlike the short EN values in load_user_data_R.
	/// </summary>
	public class get_gp_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public int		gp;										// ゲームパワー
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_gp_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_GP_RESPONSE )
		{
		}
	}

	/// <summary>
	/// Sends only user_id.
	/// </summary>
	public class get_guerrilla_state_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_guerrilla_state_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_GUERRILLA_STATE_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "get_guerrilla_state";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_guerrilla_state_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_guerrilla_state_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// No success byte. stage_id and time are parallel string arrays counted by num, and both stay
	/// null until their make_ methods run.
	/// </summary>
	public class get_guerrilla_state_R : GssProtocolBase
	{
		public byte		num;									// 数
		public string[]	stage_id;								// ステージID
		public string[]	time;									// 終了時間
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_guerrilla_state_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_GUERRILLA_STATE_RESPONSE )
		{
		}
		/// <summary>
		/// The string slots start null. make_time must be given the same count to keep time
		/// parallel with stage_id.
		/// </summary>
		public void	make_stage_id( int count )
		{ stage_id = new string[count]; }
		public void	make_time( int count )
		{ time = new string[count]; }
	}

	/// <summary>
	/// code is a string, so its listed value 0 is sent as text, not as a number.
	/// </summary>
	public class birth_day_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	ticket_id;								// チケット
		public string	code;									// 発行コード 0:バースデーパック
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public birth_day_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_BIRTH_DAY_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "birth_day";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_birth_day_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_birth_day_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Carries only the success byte.
	/// </summary>
	public class birth_day_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public birth_day_R() : base( GAMECONNECT_CMDID.GAMECONNECT_BIRTH_DAY_RESPONSE )
		{
		}
	}

	/// <summary>
	/// Sends user and ticket. The reply holds a single code string.
	/// </summary>
	public class get_birth_day_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	ticket_id;								// チケット
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_birth_day_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_BIRTH_DAY_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "get_birth_day";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_get_birth_day_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_get_birth_day_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Has only the code string, with no success byte; its listed value 0 marks the end.
	/// </summary>
	public class get_birth_day_R : GssProtocolBase
	{
		public string	code;									// 発行コード 0:終了
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public get_birth_day_R() : base( GAMECONNECT_CMDID.GAMECONNECT_GET_BIRTH_DAY_RESPONSE )
		{
		}
	}

	/// <summary>
	/// flag is one byte holding the 0/1 choice described beside it.
	/// </summary>
	public class condition_of_use_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	ticket_id;								// チケット
		public byte		flag;									// 発行コード 0:利用規約X 1:利用規約
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public condition_of_use_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_CONDITION_OF_USE_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "condition_of_use";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_condition_of_use_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_condition_of_use_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Carries only the success byte.
	/// </summary>
	public class condition_of_use_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public condition_of_use_R() : base( GAMECONNECT_CMDID.GAMECONNECT_CONDITION_OF_USE_RESPONSE )
		{
		}
	}

	/// <summary>
	/// What id holds depends on os_type, following the encoding beside id, so the two fields have
	/// to be set to match.
	/// </summary>
	public class save_androidid_idfv_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	ticket_id;								// チケット
		public byte		os_type;								// OSタイプ 0:Android 1:iOS
		public string	id;										// AndroidID or IDFV
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public save_androidid_idfv_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_SAVE_ANDROIDID_IDFV_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "save_androidid_idfv";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_save_androidid_idfv_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_save_androidid_idfv_Response( pDat, off, size );
		}
	}

	public class save_androidid_idfv_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public save_androidid_idfv_R() : base( GAMECONNECT_CMDID.GAMECONNECT_SAVE_ANDROIDID_IDFV_RESPONSE )
		{
		}
	}

	/// <summary>
	/// money is an int amount and device uses the 0/1 platform encoding. receipt and key are passed
	/// as strings.
	/// </summary>
	public class money_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	ticket_id;								// チケット
		public int		money;									// 課金額
		public byte		device;									// 課金機種 0:Android 1:iOS
		public string	receipt;								// APP STOREのレシート
		public string	key;									// レシートのキー
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public money_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_MONEY_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "money";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_money_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_money_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// Carries only the success byte.
	/// </summary>
	public class money_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public money_R() : base( GAMECONNECT_CMDID.GAMECONNECT_MONEY_RESPONSE )
		{
		}
	}

	/// <summary>
	/// Sends user_id and term_id. The reply's ticket_id has the same field name that many requests
	/// here send.
	/// </summary>
	public class ticket_Q : GssProtocolBase
	{
		public int		user_id;								// ユーザーID
		public string	term_id;						// 端末暗号キー
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ticket_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_TICKET_REQUEST )
		{
		}

		protected override string connect_getURL()
		{
			return "ticket";
		}

		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_ticket_Request( pDat, off, size, this );
		}

		protected override GssProtocolBase connectParam_res( byte[] pDat, int off, int size )
		{
			return gameConnect_ticket_Response( pDat, off, size );
		}
	}

	/// <summary>
	/// success and ticket_id are the reply's only two fields.
	/// </summary>
	public class ticket_R : GssProtocolBase
	{
		public byte success;							// 処理の成否 0:正常終了 != 0 : 異常終了
		public string	ticket_id;								// ユーザーチケット
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ticket_R() : base( GAMECONNECT_CMDID.GAMECONNECT_TICKET_RESPONSE )
		{
		}
	}

	public partial class develop_unit_Q : GssProtocolBase
	{
		/// <summary>
		/// Nothing in the constructor presizes force, so it stays null until make_force runs. This
		/// class overrides only connect_getURL and connectParam_req, with no connectParam_res.
		/// </summary>
		public int		user_id;								// ユーザーのユニークID
		public string	ticket_id;								// チケットID
		public string	develop_before_unit_id;					// 開発元ユニットのユニークID
		public int		develop_after_unit_id;					// 開発先のユニットID
		public int		capital;								// キャピタル数
		/// <summary>
		/// A short count for force, while make_force takes its count separately and does not read
		/// num.
		/// </summary>
		public short	num;									// 戦力データの数
		public force_save_data[] force;							// 戦力データ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public develop_unit_Q() : base( GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_UNIT_REQUEST )
		{
		}
		/// <summary>
		/// Replaces force and builds each force_save_data, so with count 2 both force[0] and
		/// force[1] are new, non-null objects.
		/// </summary>
		public void	make_force( int count )
		{
			force = new force_save_data[count];
			for (int i = 0; i < count; ++i) {force[i] = new force_save_data();}
		}

		protected override string connect_getURL()
		{
			return "develop_unit";
		}

		/// <summary>
		/// The helper receives this instance, including force as it stands, which is null if
		/// make_force was never called.
		/// </summary>
		protected override int connectParam_req( byte[] pDat, int off, int size )
		{
			return gameConnect_develop_unit_Request( pDat, off, size, this );
		}
	}
}
}
