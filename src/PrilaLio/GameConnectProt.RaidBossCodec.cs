/*
 * Encodes raid-boss and quest requests into a byte buffer and decodes the matching replies into
 * response objects. These are static members of a partial MonoBehaviour. Each *_Request casts the
 * generic request to its own type, writes fields at the given offset by adding each
 * GameConnectUtil encoder's return value to it, and returns the offset just past the last field.
 * Each *_Response reads the buffer in a fixed order: it moves the offset by 1, 2 or 4 bytes per
 * scalar, and by a 4-byte length plus that many bytes per string. Within every method the field
 * order is the wire layout, so moving one line shifts every later field to another offset.
 */
using UnityEngine;
using System.Security.Cryptography;
using PrilaLio;
using PrilaLio.GameConnect;

namespace PrilaLio
{
public partial class GameConnectProt : MonoBehaviour
{
	/// <summary>
	/// Serializes a raid_boss_end_Q into pDat starting at off and returns the offset after the last
	/// byte written, not the byte count; a caller that wants the length subtracts its own start
	/// offset. Passing any other GssProtocolBase subtype throws InvalidCastException at the cast.
	/// </summary>
	public static int gameConnect_raid_boss_end_Request(
			byte[] pDat,	//パケット i:
			int off,			//オフセット i:
			int size,			//バッファのサイズ i:
			GssProtocolBase _c	//リクエスト i:
	)
	{
		raid_boss_end_Q pP = (raid_boss_end_Q)_c;

		// Each encoder writes at off and returns how many bytes it used. Adding that to off is
		// what moves the cursor, so a missing "off +=" would make the next field overwrite this
		// one.
		off += GameConnectUtil.e_int2byte(pDat, off, size, pP.user_id);		// ユーザーＩＤ
		off += GameConnectUtil.e_string2byte(pDat, off, size, pP.ticket_id);	// チケットＩＤ
		off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.clear);		// クリアしたか？
		off += GameConnectUtil.e_int2byte(pDat, off, size, pP.capital);		// 所持金

		// The count goes out before its lists. raid_boss_pos_id and damage then follow as two
		// separate runs of raid_boss_num entries, so both arrays must hold at least that many
		// elements.
		off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.raid_boss_num);
		for (int i = 0; i < pP.raid_boss_num; i++) {
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.raid_boss_pos_id[i]);	// レイドボスの位置ＩＤ
		}
		// This is the second column of the same count. With raid_boss_num 2 the wire order is id0,
		// id1, dmg0, dmg1, not id0, dmg0, id1, dmg1.
		for (int i = 0; i < pP.raid_boss_num; i++) {
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.damage[i]);		// ダメージ
		}
		off += GameConnectUtil.e_string2byte(pDat, off, size, pP.stage_id);		// ステージＩＤ


		off += GameConnectUtil.e_int2byte(pDat, off, size, pP.friend_id);		// フレンドID

		off += GameConnectUtil.e_string2byte(pDat, off, size, pP.raid_boss_id);		// レイドボスID
		
		
		//落としたアイテム
		off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.lost_item_num);
		// The loop is bounded by the same lost_item_num just written, so the count on the wire
		// matches the entries that follow; lost_item_id needs at least that many elements.
		for (int i = 0; i < pP.lost_item_num; i++) {
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.lost_item_id[i]);
		}
		//所持アイテム
		off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.num);
		// Each owned item goes out as nine fields in this fixed order, and sub_cord needs at least
		// num entries.
		for (int i = 0; i < pP.num; i++) {
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.sub_cord[i].id);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.sub_cord[i].type);
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.sub_cord[i].card_id);
			off += GameConnectUtil.e_short2byte(pDat, off, size, pP.sub_cord[i].lv);
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.sub_cord[i].exp);
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.sub_cord[i].value);
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.sub_cord[i].time);
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.sub_cord[i].text);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.sub_cord[i].level_cap);
		}

		//編成部隊
		for (int i = 0; i < 1; i++) {
			// Only force[0] is encoded because the outer loop runs once. It contributes 6 unit, 15
			// character and 6 option-part IDs, then three ship strings, three leader strings, the
			// force_index byte and force_id: 34 strings plus one byte. No counts are written, so
			// these arrays must hold at least 6, 15 and 6 entries.
			for (int j = 0; j < 6; j++) {
				off += GameConnectUtil.e_string2byte(pDat, off, size, pP.force[i].unit_user_item_ids[j]);	//unit_user_item_ids
			}
			for (int j = 0; j < 15; j++) {
				off += GameConnectUtil.e_string2byte(pDat, off, size, pP.force[i].character_user_item_ids[j]);	//character_user_item_ids
			}
			for (int j = 0; j < 6; j++) {
				off += GameConnectUtil.e_string2byte(pDat, off, size, pP.force[i].option_part_user_item_ids[j]);	//option_part_user_item_ids
			}
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.force[i].ship_user_item_id);	//ship_user_item_id
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.force[i].ship_character_user_item_id);	//ship_character_user_item_id
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.force[i].ship_option_part_user_item_id);	//ship_option_part_user_item_id
			//旗艦役職
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.force[i].leader_id);	//leader_id
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.force[i].leader_character_id);	//leader_character_id
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.force[i].leader_option_part);	//leader_option_part
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.force[i].force_index);	//force_index
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.force[i].force_id);	//force_id
		}

		//使用済みアイテム
		for (int i = 0; i < 4; i++) {
			// Exactly four ints go out with no count prefix, so use_item must have at least four
			// entries.
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.use_item[i]);
		}
			
		//カードの更新
		off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_unit_num);
		// Each updated unit card carries ten fields. Ship entries below share this layout, but
		// character entries leave out develop_flag.
		for (int i = 0; i < pP.update_unit_num; i++) {
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.update_unit_array[i].user_item_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.update_unit_array[i].unit_id);
			off += GameConnectUtil.e_short2byte(pDat, off, size, pP.update_unit_array[i].unit_level);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_unit_array[i].unit_lasting);
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.update_unit_array[i].unit_exp);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_unit_array[i].level_cap);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_unit_array[i].new_flag);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_unit_array[i].develop_flag);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_unit_array[i].lock_flag);
			off += GameConnectUtil.e_short2byte(pDat, off, size, pP.update_unit_array[i].status);
		}
		//シップカードの更新
		off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_ship_num);
		for (int i = 0; i < pP.update_ship_num; i++) {
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.update_ship_array[i].user_item_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.update_ship_array[i].battle_ship_id);
			off += GameConnectUtil.e_short2byte(pDat, off, size, pP.update_ship_array[i].battle_ship_level);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_ship_array[i].battle_ship_lasting);
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.update_ship_array[i].battle_ship_exp);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_ship_array[i].level_cap);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_ship_array[i].new_flag);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_ship_array[i].develop_flag);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_ship_array[i].lock_flag);
			off += GameConnectUtil.e_short2byte(pDat, off, size, pP.update_ship_array[i].status);
		}
		//キャラクターカードの更新
		off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_character_num);
		// Character entries carry nine fields, one fewer than units and ships, because there is no
		// develop_flag.
		for (int i = 0; i < pP.update_character_num; i++) {
			off += GameConnectUtil.e_string2byte(pDat, off, size, pP.update_character_array[i].user_item_id);
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.update_character_array[i].character_id);
			off += GameConnectUtil.e_short2byte(pDat, off, size, pP.update_character_array[i].character_level);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_character_array[i].character_lasting);
			off += GameConnectUtil.e_int2byte(pDat, off, size, pP.update_character_array[i].character_exp);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_character_array[i].level_cap);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_character_array[i].new_flag);
			off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.update_character_array[i].lock_flag);
			off += GameConnectUtil.e_short2byte(pDat, off, size, pP.update_character_array[i].status);
		}

		pP = null;
		_c = null;
		// off now covers every byte written from the caller's start offset.
		return (off);
	}

	/// <summary>
	/// Decodes a raid_boss_end reply starting at off and returns a raid_boss_end_R. size is passed
	/// to each scalar reader, while strings are read by mekeString with only their own length. The
	/// object is returned only after every field has been read; if any read throws, the exception
	/// leaves this method.
	/// </summary>
	public static GssProtocolBase gameConnect_raid_boss_end_Response(
			byte[] pDat,			//パケット i:
			int off,					//オフセット i:
			int size					//バッファのサイズ i:
	)
	{
		bool success = false;
		int length;
		raid_boss_end_R pP = null;
		try {
			pP = new raid_boss_end_R();
			// The fixed header is four one-byte fields followed by a 4-byte discoverer ID, 8 bytes
			// in all before the name's length prefix. mvp_num and participation_num read here
			// later size every MVP and participant array.
			pP.success = GameConnectUtil.d_byte2byte(pDat, off, size);off ++;				///< 成功を確認
			pP.state = GameConnectUtil.d_byte2byte(pDat, off, size);off ++;				///< 状態
			pP.mvp_num = GameConnectUtil.d_byte2byte(pDat, off, size);off ++;			///< ＭＶＰの数
			pP.participation_num = GameConnectUtil.d_byte2byte(pDat, off, size);off ++;	///< 参加者の数	
			pP.discoverer_user_id = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< 発見者ユーザーＩＤ
			// Strings are a 4-byte length followed by that many bytes; with length 0 or less, only
			// the prefix is consumed and discoverer_name is not assigned. Example: with the header
			// at 100 and a name length of 5, off is 112 after the prefix, 117 after the name and
			// 131 after the four discoverer fields below.
			length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< 発見者名
			if(length > 0)
			{
				pP.discoverer_name = GameConnectUtil.mekeString(pDat, off, length);
				off += length;
			}
			pP.discoverer_unit_id = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;			///< 発見者カードＩＤ
			pP.discoverer_unit_level = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;		///< 発見者隊長レベル
			pP.discoverer_battle_num = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< 発見者バトル数
			pP.discoverer_damage = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;			///< 発見者ダメージ

			// MVP data is laid out column by column: each make_ call sizes one array to mvp_num,
			// and the loop after it fills that array before the next column starts. With mvp_num 2
			// that is 8 bytes of user IDs, two length-prefixed names, then 8, 4, 8 and 8 bytes for
			// unit IDs, levels, battle counts and damage.
			pP.make_mvp_user_id(pP.mvp_num);
			for(int i = 0 ; i < pP.mvp_num ; ++i)
			{
				pP.mvp_user_id[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< ＭＶＰユーザーＩＤ
			}

			pP.make_mvp_name(pP.mvp_num);
			for(int i = 0 ; i < pP.mvp_num ; ++i)
			{
				// A name with length 0 or less consumes only its prefix and leaves mvp_name[i]
				// unassigned here.
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< ＭＶＰ名前
				if(length > 0)
				{
					pP.mvp_name[i] = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
			}



			pP.make_mvp_unit_id(pP.mvp_num);
			for(int i = 0 ; i < pP.mvp_num ; ++i)
			{
				pP.mvp_unit_id[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;///< ＭＶＰカードＩＤ
			}

			pP.make_mvp_unit_level(pP.mvp_num);
			for(int i = 0 ; i < pP.mvp_num ; ++i)
			{
				pP.mvp_unit_level[i] = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;///< ＭＶＰ隊長レベル
			}

			pP.make_mvp_battle_num(pP.mvp_num);
			for(int i = 0 ; i < pP.mvp_num ; ++i)
			{
				pP.mvp_battle_num[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;///< ＭＶＰバトル数
			}

			pP.make_mvp_damage(pP.mvp_num);
			for(int i = 0 ; i < pP.mvp_num ; ++i)
			{
				pP.mvp_damage[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;///< ＭＶＰダメージ
			}

			// Participants follow the same six-column layout as the MVP block, driven by
			// participation_num.
			pP.make_participation_user_id(pP.participation_num);
			for(int i = 0 ; i < pP.participation_num ; ++i)
			{
				pP.participation_user_id[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;///< 参加者ユーザーＩＤ
			}

			pP.make_participation_name(pP.participation_num);
			for(int i = 0 ; i < pP.participation_num ; ++i)
			{
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< 参加者名前
				if(length > 0)
				{
					pP.participation_name[i] = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
			}

			pP.make_participation_unit_id(pP.participation_num);
			for(int i = 0 ; i < pP.participation_num ; ++i)
			{
				pP.participation_unit_id[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;///< 参加者カードＩＤ
			}

			pP.make_participation_unit_level(pP.participation_num);
			for(int i = 0 ; i < pP.participation_num ; ++i)
			{
				pP.participation_unit_level[i] = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;///< 参加者隊長レベル
			}

			pP.make_participation_battle_num(pP.participation_num);
			for(int i = 0 ; i < pP.participation_num ; ++i)
			{
				pP.participation_battle_num[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;///< 参加者バトル数
			}

			pP.make_participation_damage(pP.participation_num);
			for(int i = 0 ; i < pP.participation_num ; ++i)
			{
				pP.participation_damage[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;///< 参加者ダメージ
			}
			
			// 発見者所持アイテム
			for(int i = 0 ; i < 1 ; ++i)
			{
				// Only index 0 of discoverer_cord is filled because the loop runs once, and no
				// make_ call comes before it, so the array must already hold that element. Each
				// item record is 28 fixed bytes plus the lengths of its id, time and text strings:
				// three 4-byte prefixes, type 1, card_id 4, lv 2, exp 4, value 4 and level_cap 1.
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< カードID
				if(length > 0)
				{
					pP.discoverer_cord[i].id = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				pP.discoverer_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;///< アイテムの種類
				pP.discoverer_cord[i].card_id = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< カードID
				pP.discoverer_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;			///< レベル
				pP.discoverer_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< 経験値
				pP.discoverer_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< 金額
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< 受け取り日時
				if(length > 0)
				{
					pP.discoverer_cord[i].time = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< メッセージ
				if(length > 0)
				{
					pP.discoverer_cord[i].text = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				pP.discoverer_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;///< レベル上限
			}
			// 参加者所持アイテム
			for(int i = 0 ; i < 1 ; ++i)
			{
				// This uses the same record layout as the discoverer item, here for
				// participation_cord[0].
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< カードID
				if(length > 0)
				{
					pP.participation_cord[i].id = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				pP.participation_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;///< アイテムの種類
				pP.participation_cord[i].card_id = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< カードID
				pP.participation_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;			///< レベル
				pP.participation_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< 経験値
				pP.participation_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< 金額
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< 受け取り日時
				if(length > 0)
				{
					pP.participation_cord[i].time = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< メッセージ
				if(length > 0)
				{
					pP.participation_cord[i].text = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				pP.participation_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;///< レベル上限
			}
			// ＭＶＰ所持アイテム
			for(int i = 0 ; i < 1 ; ++i)
			{
				// The same record layout again, for mvp_cord[0]. The three records are read back
				// to back in discoverer, participant, MVP order.
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< カードID
				if(length > 0)
				{
					pP.mvp_cord[i].id = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				pP.mvp_cord[i].type = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;///< アイテムの種類
				pP.mvp_cord[i].card_id = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< カードID
				pP.mvp_cord[i].lv = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;			///< レベル
				pP.mvp_cord[i].exp = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< 経験値
				pP.mvp_cord[i].value = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< 金額
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< 受け取り日時
				if(length > 0)
				{
					pP.mvp_cord[i].time = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< メッセージ
				if(length > 0)
				{
					pP.mvp_cord[i].text = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				pP.mvp_cord[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;///< レベル上限
			}

			//カードの更新
			pP.update_unit_num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
			// The one-byte count is read before the array is sized. Each unit entry is 21 bytes
			// plus its user_item_id length: prefix 4, unit_id 4, level 2, lasting 1, exp 4, four
			// one-byte fields and status 2.
			pP.make_update_unit_array(pP.update_unit_num);
			for (int i = 0; i < pP.update_unit_num; i++) {
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< カードID
				if(length > 0)
				{
					pP.update_unit_array[i].user_item_id = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				pP.update_unit_array[i].unit_id = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				pP.update_unit_array[i].unit_level = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
				pP.update_unit_array[i].unit_lasting = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_unit_array[i].unit_exp = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				pP.update_unit_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_unit_array[i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_unit_array[i].develop_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_unit_array[i].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_unit_array[i].status = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
			}
			//シップカードの更新
			pP.update_ship_num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
			// Ship entries use the same layout of 21 bytes plus the string as unit entries.
			pP.make_update_ship_array(pP.update_ship_num);
			for (int i = 0; i < pP.update_ship_num; i++) {
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< カードID
				if(length > 0)
				{
					pP.update_ship_array[i].user_item_id = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				pP.update_ship_array[i].battle_ship_id = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				pP.update_ship_array[i].battle_ship_level = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
				pP.update_ship_array[i].battle_ship_lasting = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_ship_array[i].battle_ship_exp = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				pP.update_ship_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_ship_array[i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_ship_array[i].develop_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_ship_array[i].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_ship_array[i].status = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
			}
			//キャラクターカードの更新
			pP.update_character_num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
			// Character entries have no develop_flag, so each is 20 bytes plus the user_item_id
			// length.
			pP.make_update_character_array(pP.update_character_num);
			for (int i = 0; i < pP.update_character_num; i++) {
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< カードID
				if(length > 0)
				{
					pP.update_character_array[i].user_item_id = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				pP.update_character_array[i].character_id = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				pP.update_character_array[i].character_level = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
				pP.update_character_array[i].character_lasting = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_character_array[i].character_exp = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;
				pP.update_character_array[i].level_cap = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_character_array[i].new_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_character_array[i].lock_flag = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
				pP.update_character_array[i].status = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;
			}

			//落としたアイテムの更新
			pP.lost_item_num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;
			// In this reply the lost-item list comes after the three update lists. In the request
			// it comes before the owned items and force, so the two layouts cannot be walked in
			// the same order.
			pP.make_lost_item_id(pP.lost_item_num);
			for(int i = 0 ; i < pP.lost_item_num ; ++i)
			{
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< [lost_item_id]のサイズ
				if(length > 0)
				{
					pP.lost_item_id[i] = GameConnectUtil.mekeString(pDat, off, length);///< 落としたアイテムＩＤ
					off += length;
				}
			}

			// The message ends with a 2-byte exp and a 4-byte capital.
			pP.exp = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;			///< 経験値
			pP.capital = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< 所持金

			// This is set only after the last field, so the finally block can tell a complete
			// parse from one cut short by an exception.
			success = true;
		}
		finally{
			if(success == false){
				pP = null;
			}
		}
		
		return pP;
	}
	
	/// <summary>
	/// Writes the raid_boss_check request (user_id as an int, then ticket_id and stage_id as
	/// strings) and returns the offset past the last field.
	/// </summary>
	public static int gameConnect_raid_boss_check_Request(
		byte[] pDat,	//パケット i:
		int off,		//オフセット i:
		int size,		//バッファのサイズ i:
		GssProtocolBase _c	//リクエスト i:
		)
	{
		raid_boss_check_Q pP = (raid_boss_check_Q)_c;
		
		off += GameConnectUtil.e_int2byte(pDat, off, size, pP.user_id);		// ユーザーＩＤ
		off += GameConnectUtil.e_string2byte(pDat, off, size, pP.ticket_id);	// チケットＩＤ
		off += GameConnectUtil.e_string2byte(pDat, off, size, pP.stage_id);	// ステージＩＤ
		
		pP = null;
		_c = null;
		
		return off;
	}
	
	/// <summary>
	/// Decodes a raid_boss_check reply: two one-byte fields, a length-prefixed id, then one boss
	/// record into info[0].
	/// </summary>
	public static GssProtocolBase gameConnect_raid_boss_check_Response(
		byte[] pDat,	//パケット i:
		int off,		//オフセット i:
		int size		//バッファのサイズ i:
	)
	{
		bool success = false;
		int length;
		raid_boss_check_R pP = null;
		try {
			pP = new raid_boss_check_R();
			pP.success = GameConnectUtil.d_byte2byte(pDat, off, size);off ++;			///< 成功を確認
			pP.flag = GameConnectUtil.d_byte2byte(pDat, off, size);off ++;				///< フラグ
			
			length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< ＩＤ
			if(length > 0)
			{
				pP.id = GameConnectUtil.mekeString(pDat, off, length);
				off += length;
			}
			// The loop runs once, so only info[0] is filled, and info must already hold that
			// element because nothing here creates it. Four strings come first, each a 4-byte
			// length plus its bytes.
			for(int k = 0 ; k < 1 ; ++k){
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< レイドボスID
				if(length > 0)
				{
					pP.info[k].id = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< レイドボス名
				if(length > 0)
				{
					pP.info[k].name = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< フリークエストID
				if(length > 0)
				{
					pP.info[k].free_stage_id1 = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< フリークエストID(HARD)
				if(length > 0)
				{
					pP.info[k].free_stage_id2 = GameConnectUtil.mekeString(pDat, off, length);
					off += length;
				}
				// After the strings, 15 fixed bytes come before the reward list: en 2, location 1,
				// exp 4, capital 4, type 1, level 2 and remuneration_num 1.
				pP.info[k].en = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;				///< ＥＮ
				pP.info[k].location = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;///< レイドボスの位置
				pP.info[k].exp = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;			///< 経験値
				pP.info[k].capital = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;		///< 所持金
				pP.info[k].type = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;///< 属性タイプ
				pP.info[k].level = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;			///< 階級
				pP.info[k].remuneration_num = GameConnectUtil.d_byte2byte(pDat, off, size);off += 1;///< 報酬数
				// The reward array is sized from the count just read, then filled with 4-byte
				// values. With remuneration_num 3 the record ends 12 bytes past the count.
				pP.info[k].make_remuneration_array(pP.info[k].remuneration_num);
				for (int i = 0; i < pP.info[k].remuneration_num; i++) {
					pP.info[k].remuneration_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;///< 報酬
				}
			}
			success = true;
		}
		finally{
			if(success == false){
				pP = null;
			}
		}
		
		return pP;
	}

	/// <summary>
	/// Writes user_id, ticket_id and raid_boss_id and returns the offset after them.
	/// </summary>
	public static int gameConnect_raid_boss_state_check_Request(
			byte[] pDat,	//パケット i:
			int off,		//オフセット i:
			int size,		//バッファのサイズ i:
		GssProtocolBase _c	//リクエスト i:
	)
	{
		raid_boss_state_check_Q pP = (raid_boss_state_check_Q)_c;
		
		off += GameConnectUtil.e_int2byte(pDat, off, size, pP.user_id);		// ユーザーＩＤ
		off += GameConnectUtil.e_string2byte(pDat, off, size, pP.ticket_id);	// チケットＩＤ
		off += GameConnectUtil.e_string2byte(pDat, off, size, pP.raid_boss_id);	// レイドボスＩＤ
		
		pP = null;
		_c = null;
		
		return off;
	}

	/// <summary>
	/// The reply is exactly two one-byte fields, so a full parse moves through two bytes of pDat.
	/// </summary>
	public static GssProtocolBase gameConnect_raid_boss_state_check_Response(
			byte[] pDat,	//パケット i:
			int off,		//オフセット i:
			int size		//バッファのサイズ i:
	)
	{
		bool success = false;
		raid_boss_state_check_R pP = null;
		try {
			pP = new raid_boss_state_check_R();
			pP.success = GameConnectUtil.d_byte2byte(pDat, off, size);off ++;			///< 成功を確認
			pP.flag = GameConnectUtil.d_byte2byte(pDat, off, size);off ++;				///< フラグ
			success = true;
		}
		finally{
			if(success == false){
				pP = null;
			}
		}
		
		return pP;
	}

	/// <summary>
	/// The request carries only user_id as an int.
	/// </summary>
	public static int gameConnect_get_friend_leader_Request(
			byte[] pDat,	//パケット i:
			int off,		//オフセット i:
			int size,		//バッファのサイズ i:
			GssProtocolBase _c	//リクエスト i:
	)
	{
		get_friend_leader_Q pP = (get_friend_leader_Q)_c;

		off += GameConnectUtil.e_int2byte(pDat, off, size, pP.user_id);		// ユーザーＩＤ
		
		pP = null;
		_c = null;
		
		return off;
	}
	
	/// <summary>
	/// Decodes friend leaders column by column: each array is sized to num and filled completely
	/// before the next one starts.
	/// </summary>
	public static GssProtocolBase gameConnect_get_friend_leader_Response(
			byte[] pDat,	//パケット i:
			int off,		//オフセット i:
			int size		//バッファのサイズ i:
	)
	{
		bool success = false;
		int length;
		get_friend_leader_R pP = null;
		try {
			pP = new get_friend_leader_R();
			pP.success = GameConnectUtil.d_byte2byte(pDat, off, size);off ++;			///< 成功を確認
			// num is a one-byte count that sizes all eight arrays below; a count of 0 makes every
			// loop skip.
			pP.num = GameConnectUtil.d_byte2byte(pDat, off, size);off ++;				///< 数

			// With num 2 the layout is 8 bytes of friend IDs, 8 of unit IDs, 4 of levels, 8 of OP
			// values, 8 of character IDs and 4 of character levels, then two length-prefixed names
			// and 8 bytes of sub character IDs.
			pP.make_friend_id(pP.num);
			for(int i = 0 ; i < pP.num ; ++i) 
			{
			    pP.friend_id[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< フレンドＩＤ
			}

			pP.make_unit_id_array(pP.num);
			for(int i = 0 ; i < pP.num ; ++i) 
			{
			    pP.unit_id_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< リーダーID
			}

			pP.make_unit_level_array(pP.num);
			for(int i = 0 ; i < pP.num ; ++i) 
			{
			    pP.unit_level_array[i] = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;	///< リーダーLV
			}

			pP.make_unit_op_array(pP.num);
			for(int i = 0 ; i < pP.num ; ++i) 
			{
			    pP.unit_op_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< リーダーOP
			}

			pP.make_character_id_array(pP.num);
			for(int i = 0 ; i < pP.num ; ++i) 
			{
			    pP.character_id_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< サポートID
			}

			pP.make_character_level_array(pP.num);
			for(int i = 0 ; i < pP.num ; ++i) 
			{
			    pP.character_level_array[i] = GameConnectUtil.d_byte2short(pDat, off, size);off += 2;;	///< サポートLV
			}
			
			pP.make_friend_name(pP.num);
			for(int i = 0 ; i < pP.num ; ++i)
			{
				// A name of length 0 or less consumes only its 4-byte prefix and leaves
				// friend_name[i] unassigned here.
				length = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< フレンド名前
				if(length > 0)
				{
					pP.friend_name[i] = GameConnectUtil.mekeString(pDat, off, length); 
					off += length;
				}
			}

			pP.make_sub_character_id_array(pP.num);
			for(int i = 0 ; i < pP.num ; ++i) 
			{
			    pP.sub_character_id_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);off += 4;	///< サブサポートID
			}
			
			success = true;
		}
		finally{
			if(success == false){
				pP = null;
			}
		}
		
		return pP;
	}

	//ステージ開始リクエスト
	public static int gameConnect_quest_start_Request(
		byte[] pDat,	//パケット i:
		int off,			//オフセット i:
		int size,			//バッファのサイズ i:
		GssProtocolBase _c	//リクエスト i:
	)
	{
		// Writes six fields of mixed widths: int user_id, string ticket_id, int use_en, string
		// stage_id, a short now_en and one hardmode byte.
		quest_start_Q pP = (quest_start_Q)_c;
		
		off += GameConnectUtil.e_int2byte(pDat, off, size, pP.user_id);		// ユーザーＩＤ
		off += GameConnectUtil.e_string2byte(pDat, off, size, pP.ticket_id);	// チケットＩＤ
		off += GameConnectUtil.e_int2byte(pDat, off, size, pP.use_en);		// 消費ＥＮ
		off += GameConnectUtil.e_string2byte(pDat, off, size, pP.stage_id);	// ステージＩＤ
		off += GameConnectUtil.e_short2byte(pDat, off, size, pP.now_en);		// 現在のＥＮ
		off += GameConnectUtil.e_byte2byte(pDat, off, size, pP.hardmode);		// Hard?
		
		pP = null;
		_c = null;
		
		// Returns the offset after hardmode, not the number of bytes written.
		return off;
	}
}
}
