/*
 * Encodes outgoing request messages into a caller-supplied byte buffer, and decodes response
 * messages from one, for the matchup, performance, base state and raid boss exchanges. The methods
 * are static members of the partial GameConnectProt class. Each Request method casts its
 * GssProtocolBase argument to the matching _Q type, writes its fields in a fixed order starting at
 * off through GameConnectUtil encoders, and returns the offset just past the last byte written.
 * Each Response method fills a new _R object by reading fields in a fixed order from off,
 * advancing off by the width of each read. Counts and string lengths sit in the stream ahead of
 * the data they size, so moving, adding or skipping a single read shifts every later field.
 */
using UnityEngine;
using PrilaLio.GameConnect;

namespace PrilaLio
{
#pragma warning disable 1591 //disable Missing XML comment warning
#pragma warning disable 1572 //disable Missing XML comment warning
#pragma warning disable 1573 //disable Missing XML comment warning
#pragma warning disable 1587 //disable Missing XML comment warning
#pragma warning disable 1591 //disable Missing XML comment warning

    /// <summary>
    /// ゲームコネクトプロトコル実装クラス.
    /// 以後各プロトコルは同様の大きく３つの関数を用意する
    /// 
    /// 【gameConnect_XXXXX_Request】関数（自動作成）
    /// リクエスト電文作成用関数。
    /// 
    /// 【gameConnect_XXXXX_Response】関数
    /// レスポンス電文作成用関数。
    /// 
    /// 【gameConnect_XXXXX_Response】継承クラス(自動作成)
    /// レスポンスクラス。各レスポンス値が格納される。
    /// </summary>
    public partial class GameConnectProt : MonoBehaviour
    {
        //ゲームコネクト通信開始
        public static int gameConnect_matchup_start_Request( byte[] pDat, int off, int size, GssProtocolBase _c )
        {
            // The cast throws InvalidCastException if any other message type is passed. A null _c
            // passes the cast and instead fails at the first field access below.
            matchup_start_Q _src = ( matchup_start_Q)_c;

            // Each encoder writes at off inside a buffer of length size and returns how many bytes
            // it wrote. Adding that return to off places the fields back to back with no padding
            // between them.
            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.user_id );	//ユーザー
            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.matchup_user_id );	//対戦相手
            // The ticket goes through the string encoder, so the bytes it takes are whatever that
            // encoder reports, not a fixed width like the integer fields around it.
            off += GameConnectUtil.e_string2byte( pDat, off, size, _src.ticket_id );	//チケット
            // The outer loop runs exactly once, so only force[0] is sent even if force holds more
            // entries. A null or empty force array fails at the first access inside the loop.
            for(int j=0;j<1;++j)
            {
                //ユニット
                for(int i=0;i<6;++i)
                {
                    // Six unit ids are written in slot order, then six levels as single bytes.
                    // unit_ids and unit_level each need at least six elements, or the loop throws
                    // IndexOutOfRangeException.
                    off += GameConnectUtil.e_int2byte( pDat, off, size, _src.force[j].unit_ids[i] );
                }

                //ユニットレベル
                for(int i=0;i<6;++i)
                {
                    off += GameConnectUtil.e_byte2byte( pDat, off, size, _src.force[j].unit_level[i] );
                }

                //キャラ
                for(int i=0;i<15;++i)
                {
                    // Fifteen character ids are followed by fifteen one-byte levels. No count is
                    // written ahead of these blocks, so the layout depends on the fixed sizes six
                    // and fifteen.
                    off += GameConnectUtil.e_int2byte( pDat, off, size, _src.force[j].character_ids[i] );
                }

                //キャラレベル
                for(int i=0;i<15;++i)
                {
                    off += GameConnectUtil.e_byte2byte( pDat, off, size, _src.force[j].character_level[i] );
                }

                //オプション
                for(int i=0;i<6;++i)
                {
                    // Six option part ids close the per-slot arrays; the single ship fields
                    // follow.
                    off += GameConnectUtil.e_int2byte( pDat, off, size, _src.force[j].option_part_ids[i] );
                }

                // The ship block alternates int and byte encoders: id, level as a byte, rider id,
                // rider level as a byte, then the ship option id.
                off += GameConnectUtil.e_int2byte( pDat, off, size, _src.force[j].ship_id );	//母艦
                off += GameConnectUtil.e_byte2byte( pDat, off, size, _src.force[j].ship_level );	//母艦レベル
                off += GameConnectUtil.e_int2byte( pDat, off, size, _src.force[j].ship_character_id );	//母艦搭乗者
                off += GameConnectUtil.e_byte2byte( pDat, off, size, _src.force[j].ship_character_level );	//母艦搭乗者レベル
                off += GameConnectUtil.e_int2byte( pDat, off, size, _src.force[j].ship_option_part_id );	//母艦オプション

                // Attack, a one-byte unit_num and the leader id end the force record. unit_num is
                // only written out here; it does not change how many unit slots the loops above
                // send.
                off += GameConnectUtil.e_int2byte( pDat, off, size, _src.force[j].attack );	//りべんじ攻撃力
                off += GameConnectUtil.e_byte2byte( pDat, off, size, _src.force[j].unit_num );	//ユニット数
                off += GameConnectUtil.e_int2byte( pDat, off, size, _src.force[j].leader_id );	//リーダー
            }

            // force_id and user_force_id are outside the loop, so each is written once after the
            // force record.
            off += GameConnectUtil.e_byte2byte( pDat, off, size, _src.force_id );	//部隊ID
            off += GameConnectUtil.e_string2byte( pDat, off, size, _src.user_force_id );	//部隊管理ID
            // Setting these to null clears only the local references; the caller's request object
            // is left as it was.
            _src = null;
            _c = null;
            // The returned offset lies past the last field, so subtracting the starting off gives
            // the encoded length.
            return off;
        }

        /// <summary>
        /// Reads only a one-byte success flag into a new matchup_start_R.
        /// </summary>
        public static GssProtocolBase gameConnect_matchup_start_Response( byte[] pDat, int off, int size )
        {
            // err starts false and becomes true only after every read has completed, so the
            // finally block sees any earlier exit as a failure.
            bool err = false;
            matchup_start_R dst = null;

            try
            {
                dst = new matchup_start_R();

                //成功かどうか
                dst.success = GameConnectUtil.d_byte2byte( pDat, off, size );
                // off is a local copy of the argument, so these increments never reach the caller.
                // The returned object is the only result, and the caller cannot learn from it how
                // many bytes were consumed.
                off += 1;

                err = true;
            }
            finally
            {
                // If a read throws, dst is cleared here and the exception still propagates, so a
                // partly filled object is never returned.
                if( err == false )
                {
                    dst = null;
                }
            }
            return dst;
        }

        //ゲームコネクト通信終了
        public static int gameConnect_matchup_result_Request( byte[] pDat, int off, int size, GssProtocolBase _c )
        {
            // The result request shares the start request's opening user id, opponent id and
            // ticket order, then diverges.
            matchup_result_Q _src = ( matchup_result_Q)_c;

            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.user_id );	//プレイヤーID
            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.matchup_user_id );	//対戦相手
            off += GameConnectUtil.e_string2byte( pDat, off, size, _src.ticket_id );	//チケット
            // result is one byte. lost_item_num is written before the list it counts, and the loop
            // below uses the same value, so the count and the number of entries agree.
            off += GameConnectUtil.e_byte2byte( pDat, off, size, _src.result );	//対戦結果
            off += GameConnectUtil.e_byte2byte( pDat, off, size, _src.lost_item_num );	//消滅リスト数
            // Each lost item id goes out as a string. lost_item_id needs at least lost_item_num
            // entries; a count of zero writes no entries at all.
            for(int j=0;j<_src.lost_item_num;++j)
            {
                off += GameConnectUtil.e_string2byte( pDat, off, size, _src.lost_item_id[j] );
            }
            // Again only force[0] is sent. Every slot here is a user_item_id string, unlike the
            // integer ids of the start request.
            for(int j=0;j<1;++j)
            {
                //ユニット（user_item_id）
                for(int i=0;i<6;++i)
                {
                    // Six unit, fifteen character and six option strings are written in that
                    // order, so each array needs at least that many elements.
                    off += GameConnectUtil.e_string2byte( pDat, off, size, _src.force[j].unit_user_item_ids[i] );
                }

                //キャラ（user_item_id）
                for(int i=0;i<15;++i)
                {
                    off += GameConnectUtil.e_string2byte( pDat, off, size, _src.force[j].character_user_item_ids[i] );
                }

                //オプション（user_item_id）
                for(int i=0;i<6;++i)
                {
                    off += GameConnectUtil.e_string2byte( pDat, off, size, _src.force[j].option_part_user_item_ids[i] );
                }

                // The ship, rider, ship option and leader references follow as strings, then
                // force_index as one byte, and force_id as a string closes the record.
                off += GameConnectUtil.e_string2byte( pDat, off, size, _src.force[j].ship_user_item_id );	//母艦（user_item_id）
                off += GameConnectUtil.e_string2byte( pDat, off, size, _src.force[j].ship_character_user_item_id );	//母艦搭乗者（user_item_id）
                off += GameConnectUtil.e_string2byte( pDat, off, size, _src.force[j].ship_option_part_user_item_id );	//母艦オプション（user_item_id）
                off += GameConnectUtil.e_string2byte( pDat, off, size, _src.force[j].leader_id );	//リーダーキャラ（user_item_id）
                off += GameConnectUtil.e_string2byte( pDat, off, size, _src.force[j].leader_character_id );	//リーダーキャラのパイロット（user_item_id）
                off += GameConnectUtil.e_string2byte( pDat, off, size, _src.force[j].leader_option_part );	//リーダーキャラのオプション（user_item_id）
                off += GameConnectUtil.e_byte2byte( pDat, off, size, _src.force[j].force_index );	//部隊のindex
                off += GameConnectUtil.e_string2byte( pDat, off, size, _src.force[j].force_id );	//部隊ID(部隊管理用)
            }
            _src = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// The response has a fixed 16-byte header (1+1+1+2+2+4+4+1) ending in the item count,
        /// followed by that many item records.
        /// </summary>
        public static GssProtocolBase gameConnect_matchup_result_Response( byte[] pDat, int off, int size )
        {
            bool err = false;
            int len;
            matchup_result_R dst = null;

            try
            {
                // A fresh object is built per call, so nothing is shared between decodes.
                dst = new matchup_result_R();

                //成功かどうか
                dst.success = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //軍人ギルド達成状況
                dst.gj_flag = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //友達申請状態
                dst.friend_flag = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //クラスP
                dst.class_point = GameConnectUtil.d_byte2short( pDat, off, size );
                // class_point and class_point_add are read as two-byte values; class_next_point
                // and base_exp are read as four-byte values.
                off += 2;

                //クラスP加算
                dst.class_point_add = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;

                //クラスPあと
                dst.class_next_point = GameConnectUtil.d_byte2int( pDat, off, size );
                off += 4;

                //ボーナス経験値
                dst.base_exp = GameConnectUtil.d_byte2int( pDat, off, size );
                off += 4;

                //受信アイテム数
                dst.num = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;
                // The array is sized from the count just read, before the loop, so item_array[i]
                // exists for every index. A count of zero allocates no entries and ends the read
                // after the header.
                dst.make_item_array( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    //アイテムID
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        // mekeString is given len rather than size. off then moves past exactly
                        // len bytes, so the next field starts right after the text.
                        dst.item_array[i].id = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //アイテム種別
                    dst.item_array[i].type = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //カードID
                    dst.item_array[i].card_id = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //アイテムLV
                    dst.item_array[i].lv = GameConnectUtil.d_byte2short( pDat, off, size );
                    off += 2;

                    //アイテムEXP
                    dst.item_array[i].exp = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //アイテム追加値
                    dst.item_array[i].value = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //受取期限
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.item_array[i].time = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //受信メッセージ
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.item_array[i].text = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //LVキャップ
                    dst.item_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;
                }

                err = true;
            }
            finally
            {
                if( err == false )
                {
                    dst = null;
                }
            }
            return dst;
        }

        //対戦相手の編成情報を取得
        public static int gameConnect_get_matchup_force_Request( byte[] pDat, int off, int size, GssProtocolBase _c )
        {
            get_matchup_force_Q _src = ( get_matchup_force_Q)_c;

            // The request carries only the user id.
            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.user_id );	//プレイヤーID
            _src = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// The layout has no counts and is fixed at 171 bytes from off: 1 + 5×4 + 6×4 + 6×2 + 6×4 +
        /// 15×4 + 15×2.
        /// </summary>
        public static GssProtocolBase gameConnect_get_matchup_force_Response( byte[] pDat, int off, int size )
        {
            bool err = false;
            get_matchup_force_R dst = null;

            try
            {
                dst = new get_matchup_force_R();

                //成功かどうか
                dst.success = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;
                // No make_ call comes before these writes. force[0] and each of its arrays must
                // already exist on a new get_matchup_force_R, with at least six unit slots and
                // fifteen character slots.
                for( int j=0;j<1;++j)
                {
                    //母艦情報：ＩＤ
                    dst.force[j].ship_id = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    //母艦情報：LV
                    dst.force[j].ship_level = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    //母艦情報：パイロットＩＤ
                    dst.force[j].ship_character_id_array = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    //母艦情報：パイロット経験値
                    dst.force[j].ship_character_exp_array = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    //母艦情報：オプション
                    dst.force[j].ship_option_part_id = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //ユニット情報：ＩＤ
                    for(int i=0;i<6;++i)
                    {
                        dst.force[j].unit_id_array[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                        off += 4;
                    }
                    //ユニット情報：LV
                    for(int i=0;i<6;++i)
                    {
                        // Unit levels take two bytes each, between two blocks of four-byte ids.
                        dst.force[j].unit_level_array[i] = GameConnectUtil.d_byte2short( pDat, off, size );
                        off += 2;
                    }
                    //ユニット情報：オプション
                    for(int i=0;i<6;++i)
                    {
                        dst.force[j].unit_option_part_id_array[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                        off += 4;
                    }

                    //パイロット情報：ＩＤ
                    for( int i=0;i<15;++i)
                    {
                        dst.force[j].character_id_array[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                        off += 4;
                    }
                    //パイロット情報：LV
                    for( int i=0;i<15;++i)
                    {
                        // Two-byte values are read in the same order as the ids above, so index i
                        // of both arrays describes the same character.
                        dst.force[j].character_exp_array[i] = GameConnectUtil.d_byte2short( pDat, off, size );
                        off += 2;
                    }
                }

                err = true;
            }
            finally
            {
                if( err == false )
                {
                    dst = null;
                }
            }
            return dst;
        }


        //ゲームコネクト情報取得
        public static int gameConnect_check_base_levelup_Request( byte[] pDat, int off, int size, GssProtocolBase _c )
        {
            check_base_levelup_Q _src = ( check_base_levelup_Q)_c;

            // The request is the user id then the ticket string; the check_performance request
            // uses the same two-field layout.
            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.user_id );	//ユーザー
            off += GameConnectUtil.e_string2byte( pDat, off, size, _src.ticket_id );	//チケット
            _src = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// The response has a 4-byte header (success, level_up and a two-byte list_num), then
        /// list_num reward entries. Each entry matches a matchup_result item: a 28-byte fixed part
        /// plus its id, time and text lengths.
        /// </summary>
        public static GssProtocolBase gameConnect_check_base_levelup_Response( byte[] pDat, int off, int size )
        {
            bool err = false;
            int len;
            check_base_levelup_R dst = null;

            try
            {
                dst = new check_base_levelup_R();

                //成功かどうか
                dst.success = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //レベルアップ
                dst.level_up = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //報酬数
                dst.list_num = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;
                // list_array is allocated from list_num before the loop so list_array[i] exists
                // for every index; zero entries means nothing more is read.
                dst.make_list_array( dst.list_num );
                for( int i=0;i<dst.list_num;++i)
                {
                    //ID
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.list_array[i].id = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //タイプ
                    dst.list_array[i].type = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //有効ID
                    dst.list_array[i].card_id = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //値：基本値
                    dst.list_array[i].lv = GameConnectUtil.d_byte2short( pDat, off, size );
                    off += 2;

                    //値：掛け算
                    dst.list_array[i].exp = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //値：足し算
                    dst.list_array[i].value = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //閲覧期限
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.list_array[i].time = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //メッセージ
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.list_array[i].text = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //LVキャップ
                    dst.list_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;
                }

                err = true;
            }
            finally
            {
                if( err == false )
                {
                    dst = null;
                }
            }
            return dst;
        }

        //ゲームコネクト情報取得
        public static int gameConnect_check_performance_Request( byte[] pDat, int off, int size, GssProtocolBase _c )
        {
            check_performance_Q _src = ( check_performance_Q)_c;

            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.user_id );	//ユーザー
            off += GameConnectUtil.e_string2byte( pDat, off, size, _src.ticket_id );	//チケット
            _src = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// Results arrive column by column: all names, then all exp values, then all capital
        /// values, each column num long. The same reward list layout as check_base_levelup follows
        /// them.
        /// </summary>
        public static GssProtocolBase gameConnect_check_performance_Response( byte[] pDat, int off, int size )
        {
            bool err = false;
            int len;
            check_performance_R dst = null;

            try
            {
                dst = new check_performance_R();

                //成功かどうか
                dst.success = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //成績数
                dst.num = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;
                // Each column is allocated from num just before its loop. For num = 2, the exp and
                // capital columns take 8 bytes each, and the name column takes 8 bytes plus the
                // two string lengths.
                dst.make_name( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.name[i] = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }
                }

                //成績：経験値
                dst.make_exp( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.exp[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //成績：キャピタル
                dst.make_capital( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.capital[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //レベルアップ
                dst.level_up = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //報酬数
                dst.list_num = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;
                dst.make_list_array( dst.list_num );
                for( int i=0;i<dst.list_num;++i)
                {
                    //ID
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.list_array[i].id = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //タイプ
                    dst.list_array[i].type = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //有効ID
                    dst.list_array[i].card_id = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //値：基本値
                    dst.list_array[i].lv = GameConnectUtil.d_byte2short( pDat, off, size );
                    off += 2;

                    //値：掛け算
                    dst.list_array[i].exp = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //値：足し算
                    dst.list_array[i].value = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //閲覧期限
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.list_array[i].time = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //メッセージ
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.list_array[i].text = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //LVキャップ
                    dst.list_array[i].level_cap = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;
                }

                err = true;
            }
            finally
            {
                if( err == false )
                {
                    dst = null;
                }
            }
            return dst;
        }

        //ゲームコネクト情報取得
        public static int gameConnect_get_performance_list_Request( byte[] pDat, int off, int size, GssProtocolBase _c )
        {
            get_performance_list_Q _src = ( get_performance_list_Q)_c;

            // The request carries only the user id.
            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.user_id );	//ユーザー
            _src = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// The response has nine parallel columns of length num. They are names; one-byte rank,
        /// flag and new_flag; four-byte exp, capital and appli_item_id; two-byte appli_item_num;
        /// and info strings. With num = 3 and all six strings empty, the body is 3 ×
        /// (4+1+1+1+4+4+4+2+4) = 75 bytes after the 3-byte header, 78 in total.
        /// </summary>
        public static GssProtocolBase gameConnect_get_performance_list_Response( byte[] pDat, int off, int size )
        {
            bool err = false;
            int len;
            get_performance_list_R dst = null;

            try
            {
                dst = new get_performance_list_R();

                //成功かどうか
                dst.success = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //リスト数
                dst.num = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;
                dst.make_name( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.name[i] = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }
                }

                //リスト
                dst.make_rank( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.rank[i] = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;
                }

                //リスト
                dst.make_flag( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.flag[i] = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;
                }

                //NEWフラグ
                dst.make_new_flag( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.new_flag[i] = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;
                }

                //リスト
                dst.make_exp( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.exp[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //リスト
                dst.make_capital( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.capital[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //アイテム
                dst.make_appli_item_id( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.appli_item_id[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //申請数
                dst.make_appli_item_num( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    // appli_item_num values are two bytes each, unlike the four-byte appli_item_id
                    // column just before.
                    dst.appli_item_num[i] = GameConnectUtil.d_byte2short( pDat, off, size );
                    off += 2;
                }

                //リスト
                dst.make_info( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    // The info column repeats the name rule: an empty or negative length leaves
                    // info[i] unassigned.
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.info[i] = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }
                }

                err = true;
            }
            finally
            {
                if( err == false )
                {
                    dst = null;
                }
            }
            return dst;
        }

        //ゲームコネクト情報取得
        public static int gameConnect_get_base_state_Request( byte[] pDat, int off, int size, GssProtocolBase _c )
        {
            get_base_state_Q _src = ( get_base_state_Q)_c;

            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.user_id );	//ユーザー
            _src = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// The layout is fixed at 14 bytes: success and friend_max take one byte each, and the six
        /// values between them take two bytes each.
        /// </summary>
        public static GssProtocolBase gameConnect_get_base_state_Response( byte[] pDat, int off, int size )
        {
            bool err = false;
            get_base_state_R dst = null;

            try
            {
                dst = new get_base_state_R();

                //成功かどうか
                dst.success = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //階級
                dst.base_level = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;

                //母艦収容数
                dst.unit_storage = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;

                //母艦収容数：最大
                dst.ship_storage = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;

                //軍人収容数：最大
                dst.character_storage = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;

                //イカーダ収容数：最大
                dst.option_part_storage = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;

                //ＥＮ制限
                dst.en_max = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;

                //フレンド上限
                dst.friend_max = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                err = true;
            }
            finally
            {
                if( err == false )
                {
                    dst = null;
                }
            }
            return dst;
        }

        //ゲームコネクト情報取得
        public static int gameConnect_get_raid_boss_detail_Request( byte[] pDat, int off, int size, GssProtocolBase _c )
        {
            get_raid_boss_detail_Q _src = ( get_raid_boss_detail_Q)_c;

            // The request is the user id followed by the raid boss id string; the participation
            // request uses the same layout.
            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.user_id );	//ユーザー
            off += GameConnectUtil.e_string2byte( pDat, off, size, _src.raid_boss_id );	//レイドID
            _src = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// The layout is success, a length-prefixed end time, a one-byte type and a one-byte count,
        /// then seven columns of num entries. Five columns are four bytes and two are two bytes, so
        /// each entry adds 24 bytes; num = 4 gives 96 bytes after the header.
        /// </summary>
        public static GssProtocolBase gameConnect_get_raid_boss_detail_Response( byte[] pDat, int off, int size )
        {
            bool err = false;
            int len;
            get_raid_boss_detail_R dst = null;

            try
            {
                dst = new get_raid_boss_detail_R();

                //成功かどうか
                dst.success = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //終了時間
                len = GameConnectUtil.d_byte2int( pDat, off, size );
                off += 4;
                // If the time string is empty, only its prefix is consumed and dst.time stays
                // unassigned.
                if( len > 0 )
                {
                    dst.time = GameConnectUtil.mekeString( pDat, off, len );
                    off += len;
                }

                //防衛種別
                dst.raid_boss_type = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //情報数
                dst.num = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //ユニットID
                dst.make_unit_id( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.unit_id[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //キャラID
                dst.make_charcter_id( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.charcter_id[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //オプションID
                dst.make_option_part_id( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.option_part_id[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //攻撃対象耐久値
                dst.make_hp_max( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.hp_max[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //攻撃対象耐久値：現在
                dst.make_hp_now( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.hp_now[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //ユニットレベル
                dst.make_unit_level( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    // Unit and character levels take two bytes here, while raid_boss_start reads
                    // its unit and character levels as one byte each.
                    dst.unit_level[i] = GameConnectUtil.d_byte2short( pDat, off, size );
                    off += 2;
                }

                //キャラレベル
                dst.make_charcter_level( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.charcter_level[i] = GameConnectUtil.d_byte2short( pDat, off, size );
                    off += 2;
                }

                err = true;
            }
            finally
            {
                if( err == false )
                {
                    dst = null;
                }
            }
            return dst;
        }

        //ゲームコネクト情報取得
        public static int gameConnect_get_raid_boss_participation_Request( byte[] pDat, int off, int size, GssProtocolBase _c )
        {
            get_raid_boss_participation_Q _src = ( get_raid_boss_participation_Q)_c;

            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.user_id );	//ユーザー
            off += GameConnectUtil.e_string2byte( pDat, off, size, _src.raid_boss_id );	//レイドID
            _src = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// The response has six columns of num entries: name strings, four-byte unit ids, two-byte
        /// levels and three four-byte counters. Each entry costs 22 bytes plus its name length.
        /// </summary>
        public static GssProtocolBase gameConnect_get_raid_boss_participation_Response( byte[] pDat, int off, int size )
        {
            bool err = false;
            int len;
            get_raid_boss_participation_R dst = null;

            try
            {
                dst = new get_raid_boss_participation_R();

                //成功かどうか
                dst.success = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //情報数
                dst.num = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;
                // The name column comes first, so every later column's position depends on the
                // name lengths read here.
                dst.make_name( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.name[i] = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }
                }

                //ユニットID
                dst.make_unit_id( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.unit_id[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //攻撃者レベル
                dst.make_level( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.level[i] = GameConnectUtil.d_byte2short( pDat, off, size );
                    off += 2;
                }

                //ダメージ
                dst.make_damege( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.damege[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //対戦数
                dst.make_battle_num( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.battle_num[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                //撃破数
                dst.make_break_num( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.break_num[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }

                err = true;
            }
            finally
            {
                if( err == false )
                {
                    dst = null;
                }
            }
            return dst;
        }

        //ゲームコネクト情報取得
        public static int gameConnect_raid_boss_start_Request( byte[] pDat, int off, int size, GssProtocolBase _c )
        {
            raid_boss_start_Q _src = ( raid_boss_start_Q)_c;

            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.user_id );	//ユーザー
            off += GameConnectUtil.e_string2byte( pDat, off, size, _src.ticket_id );	//チケット
            off += GameConnectUtil.e_string2byte( pDat, off, size, _src.raid_boss_id );	//レイドID
            // use_en goes through the int encoder, but now_en at the end goes through the short
            // encoder, so the two values occupy different widths.
            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.use_en );	//使用予定ＥＮ
            off += GameConnectUtil.e_string2byte( pDat, off, size, _src.stage_id );	//ステージＩＤ
            off += GameConnectUtil.e_int2byte( pDat, off, size, _src.item_id );	//アイテムＩＤ
            off += GameConnectUtil.e_short2byte( pDat, off, size, _src.now_en );	//現在のＥＮ
            _src = null;
            _c = null;
            return off;
        }
        /// <summary>
        /// The response reads the hp column sized by num, then master_num, container_num and
        /// rera_flag, then master_num battle_master records. Each record has a 42-byte fixed part
        /// plus its pos_id, camp and friendly_appli_pos_id lengths.
        /// </summary>
        public static GssProtocolBase gameConnect_raid_boss_start_Response( byte[] pDat, int off, int size )
        {
            bool err = false;
            int len;
            raid_boss_start_R dst = null;

            try
            {
                dst = new raid_boss_start_R();

                //成功かどうか
                dst.success = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //データコンテナ情報：数
                dst.num = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                //データコンテナ情報：HP値
                dst.make_hp( dst.num );
                for( int i=0;i<dst.num;++i)
                {
                    dst.hp[i] = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                }                

                //戦闘ユニット情報：数
                dst.master_num = GameConnectUtil.d_byte2short( pDat, off, size );
                off += 2;
                //コンテナ数
                dst.container_num = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;
                //リベンジ判定フラグ(0=リベンジ戦ではない,1=リベンジ戦。与えたダメージに応じて、戦闘終了時にリベンジピース付与)
                dst.rera_flag = GameConnectUtil.d_byte2byte( pDat, off, size );
                off += 1;

                // battle_master is sized from the two-byte master_num, not from num, so the hp
                // column and the record list can differ in length.
                dst.make_battle_master( dst.master_num );
                for( int i=0;i<dst.master_num;++i)
                {
                    //配置位置ＩＤ
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.battle_master[i].pos_id = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //陣営
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.battle_master[i].camp = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //増援ＩＤ（1=新規追加ユニット ０=基本から変化なし）
                    dst.battle_master[i].reinforcement = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //耐久値設定値
                    dst.battle_master[i].arg1 = GameConnectUtil.d_byte2short( pDat, off, size );
                    off += 2;

                    //ＰＰ設定値
                    dst.battle_master[i].arg2 = GameConnectUtil.d_byte2short( pDat, off, size );
                    off += 2;

                    //Ｘ配置
                    dst.battle_master[i].pos_x = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //Ｙ配置
                    dst.battle_master[i].pos_y = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //方角
                    dst.battle_master[i].way = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //交戦状態
                    dst.battle_master[i].aggress = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //使用ユニットＩＤ
                    dst.battle_master[i].unit_id = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //ユニットレベル
                    dst.battle_master[i].unit_level = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //オプションＩＤ
                    dst.battle_master[i].option_part_id = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //キャラＩＤ
                    dst.battle_master[i].character_id = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //キャラレベル
                    dst.battle_master[i].character_level = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //敵の待機時間
                    dst.battle_master[i].enemy_wait_time = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;

                    //敵が動き出したときに追従する対象[0=プレイヤー,1=味方]
                    dst.battle_master[i].enemy_follow_target = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //友軍の場合の進行ポイントＩＤ
                    len = GameConnectUtil.d_byte2int( pDat, off, size );
                    off += 4;
                    if( len > 0 )
                    {
                        dst.battle_master[i].friendly_appli_pos_id = GameConnectUtil.mekeString( pDat, off, len );
                        off += len;
                    }

                    //コンテナの出現率
                    dst.battle_master[i].container_appearance_rate = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;

                    //攻撃対象フラグ（0,1=１、２=２、・・・）
                    dst.battle_master[i].raid_boss_flag = GameConnectUtil.d_byte2byte( pDat, off, size );
                    off += 1;
                }

                err = true;
            }
            finally
            {
                if( err == false )
                {
                    dst = null;
                }
            }
            // Only a fully read response reaches this return, since a thrown read leaves the
            // method through the finally block.
            return dst;
        }
    }
}
