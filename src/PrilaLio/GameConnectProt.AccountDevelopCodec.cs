/*
 * Converts protocol objects to and from a flat byte buffer. Each _Request method casts the
 * GssProtocolBase it receives to its matching _Q type, writes that type's fields into pDat from
 * off onward in a fixed order, and returns the offset just past the last byte written. Each
 * _Response method creates a new _R object and reads its fields from pDat in a fixed order, moving
 * off forward by 1, 2 or 4 bytes for byte, short and int fields and by a 4-byte length plus that
 * many bytes for strings; lists are read after a count. No state is shared between the methods,
 * and nothing in the stream names a field, so each method's field order and widths must match the
 * peer exactly.
 */
using UnityEngine;

namespace PrilaLio {
  /// <summary>
  /// GameConnectプロトコルクラス
  /// </summary>
  public partial class GameConnectProt : MonoBehaviour {
    /// <summary>
    /// シリアルコード プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_serial_code_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // The cast throws InvalidCastException if _c is a different protocol type, and a null _c
      // passes the cast but fails on the first field read. Fields go out as user_id, ticket_id,
      // code. The value each encoder returns is added to off, so after each call off points at the
      // next free byte in pDat.
      serial_code_Q c = (serial_code_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.code);

      // Assigning null here only clears this method's own references; the object the caller passed
      // in is not affected.
      c = null;
      _c = null;

      // The result is an absolute end position, not a byte count: starting at off 10 and writing
      // 20 bytes returns 30, which the caller can use as the start of whatever comes next.
      return off;
    }

    /// <summary>
    /// シリアルコード プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_serial_code_Response(byte[] pDat, int off, int size) {
      // w_alloc becomes true only after the last field has been read, so the finally block can
      // tell a finished parse from one stopped by an exception.
      bool w_alloc = false;
      int _len;
      serial_code_R c = null;
      try {
        c = new serial_code_R();
        // The item count takes one byte on the wire. It is read before the list exists because
        // both the allocation and the loop bound depend on it.
        c.num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        // make_get_items gets the count before any element is touched, and the loop then fills
        // get_items from index 0 to num-1 in wire order. Each item takes a fixed 28 bytes of
        // length prefixes and numbers plus the lengths of its three strings, so an item with a
        // 3-byte id and empty time and text takes 31 bytes.
        c.make_get_items(c.num); for(int w_i=0; w_i<c.num; w_i++){
          // Every string is a 4-byte length followed by that many bytes. When the length is zero
          // or negative, no further bytes are consumed and id keeps whatever value the new object
          // already held.
          _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          if(_len > 0){
            c.get_items[w_i].id = GameConnectUtil.mekeString(pDat, off, _len);
            off += _len;
          }
          // These fields have fixed widths (type 1, card_id 4, lv 2, exp 4, value 4 bytes).
          // Because id's length varies, type starts at a position that depends on it.
          c.get_items[w_i].type = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.get_items[w_i].card_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          c.get_items[w_i].lv = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
          c.get_items[w_i].exp = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          c.get_items[w_i].value = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          // time and text are read the same way as id, one straight after the other, so a wrong
          // length for time shifts every later field, including the next item.
          _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          if(_len > 0){
            c.get_items[w_i].time = GameConnectUtil.mekeString(pDat, off, _len);
            off += _len;
          }
          _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          if(_len > 0){
            c.get_items[w_i].text = GameConnectUtil.mekeString(pDat, off, _len);
            off += _len;
          }
          // level_cap is the last byte of each item; the next item's id length prefix starts
          // immediately after it.
          c.get_items[w_i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        }
        // One more length-prefixed string follows the whole list. With 2 items of 31 bytes each
        // and an empty text, a parse starting at off 0 ends at 1 + 62 + 4 = 67.
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.text = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        w_alloc = true;
      }
      finally {
        // If any read threw, c is cleared here, but the exception still leaves the method, so the
        // return below is reached only after w_alloc was set.
        if(false == w_alloc) {
           c=null;
        }
      }
      // The object is returned as GssProtocolBase; a caller that needs the items must cast it back
      // to serial_code_R.
      return c;
    }

    /// <summary>
    /// パスワード取得 プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_get_password_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // The request body is just user_id, with no ticket_id or term_id.
      get_password_Q c = (get_password_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// パスワード取得 プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_get_password_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      int _len;
      get_password_R c = null;
      try {
        c = new get_password_R();
        // password is the only field, so the body is a 4-byte length plus that many bytes; with a
        // length of 0 the body is 4 bytes and password is not assigned.
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.password = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// Android平台用APP最新バージョン情報取得　API プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_get_app_version_fot_android_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // The body is user_id, ticket_id, term_id in that order, which is also how get_top_info's
      // request begins.
      get_app_version_fot_android_Q c = (get_app_version_fot_android_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// Android平台用APP最新バージョン情報取得　API プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_get_app_version_fot_android_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      int _len;
      get_app_version_fot_android_R c = null;
      try {
        c = new get_app_version_fot_android_R();
        // password and sec_id are two strings back to back. With lengths 5 and 8 starting at off
        // 0, the second prefix sits at 9 and the body ends at 21.
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.password = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.sec_id = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// アプリバージョンチェック プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_get_top_info_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // os_type is a single byte placed between term_id and the two version strings; reordering
      // these lines would shift every later field for the reader.
      get_top_info_Q c = (get_top_info_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);
      off += GameConnectUtil.e_byte2byte(pDat, off, size, c.os_type);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.current_app_version);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.current_master_version);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// アプリバージョンチェック プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_get_top_info_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      int _len;
      get_top_info_R c = null;
      try {
        c = new get_top_info_R();
        // The body holds 22 fixed bytes (success 1, version_flag 1, string_num 4 and four 4-byte
        // string prefixes) plus the four string lengths.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.app_version = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        // version_flag follows app_version, so its position depends on that string's length; with
        // app_version 5 bytes long and off starting at 0, it is read at 10.
        c.version_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.latest_version = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.time = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        // string_num is a 4-byte int between time and information; its value is stored but is not
        // used here to read anything.
        c.string_num = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.information = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// ユーザ情報取得 プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_load_user_data_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // The body is user_id then term_id.
      load_user_data_Q c = (load_user_data_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// ユーザ情報取得 プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_load_user_data_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      int _len;
      load_user_data_R c = null;
      try {
        c = new load_user_data_R();
        // Four single-byte flags come first in this fixed order, at offsets 0 to 3 relative to the
        // start.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        c.new_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        c.present_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        c.reid_boss_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.text = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        // After text come six fixed fields of 1, 1, 2, 2, 1 and 2 bytes, so the whole body is 17
        // bytes plus the length of text; with an empty text it ends 17 bytes after the start.
        c.friend_max = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        c.gc_ticket = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        c.en_max = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
        c.en_num = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
        c.base_lv = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        c.quest_key = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// フレンド数取得 プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_get_friend_num_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // Same layout as the load_user_data request: user_id then term_id.
      get_friend_num_Q c = (get_friend_num_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// フレンド数取得 プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_get_friend_num_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      get_friend_num_R c = null;
      try {
        c = new get_friend_num_R();
        // The reply has no strings, so it is exactly 2 bytes (success then friend_num) and no
        // length variable is needed.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        c.friend_num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// GP取得 プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_get_gp_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // Again user_id then term_id, matching the friend-count and user-data requests.
      get_gp_Q c = (get_gp_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// GP取得 プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_get_gp_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      get_gp_R c = null;
      try {
        c = new get_gp_R();
        // The reply is exactly 5 bytes: one success byte, then gp as a 4-byte int.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        c.gp = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// ゲリラ状態取得 プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_get_guerrilla_state_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // The request carries only user_id.
      get_guerrilla_state_Q c = (get_guerrilla_state_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// ゲリラ状態取得 プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_get_guerrilla_state_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      int _len;
      get_guerrilla_state_R c = null;
      try {
        c = new get_guerrilla_state_R();
        // One count byte sizes both arrays below; there is no separate count for time.
        c.num = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        // All num stage_id strings come first, then all num time strings; the two lists are not
        // interleaved, and reading them in a different order would misalign every string.
        c.make_stage_id(c.num); for(int w_i=0; w_i<c.num; w_i++){
          _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          if(_len > 0){
            c.stage_id[w_i] = GameConnectUtil.mekeString(pDat, off, _len);
            off += _len;
          }
        }
        // time is allocated with the same num, so stage_id[i] and time[i] pair up by index.
        c.make_time(c.num); for(int w_i=0; w_i<c.num; w_i++){
          _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          if(_len > 0){
            c.time[w_i] = GameConnectUtil.mekeString(pDat, off, _len);
            off += _len;
          }
        }
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// 誕生日登録 プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_birth_day_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // Same field order as the serial code request: user_id, ticket_id, code.
      birth_day_Q c = (birth_day_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.code);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// 誕生日登録 プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_birth_day_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      birth_day_R c = null;
      try {
        c = new birth_day_R();
        // The reply is a single success byte.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// 誕生日取得 プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_get_birth_day_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // The body is user_id then ticket_id.
      get_birth_day_Q c = (get_birth_day_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// 誕生日取得 プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_get_birth_day_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false; 
      int _len;
      get_birth_day_R c = null;
      try {
        c = new get_birth_day_R();
        // The reply is one length-prefixed string stored in code; with a length of 0, code keeps
        // its initial value.
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.code = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// 利用許可設定　API プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_condition_of_use_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // flag is one byte written after ticket_id, so the body ends with it.
      condition_of_use_Q c = (condition_of_use_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_byte2byte(pDat, off, size, c.flag);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// 利用許可設定　API プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_condition_of_use_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      condition_of_use_R c = null;
      try {
        c = new condition_of_use_R();
        // One success byte makes up the whole reply.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// Device　OS　ID、IDFV保存　API プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_save_androidid_idfv_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // os_type is written as one byte before the id string, in the same relative order that
      // get_top_info uses for os_type.
      save_androidid_idfv_Q c = (save_androidid_idfv_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_byte2byte(pDat, off, size, c.os_type);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.id);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// Device　OS　ID、IDFV保存　API プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_save_androidid_idfv_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      save_androidid_idfv_R c = null;
      try {
        c = new save_androidid_idfv_R();
        // The reply is just the success byte.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// 課金 プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_money_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // Field order is user_id, ticket_id, money (int), device (byte), receipt, key; receipt and
      // key are written in full through e_string2byte like any other string.
      money_Q c = (money_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_int2byte(pDat, off, size, c.money);
      off += GameConnectUtil.e_byte2byte(pDat, off, size, c.device);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.receipt);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.key);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// 課金 プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_money_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      money_R c = null;
      try {
        c = new money_R();
        // The reply carries only a success byte.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// チケットID取得 プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_ticket_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // Unlike most requests here, the body carries no ticket_id field: only user_id and term_id.
      ticket_Q c = (ticket_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.term_id);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// チケットID取得 プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_ticket_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      int _len;
      ticket_R c = null;
      try {
        c = new ticket_R();
        // success is one byte, followed by the length-prefixed ticket_id; with a 20-byte ticket_id
        // the reply is 25 bytes.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
        if(_len > 0){
          c.ticket_id = GameConnectUtil.mekeString(pDat, off, _len);
          off += _len;
        }
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// ユニット開発_図面あり　API プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_develop_unit_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // Header fields are user_id, ticket_id, develop_before_unit_id as a string,
      // develop_after_unit_id and capital as ints, then the force count.
      develop_unit_Q c = (develop_unit_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.develop_before_unit_id);
      off += GameConnectUtil.e_int2byte(pDat, off, size, c.develop_after_unit_id);
      off += GameConnectUtil.e_int2byte(pDat, off, size, c.capital);
      // num is written with the short encoder and also bounds the loop below, so c.force must hold
      // at least num entries.
      off += GameConnectUtil.e_short2byte(pDat, off, size, c.num);
      for(int w_i=0; w_i<c.num; w_i++){
        // The inner counts are fixed at 6, 15 and 6 whatever the array lengths are, so each
        // force's three id arrays must hold at least that many entries or indexing throws.
        for(int w_j=0; w_j<6; w_j++){
          off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].unit_user_item_ids[w_j]);
        }
        for(int w_j=0; w_j<15; w_j++){
          off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].character_user_item_ids[w_j]);
        }
        for(int w_j=0; w_j<6; w_j++){
          off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].option_part_user_item_ids[w_j]);
        }
        // Six single strings follow the three arrays, in ship then leader order.
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].ship_user_item_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].ship_character_user_item_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].ship_option_part_user_item_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].leader_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].leader_character_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].leader_option_part);
        // force_index is the only non-string field in a force. Each force is therefore 34 strings
        // and one byte, and force_id closes the record before the next force begins.
        off += GameConnectUtil.e_byte2byte(pDat, off, size, c.force[w_i].force_index);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].force_id);
      }

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// ユニット開発_図面あり　API プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_develop_unit_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      int _len;
      develop_unit_R c = null;
      try {
        c = new develop_unit_R();
        // The reply starts with one success byte, followed by one unit record.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        // The loop runs exactly once, and nothing resizes unit_data first, so unit_data must
        // already have an element at index 0 when the object is created; otherwise the exception
        // passes through the finally block.
        for(int w_i=0; w_i<1; w_i++){
          _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          if(_len > 0){
            c.unit_data[w_i].user_item_id = GameConnectUtil.mekeString(pDat, off, _len);
            off += _len;
          }
          // A unit record is 21 fixed bytes (4, 2, 1, 4, 1, 1, 1, 1, 2 plus the 4-byte string
          // prefix) and the user_item_id length, so a 10-byte id makes the whole reply 1 + 21 + 10
          // = 32 bytes.
          c.unit_data[w_i].unit_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          c.unit_data[w_i].unit_level = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
          c.unit_data[w_i].unit_lasting = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.unit_data[w_i].unit_exp = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          c.unit_data[w_i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.unit_data[w_i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.unit_data[w_i].develop_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.unit_data[w_i].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.unit_data[w_i].status = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
        }
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// 艦開発_図面あり　API プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_develop_ship_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // The layout is identical to the develop_unit request, field for field and count for count;
      // only the before and after id fields carry ship names, so both methods must change
      // together.
      develop_ship_Q c = (develop_ship_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.develop_before_ship_id);
      off += GameConnectUtil.e_int2byte(pDat, off, size, c.develop_after_ship_id);
      off += GameConnectUtil.e_int2byte(pDat, off, size, c.capital);
      off += GameConnectUtil.e_short2byte(pDat, off, size, c.num);
      for(int w_i=0; w_i<c.num; w_i++){
        for(int w_j=0; w_j<6; w_j++){
          off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].unit_user_item_ids[w_j]);
        }
        for(int w_j=0; w_j<15; w_j++){
          off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].character_user_item_ids[w_j]);
        }
        for(int w_j=0; w_j<6; w_j++){
          off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].option_part_user_item_ids[w_j]);
        }
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].ship_user_item_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].ship_character_user_item_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].ship_option_part_user_item_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].leader_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].leader_character_id);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].leader_option_part);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, c.force[w_i].force_index);
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.force[w_i].force_id);
      }

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// 艦開発_図面あり　API プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_develop_ship_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      int _len;
      develop_ship_R c = null;
      try {
        c = new develop_ship_R();
        // The ship record uses the same widths in the same order as the unit record in
        // develop_unit, so the reply is again 22 bytes plus the user_item_id length.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        for(int w_i=0; w_i<1; w_i++){
          _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          if(_len > 0){
            c.ship_data[w_i].user_item_id = GameConnectUtil.mekeString(pDat, off, _len);
            off += _len;
          }
          c.ship_data[w_i].battle_ship_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          c.ship_data[w_i].battle_ship_level = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
          c.ship_data[w_i].battle_ship_lasting = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.ship_data[w_i].battle_ship_exp = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          c.ship_data[w_i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.ship_data[w_i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.ship_data[w_i].develop_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.ship_data[w_i].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.ship_data[w_i].status = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
        }
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// ユニット開発_図面なし　API プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_design_unit_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // Field order is user_id, ticket_id, design_num as an int, two material strings, then
      // completion_id and design_id as ints.
      design_unit_Q c = (design_unit_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_int2byte(pDat, off, size, c.design_num);
      // Exactly two material strings are written whatever design_num holds, so material_list must
      // have at least two entries.
      for(int w_i=0; w_i<2; w_i++){
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.material_list[w_i]);
      }
      off += GameConnectUtil.e_int2byte(pDat, off, size, c.completion_id);
      off += GameConnectUtil.e_int2byte(pDat, off, size, c.design_id);

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// ユニット開発_図面なし　API プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_design_unit_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      int _len;
      design_unit_R c = null;
      try {
        c = new design_unit_R();
        // The reply has the same shape as the develop_unit reply: a success byte and one unit
        // record read into unit_data[0].
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        for(int w_i=0; w_i<1; w_i++){
          _len = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          if(_len > 0){
            c.unit_data[w_i].user_item_id = GameConnectUtil.mekeString(pDat, off, _len);
            off += _len;
          }
          c.unit_data[w_i].unit_id = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          c.unit_data[w_i].unit_level = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
          c.unit_data[w_i].unit_lasting = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.unit_data[w_i].unit_exp = GameConnectUtil.d_byte2int(pDat, off, size); off += 4;
          c.unit_data[w_i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.unit_data[w_i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.unit_data[w_i].develop_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.unit_data[w_i].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
          c.unit_data[w_i].status = GameConnectUtil.d_byte2short(pDat, off, size); off += 2;
        }
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }

    /// <summary>
    /// 戦力強化_統合　API プロトコルシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    /// <param name="_c">シリアライズ元プロトコルクラス</param>
    public static int gameConnect_strengthening_unit_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c) {
      // Here num is written as an int, unlike the short count in the develop requests.
      strengthening_unit_Q c = (strengthening_unit_Q)_c;

      off += GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
      off += GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
      off += GameConnectUtil.e_int2byte(pDat, off, size, c.num);
      // num both goes on the wire and bounds this loop, so material_list must hold at least num
      // entries for the reader to see the matching number of strings.
      for(int w_i=0; w_i<c.num; w_i++){
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.material_list[w_i]);
      }
      // capital (int) and break_num (one byte) sit between the material list and the unit record.
      off += GameConnectUtil.e_int2byte(pDat, off, size, c.capital);
      off += GameConnectUtil.e_byte2byte(pDat, off, size, c.break_num);
      // One unit record is written with the same field order and the same kinds (string, int,
      // short, byte) that the develop_unit and design_unit replies read, so a record read from
      // those replies can be sent back here unchanged.
      for(int w_i=0; w_i<1; w_i++){
        off += GameConnectUtil.e_string2byte(pDat, off, size, c.unit_data[w_i].user_item_id);
        off += GameConnectUtil.e_int2byte(pDat, off, size, c.unit_data[w_i].unit_id);
        off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[w_i].unit_level);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[w_i].unit_lasting);
        off += GameConnectUtil.e_int2byte(pDat, off, size, c.unit_data[w_i].unit_exp);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[w_i].level_cap);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[w_i].new_flag);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[w_i].develop_flag);
        off += GameConnectUtil.e_byte2byte(pDat, off, size, c.unit_data[w_i].lock_flag);
        off += GameConnectUtil.e_short2byte(pDat, off, size, c.unit_data[w_i].status);
      }

      c = null;
      _c = null;

      return off;
    }

    /// <summary>
    /// 戦力強化_統合　API プロトコルデシリアライズ処理
    /// </summary>
    /// <param name="pDat">データ格納先</param>
    /// <param name="off">格納開始インデックス</param>
    /// <param name="size">格納可能サイズ</param>
    public static GameConnect.GssProtocolBase gameConnect_strengthening_unit_Response(byte[] pDat, int off, int size) {
      bool w_alloc = false;
      strengthening_unit_R c = null;
      try {
        c = new strengthening_unit_R();
        // The reply is a single success byte; any updated unit data is not part of this message.
        c.success = GameConnectUtil.d_byte2byte(pDat, off, size); off += 1;
        w_alloc = true;
      }
      finally {
        if(false == w_alloc) {
           c=null;
        }
      }
      return c;
    }
  }
}
