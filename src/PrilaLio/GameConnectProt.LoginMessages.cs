/*
 * Defines the message classes that the game client and server exchange, nested in GameConnectProt
 * and all derived from GssProtocolBase, each of which passes one GAMECONNECT_CMDID value to the
 * base constructor. Plain data structs such as battle_base_param or colosseum_force_data carry
 * only fields. Each request class ending in _Q overrides three hooks: connect_getURL returns a
 * fixed name string, connectParam_req forwards the buffer to a matching gameConnect_*_Request
 * helper with itself as the source, and connectParam_res forwards to a gameConnect_*_Response
 * helper that returns the decoded object. Response classes ending in _R hold fields plus make_
 * methods that size their arrays, and an array that starts null must be sized with its make_
 * method before any element is written.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using PrilaLio.GameConnect;

namespace PrilaLio
{
	// 非定型プロトコル
	//----------------------------------
	public partial class GameConnectProt : UnityEngine.MonoBehaviour
	{
		public partial class matchup_force_info : GssProtocolBase
		{
			/// <summary>
			/// Sizes the three per-force arrays of matchup_force_info one at a time. Each call
			/// replaces the previous array, so values written before the call are lost. A count of
			/// 0 gives an empty array, and a negative count makes the array creation throw
			/// OverflowException.
			/// </summary>
			public void make_unit_option_part_id_array(int count)
			{
				// Elements start at 0, because new int arrays are zero-filled.
				this.unit_option_part_id_array = new int[count];
			}
			public void make_character_id_array(int count)
			{
				this.character_id_array = new int[count];
			}
			public void make_character_exp_array(int count)
			{
				// The experience array holds Int16 elements, so each entry is limited to the range
				// -32768 to 32767, unlike the int arrays beside it.
				this.character_exp_array = new Int16[count];
			}
		}//class matchup_force_info


		/// <summary>
		/// Holds one placement record as plain fields and has no connect_ overrides, so it only
		/// travels inside other messages. It is tagged with a STRUCT command ID and not a REQUEST
		/// or RESPONSE one.
		/// </summary>
		public class battle_base_param : GssProtocolBase
		{
			public string pos_id;
			public string camp;
			public byte reinforcement;
			/// <summary>
			/// arg1 and arg2 are signed 16-bit values, so anything written to them must fit in
			/// -32768 to 32767.
			/// </summary>
			public Int16 arg1;
			public Int16 arg2;
			/// <summary>
			/// The position, way and aggress fields are single bytes, so each holds 0 to 255.
			/// </summary>
			public byte pos_x;
			public byte pos_y;
			public byte way;
			public byte aggress;
			public int unit_id;
			public byte unit_level;
			public int option_part_id;
			public int character_id;
			public byte character_level;
			public int enemy_wait_time;
			public byte enemy_follow_target;
			/// <summary>
			/// Like pos_id and camp, this string starts as null until it is assigned.
			/// </summary>
			public string friendly_appli_pos_id;
			public byte container_appearance_rate;
			public byte raid_boss_flag;

			/// <summary>
			/// The constructor only passes the struct command ID to the base, so every string
			/// starts null and every number starts at 0.
			/// </summary>
			public battle_base_param() : base(GAMECONNECT_CMDID.GAMECONNECT_BATTLE_BASE_PARAM_STRUCT)
			{
			}
		}//class battle_base_param


		/// <summary>
		/// Describes one colosseum force, with per-slot arrays for units and characters followed by
		/// single fields for the ship and its crew.
		/// </summary>
		public class colosseum_force_data : GssProtocolBase
		{
			public int[] unit_ids;
			public byte[] unit_level;
			public int[] character_ids;
			public byte[] character_level;
			public int[] option_part_ids;
			public int ship_id;
			public byte ship_level;
			public int ship_character_id;
			public byte ship_character_level;
			public int ship_option_part_id;
			public int attack;
			/// <summary>
			/// unit_num is a byte stored apart from unit_ids, and none of the make_ methods update
			/// it, so the count and the array length are set separately.
			/// </summary>
			public byte unit_num;
			public int leader_id;

			/// <summary>
			/// The constructor fills every array at once, with six unit slots, six levels, fifteen
			/// character slots, fifteen character levels and six option parts. A new instance
			/// therefore never has a null array.
			/// </summary>
			public colosseum_force_data() : base(GAMECONNECT_CMDID.GAMECONNECT_COLOSSEUM_FORCE_DATA_STRUCT)
			{
				make_unit_ids(6);
				make_unit_level(6);
				// The character arrays are larger than the unit arrays (15 against 6), so a
				// character index cannot be reused as a unit index without a bounds check.
				make_character_ids(15);
				make_character_level(15);
				make_option_part_ids(6);
			}
			/// <summary>
			/// Each make_ method here replaces the array that the constructor allocated, so a call
			/// such as make_unit_ids(4) after construction shrinks that slot list from 6 to 4 and
			/// drops its old values.
			/// </summary>
			public void make_unit_ids(int count)
			{
				this.unit_ids = new int[count];
			}
			public void make_unit_level(int count)
			{
				this.unit_level = new byte[count];
			}
			public void make_character_ids(int count)
			{
				this.character_ids = new int[count];
			}
			public void make_character_level(int count)
			{
				this.character_level = new byte[count];
			}
			public void make_option_part_ids(int count)
			{
				this.option_part_ids = new int[count];
			}
		}//class colosseum_force_data


		/// <summary>
		/// Unlike colosseum_force_data, this struct's constructor allocates nothing, so id_list, lv
		/// and card_num stay null until their make_ methods run.
		/// </summary>
		public class super_limit_break_data : GssProtocolBase
		{
			public int id;
			public int target_id;
			public int capital;
			/// <summary>
			/// exp is an Int16, so the experience value must fit in -32768 to 32767.
			/// </summary>
			public Int16 exp;
			/// <summary>
			/// num is a byte kept apart from the three arrays, and the make_ methods leave it
			/// unchanged.
			/// </summary>
			public byte num;
			public int[] id_list;
			public byte[] lv;
			public byte[] card_num;

			public super_limit_break_data() : base(GAMECONNECT_CMDID.GAMECONNECT_SUPER_LIMIT_BREAK_DATA_STRUCT)
			{
			}
			/// <summary>
			/// Each make_ call creates a zero-filled array of the given length. Three separate
			/// calls are needed, and nothing keeps the three lengths equal.
			/// </summary>
			public void make_id_list(int count)
			{
				this.id_list = new int[count];
			}
			public void make_lv(int count)
			{
				this.lv = new byte[count];
			}
			public void make_card_num(int count)
			{
				this.card_num = new byte[count];
			}
		}//class super_limit_break_data
		#region -- 追加オプション成長
		//-----------------------------
		// オプション成長
		//-----------------------------
		public class develop_data : GssProtocolBase
		{
			public int id;
			public int unit_id;
			public int target_id;
			public byte lv;

			/// <summary>
			/// A plain struct with four fields and no connect_ overrides, built from the develop
			/// struct command ID.
			/// </summary>
			public develop_data() : base(GAMECONNECT_CMDID.GAMECONNECT_DEVELOP_DATA_STRUCT)
			{
			}
		}//class develop_data
		#endregion

		#region -- 追加 継続利用
		//-----------------------------
		// アプリバージョンの確認と入手
		//-----------------------------
		public class app_version_check_Q : GssProtocolBase
		{
			/// <summary>
			/// Version string sent with the request, null until assigned.
			/// </summary>
			public string current_version;
			public byte os_type;					// 追加(OS種別無くなったのでダミー代わり)

			/// <summary>
			/// Request side of the app version exchange. Its command ID pairs with
			/// app_version_check_R, which the response helper builds.
			/// </summary>
			public app_version_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_APP_VERSION_CHECK_REQUEST)
			{
			}
			/// <summary>
			/// Returns a fixed name string that matches the class name without its _Q suffix, and
			/// the same holds for every request class below.
			/// </summary>
			override protected string connect_getURL()
			{
				return "app_version_check";
			}
			/// <summary>
			/// Forwards the caller's buffer, offset and size unchanged to the outer class's encode
			/// helper and passes this so the helper reads the fields set above. The helper's int
			/// result is returned as-is.
			/// </summary>
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_app_version_check_Request(pDat, off, size, this);
			}
			/// <summary>
			/// Returns the object that the decode helper builds from the bytes, so the response
			/// comes back as a separate instance and not as this request.
			/// </summary>
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_app_version_check_Response(pDat, off, size);
			}
		}//class app_version_check_Q

		public class app_version_check_R : GssProtocolBase
		{
			/// <summary>
			/// version_flag is a single byte and app_version a string that stays null if it is
			/// never filled.
			/// </summary>
			public byte version_flag;
			public string app_version;

			public app_version_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_APP_VERSION_CHECK_RESPONSE)
			{
			}
		}//class app_version_check_R

		//---------------------------------------
		// リソースバージョンの確認と入手
		//---------------------------------------
		public class resource_version_check_Q : GssProtocolBase
		{
			public string current_version;

			/// <summary>
			/// Same three-hook shape as app_version_check_Q, but it carries only current_version
			/// and uses the resource version command ID.
			/// </summary>
			public resource_version_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RESOURCE_VERSION_CHECK_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "resource_version_check";
			}
			/// <summary>
			/// The blank line aside, this works like the other request hooks: the buffer window
			/// goes straight to the resource encode helper together with this.
			/// </summary>
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{

				return gameConnect_resource_version_check_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_resource_version_check_Response(pDat, off, size);
			}
		}//class resource_version_check_Q

		public class resource_version_check_R : GssProtocolBase
		{
			/// <summary>
			/// num is a byte count kept apart from version_list, and make_version_list does not set
			/// it.
			/// </summary>
			public byte num;
			public string url_list;
			public string[] version_list;

			public resource_version_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RESOURCE_VERSION_CHECK_RESPONSE)
			{
			}
			/// <summary>
			/// Creates a string array whose entries are all null, so each version string must be
			/// assigned before it is read.
			/// </summary>
			public void make_version_list(int count)
			{
				this.version_list = new string[count];
			}
		}//class resource_version_check_R
		#endregion

		//-----------------------------
		// データバージョンの確認と入手
		//-----------------------------
		public class data_version_check_Q : GssProtocolBase
		{
			public string current_version;

			/// <summary>
			/// Third version check, built the same way as the app and resource checks but on the
			/// data version command IDs.
			/// </summary>
			public data_version_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_DATA_VERSION_CHECK_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "data_version_check";
			}
			/// <summary>
			/// Encoding of current_version is left entirely to
			/// gameConnect_data_version_check_Request.
			/// </summary>
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_data_version_check_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_data_version_check_Response(pDat, off, size);
			}
		}//class data_version_check_Q

		public class data_version_check_R : GssProtocolBase
		{
			/// <summary>
			/// The data response carries a flag byte and the latest version string, the same layout
			/// as app_version_check_R under different names.
			/// </summary>
			public byte version_flag;
			public string latest_version;

			public data_version_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_DATA_VERSION_CHECK_RESPONSE)
			{
			}
		}//class data_version_check_R

		//-----------------------------
		// サーバーインフォメーションの取得
		//-----------------------------
		public class server_information_Q : GssProtocolBase
		{
			/// <summary>
			/// This byte is the request's only field.
			/// </summary>
			public byte dummy;

			/// <summary>
			/// Request for server information. Its only field is the byte above, and its hooks
			/// follow the common request pattern.
			/// </summary>
			public server_information_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SERVER_INFORMATION_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "server_information";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_server_information_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_server_information_Response(pDat, off, size);
			}
		}//class server_information_Q

		public class server_information_R : GssProtocolBase
		{
			public byte flag;
			/// <summary>
			/// string_num is an int kept apart from information, which is a single string and not
			/// an array.
			/// </summary>
			public int string_num;
			public string information;

			public server_information_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SERVER_INFORMATION_RESPONSE)
			{
			}
		}//class server_information_R

		#region -- 追加 継続利用
		//-----------------------------
		// ターミナルＩＤのチェック
		//-----------------------------
		public class term_id_check_Q : GssProtocolBase
		{
			/// <summary>
			/// term_id is sent together with the os_type byte described below.
			/// </summary>
			public string term_id;
			public byte os_type;							// OS追加 0:BlackBerry専用 1:Android専用 2:マルチ

			/// <summary>
			/// Terminal check request, whose response returns only a user_id.
			/// </summary>
			public term_id_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_TERM_ID_CHECK_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "term_id_check";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_term_id_check_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_term_id_check_Response(pDat, off, size);
			}
		}//class term_id_check_Q

		public class term_id_check_R : GssProtocolBase
		{
			/// <summary>
			/// user_id is the response's only field and is 0 until the response helper sets it.
			/// </summary>
			public int user_id;

			public term_id_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_TERM_ID_CHECK_RESPONSE)
			{
			}
		}//class term_id_check_R

		//-----------------------------
		// 招待コード入力
		//-----------------------------
		public class invitation_code_Q : GssProtocolBase
		{
			/// <summary>
			/// The invitation request carries two ints and a string, sent in one call through the
			/// invitation encode helper.
			/// </summary>
			public int user_id;
			public int invitation_id;
			public string ticket_id;

			public invitation_code_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_INVITATION_CODE_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "invitation_code";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_invitation_code_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_invitation_code_Response(pDat, off, size);
			}
		}//class invitation_code_Q

		public class invitation_code_R : GssProtocolBase
		{
			/// <summary>
			/// The invitation response holds only this byte.
			/// </summary>
			public byte dummy;

			public invitation_code_R() : base(GAMECONNECT_CMDID.GAMECONNECT_INVITATION_CODE_RESPONSE)
			{
			}
		}//class invitation_code_R

		//-----------------------------
		// ユーザーログイン
		//-----------------------------
		public class user_login_Q : GssProtocolBase
		{
			/// <summary>
			/// Login request with five fields: user_id, password, term_id, os_type and sec_id. All
			/// of them are handed to the login encode helper through this.
			/// </summary>
			public int user_id;
			public string password;
			public string term_id;
			public byte os_type;							// OS追加 0:BlackBerry専用 1:Android専用 2:マルチ
			public string sec_id;

			public user_login_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_LOGIN_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "user_login";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_user_login_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_user_login_Response(pDat, off, size);
			}
		}//class user_login_Q

		public class user_login_R : GssProtocolBase
		{
			/// <summary>
			/// Login response with an os_check_flag byte and a money int.
			/// </summary>
			public byte os_check_flag;
			public int money;

			public user_login_R() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_LOGIN_RESPONSE)
			{
			}
		}//class user_login_R
		#endregion

		#region -- 追加 継続利用
		//-----------------------------
		// ユーザーログインチェック
		//-----------------------------
		public class user_login_check_Q : GssProtocolBase
		{
			/// <summary>
			/// Login-check request with four fields; term_id and os_type match those in
			/// user_login_Q.
			/// </summary>
			public int user_id;
			public string term_id;
			public byte os_type;				// OS追加 0:BlackBerry専用 1:Android専用 2:マルチ
			public string ticket_id;

			public user_login_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_LOGIN_CHECK_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "user_login_check";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_user_login_check_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_user_login_check_Response(pDat, off, size);
			}
		}//class user_login_check_Q

		public class user_login_check_R : GssProtocolBase
		{
			/// <summary>
			/// The check response holds one flag byte.
			/// </summary>
			public byte flag;

			public user_login_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_LOGIN_CHECK_RESPONSE)
			{
			}
		}//class user_login_check_R
		#endregion

		#region -- 追加 継続利用
		//-----------------------------
		// ユーザーエントリー
		//-----------------------------
		public class user_entry_Q : GssProtocolBase
		{
			/// <summary>
			/// Entry request with nick_name, password, term_id and a placeholder os_type byte. It
			/// sends no user_id, and the response below supplies one.
			/// </summary>
			public string nick_name;
			public string password;
			public string term_id;
			public byte os_type;					// 追加(OS種別無くなったのでダミー代わり)

			public user_entry_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_ENTRY_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "user_entry";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_user_entry_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_user_entry_Response(pDat, off, size);
			}
		}//class user_entry_Q

		public class user_entry_R : GssProtocolBase
		{
			/// <summary>
			/// user_id and sec_id come back together. user_login_Q and user_takeover_Q both send a
			/// user_id and sec_id pair in their requests.
			/// </summary>
			public int user_id;
			public string sec_id;		// 追加

			public user_entry_R() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_ENTRY_RESPONSE)
			{
			}
		}//class user_entry_R

		//-----------------------------
		// ログインボーナスの取得
		//-----------------------------
		public class update_login_bonus_Q : GssProtocolBase
		{
			/// <summary>
			/// The login bonus request sends user_id and ticket_id only.
			/// </summary>
			public int user_id;
			public string ticket_id;

			public update_login_bonus_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_UPDATE_LOGIN_BONUS_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "update_login_bonus";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{

				return gameConnect_update_login_bonus_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_update_login_bonus_Response(pDat, off, size);
			}
		}//class update_login_bonus_Q

		public class update_login_bonus_R : GssProtocolBase
		{
			/// <summary>
			/// The response carries several byte fields, and bonus_num and get_bonus_num are stored
			/// apart from bonus_item_array.
			/// </summary>
			public byte success;
			public byte flag;
			public byte pattern;
			public byte bonus_num;
			public byte get_bonus_num;
			public present_data[] bonus_item_array;
			/// <summary>
			/// bonus_year and bonus_month are strings, not numbers.
			/// </summary>
			public string bonus_year;
			public string bonus_month;
			public byte bonus_base_time;
			/// <summary>
			/// The constructor creates a one-element bonus_item_array, so a fresh response always
			/// has element 0 ready.
			/// </summary>
			public update_login_bonus_R() : base(GAMECONNECT_CMDID.GAMECONNECT_UPDATE_LOGIN_BONUS_RESPONSE)
			{
				make_bonus_item_array(1);
			}
			/// <summary>
			/// Replaces the array with count new present_data objects, so no slot is null
			/// afterwards. For example, make_bonus_item_array(3) gives three distinct instances and
			/// drops the one made by the constructor.
			/// </summary>
			public void make_bonus_item_array(int count)
			{
				this.bonus_item_array = new present_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.bonus_item_array[ii] = new present_data();
				}
			}
		}//class update_login_bonus_R

		//-----------------------------
		// サーバー時間の取得
		//-----------------------------
		public class get_time_Q : GssProtocolBase
		{
			/// <summary>
			/// The time request sends only user_id, and the response returns the time as a string.
			/// </summary>
			public int user_id;

			public get_time_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TIME_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "get_time";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{

				return gameConnect_get_time_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_time_Response(pDat, off, size);
			}
		}//class get_time_Q

		public class get_time_R : GssProtocolBase
		{
			/// <summary>
			/// time is held as a string, and nothing in this class parses it.
			/// </summary>
			public string time;

			public get_time_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TIME_RESPONSE)
			{
			}
		}//class get_time_R

		//-------------------------------------
		// 端末をまたがってデータの引継ぎ
		//-------------------------------------
		public class user_takeover_Q : GssProtocolBase
		{
			/// <summary>
			/// Takeover request with the same five fields, in the same order, as user_login_Q, but
			/// sent under the takeover command ID and name string.
			/// </summary>
			public int user_id;
			public string password;
			public string term_id;
			public byte os_type;			// 0:BB専用 1:Android専用 2:マルチ
			public string sec_id;

			public user_takeover_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_TAKEOVER_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "user_takeover";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_user_takeover_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_user_takeover_Response(pDat, off, size);
			}
		}//class user_takeover_Q

		public class user_takeover_R : GssProtocolBase
		{
			/// <summary>
			/// The takeover response has only this byte.
			/// </summary>
			public byte dummy;

			public user_takeover_R() : base(GAMECONNECT_CMDID.GAMECONNECT_USER_TAKEOVER_RESPONSE)
			{
			}
		}//class user_takeover_R

		#endregion

		#region -- 追加 プレイヤー情報関連
		//-----------------------------
		// セーブデータの取得
		//-----------------------------
		// 取得
		//-----------------------------
		public class load_save_data_Q : GssProtocolBase
		{
			/// <summary>
			/// The save-data request is keyed only by user_id.
			/// </summary>
			public int user_id;

			public load_save_data_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_SAVE_DATA_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "load_save_data";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_save_data_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_save_data_Response(pDat, off, size);
			}
		}//class load_save_data_Q

		public class load_save_data_R : GssProtocolBase
		{
			public byte success;
			public player_save_data[] save_data;

			/// <summary>
			/// The constructor allocates one player_save_data, so save_data[0] exists even before
			/// the response helper runs.
			/// </summary>
			public load_save_data_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_SAVE_DATA_RESPONSE)
			{
				make_save_data(1);
			}
			/// <summary>
			/// Replaces save_data with count new player_save_data objects. A count of 0 leaves an
			/// empty array, and a later save_data[0] read then throws IndexOutOfRangeException.
			/// </summary>
			public void make_save_data(int count)
			{
				this.save_data = new player_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.save_data[ii] = new player_save_data();
				}
			}
		}//class load_save_data_R
		#endregion

		#region -- 追加 プレイヤー情報関連
		//-----------------------------
		// ユーザー情報の取得
		//-----------------------------
		public class load_user_info_Q : GssProtocolBase
		{
			public int user_id;
			/// <summary>
			/// The user info request is identified by user_id alone and follows the same request
			/// pattern.
			/// </summary>
			public load_user_info_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_USER_INFO_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
                return "load_user_info";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{

				return gameConnect_load_user_info_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_user_info_Response(pDat, off, size);
			}
		}// class load_user_info_Q

		public class load_user_info_R : GssProtocolBase
		{
			public byte success;
			public player_info_data[] info;

			/// <summary>
			/// As with load_save_data_R, the constructor creates one player_info_data entry in
			/// advance.
			/// </summary>
			public load_user_info_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_USER_INFO_RESPONSE)
			{
				make_info(1);
			}
			/// <summary>
			/// The loop makes every slot a new player_info_data instance, never a shared one.
			/// </summary>
			public void make_info(int count)
			{
				this.info = new player_info_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.info[ii] = new player_info_data();
				}
			}
		}// class load_user_info_R
		#endregion

		#region -- 追加 所持アイテム暫定取得用(不要)
		//=============================================================
		// 所持アイテム暫定取得様
		//=============================================================
		//-----------------------------
		// ユニット情報の取得
		//-----------------------------
		public class load_unit_list_Q : GssProtocolBase
		{
			/// <summary>
			/// This request sends user_id, an Int16 num and user_item_ids as a single string.
			/// </summary>
			public int user_id;
			public Int16 num;
			/// <summary>
			/// Unlike the ship, character, option part and item list requests, user_item_ids here
			/// is a single string with no make_ method.
			/// </summary>
			public string user_item_ids;

			public load_unit_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_UNIT_LIST_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "load_unit_list";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_unit_list_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_unit_list_Response(pDat, off, size);
			}
		}//class load_unit_list_Q

		/// <summary>
		/// The response constructor allocates nothing, so unit_array stays null until
		/// make_unit_array is called.
		/// </summary>
		public class load_unit_list_R : GssProtocolBase
		{
			public byte success;
			public Int16 num;
			public unit_save_data[] unit_array;

			public load_unit_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_UNIT_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Fills the array with count new unit_save_data objects and leaves num unchanged, so
			/// the count field and the array length are set separately.
			/// </summary>
			public void make_unit_array(int count)
			{
				this.unit_array = new unit_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.unit_array[ii] = new unit_save_data();
				}
			}
		}//class load_unit_list_R

		//---------------------------------
		// バトルシップ情報の取得
		//---------------------------------
		public class load_ship_list_Q : GssProtocolBase
		{
			public int user_id;
			public Int16 num;
			/// <summary>
			/// user_item_ids is a string array sized through make_user_item_ids, with every entry
			/// null at first.
			/// </summary>
			public string[] user_item_ids;

			public load_ship_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_SHIP_LIST_REQUEST)
			{
			}
			/// <summary>
			/// Replaces the array with count null strings. num is a separate Int16 that this method
			/// does not touch.
			/// </summary>
			public void make_user_item_ids(int count)
			{
				this.user_item_ids = new string[count];
			}
			override protected string connect_getURL()
			{
				return "load_ship_list";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_ship_list_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_ship_list_Response(pDat, off, size);
			}
		}//class load_ship_list_Q

		public class load_ship_list_R : GssProtocolBase
		{
			public byte success;
			public Int16 num;
			/// <summary>
			/// ship_array is null until make_ship_array runs.
			/// </summary>
			public battle_ship_save_data[] ship_array;

			public load_ship_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_SHIP_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Allocates count new battle_ship_save_data objects, one per slot.
			/// </summary>
			public void make_ship_array(int count)
			{
				this.ship_array = new battle_ship_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.ship_array[ii] = new battle_ship_save_data();
				}
			}
		}//class load_ship_list_R

		//---------------------------------
		// キャラクター情報の取得
		//---------------------------------
		public class load_character_list_Q : GssProtocolBase
		{
			public int user_id;
			public Int16 num;
			public string[] user_item_ids;

			/// <summary>
			/// Character list request, built like load_ship_list_Q but with the character list
			/// command IDs.
			/// </summary>
			public load_character_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_CHARACTER_LIST_REQUEST)
			{
			}
			/// <summary>
			/// Works like the ship version: it creates count null strings and leaves num as it was.
			/// </summary>
			public void make_user_item_ids(int count)
			{
				this.user_item_ids = new string[count];
			}
			override protected string connect_getURL()
			{
				return "load_character_list";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_character_list_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_character_list_Response(pDat, off, size);
			}
		}//class load_character_list_Q

		public class load_character_list_R : GssProtocolBase
		{
			public byte success;
			public Int16 num;
			public character_save_data[] character_array;

			public load_character_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_CHARACTER_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Fills character_array with count fresh character_save_data objects.
			/// </summary>
			public void make_character_array(int count)
			{
				this.character_array = new character_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.character_array[ii] = new character_save_data();
				}
			}
		}//class load_character_list_R

		//---------------------------------
		// オプションパーツ情報の取得
		//---------------------------------
		public class load_option_part_list_Q : GssProtocolBase
		{
			public int user_id;
			public Int16 num;
			public string[] user_item_ids;

			/// <summary>
			/// Option part list request, built like load_ship_list_Q but with the option part
			/// command IDs and name string.
			/// </summary>
			public load_option_part_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_OPTION_PART_LIST_REQUEST)
			{
			}
			public void make_user_item_ids(int count)
			{
				this.user_item_ids = new string[count];
			}
			override protected string connect_getURL()
			{
				return "load_option_part_list";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_option_part_list_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_option_part_list_Response(pDat, off, size);
			}
		}//class load_option_part_list_Q

		public class load_option_part_list_R : GssProtocolBase
		{
			public byte success;
			public Int16 num;
			public option_part_save_data[] option_part_array;

			public load_option_part_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_OPTION_PART_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Creates count new option_part_save_data entries and replaces any earlier array.
			/// </summary>
			public void make_option_part_array(int count)
			{
				this.option_part_array = new option_part_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.option_part_array[ii] = new option_part_save_data();
				}
			}
		}//class load_option_part_list_R

		//---------------------------------
		// アイテム情報の取得
		//---------------------------------
		public class load_item_list_Q : GssProtocolBase
		{
			public int user_id;
			public Int16 num;
			public string[] user_item_ids;

			/// <summary>
			/// Item list request with the same layout as the other list requests that take a string
			/// array of ids.
			/// </summary>
			public load_item_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ITEM_LIST_REQUEST)
			{
			}
			public void make_user_item_ids(int count)
			{
				this.user_item_ids = new string[count];
			}
			override protected string connect_getURL()
			{
				return "load_item_list";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_item_list_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_item_list_Response(pDat, off, size);
			}
		}//class load_item_list_Q

		public class load_item_list_R : GssProtocolBase
		{
			public byte success;
			public Int16 num;
			public item_save_data[] item_array;

			public load_item_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ITEM_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Allocates count new item_save_data objects. Because num is an Int16, a count above
			/// 32767 cannot be mirrored in num.
			/// </summary>
			public void make_item_array(int count)
			{
				this.item_array = new item_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.item_array[ii] = new item_save_data();
				}
			}
		}//class load_item_list_R
		#endregion

		//---------------------------------
		// 編成情報の取得
		//---------------------------------
		public class load_force_Q : GssProtocolBase
		{
			/// <summary>
			/// The force request sends only user_id.
			/// </summary>
			public int user_id;

			public load_force_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_FORCE_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "load_force";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_force_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_force_Response(pDat, off, size);
			}
		}//class load_force_Q

		public class load_force_R : GssProtocolBase
		{
			public byte success;
			public Int16 num;
			/// <summary>
			/// force stays null until make_force is called, and num is kept apart from it.
			/// </summary>
			public force_save_data[] force;
			public load_force_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_FORCE_RESPONSE)
			{
			}
			public void make_force(int count)
			{
				this.force = new force_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.force[ii] = new force_save_data();
				}
			}
		}//class load_force_R

		//---------------------------------
		// 編成情報の保存
		//---------------------------------
		public class save_force_Q : GssProtocolBase
		{
			/// <summary>
			/// The save request sends user_id, ticket_id, a count and the force array, all through
			/// the save_force encode helper with this.
			/// </summary>
			public int user_id;
			public string ticket_id;
			public Int16 num;
			public force_save_data[] force;

			public save_force_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_FORCE_REQUEST)
			{
			}
			/// <summary>
			/// Builds count new force_save_data objects so each one can be filled before sending.
			/// num has to be set on its own, because this method does not write it.
			/// </summary>
			public void make_force(int count)
			{
				this.force = new force_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.force[ii] = new force_save_data();
				}
			}
			override protected string connect_getURL()
			{
				return "save_force";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_save_force_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_save_force_Response(pDat, off, size);
			}
		}//class save_force_Q

		public class save_force_R : GssProtocolBase
		{
			/// <summary>
			/// The save response reports a single success byte.
			/// </summary>
			public byte success;

			public save_force_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SAVE_FORCE_RESPONSE)
			{
			}
		}//class save_force_R
		

		#region -- 追加 所持アイテム取得用
		//=============================================================
		// 所持アイテム取得様
		//=============================================================
		//-----------------------------
		// 全ユニット情報の取得
		//-----------------------------
		public class load_all_unit_list_Q : GssProtocolBase
		{
			/// <summary>
			/// Unlike load_unit_list_Q, this request sends only user_id, with no count and no id
			/// list.
			/// </summary>
			public int user_id;
			public load_all_unit_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_UNIT_LIST_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "load_all_unit_list";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_all_unit_list_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_all_unit_list_Response(pDat, off, size);
			}
		}//class load_all_unit_list_Q

		public class load_all_unit_list_R : GssProtocolBase
		{
			/// <summary>
			/// The layout matches load_unit_list_R: a success byte, an Int16 count and a
			/// unit_save_data array.
			/// </summary>
			public byte success;
			public Int16 num;
			public unit_save_data[] unit_array;

			public load_all_unit_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_UNIT_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Allocates count new unit_save_data objects, and unit_array stays null until this is
			/// called.
			/// </summary>
			public void make_unit_array(int count)
			{
				this.unit_array = new unit_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.unit_array[ii] = new unit_save_data();
				}
			}
		}//class load_all_unit_list_R

		//---------------------------------
		// 全バトルシップ情報の取得
		//---------------------------------
		public class load_all_ship_list_Q : GssProtocolBase
		{
			public int user_id;
			/// <summary>
			/// Fetch-all request for ships, which sends only user_id.
			/// </summary>
			public load_all_ship_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_SHIP_LIST_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "load_all_ship_list";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_all_ship_list_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_all_ship_list_Response(pDat, off, size);
			}
		}//class load_all_ship_list_Q

		public class load_all_ship_list_R : GssProtocolBase
		{
			public byte success;
			public Int16 num;
			public battle_ship_save_data[] ship_array;

			public load_all_ship_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_SHIP_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Same rules as load_ship_list_R.make_ship_array: new objects in every slot, with num
			/// left untouched.
			/// </summary>
			public void make_ship_array(int count)
			{
				this.ship_array = new battle_ship_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.ship_array[ii] = new battle_ship_save_data();
				}
			}
		}//class load_all_ship_list_R

		//---------------------------------
		// 全キャラクター情報の取得
		//---------------------------------
		public class load_all_character_list_Q : GssProtocolBase
		{
			public int user_id;
			/// <summary>
			/// Fetch-all request for characters, keyed only by user_id.
			/// </summary>
			public load_all_character_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_CHARACTER_LIST_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "load_all_character_list";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_all_character_list_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_all_character_list_Response(pDat, off, size);
			}
		}//class load_all_character_list_Q

		public class load_all_character_list_R : GssProtocolBase
		{
			public byte success;
			public Int16 num;
			public character_save_data[] character_array;

			public load_all_character_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_CHARACTER_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Fills character_array with count new character_save_data objects.
			/// </summary>
			public void make_character_array(int count)
			{
				this.character_array = new character_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.character_array[ii] = new character_save_data();
				}
			}
		}//class load_all_character_list_R

		//---------------------------------
		// 全オプションパーツ情報の取得
		//---------------------------------
		public class load_all_option_part_list_Q : GssProtocolBase
		{
			public int user_id;
			/// <summary>
			/// Fetch-all request for option parts, which sends only user_id.
			/// </summary>
			public load_all_option_part_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_OPTION_PART_LIST_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "load_all_option_part_list";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_all_option_part_list_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_all_option_part_list_Response(pDat, off, size);
			}
		}//class load_all_option_part_list_Q

		public class load_all_option_part_list_R : GssProtocolBase
		{
			public byte success;
			public Int16 num;
			public option_part_save_data[] option_part_array;

			public load_all_option_part_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_OPTION_PART_LIST_RESPONSE)
			{
			}
			/// <summary>
			/// Replaces option_part_array with count new option_part_save_data objects.
			/// </summary>
			public void make_option_part_array(int count)
			{
				this.option_part_array = new option_part_save_data[count];

				for(int ii=0; ii<count; ii++)
				{
					this.option_part_array[ii] = new option_part_save_data();
				}
			}
		}//class load_all_option_part_list_R

		//---------------------------------
		// 全アイテム情報の取得
		//---------------------------------
		public class load_all_item_list_Q : GssProtocolBase
		{
			public int user_id;
			/// <summary>
			/// Fetch-all request for items, which sends only user_id.
			/// </summary>
			public load_all_item_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_LOAD_ALL_ITEM_LIST_REQUEST)
			{
			}
			override protected string connect_getURL()
			{
				return "load_all_item_list";
			}
			override protected int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_load_all_item_list_Request(pDat, off, size, this);
			}
			override protected GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_load_all_item_list_Response(pDat, off, size);
			}
		}//class load_all_item_list_Q

		public partial class load_all_item_list_R : GssProtocolBase
		{
			/// <summary>
			/// This partial declaration has the same three fields as load_item_list_R: a success
			/// byte, an Int16 count and an item_save_data array.
			/// </summary>
			public byte success;
			public Int16 num;
			/// <summary>
			/// No make_ method for this array appears in this partial declaration.
			/// </summary>
			public item_save_data[] item_array;
		}//class load_all_item_list_R
		#endregion

	}//class GameConnectProt
}//namespace
