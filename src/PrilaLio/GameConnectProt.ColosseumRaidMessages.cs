/*
 * Defines the paired request (_Q) and response (_R) message classes for trading, the colosseum,
 * base status, performance records and raid bosses, all nested in GameConnectProt and deriving
 * from GameConnect.GssProtocolBase with a fixed command id passed to the base constructor. Most
 * request classes return an endpoint name from connect_getURL, and every request class shown hands
 * its own instance to a matching gameConnect_*_Request routine to encode its fields into a byte
 * buffer. Response decoding goes the other way: connectParam_res passes the received buffer to the
 * matching gameConnect_*_Response routine, which produces a new GssProtocolBase. Response and
 * request classes hold plain public fields, and their make_* helpers allocate arrays of a
 * caller-given length, filling slots with fresh instances where the element type is a class-like
 * record. A make_* helper must be called before its array is indexed, unless the constructor
 * already created a one-element array.
 */
using UnityEngine;
namespace PrilaLio {
public partial class GameConnectProt : MonoBehaviour
	{
		/// <summary>
		/// 交換使用可能アイテム引数取得.
		/// </summary>
		public partial class get_trade_info_list_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Passes the buffer, start offset, available size and this instance to the encoder, so
			/// the encoder reads the request fields from this object; its int result is returned
			/// unchanged to the base class.
			/// </summary>
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_info_list_Request(pDat, off, size, this);
			}
			/// <summary>
			/// Decoding builds a separate result object from the bytes at off..off+size, rather
			/// than filling this request, and hands it back typed as the base class.
			/// </summary>
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_info_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 交換使用可能アイテム情報取得.
		/// </summary>
		public class get_trade_info_list_R : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// Fields start at their defaults (0 and null) because the constructor assigns nothing;
			/// the three arrays stay null until their make_* helper runs.
			/// </summary>
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// num is a short, but nothing in this class ties it to the lengths of the arrays
			/// below; each make_* call sets its own length independently.
			/// </summary>
			public short	num ;	// value(人数) [maxlen=50]
			public friend_info[] friend_array ;
			public present_data[] trade_cord_array ;
			public int[] admin_id_array ;
			/// <summary>
			/// No arrays are allocated here, unlike response types whose constructors pre-create
			/// one-element arrays, so indexing friend_array before make_friend_array throws a
			/// NullReferenceException.
			/// </summary>
			public get_trade_info_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_INFO_LIST_RESPONSE)
		{
		}
		/// <summary>
		/// フレンド管理者用配列の生成.
		/// </summary>
			public void make_friend_array(int count)
			{
				// Replaces any earlier array, discarding its entries. A count of 0 yields an empty
				// array and skips the loop; a negative count throws OverflowException from the
				// array allocation.
				friend_array = new friend_info[count] ;
				// Each slot is filled so code can set fields on friend_array[i] without a null
				// check; with count 3 the loop runs for i = 0, 1 and 2.
				for (int i = 0 ; i < count ; ++i)
				{
					friend_array[i] = new friend_info() ;
				}
			}
			public void make_trade_cord_array(int count)
			{
				// Same allocation rules as make_friend_array: the old array is dropped, 0 gives an
				// empty array, and a negative count throws.
				trade_cord_array = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					// Every index gets its own present_data object created by its parameterless
					// constructor.
					trade_cord_array[i] = new present_data() ;
				}
			}
			public void make_admin_id_array(int count)
			{
				// An int array needs no fill loop; all entries start at 0 until written.
				admin_id_array = new int[count] ;
			}
		}
		/// <summary>
		/// 交換アイテムステータス別リスト取得引数取得.
		/// </summary>
		public class get_trade_state_list_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public byte type ;	// int(0:全て、1:申請中,2:回答中、3:成立済み)
			/// <summary>
			/// page_number is a short and one_num a byte, so a single request can ask for at most
			/// 255 entries per page.
			/// </summary>
			public short page_number ;	// int(ページNo)
			public byte one_num ;	// int(一度の取得数)
			/// <summary>
			/// The request command id is passed to the base; the matching response class uses the
			/// separate RESPONSE id.
			/// </summary>
			public get_trade_state_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_STATE_LIST_REQUEST)
		{
		}
			/// <summary>
			/// The returned name is the same token used in the encoder and decoder routine names
			/// below, so all three identify one message.
			/// </summary>
			protected override string connect_getURL() { return "get_trade_state_list" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The encoder receives this instance and reads user_id, type, page_number and
				// one_num from it.
				return gameConnect_get_trade_state_list_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				// The decoded object is a new instance, so the fields of this request are left as
				// they were sent.
				return gameConnect_get_trade_state_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 交換アイテムステータス別リスト取得.
		/// </summary>
		public class get_trade_state_list_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			public short	num ;	// value(一度の取得数)
			/// <summary>
			/// The five arrays below are sized by five separate make_* calls; this class does not
			/// keep their lengths equal, so code reading index i across them relies on whoever
			/// sized them.
			/// </summary>
			public byte[] state_array ;
			public int[] admin_id_array ;
			public string[] time_array ;
			public friend_info[] friend_array ;
			public friend_info[] request_array ;
			/// <summary>
			/// all_num is an int while num is a short, so the overall total can exceed what a
			/// single page count can hold.
			/// </summary>
			public int all_num ;	// int(全体数)
			public get_trade_state_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_STATE_LIST_RESPONSE)
		{
		}
		/// <summary>
		/// 状態リストの生成.
		/// </summary>
			public void make_state_array(int count)
			{
				// byte entries start at 0 after allocation.
				state_array = new byte[count] ;
			}
			public void make_admin_id_array(int count)
			{
				admin_id_array = new int[count] ;
			}
			public void make_time_array(int count)
			{
				// string entries start as null, so reading time_array[i] before it is written
				// gives null rather than an empty string.
				time_array = new string[count] ;
			}
		/// <summary>
		/// フレンド管理者用配列の生成.
		/// </summary>
			public void make_friend_array(int count)
			{
				// Replaces friend_array only; request_array is untouched and sized by its own
				// helper.
				friend_array = new friend_info[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					friend_array[i] = new friend_info() ;
				}
			}
		/// <summary>
		/// フレンド管理者用配列の生成.
		/// </summary>
			public void make_request_array(int count)
			{
				// request_array has the same element type as friend_array but is a separate array
				// with its own length.
				request_array = new friend_info[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					request_array[i] = new friend_info() ;
				}
			}
		}
		/// <summary>
		/// 交換アイテム詳細情報取得引数取得.
		/// </summary>
		public class get_trade_detail_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			/// <summary>
			/// Both ids are ints; the encoder takes them from this instance through
			/// connectParam_req.
			/// </summary>
			public int admin_id ;	// int(管理者ユーザID) [maxlen=50]
			public get_trade_detail_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_DETAIL_REQUEST)
		{
		}
			protected override string connect_getURL() { return "get_trade_detail" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_detail_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_detail_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 交換アイテム詳細情報取得.
		/// </summary>
		public class get_trade_detail_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			public present_data[] application_cord ;
			public present_data[] reply_cord ;
			/// <summary>
			/// Both detail arrays are created with length 1 here, so index 0 can be read even when
			/// no later make_* call resizes them.
			/// </summary>
			public get_trade_detail_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_DETAIL_RESPONSE)
		{
				/// 配列メンバを使えるように
				make_application_cord(1) ;
				// A later make_reply_cord(n) replaces this one-element array with a new array of
				// length n.
				make_reply_cord(1) ;
		}
		/// <summary>
		/// 申請アイテム配列の生成.
		/// </summary>
			public void make_application_cord(int count)
			{
				// Calling this after the constructor discards the pre-made single entry; with
				// count 2 the result holds two new present_data objects.
				application_cord = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					application_cord[i] = new present_data() ;
				}
			}
		/// <summary>
		/// 返答アイテム配列の生成.
		/// </summary>
			public void make_reply_cord(int count)
			{
				// Same pattern as make_application_cord, applied to reply_cord.
				reply_cord = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					reply_cord[i] = new present_data() ;
				}
			}
		}
		/// <summary>
		/// 交換回数情報取得引数取得.
		/// </summary>
		public class get_trade_count_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public get_trade_count_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_COUNT_REQUEST)
		{
		}
			/// <summary>
			/// Only user_id is stored on this request, so it is the only field the encoder can take
			/// from this instance.
			/// </summary>
			protected override string connect_getURL() { return "get_trade_count" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_count_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_trade_count_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 交換回数情報取得.
		/// </summary>
		public class get_trade_count_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// All four counters are bytes, so each value fits in the range 0 to 255.
			/// </summary>
			public byte	now ;	// value(利用回数)
			public byte	max ;	// value(最大回数)
			public byte	send_now ;	// value(送信利用回数)
			public byte	send_max ;	// value(送信最大回数)
			/// <summary>
			/// A response with only scalar fields needs no make_* helpers.
			/// </summary>
			public get_trade_count_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_TRADE_COUNT_RESPONSE)
		{
		}
		}
		/// <summary>
		/// 大会情報取得引数取得.
		/// </summary>
		public class get_colosseum_info_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public get_colosseum_info_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_COLOSSEUM_INFO_REQUEST)
		{
		}
			protected override string connect_getURL() { return "get_colosseum_info" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_colosseum_info_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_colosseum_info_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 大会情報取得.
		/// </summary>
		public class get_colosseum_info_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// win is an int while next_win is a short, so the two counters have different ranges.
			/// </summary>
			public int	win ;	// value(連勝数)
			public short	next_win ;	// value(次回勝利数)
			public present_data[] next_item ;
			/// <summary>
			/// time is a string whose contents are left to the decoder; this class does no parsing
			/// of it.
			/// </summary>
			public string	time ;	// value(次回開催時間) [maxlen=100]
			/// <summary>
			/// next_item starts as a one-element array so next_item[0] is readable before any
			/// resize.
			/// </summary>
			public get_colosseum_info_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_COLOSSEUM_INFO_RESPONSE)
		{
				/// 配列メンバを使えるように
				make_next_item(1) ;
		}
		/// <summary>
		/// 次回アイテム配列の生成.
		/// </summary>
			public void make_next_item(int count)
			{
				// Replaces next_item; with count 0 the array becomes empty and next_item[0] would
				// then throw.
				next_item = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					next_item[i] = new present_data() ;
				}
			}
		}
		/// <summary>
		/// 大会マッチアップユーザ検索引数取得.
		/// </summary>
		public class search_matchup_user_Q : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// This request carries only the user id; the decoder fills the matchup list in the
			/// response.
			/// </summary>
			public int user_id ;	// int(ユーザID) [maxlen=50]
			public search_matchup_user_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_SEARCH_MATCHUP_USER_REQUEST)
		{
		}
			protected override string connect_getURL() { return "search_matchup_user" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_search_matchup_user_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_search_matchup_user_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 大会マッチアップユーザ検索.
		/// </summary>
		public class search_matchup_user_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// num is a byte, so it can describe at most 255 users, while the field comment on
			/// matchup_user gives 10 as its limit.
			/// </summary>
			public byte	num ;	// value(人数)
			public int[] flag_array ;
			public matchup_user_info[] matchup_user ;	// struct(該当ユーザ) [maxlen=10]
			/// <summary>
			/// Neither array is created here, so both stay null until make_flag_array and
			/// make_matchup_user run.
			/// </summary>
			public search_matchup_user_R() : base(GAMECONNECT_CMDID.GAMECONNECT_SEARCH_MATCHUP_USER_RESPONSE)
		{
		}
		/// <summary>
		/// flag_id配列の生成.
		/// </summary>
			public void make_flag_array(int count)
			{
				// int entries start at 0.
				flag_array = new int[count] ;
			}
			public void make_matchup_user(int count)
			{
				// Each slot gets its own matchup_user_info instance, so with count 10 the loop
				// creates ten separate objects.
				matchup_user = new matchup_user_info[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					matchup_user[i] = new matchup_user_info() ;
				}
			}
		}
		/// <summary>
		/// 大会開始引数取得.
		/// </summary>
		public class matchup_start_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public int matchup_user_id ;	// int(対戦相手ユーザID)
			public string ticket_id ;	// value(チケットID) [maxlen=50]
			/// <summary>
			/// force, force_id and user_force_id are all sent on the start request through the
			/// encoder.
			/// </summary>
			public colosseum_force_data[] force ;	// マルチ使うユニット、艦船、補佐官
			public byte force_id ;	// 開始編成番号(2016.9.15コース変更用に追加)
			public string user_force_id ;	// 対戦相手の編成名(プレイ履歴への登録用)
			/// <summary>
			/// force starts as a one-element array so force[0] can be filled directly for a single
			/// formation.
			/// </summary>
			public matchup_start_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_START_REQUEST)
		{
				/// 配列メンバを使えるように
				make_force(1) ;
		}
			/// <summary>
			/// force配列の生成.
			/// </summary>
			public void make_force(int count)
			{
				// Replaces the one-element array from the constructor; a count of 3 produces three
				// fresh colosseum_force_data entries.
				force = new colosseum_force_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					force[i] = new colosseum_force_data() ;
				}
			}
			protected override string connect_getURL() { return "matchup_start" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The encoder reads ticket_id, the force array and the other fields from this
				// instance.
				return gameConnect_matchup_start_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_matchup_start_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 大会開始.
		/// </summary>
		public class matchup_start_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// The only returned value is success, so no array helpers are needed.
			/// </summary>
			public matchup_start_R() : base(GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_START_RESPONSE)
		{
		}
		}
		/// <summary>
		/// 大会結果引数取得.
		/// </summary>
		public class matchup_result_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public int matchup_user_id ;	// int(対戦相手ユーザID)
			public string ticket_id ;	// value(チケットID) [maxlen=50]
			public byte	result ;	// int(大会結果(1～3 貰えないやつで決定された挑戦者側のみ))
			/// <summary>
			/// lost_item_num is a byte and lost_item_id is a separate array; this class does not
			/// make the count and the array length agree.
			/// </summary>
			public byte lost_item_num ;
			public string[] lost_item_id ;	// int(使用アイテムID) [maxlen=50]
			public force_save_data[] force ;
			/// <summary>
			/// Only force is pre-created; lost_item_id stays null until make_lost_item_id is
			/// called.
			/// </summary>
			public matchup_result_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_RESULT_REQUEST)
		{
				/// 配列メンバを使えるように
				make_force(1) ;
		}
			/// <summary>
			/// 配列メンバ配列の生成.
			/// </summary>
			public void make_lost_item_id(int count)
			{
				// Entries start as null and must each be assigned before the encoder reads them.
				lost_item_id = new string[count] ;
			}
			/// <summary>
			/// force配列の生成.
			/// </summary>
			public void make_force(int count)
			{
				// Replaces the constructor's one-element array with count new force_save_data
				// objects.
				force = new force_save_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					force[i] = new force_save_data() ;
				}
			}
			protected override string connect_getURL() { return "matchup_result" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The encoder takes result, the lost item list and force from this instance.
				return gameConnect_matchup_result_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_matchup_result_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 大会結果.
		/// </summary>
		public class matchup_result_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// The flag fields are bytes and the point fields mix short and int, so
			/// class_next_point has a wider range than class_point.
			/// </summary>
			public byte	gj_flag ;	// value(GJ判定)
			public byte friend_flag ;	// value(スコアボーナステーブル設定を利用しているユーザがフレンドか)
			public short class_point ;	// value(増減後クラスポイント)
			public short class_point_add ;	// value(クラスポイント加減)
			public int class_next_point ;	// value(次級まであと(クラスポイント))
			public int	base_exp ;	// value(取得基礎経験値) [maxlen=50]
			/// <summary>
			/// num is a byte; item_array is sized separately by make_item_array.
			/// </summary>
			public byte num ;
			public present_data[] item_array ;
			public matchup_result_R() : base(GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_RESULT_RESPONSE)
		{
		}
		/// <summary>
		/// 品物配列の生成.
		/// </summary>
			public void make_item_array(int count)
			{
				// With count 0 the array is empty and the loop does not run; a negative count
				// throws.
				item_array = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					item_array[i] = new present_data() ;
				}
			}
		}
		/// <summary>
		/// 挑戦者側の編成リスト取得引数取得.
		/// </summary>
		public class get_matchup_force_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public get_matchup_force_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_MATCHUP_FORCE_REQUEST)
		{
		}
			protected override string connect_getURL() { return "get_matchup_force" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_matchup_force_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_matchup_force_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 挑戦者側の編成リスト取得.
		/// </summary>
		public class get_matchup_force_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// force stays a one-element array unless make_force resizes it.
			/// </summary>
			public matchup_force_info[] force ;	// struct(編成リスト) [maxlen=50]
			public get_matchup_force_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_MATCHUP_FORCE_RESPONSE)
		{
				/// 配列メンバを使えるように
				make_force(1) ;
		}
		/// <summary>
		/// forece配列の生成.
		/// </summary>
			public void make_force(int count)
			{
				// Replaces the existing array; each slot receives a new matchup_force_info.
				force = new matchup_force_info[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					force[i] = new matchup_force_info() ;
				}
			}
		}
		/// <summary>
		/// 基地レベルアップチェック引数取得.
		/// </summary>
		public class check_base_levelup_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			/// <summary>
			/// ticket_id is a string field and is sent with user_id by the encoder.
			/// </summary>
			public string ticket_id ;	// value(チケットID) [maxlen=50]
			public check_base_levelup_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_CHECK_BASE_LEVELUP_REQUEST)
		{
		}
			protected override string connect_getURL() { return "check_base_levelup" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_check_base_levelup_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_check_base_levelup_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 基地レベルアップチェック.
		/// </summary>
		public class check_base_levelup_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			public byte level_up ;	// value(基地レベルアップ判定,0:なし, 1:あり)
			/// <summary>
			/// list_num is a short, and list_array is sized only by make_list_array, not by
			/// list_num.
			/// </summary>
			public short list_num ;	// value(商品数) [maxlen=100]
			public present_data[] list_array ;	// list型(商品ID) [maxlen=100]
			/// <summary>
			/// No array is pre-created, so list_array is null until make_list_array runs.
			/// </summary>
			public check_base_levelup_R() : base(GAMECONNECT_CMDID.GAMECONNECT_CHECK_BASE_LEVELUP_RESPONSE)
		{
		}
		/// <summary>
		/// 商品IDリストの生成.
		/// </summary>
			public void make_list_array(int count)
			{
				// Each product slot gets a separate present_data instance.
				list_array = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					list_array[i] = new present_data() ;
				}
			}
		}
		/// <summary>
		/// 戦果チェック引数取得.
		/// </summary>
		public class check_performance_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			/// <summary>
			/// This request carries the same two fields as check_base_levelup_Q but uses its own
			/// command id and endpoint name.
			/// </summary>
			public string ticket_id ;	// value(チケットID) [maxlen=50]
			public check_performance_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_CHECK_PERFORMANCE_REQUEST)
		{
		}
			protected override string connect_getURL() { return "check_performance" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_check_performance_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_check_performance_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 戦果チェック.
		/// </summary>
		public class check_performance_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// name, exp and capital below are three parallel arrays, each sized by its own make_*
			/// call.
			/// </summary>
			public short	num ;	// value(処理結果)
			public string[] name ;
			public int[]	exp ;	// value(獲得アナライザ経験値)
			public int[]	capital ;	// value(獲得基本経験値)
			/// <summary>
			/// level_up, list_num and list_array repeat the shape of check_base_levelup_R inside
			/// this response.
			/// </summary>
			public byte level_up ;	// value(基地レベルアップ判定,0:なし, 1:あり)
			public short list_num ;	// value(商品数) [maxlen=100]
			public present_data[] list_array ;	// list型(商品ID) [maxlen=100]
			public check_performance_R() : base(GAMECONNECT_CMDID.GAMECONNECT_CHECK_PERFORMANCE_RESPONSE)
		{
		}
			/// <summary>
			/// 配列メンバ配列の生成.
			/// </summary>
			public void make_name(int count)
			{
				// Names start as null entries.
				name = new string[count] ;
			}
			/// <summary>
			/// 配列メンバ配列の生成.
			/// </summary>
			public void make_exp(int count)
			{
				// exp and capital are int arrays whose entries start at 0.
				exp = new int[count] ;
			}
			public void make_capital(int count)
			{
				capital = new int[count] ;
			}
		/// <summary>
		/// 商品IDリストの生成.
		/// </summary>
			public void make_list_array(int count)
			{
				// Same allocation rules as the other present_data helpers: old array dropped, one
				// fresh object per slot.
				list_array = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					list_array[i] = new present_data() ;
				}
			}
		}
		/// <summary>
		/// 戦果リスト取得引数取得.
		/// </summary>
		public class get_performance_list_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public get_performance_list_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PERFORMANCE_LIST_REQUEST)
		{
		}
			protected override string connect_getURL() { return "get_performance_list" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_performance_list_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_performance_list_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 戦果リスト取得.
		/// </summary>
		public class get_performance_list_R : GameConnect.GssProtocolBase
		{
			/// <summary>
			/// num is a short; the nine arrays that follow are each sized by a separate make_*
			/// call.
			/// </summary>
			public byte	success ;	// value(処理結果)
			public short	num ;	// value(処理結果)
			public string[] name ;
			public byte[] rank ;
			public byte[] flag ;
			public byte[] new_flag ;
			public int[] exp ;
			public int[] capital ;
			/// <summary>
			/// appli_item_id is an int array and appli_item_num a short array, so their entry
			/// ranges differ.
			/// </summary>
			public int[] appli_item_id ;
			public short[] appli_item_num ;
			public string[] info ;
			public get_performance_list_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_PERFORMANCE_LIST_RESPONSE)
		{
		}
			/// <summary>
			/// nameの生成.
			/// </summary>
			public void make_name(int count)
			{
				// string entries start as null.
				name = new string[count] ;
			}
			/// <summary>
			/// 配列メンバ配列の生成.
			/// </summary>
			public void make_rank(int count)
			{
				// byte entries start at 0.
				rank = new byte[count] ;
			}
			/// <summary>
			/// 配列メンバ配列の生成.
			/// </summary>
			public void make_flag(int count)
			{
				flag = new byte[count] ;
			}
			/// <summary>
			/// newflag配列の生成.
			/// </summary>
			public void make_new_flag(int count)
			{
				// new_flag is a distinct array from flag, even though both hold bytes.
				new_flag = new byte[count] ;
			}
			/// <summary>
			/// 配列メンバ配列の生成.
			/// </summary>
			public void make_exp(int count)
			{
				// exp and capital use int arrays, so each entry starts at 0.
				exp = new int[count] ;
			}
			/// <summary>
			/// 配列メンバ配列の生成.
			/// </summary>
			public void make_capital(int count)
			{
				capital = new int[count] ;
			}
			public void make_appli_item_id(int count)
			{
				appli_item_id = new int[count] ;
			}
			public void make_appli_item_num(int count)
			{
				// appli_item_num entries are shorts starting at 0.
				appli_item_num = new short[count] ;
			}
			/// <summary>
			/// 配列メンバ配列の生成.
			/// </summary>
			public void make_info(int count)
			{
				// info entries start as null.
				info = new string[count] ;
			}
		}
		/// <summary>
		/// 基地状態情報引数取得.
		/// </summary>
		public class get_base_state_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public get_base_state_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BASE_STATE_REQUEST)
		{
		}
			protected override string connect_getURL() { return "get_base_state" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// Only user_id is stored on this request.
				return gameConnect_get_base_state_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_base_state_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 基地状態情報.
		/// </summary>
		public class get_base_state_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// Every storage limit is a short, while friend_max is a byte and so at most 255.
			/// </summary>
			public short base_level ;	// value(基地レベル)
			public short	unit_storage ;	// value(MAXユニット所持数)
			public short	ship_storage ;	// value(MAX艦船所持数)
			public short	character_storage ;	// value(MAX補佐官所持数)
			public short	option_part_storage ;	// value(MAXスキル拡張ユニット所持数)
			public short	en_max ;	// value(MAXEN)
			public byte friend_max ;	// value(最大フレンド数)
			public get_base_state_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_BASE_STATE_RESPONSE)
		{
		}
		}
		/// <summary>
		/// 傭兵出現情報取得引数取得.
		/// </summary>
		public class get_raid_boss_detail_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public string raid_boss_id ;	// int(レイド傭兵ID) [maxlen=50]
			public get_raid_boss_detail_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RAID_BOSS_DETAIL_REQUEST)
		{
		}
			protected override string connect_getURL() { return "get_raid_boss_detail" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_raid_boss_detail_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_raid_boss_detail_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 傭兵出現情報取得.
		/// </summary>
		public class get_raid_boss_detail_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// time is held as a string, so the decoder supplies the timestamp text as received.
			/// </summary>
			public string	time ;	// value(14桁のタイムスタンプ) [maxlen=50]
			public byte	raid_boss_type ;	// value(レイド傭兵の種類 1:一般or2:大物)
			/// <summary>
			/// num is a byte, while the seven per-enemy arrays below are each sized by their own
			/// make_* call.
			/// </summary>
			public byte num ;	// value(総敵人数)
			public int[] unit_id ;	// value(ユニットID) [maxlen=50]
			public int[] charcter_id ;	// value(キャラクタID) [maxlen=50]
			public int[] option_part_id ;	// value(スキル拡張ユニットID) [maxlen=50]
			public int[] hp_max ;	// value(最大HP) [maxlen=50]
			public int[] hp_now ;	// value(hp) [maxlen=50]
			public short[] unit_level ;	// short(ユニットのレベル) [maxlen=50]
			public short[] charcter_level ;	// short(補佐官のレベル) [maxlen=50]
			/// <summary>
			/// No arrays are pre-created; each stays null until its helper runs.
			/// </summary>
			public get_raid_boss_detail_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RAID_BOSS_DETAIL_RESPONSE)
		{
		}
		/// <summary>
		/// ユニットの配列生成.
		/// </summary>
			public void make_unit_id(int count)
			{
				// int entries start at 0.
				unit_id = new int[count] ;
			}
		/// <summary>
		/// charcter_id配列の生成.
		/// </summary>
			public void make_charcter_id(int count)
			{
				// The field keeps the spelling charcter_id, and its helper matches that spelling.
				charcter_id = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_option_part_id(int count)
			{
				// option_part_id, hp_max and hp_now are int arrays whose entries start at 0.
				option_part_id = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_hp_max(int count)
			{
				hp_max = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_hp_now(int count)
			{
				hp_now = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_unit_level(int count)
			{
				// Levels are stored as shorts, so each entry can hold -32768 to 32767.
				unit_level = new short[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_charcter_level(int count)
			{
				// charcter_level is a short array separate from unit_level.
				charcter_level = new short[count] ;
			}
		}
		/// <summary>
		/// 傭兵討伐履歴取得引数取得.
		/// </summary>
		public class get_raid_boss_participation_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			/// <summary>
			/// raid_boss_id is a string, though its field comment describes an int.
			/// </summary>
			public string raid_boss_id ;	// int(レイド傭兵ID) [maxlen=50]
			public get_raid_boss_participation_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RAID_BOSS_PARTICIPATION_REQUEST)
		{
		}
			protected override string connect_getURL() { return "get_raid_boss_participation" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				return gameConnect_get_raid_boss_participation_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_get_raid_boss_participation_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// 傭兵討伐履歴取得.
		/// </summary>
		public class get_raid_boss_participation_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// num is a byte; the six arrays below are not tied to it by this class.
			/// </summary>
			public byte num ;	// value(件数)
			public string[] name ;
			public int[] unit_id ;	// value(ユニットID) [maxlen=50]
			public short[] level ;	// short(レベル) [maxlen=50]
			public int[] damege ;	// value(総ダメージ) [maxlen=50]
			public int[] battle_num ;	// value(戦闘回数) [maxlen=50]
			public int[] break_num ;	// value(ブレイク数) [maxlen=50]
			/// <summary>
			/// No arrays are pre-created here.
			/// </summary>
			public get_raid_boss_participation_R() : base(GAMECONNECT_CMDID.GAMECONNECT_GET_RAID_BOSS_PARTICIPATION_RESPONSE)
		{
		}
			/// <summary>
			/// name配列の生成.
			/// </summary>
			public void make_name(int count)
			{
				// string entries start as null.
				name = new string[count] ;
			}
		/// <summary>
		/// ユニットの配列生成.
		/// </summary>
			public void make_unit_id(int count)
			{
				unit_id = new int[count] ;
			}
		/// <summary>
		/// level配列の生成.
		/// </summary>
			public void make_level(int count)
			{
				// level holds shorts, while damege, battle_num and break_num hold ints.
				level = new short[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_damege(int count)
			{
				// The field is spelled damege, and its helper uses the same spelling.
				damege = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_battle_num(int count)
			{
				battle_num = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_break_num(int count)
			{
				break_num = new int[count] ;
			}
		}
		/// <summary>
		/// レイドボス開始引数取得.
		/// </summary>
		public class raid_boss_start_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public string ticket_id ;	// value(チケットID) [maxlen=50]
			public string raid_boss_id ;	// int(レイド傭兵ID) [maxlen=50]
			/// <summary>
			/// use_en is an int but now_en is a short, so the two energy values have different
			/// ranges.
			/// </summary>
			public int	use_en ;	// value(使用EN)
			public string stage_id ;	// int(戦闘ステージID)
			public int item_id ;	// value(選出アイテムID) [maxlen=50]
			public short	now_en ;	// value(現在の戦闘Enを考慮した値)
			/// <summary>
			/// This request has no arrays, so its constructor allocates nothing.
			/// </summary>
			public raid_boss_start_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_START_REQUEST)
		{
		}
			protected override string connect_getURL() { return "raid_boss_start" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The encoder reads ticket_id, raid_boss_id, stage_id and the energy values from
				// this instance.
				return gameConnect_raid_boss_start_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_raid_boss_start_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// レイド傭兵開始.
		/// </summary>
		public class raid_boss_start_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// num is a byte and master_num a short; hp and battle_master are sized by their own
			/// helpers.
			/// </summary>
			public byte	num ;	// value(総敵人数)
			public int[] hp ;	// value(hp) [maxlen=50]
			public short master_num ;	// value(対象ユーザユニット数)
			public byte container_num ;	// value(コンテナ番号)
			public byte	rera_flag ;	// value(レアポジションフラグ)
			public battle_base_param[] battle_master ;	// struct(対象ユーザデータ)
			public raid_boss_start_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_START_RESPONSE)
		{
		}
		/// <summary>
		/// hp配列の生成.
		/// </summary>
			public void make_hp(int count)
			{
				// int entries start at 0.
				hp = new int[count] ;
			}
			public void make_battle_master(int count)
			{
				// Each battle_master slot receives a new battle_base_param so its fields can be
				// written directly.
				battle_master = new battle_base_param[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					battle_master[i] = new battle_base_param() ;
				}
			}
		}
		/// <summary>
		/// レイド傭兵終了引数取得.
		/// </summary>
		public class raid_boss_end_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public string ticket_id ;	// value(チケットID) [maxlen=50]
			/// <summary>
			/// The clear field comment lists its allowed values; the class itself does not check
			/// them.
			/// </summary>
			public byte	clear ;	// value(戦績(1:玉砕2:撤退3:勝利))
			public int	capital ;	// value(基本経験値)
			/// <summary>
			/// raid_boss_num is a byte, while raid_boss_pos_id and damage are sized by separate
			/// make_* calls.
			/// </summary>
			public byte raid_boss_num ;	// value(本隊の敵人数)
			public string[] raid_boss_pos_id ;	// value(位置id) [maxlen=50]
			public int[] damage ;	// int(ダメージ量) [maxlen=50]
			public string stage_id ;	// int(戦闘ステージID)
			public int friend_id ;	// value(選出フレンドID)
			public string raid_boss_id ;	// int(レイド傭兵ID) [maxlen=50]
			/// <summary>
			/// lost_item_num and num are counts stored apart from the arrays they describe; the
			/// class does not keep them equal to the array lengths.
			/// </summary>
			public byte lost_item_num ;
			public string[] lost_item_id ;	// value(使用アイテムID) [maxlen=50]
			public byte	num;
			public present_data[] sub_cord ;	// 討伐者優遇で獲得したファイル名
			public force_save_data[] force ;	// 支給アイテムの残量の為にマルチ編成も送る
			public int[] use_item ;	// 支給アイテムでない使用アイテムの使用数 [maxlen=50]
			/// <summary>
			/// The update counts are bytes, so each can describe at most 255 saved entries.
			/// </summary>
			public byte update_unit_num ;
			public unit_save_data[] update_unit_array ;
			public byte update_ship_num ;
			public battle_ship_save_data[] update_ship_array ;
			public byte update_character_num ;
			public character_save_data[] update_character_array ;
			public raid_boss_end_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_END_REQUEST)
		{
				/// 配列メンバを使えるように
				make_force(1) ;
				// use_item is pre-created with four entries, all 0, so indexes 0 to 3 can be
				// written without calling make_use_item.
				make_use_item(4);
		}
		/// <summary>
		/// 件数配列の生成.
		/// </summary>
			public void make_raid_boss_pos_id(int count)
			{
				// Position ids start as null entries.
				raid_boss_pos_id = new string[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_damage(int count)
			{
				// damage entries start at 0.
				damage = new int[count] ;
			}
			/// <summary>
			/// 配列メンバ配列の生成.
			/// </summary>
			public void make_lost_item_id(int count)
			{
				// lost_item_id entries start as null.
				lost_item_id = new string[count] ;
			}
			public void make_sub_cord(int count)
			{
				// Each sub_cord slot gets its own present_data instance.
				sub_cord = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					sub_cord[i] = new present_data() ;
				}
			}
			/// <summary>
			/// force配列の生成.
			/// </summary>
			public void make_force(int count)
			{
				// Replaces the constructor's one-element force array.
				force = new force_save_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					force[i] = new force_save_data() ;
				}
			}
			/// <summary>
			/// use_item配列の生成.
			/// </summary>
			public void make_use_item(int count)
			{
				// Calling this replaces the constructor's four-entry array; make_use_item(6) gives
				// six zeroed entries.
				use_item = new int[count] ;
			}
			/// <summary>
			/// update_unit_array配列の生成.
			/// </summary>
			public void make_update_unit_array(int count)
			{
				// Each slot gets a new unit_save_data, so with count 2 the loop creates two
				// separate objects.
				update_unit_array = new unit_save_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					update_unit_array[i] = new unit_save_data() ;
				}
			}
			/// <summary>
			/// update_ship_array配列の生成.
			/// </summary>
			public void make_update_ship_array(int count)
			{
				// Same pattern for ships, one new battle_ship_save_data per slot.
				update_ship_array = new battle_ship_save_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					update_ship_array[i] = new battle_ship_save_data() ;
				}
			}
			/// <summary>
			/// update_character_array配列の生成.
			/// </summary>
			public void make_update_character_array(int count)
			{
				// Same pattern for characters, one new character_save_data per slot.
				update_character_array = new character_save_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					update_character_array[i] = new character_save_data() ;
				}
			}
			protected override string connect_getURL() { return "raid_boss_end" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The encoder reads every field of this request, including the arrays, from this
				// instance.
				return gameConnect_raid_boss_end_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_raid_boss_end_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// レイド傭兵終了.
		/// </summary>
		public class raid_boss_end_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			public byte	state ;	// value(傭兵の状態)
			/// <summary>
			/// mvp_num and participation_num are bytes describing the MVP and participation groups;
			/// the arrays for each group are sized separately.
			/// </summary>
			public byte mvp_num ;	// value(副賞がもらえる人数)
			public byte participation_num ;	// value(副賞がもらえない人数)
			public int discoverer_user_id ;	// value()
			public string discoverer_name ;	// value(発見者のプレイヤ名)
			public int discoverer_unit_id ;	// value(発見者の使用ユニットID)
			public short discoverer_unit_level ;	// value(発見者の使用ユニットのレベル)
			public int discoverer_battle_num ;	// value(発見者の戦いの回数)
			public int discoverer_damage ;	// value(mvpに与えたダメージ)
			/// <summary>
			/// The six mvp_ arrays and the six participation_ arrays form two groups of parallel
			/// lists, each sized by its own helper.
			/// </summary>
			public int[] mvp_user_id ;	// value() [maxlen=50]
			public string[] mvp_name ;	// value(MVPのプレイヤ名) [maxlen=50]
			public int[] mvp_unit_id ;	// value(MVPの使用ユニットID) [maxlen=50]
			public short[] mvp_unit_level ;	// value(MVPの使用ユニットのレベル) [maxlen=50]
			public int[] mvp_battle_num ;	// value(MVPの戦いの回数) [maxlen=50]
			public int[] mvp_damage ;	// value(mvpに与えたダメージ) [maxlen=50]
			public int[] participation_user_id ;	// value() [maxlen=50]
			public string[] participation_name ;	// value(参加賞のプレイヤ名) [maxlen=50]
			public int[] participation_unit_id ;	// value(参加賞の使用ユニットID) [maxlen=50]
			public short[] participation_unit_level ;	// value(参加賞の使用ユニットのレベル) [maxlen=50]
			public int[] participation_battle_num ;	// value(参加賞の戦いの回数) [maxlen=50]
			public int[] participation_damage ;	// value(mvpに与えたダメージ) [maxlen=50]
			/// <summary>
			/// The three cord arrays are the only arrays the constructor pre-creates.
			/// </summary>
			public present_data[] discoverer_cord ;	// value(副賞アイテム)
			public present_data[] participation_cord ;	// value(参加賞アイテム)
			public present_data[] mvp_cord ;	// value(MVP副賞アイテム)
			/// <summary>
			/// The update and lost item fields repeat the layout used in raid_boss_end_Q.
			/// </summary>
			public byte update_unit_num ;
			public unit_save_data[] update_unit_array ;
			public byte update_ship_num ;
			public battle_ship_save_data[] update_ship_array ;
			public byte update_character_num ;
			public character_save_data[] update_character_array ;		
			public byte lost_item_num ;
			public string[] lost_item_id ;	// value(使用アイテムID) [maxlen=50]
			/// <summary>
			/// exp is a short here while capital is an int.
			/// </summary>
			public short	exp ;	// value(獲得経験値貸しランク経験値)
			public int	capital ;	// value(獲得基本経験値)
			/// <summary>
			/// Other arrays remain null until their helpers run.
			/// </summary>
			public raid_boss_end_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_END_RESPONSE)
		{
			/// 配列メンバを使えるように
			make_discoverer_cord(1) ;
			// participation_cord and mvp_cord also start with one entry each, so index 0 is
			// readable before any resize.
			make_participation_cord(1) ;
			make_mvp_cord(1);
		}
		/// <summary>
		/// mvp_user_id配列の生成.
		/// </summary>
			public void make_mvp_user_id(int count)
			{
				// int entries start at 0.
				mvp_user_id = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_mvp_name(int count)
			{
				// string entries start as null.
				mvp_name = new string[count] ;
			}
		/// <summary>
		/// mvp_unit_id配列の生成.
		/// </summary>
			public void make_mvp_unit_id(int count)
			{
				mvp_unit_id = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_mvp_unit_level(int count)
			{
				// Unit levels are shorts, matching unit_level in the other raid responses.
				mvp_unit_level = new short[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_mvp_battle_num(int count)
			{
				mvp_battle_num = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_mvp_damage(int count)
			{
				// mvp_damage entries start at 0.
				mvp_damage = new int[count] ;
			}
		/// <summary>
		/// participation_user_id配列の生成.
		/// </summary>
			public void make_participation_user_id(int count)
			{
				// The participation helpers mirror the mvp_ helpers field for field.
				participation_user_id = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_participation_name(int count)
			{
				// string entries start as null.
				participation_name = new string[count] ;
			}
		/// <summary>
		/// participation_unit_id配列の生成.
		/// </summary>
			public void make_participation_unit_id(int count)
			{
				participation_unit_id = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_participation_unit_level(int count)
			{
				// participation_unit_level holds shorts.
				participation_unit_level = new short[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_participation_battle_num(int count)
			{
				participation_battle_num = new int[count] ;
			}
		/// <summary>
		/// 配列メンバ配列の生成.
		/// </summary>
			public void make_participation_damage(int count)
			{
				// participation_damage entries start at 0.
				participation_damage = new int[count] ;
			}
		/// <summary>
		/// 発見者の副賞アイテム配列の生成.
		/// </summary>
			public void make_discoverer_cord(int count)
			{
				// Replaces the constructor's one-element discoverer_cord array.
				discoverer_cord = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					discoverer_cord[i] = new present_data() ;
				}
			}
		/// <summary>
		/// 参加者の副賞アイテム配列の生成.
		/// </summary>
			public void make_participation_cord(int count)
			{
				// Replaces the constructor's one-element participation_cord array.
				participation_cord = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					participation_cord[i] = new present_data() ;
				}
			}
		/// <summary>
		/// MVPの副賞アイテム配列の生成.
		/// </summary>
			public void make_mvp_cord(int count)
			{
				// Replaces the constructor's one-element mvp_cord array.
				mvp_cord = new present_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					mvp_cord[i] = new present_data() ;
				}
			}
			/// <summary>
			/// update_unit_array配列の生成.
			/// </summary>
			public void make_update_unit_array(int count)
			{
				// Each slot gets a new unit_save_data instance.
				update_unit_array = new unit_save_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					update_unit_array[i] = new unit_save_data() ;
				}
			}
			/// <summary>
			/// update_ship_array配列の生成.
			/// </summary>
			public void make_update_ship_array(int count)
			{
				// Each slot gets a new battle_ship_save_data instance.
				update_ship_array = new battle_ship_save_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					update_ship_array[i] = new battle_ship_save_data() ;
				}
			}
			/// <summary>
			/// update_character_array配列の生成.
			/// </summary>
			public void make_update_character_array(int count)
			{
				// Each slot gets a new character_save_data instance.
				update_character_array = new character_save_data[count] ;
				for (int i = 0 ; i < count ; ++i)
				{
					update_character_array[i] = new character_save_data() ;
				}
			}
			/// <summary>
			/// 配列メンバ配列の生成.
			/// </summary>
			public void make_lost_item_id(int count)
			{
				// lost_item_id entries start as null.
				lost_item_id = new string[count] ;
			}
		}
		/// <summary>
		/// レイドボスバトル開始前チェック引数取得.
		/// </summary>
		public class raid_boss_check_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public string ticket_id ;	// value(チケットID) [maxlen=50]
			public string stage_id ;	// int(戦闘ステージID)
	/// <summary>
	/// This request has no arrays, so its constructor allocates nothing.
	/// </summary>
	public raid_boss_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_CHECK_REQUEST)
		{
	}
			protected override string connect_getURL() { return "raid_boss_check" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The encoder reads user_id, ticket_id and stage_id from this instance.
				return gameConnect_raid_boss_check_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				return gameConnect_raid_boss_check_Response(pDat, off, size);
			}
		}
		/// <summary>
		/// レイドボスバトル開始前チェック.
		/// </summary>
		public class raid_boss_check_R : GameConnect.GssProtocolBase
		{
			public byte	success ;	// value(処理結果)
			/// <summary>
			/// flag is a byte; its field comment lists the values it may take, but this class does
			/// not check them.
			/// </summary>
			public byte	flag ;	// value(スキップ可否フラグ1:通過,2:ステージスキップ済み)
			public string	id ;	// value(ステージID) [maxlen=50]
			/// <summary>
			/// info stays a one-element array unless make_info resizes it.
			/// </summary>
			public stage_info_base_param [] info;
			public raid_boss_check_R() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_CHECK_RESPONSE)
		{
				/// 配列メンバを使えるように
				make_info(1) ;
		}
			/// <summary>
			/// Replaces info; count 0 leaves an empty array, and a negative count throws.
			/// </summary>
			public void make_info ( int count )
			{
				info = new stage_info_base_param [ count ];
				for ( int i=0;i<count;i++ )
				{
					// Each slot gets a new stage_info_base_param, so writes to info[i] need no
					// null check.
					info [ i ] = new stage_info_base_param ();
				}
			}
		}
		/// <summary>
		/// レイドボス状態チェック引数取得.
		/// </summary>
		public class raid_boss_state_check_Q : GameConnect.GssProtocolBase
		{
			public int user_id ;	// int(ユーザID)
			public string ticket_id ;	// value(チケットID) [maxlen=50]
			/// <summary>
			/// raid_boss_id is a string even though its field comment describes an int.
			/// </summary>
			public string raid_boss_id ;	// int(レイド傭兵ID) [maxlen=50]
			public raid_boss_state_check_Q() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_STATE_CHECK_REQUEST)
		{
		}
			/// <summary>
			/// The returned name matches the token in the encoder and decoder routine names below.
			/// </summary>
			protected override string connect_getURL() { return "raid_boss_state_check" ;}
			protected override int connectParam_req(byte[] pDat, int off, int size)
			{
				// The encoder reads user_id, ticket_id and raid_boss_id from this instance.
				return gameConnect_raid_boss_state_check_Request(pDat, off, size, this);
			}
			protected override GameConnect.GssProtocolBase connectParam_res(byte[] pDat, int off, int size)
			{
				// The decoded object is returned typed as the base class.
				return gameConnect_raid_boss_state_check_Response(pDat, off, size);
			}
		}
		
	}
}
