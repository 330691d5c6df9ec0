/*
 * Encodes request messages into, and decodes response messages from, a flat byte buffer for
 * friend, blacklist, trade, colosseum and matchup messages. Each Request method casts the generic
 * GssProtocolBase to its own query type, writes the fields at off through GameConnectUtil.e_*
 * calls, and returns the offset just past the last field, so a caller can keep writing from there.
 * Each Response method creates its result type and reads fields in a fixed order, moving a local
 * off forward by 1, 2 or 4 bytes for byte, short and int reads, and by a 4-byte length prefix plus
 * that many bytes for strings. No markers separate the fields, so each method's order of reads or
 * writes is the message layout itself.
 */
using System.Xml.Serialization;
using UnityEngine;
using System.Collections.Generic;               // List

namespace PrilaLio
{
public partial class GameConnectProt : MonoBehaviour {

//
// フレンド申請一覧取得(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_get_friend_application_list_Response(byte[] pDat, int off, int size)
{
    // The result is filled in wire order: a 1-byte success flag, a 2-byte count, num applicant
    // records, then num time strings.
    get_friend_application_list_R _c = new get_friend_application_list_R();
    
    // Nothing here checks success before the remaining fields are decoded, so a failure reply is
    // still parsed as if the body were present.
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    
    // num sets the size of both arrays below. With num 0 both loops are skipped and only these 3
    // header bytes are consumed.
    _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;

    // The array must exist before the loop, because each field is written into an existing element
    // by index.
    _c.make_friend_application_array( _c.num );

    for( int i=0; i<_c.num; i++)
    {
        // Each applicant record is 30 fixed bytes plus its three strings. For example, a 5-byte
        // name, a 19-byte login_time and an empty board_url give 30 + 5 + 19 = 54 bytes consumed.
        _c.friend_application_array[i].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        // Strings carry a 4-byte int length prefix. Only a positive length reads text and moves
        // off past it. A length of 0 or below leaves name unassigned, and the next field is read
        // straight after the prefix.
        int _name_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_name_len > 0){
            _c.friend_application_array[i].name = GameConnectUtil.mekeString(pDat, off, _name_len);
            off = off + _name_len;
        }
        
        // level is a 2-byte short while class_level after it takes 4 bytes. Swapping these reads,
        // or their widths, would misalign every later field in this and all following records.
        _c.friend_application_array[i].level = GameConnectUtil.d_byte2short(pDat, off, size);
        off = off + 2;
        _c.friend_application_array[i].class_level = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.friend_application_array[i].friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.friend_application_array[i].friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.friend_application_array[i].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        int _login_time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_login_time_len > 0){
            _c.friend_application_array[i].login_time = GameConnectUtil.mekeString(pDat, off, _login_time_len);
            off = off + _login_time_len;
        }
        _c.friend_application_array[i].has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        int _board_url_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_board_url_len> 0){
            _c.friend_application_array[i].board_url = GameConnectUtil.mekeString(pDat, off, _board_url_len);
            off = off + _board_url_len;
        }
        // gj_info closes the record. The next iteration reads the following applicant's user_id
        // from the byte right after it.
        _c.friend_application_array[i].gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }

    // The times form a separate section after all applicant records rather than sitting inside
    // them. time_array[i] belongs to friend_application_array[i] only by sharing the index.
    _c.make_time_array( _c.num );

    for( int i=0; i<_c.num; i++)
    {
        // The same prefix rule applies: an empty or non-positive length leaves time_array[i]
        // unassigned and consumes just the 4 prefix bytes.
        int _time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_time_len > 0){
            _c.time_array[i] = GameConnectUtil.mekeString(pDat, off, _time_len);
            off = off + _time_len;
        }
    }
    
    // The declared return type is the base class, so a caller must cast back to
    // get_friend_application_list_R to reach these fields.
    return _c;
}
    
    
//
// フレンド申請キャンセル(リクエストデータ作成処理)
//
static public int gameConnect_friend_application_cancel_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // The cast throws InvalidCastException when _c is a different query type, so this encoder must
    // only be paired with friend_application_cancel_Q.
    friend_application_cancel_Q _t = (friend_application_cancel_Q)_c;
    // Each e_* call's return value is added to off, so each field starts where the previous one
    // ended: user_id, then ticket_id, then cancel_user_id.
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.cancel_user_id);
    // Setting these to null clears only the method's local references. The caller's query object
    // is untouched and stays usable.
    _t = null;
    _c = null;
    // The value returned is an absolute position in pDat, not the number of bytes this method
    // wrote, unless off started at 0.
    return off;
}

//
// フレンド申請キャンセル(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_friend_application_cancel_Response(byte[] pDat, int off, int size)
{
    // This reply carries only the 1-byte success flag, and the method reads nothing past it.
    friend_application_cancel_R _c = new friend_application_cancel_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    return _c;
}
    


//
// フレンド一覧取得(リクエストデータ作成処理)
//
static public int gameConnect_get_friend_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Unlike the cancel, blacklist and trade requests, this one writes only user_id and no
    // ticket_id.
    get_friend_list_Q _t = (get_friend_list_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    _t = null;
    _c = null;
    return off;
}

//
// フレンド一覧取得(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_get_friend_list_Response(byte[] pDat, int off, int size)
{
    // Layout: success byte, 2-byte num, num 4-byte friend ids, then num 1-byte comment values.
    // With num 3 the body is 3 + 12 + 3 = 18 bytes.
    get_friend_list_R _c = new get_friend_list_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    
    _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;

    _c.make_friend_array( _c.num );

    for( int i=0; i<_c.num; i++)
    {
        // friend_array holds plain ints here, not the multi-field records used by the other friend
        // lists in this file.
        _c.friend_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
    }

    _c.make_comment_array( _c.num );

    for( int i=0; i<_c.num; i++)
    {
        // comment_array[i] belongs to friend_array[i] by position, since both were sized from the
        // same num.
        _c.comment_array[i] = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }

    return _c;
}
    
    

//
// ブラックリスト登録(リクエストデータ作成処理)
//
static public int gameConnect_blacklist_entry_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // This uses the same int/string/int shape as the application cancel request, with
    // entry_user_id written last.
    blacklist_entry_Q _t = (blacklist_entry_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.entry_user_id);
    _t = null;
    _c = null;
    return off;
}

//
// ブラックリスト登録(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_blacklist_entry_Response(byte[] pDat, int off, int size)
{
    // The reply is a lone success byte, just like the cancel and trade replies.
    blacklist_entry_R _c = new blacklist_entry_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    return _c;
}
    
    

//
// トレード申請(リクエストデータ作成処理)
//
static public int gameConnect_trade_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // After the user_id and ticket_id header come friend_id, a 1-byte type and the user_item_id
    // string. trade_reply writes the same tail but with admin_id in place of friend_id.
    trade_Q _t = (trade_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.friend_id);
    off = off + GameConnectUtil.e_byte2byte(pDat, off, size, _t.type);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.user_item_id);
    _t = null;
    _c = null;
    return off;
}

//
// トレード申請(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_trade_Response(byte[] pDat, int off, int size)
{
    // Only the success byte is decoded for this reply.
    trade_R _c = new trade_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    return _c;
}
    
    

//
// トレードキャンセル(リクエストデータ作成処理)
//
static public int gameConnect_trade_cancel_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // The trade cancel, delete and complete requests all write the same three fields in this
    // order: user_id, ticket_id, admin_id.
    trade_cancel_Q _t = (trade_cancel_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.admin_id);
    _t = null;
    _c = null;
    return off;
}

//
// トレードキャンセル(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_trade_cancel_Response(byte[] pDat, int off, int size)
{
    trade_cancel_R _c = new trade_cancel_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    return _c;
}
    
    

//
// トレード返事(リクエストデータ作成処理)
//
static public int gameConnect_trade_reply_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // This is the fullest trade request: the common header, admin_id, the 1-byte type, then
    // user_item_id as a string.
    trade_reply_Q _t = (trade_reply_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.admin_id);
    off = off + GameConnectUtil.e_byte2byte(pDat, off, size, _t.type);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.user_item_id);
    _t = null;
    _c = null;
    return off;
}
    
//
// トレード返事(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_trade_reply_Response(byte[] pDat, int off, int size)
{
    // The reply is again a single success byte.
    trade_reply_R _c = new trade_reply_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    return _c;
}
    
//
// トレード削除(リクエストデータ作成処理)
//
static public int gameConnect_trade_delete_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // The layout matches trade cancel exactly. Only the query type cast here differs.
    trade_delete_Q _t = (trade_delete_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.admin_id);
    _t = null;
    _c = null;
    return off;
}

//
// トレード削除(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_trade_delete_Response(byte[] pDat, int off, int size)
{
    // A single success byte is read.
    trade_delete_R _c = new trade_delete_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    return _c;
}
    
//
// トレード完了(リクエストデータ作成処理)
//
static public int gameConnect_trade_complete_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // user_id, ticket_id and admin_id are written in that order, matching cancel and delete.
    trade_complete_Q _t = (trade_complete_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_string2byte(pDat, off, size, _t.ticket_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.admin_id);
    _t = null;
    _c = null;
    return off;
}
    
//
// トレード完了(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_trade_complete_Response(byte[] pDat, int off, int size)
{
    // A single success byte is read.
    trade_complete_R _c = new trade_complete_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    return _c;
}
    


//
// トレード関連のフレンド一覧(リクエストデータ作成処理)
//
static public int gameConnect_get_trade_info_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Only user_id is sent. The reply below returns friend records together with trade records.
    get_trade_info_list_Q _t = (get_trade_info_list_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    _t = null;
    _c = null;
    return off;
}

//
// トレード関連のフレンド一覧(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_get_trade_info_list_Response(byte[] pDat, int off, int size)
{
    // After the 3-byte header come three sections of num entries each: friend records, trade
    // records, then admin ids. Entries in the three sections line up by index.
    get_trade_info_list_R _c = new get_trade_info_list_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    
    _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;

    // The friend records use the same 30-byte-plus-strings layout as the applicant records at the
    // top of the file.
    _c.make_friend_array( _c.num );
    
    for( int i=0; i<_c.num; i++)
    {
        // The reads for name, login_time and board_url follow the prefix rule, so an empty string
        // costs only its 4 length bytes.
        _c.friend_array[i].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        int _name_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_name_len > 0){
            _c.friend_array[i].name = GameConnectUtil.mekeString(pDat, off, _name_len);
            off = off + _name_len;
        }
        
        _c.friend_array[i].level = GameConnectUtil.d_byte2short(pDat, off, size);
        off = off + 2;
        _c.friend_array[i].class_level = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.friend_array[i].friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.friend_array[i].friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
       
        _c.friend_array[i].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        
        int _login_time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_login_time_len > 0){
            _c.friend_array[i].login_time = GameConnectUtil.mekeString(pDat, off, _login_time_len);
            off = off + _login_time_len;
        }
        
        _c.friend_array[i].has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        int _board_url_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_board_url_len> 0){
            _c.friend_array[i].board_url = GameConnectUtil.mekeString(pDat, off, _board_url_len);
            off = off + _board_url_len;
        }
        _c.friend_array[i].gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }

    // Trade records begin only after the last friend record's gj_info byte has been consumed.
    _c.make_trade_cord_array( _c.num );
    
    for( int i=0; i<_c.num; i++)
    {
        // Each trade record is 28 fixed bytes plus its id, time and text strings. With all three
        // empty it takes exactly 28 bytes: 4 + 1 + 4 + 2 + 4 + 4 + 4 + 4 + 1.
        int _id_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_id_len > 0){
            _c.trade_cord_array[i].id = GameConnectUtil.mekeString(pDat, off, _id_len);
            off = off + _id_len;
        }
        
        _c.trade_cord_array[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.trade_cord_array[i].card_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        // lv is a 2-byte short, while exp and value around it are 4-byte ints.
        _c.trade_cord_array[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
        off = off + 2;
        _c.trade_cord_array[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.trade_cord_array[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
       
        int _time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_time_len > 0){
            _c.trade_cord_array[i].time = GameConnectUtil.mekeString(pDat, off, _time_len);
            off = off + _time_len;
        }
        
        int _text_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_text_len > 0){
            _c.trade_cord_array[i].text = GameConnectUtil.mekeString(pDat, off, _text_len);
            off = off + _text_len;
        }
        _c.trade_cord_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }
        
    // admin_id_array is the last section. It holds one 4-byte int per entry, matched to
    // friend_array and trade_cord_array by index.
    _c.make_admin_id_array( _c.num );

    for( int i=0; i<_c.num; i++)
    {
        _c.admin_id_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
    }

    return _c;
}
    

//
// フレンドトレード関連のタブ毎のステータス一覧(リクエストデータ作成処理)
//
static public int gameConnect_get_trade_state_list_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // The fields are written as int user_id, byte type, short page_number and byte one_num, in
    // that order.
    get_trade_state_list_Q _t = (get_trade_state_list_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_byte2byte(pDat, off, size, _t.type);
    off = off + GameConnectUtil.e_short2byte(pDat, off, size, _t.page_number);
    off = off + GameConnectUtil.e_byte2byte(pDat, off, size, _t.one_num);
    _t = null;
    _c = null;
    return off;
}

//
// フレンドトレード関連のタブ毎のステータス一覧(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_get_trade_state_list_Response(byte[] pDat, int off, int size)
{
    // After the 3-byte header come five num-sized sections (state bytes, admin ids, time strings,
    // friend records, request records) and then a trailing 4-byte all_num.
    get_trade_state_list_R _c = new get_trade_state_list_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    
    _c.num = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;

    _c.make_state_array( _c.num );

    for( int i=0; i<_c.num; i++)
    {
        // Each state is one byte, so this section is exactly num bytes long.
        _c.state_array[i] = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }

    _c.make_admin_id_array( _c.num );

    for( int i=0; i<_c.num; i++)
    {
        // admin_id_array[i] goes with state_array[i] and the other sections by shared index.
        _c.admin_id_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
    }

    _c.make_time_array( _c.num );

    for( int i=0; i<_c.num; i++)
    {
        // The time strings follow the prefix rule: a non-positive length leaves time_array[i]
        // unassigned.
        int _time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_time_len > 0){
            _c.time_array[i] = GameConnectUtil.mekeString(pDat, off, _time_len);
            off = off + _time_len;
        }
    }

    // These friend records are parsed by a loop identical to the ones in the other two list
    // responses. A change to the record format has to be made in each copy.
    _c.make_friend_array( _c.num );
    
    for( int i=0; i<_c.num; i++)
    {
        _c.friend_array[i].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        int _name_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_name_len > 0){
            _c.friend_array[i].name = GameConnectUtil.mekeString(pDat, off, _name_len);
            off = off + _name_len;
        }
        _c.friend_array[i].level = GameConnectUtil.d_byte2short(pDat, off, size);
        off = off + 2;
        _c.friend_array[i].class_level = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.friend_array[i].friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.friend_array[i].friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.friend_array[i].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        int _login_time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_login_time_len > 0){
            _c.friend_array[i].login_time = GameConnectUtil.mekeString(pDat, off, _login_time_len);
            off = off + _login_time_len;
        }
        _c.friend_array[i].has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        int _board_url_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_board_url_len> 0){
            _c.friend_array[i].board_url = GameConnectUtil.mekeString(pDat, off, _board_url_len);
            off = off + _board_url_len;
        }
        _c.friend_array[i].gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }
    
    // request_array uses the same record layout as friend_array, but it is filled by its own loop.
    // Both loops must stay in step with the wire format.
    _c.make_request_array( _c.num );
        
    for( int i=0; i<_c.num; i++)
    {
        _c.request_array[i].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        int _name_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_name_len > 0){
            _c.request_array[i].name = GameConnectUtil.mekeString(pDat, off, _name_len);
            off = off + _name_len;
        }
        _c.request_array[i].level = GameConnectUtil.d_byte2short(pDat, off, size);
        off = off + 2;
        _c.request_array[i].class_level = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.request_array[i].friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.request_array[i].friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.request_array[i].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        int _login_time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_login_time_len > 0){
            _c.request_array[i].login_time =  GameConnectUtil.mekeString(pDat, off, _login_time_len);
            off = off + _login_time_len;
        }
        _c.request_array[i].has_board_update = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        int _board_url_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_board_url_len> 0){
            _c.request_array[i].board_url = GameConnectUtil.mekeString(pDat, off, _board_url_len);
            off = off + _board_url_len;
        }
        _c.request_array[i].gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }
    
    // all_num is read only after every section, so any wrong width above shifts it. With num 2 and
    // every string empty, it starts 3 + 2 + 8 + 8 + 60 + 60 = 141 bytes past the starting off.
    _c.all_num = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;

    return _c;
}
    

//
// フレンドトレード関連の詳細(リクエストデータ作成処理)
//
static public int gameConnect_get_trade_detail_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Two ints are written, user_id then admin_id, with no ticket_id.
    get_trade_detail_Q _t = (get_trade_detail_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.admin_id);
    _t = null;
    _c = null;
    return off;
}

//
// フレンドトレード関連の詳細(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_get_trade_detail_Response(byte[] pDat, int off, int size)
{
    // No count is read. The detail always decodes exactly one application record followed by one
    // reply record, each in the 28-fixed-byte trade layout plus strings.
    get_trade_detail_R _c = new get_trade_detail_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

        
    // The loop runs only for index 0, and no make_ call precedes it. So get_trade_detail_R must
    // already supply application_cord with an element at index 0, or this line throws.
    for( int i=0; i<1; i++)
    {
        int _id_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_id_len > 0){
            _c.application_cord[i].id = GameConnectUtil.mekeString(pDat, off, _id_len);
            off = off + _id_len;
        }
        
        _c.application_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.application_cord[i].card_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.application_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
        off = off + 2;
        _c.application_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.application_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
       
        int _time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_time_len > 0){
            _c.application_cord[i].time = GameConnectUtil.mekeString(pDat, off, _time_len);
            off = off + _time_len;
        }
        int _text_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_text_len > 0){
            _c.application_cord[i].text = GameConnectUtil.mekeString(pDat, off, _text_len);
            off = off + _text_len;
        }
        _c.application_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }
        
    // The reply record starts right after the application record's level_cap byte. Like
    // application_cord, reply_cord must already have an element at index 0.
    for( int i=0; i<1; i++)
    {
        int _id_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_id_len > 0){
            _c.reply_cord[i].id = GameConnectUtil.mekeString(pDat, off, _id_len);
            off = off + _id_len;
        }
        
        _c.reply_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.reply_cord[i].card_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.reply_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
        off = off + 2;
        _c.reply_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.reply_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
       
        int _time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_time_len > 0){
            _c.reply_cord[i].time = GameConnectUtil.mekeString(pDat, off, _time_len);
            off = off + _time_len;
        }
        int _text_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_text_len > 0){
            _c.reply_cord[i].text = GameConnectUtil.mekeString(pDat, off, _text_len);
            off = off + _text_len;
        }
        _c.reply_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }

    return _c;
}
    


//
// フレンドトレードカウント(リクエストデータ作成処理)
//
static public int gameConnect_get_trade_count_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Only user_id is written.
    get_trade_count_Q _t = (get_trade_count_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    _t = null;
    _c = null;
    return off;
}

//
// フレンドトレードカウント(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_get_trade_count_Response(byte[] pDat, int off, int size)
{
    // The body has a fixed size with no strings: the success byte plus four 1-byte counters, 5
    // bytes in total.
    get_trade_count_R _c = new get_trade_count_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    // The four counters are read in the order now, max, send_now, send_max, each taking one byte.
    _c.now = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.max = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.send_now = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    _c.send_max = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    return _c;
}
    



//
// コロシアムの情報を取得(リクエストデータ作成処理)
//
static public int gameConnect_get_colosseum_info_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Only user_id is written.
    get_colosseum_info_Q _t = (get_colosseum_info_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    _t = null;
    _c = null;
    return off;
}

//
// コロシアムの情報を取得(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_get_colosseum_info_Response(byte[] pDat, int off, int size)
{
    // Layout: success byte, 4-byte win, 2-byte next_win, one next_item record in the trade-record
    // format, then a length-prefixed time string.
    get_colosseum_info_R _c = new get_colosseum_info_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    _c.win = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    _c.next_win = GameConnectUtil.d_byte2short(pDat, off, size);
    off = off + 2;

        
    // This is the same single-pass pattern as the trade detail: only next_item[0] is filled, and
    // it must already exist on get_colosseum_info_R.
    for( int i=0; i<1; i++)
    {
        int _id_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_id_len > 0){
            _c.next_item[i].id = GameConnectUtil.mekeString(pDat, off, _id_len);
            off = off + _id_len;
        }
        _c.next_item[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.next_item[i].card_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.next_item[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);
        off = off + 2;
        _c.next_item[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.next_item[i].value = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        int _time_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_time_len > 0){
            _c.next_item[i].time = GameConnectUtil.mekeString(pDat, off, _time_len);
            off = off + _time_len;
        }
        
        int _text_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_text_len > 0){
            _c.next_item[i].text = GameConnectUtil.mekeString(pDat, off, _text_len);
            off = off + _text_len;
        }
        _c.next_item[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
    }

    // This top-level time string is separate from next_item[0].time and is read only after the
    // whole record has been consumed.
    int _info_time_len = GameConnectUtil.d_byte2int(pDat, off, size);
    off = off + 4;
    if(_info_time_len > 0){
        _c.time = GameConnectUtil.mekeString(pDat, off, _info_time_len);
        off = off + _info_time_len;
    }

    return _c;
}
    



//
// 対戦相手検索(リクエストデータ作成処理)
//
static public int gameConnect_search_matchup_user_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
{
    // Only user_id is written.
    search_matchup_user_Q _t = (search_matchup_user_Q)_c;
    off = off + GameConnectUtil.e_int2byte(pDat, off, size, _t.user_id);
    _t = null;
    _c = null;
    return off;
}

//
// 対戦相手検索(レスポンスデータ解析処理)
//
static public GameConnect.GssProtocolBase gameConnect_search_matchup_user_Response(byte[] pDat, int off, int size)
{
    search_matchup_user_R _c = new search_matchup_user_R();
    
    _c.success = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;
    // num is a single byte here, not the 2-byte short the other list responses read, so the header
    // ends after 2 bytes.
    _c.num = GameConnectUtil.d_byte2byte(pDat, off, size);
    off = off + 1;

    // All flags come first as one 4-byte int per entry. flag_array[i] lines up with
    // matchup_user[i].
    _c.make_flag_array( _c.num );

    for( int i=0; i<_c.num; i++)
    {
        
        _c.flag_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
    }

    _c.make_matchup_user( _c.num );

    for( int i=0; i<_c.num; i++)
    {
        
        // Each user record is 21 fixed bytes plus the name. Here level is a 4-byte int, whereas
        // the friend records above read level as a 2-byte short.
        _c.matchup_user[i].level = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        _c.matchup_user[i].user_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        int _name_len = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        if(_name_len > 0){
            _c.matchup_user[i].name = GameConnectUtil.mekeString(pDat, off, _name_len);
            off = off + _name_len;
        }
        _c.matchup_user[i].attack = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
        // unit_num is the one 1-byte field in the record, placed between attack and leader_id.
        _c.matchup_user[i].unit_num = GameConnectUtil.d_byte2byte(pDat, off, size);
        off = off + 1;
        _c.matchup_user[i].leader_id = GameConnectUtil.d_byte2int(pDat, off, size);
        off = off + 4;
    }

    // The caller must cast the result back to search_matchup_user_R to read num, flag_array and
    // matchup_user.
    return _c;
}
    
    
    
}

}
