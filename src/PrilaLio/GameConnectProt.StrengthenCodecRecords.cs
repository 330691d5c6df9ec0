/*
 * Encodes request messages into a byte buffer the caller supplies, decodes response messages from
 * received bytes, and declares the record classes carried inside those messages. Each *_Request
 * method casts the generic message to its concrete type, writes fields in a fixed order through
 * GameConnectUtil encoders, and returns the offset just past the last byte written. Each
 * *_Response method builds a result object and reads fields in a fixed order. Decoders that read
 * counts or length-prefixed strings return null when the data runs past the array, using
 * isWithinData as the shared check. Record classes preallocate only fixed-size arrays; variable
 * ones come from make_* methods once a count is known.
 */
using System;
using UnityEngine;
using PrilaLio.GameConnect;

namespace PrilaLio
{
public partial class GameConnectProt : MonoBehaviour
{
	//-------------------------------------
	// 構造体PDUインターフェース
	//-------------------------------------
	/// 受信データ残量内に count * unit バイトが収まるか
	private static bool isWithinData(byte[] pDat, int off, int count, int unit)
	{
		// Checks against pDat.Length, not the size argument the codecs carry. The product is
		// computed in long so a large count cannot wrap: 600,000,000 × 8 overflows int but in long
		// is 4.8e9 and fails the test. Example: length 20, off 8, count 3, unit 4 gives 12 ≤ 12,
		// true; count 4 gives 16 > 12, false. A negative count, or an off outside 0..Length, gives
		// false. With off equal to Length, only a zero product passes.
		return pDat != null && 0 <= off && off <= pDat.Length && 0 <= count && (long)count * unit <= (long)(pDat.Length - off);
	}
	/// 強化合成要求
	public static int gameConnect_strengthening_character_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// The cast throws InvalidCastException if any other message type is passed, so dispatch
		// must pair this encoder with strengthening_character_Q.
		GameConnectProt.strengthening_character_Q c = (GameConnectProt.strengthening_character_Q)_c;
		// Each encoder returns the number of bytes it wrote, and adding that to off chains the
		// fields back to back. The order of these lines is the byte layout on the wire, so
		// reordering them changes the message.
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
		// num is written before the list and also bounds the loop, so material_list must hold at
		// least num entries. A num of 0 writes the count and no strings.
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.num);
		for (int i=0;i<c.num;i++)
		{
			off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.material_list[i]);
		}
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.capital);
		off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.break_num);
		// The loop runs exactly once, so only character_data[0] is written: one record of nine
		// fields, and the array must have that element.
		for (int i=0;i<1;i++)
		{
			off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.character_data[i].user_item_id);
			off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.character_data[i].character_id);
			off = off + GameConnectUtil.e_short2byte(pDat, off, size, c.character_data[i].character_level);
			off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.character_data[i].character_lasting);
			off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.character_data[i].character_exp);
			off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.character_data[i].level_cap);
			off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.character_data[i].new_flag);
			off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.character_data[i].lock_flag);
			off = off + GameConnectUtil.e_short2byte(pDat, off, size, c.character_data[i].status);
		}
		// This clears only the local references. The caller's message object is unaffected.
		c = null;
		_c = null;
		// The result is an absolute offset, not a byte count. Called with off 10, a message that
		// writes 50 bytes returns 60.
		return off;
	}

	/// 強化合成応答
	public static GameConnect.GssProtocolBase gameConnect_strengthening_character_Response(byte[] pDat, int off, int size)
	{
		// success becomes true only after the last read. The finally block uses it to drop a
		// partly filled object.
		bool success = false;
		GameConnectProt.strengthening_character_R Res = null;
		try
		{
			Res = new GameConnectProt.strengthening_character_R();
			// The whole response body is one byte.
			Res.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			off++;
			success = true;
		}
		finally
		{
			// If a decode call throws, the exception still leaves the method. Setting Res to null
			// affects only the local.
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

	/// 強化合成要求
	public static int gameConnect_strengthening_ship_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// Same layout as the character request, except the per-item block also writes develop_flag
		// between new_flag and lock_flag, so it has ten fields.
		GameConnectProt.strengthening_ship_Q c = (GameConnectProt.strengthening_ship_Q)_c;
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.num);
		for (int i=0;i<c.num;i++)
		{
			off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.material_list[i]);
		}
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.capital);
		off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.break_num);
		// Like the character version, this writes only ship_data[0].
		for (int i=0;i<1;i++)
		{
			off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.ship_data[i].user_item_id);
			off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.ship_data[i].battle_ship_id);
			off = off + GameConnectUtil.e_short2byte(pDat, off, size, c.ship_data[i].battle_ship_level);
			off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.ship_data[i].battle_ship_lasting);
			off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.ship_data[i].battle_ship_exp);
			off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.ship_data[i].level_cap);
			off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.ship_data[i].new_flag);
			off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.ship_data[i].develop_flag);
			off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.ship_data[i].lock_flag);
			off = off + GameConnectUtil.e_short2byte(pDat, off, size, c.ship_data[i].status);
		}
		c = null;
		_c = null;
		return off;
	}

	/// 強化合成応答
	public static GameConnect.GssProtocolBase gameConnect_strengthening_ship_Response(byte[] pDat, int off, int size)
	{
		bool success = false;
		GameConnectProt.strengthening_ship_R Res = null;
		try
		{
			Res = new GameConnectProt.strengthening_ship_R();
			Res.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			off++;
			success = true;
		}
		finally
		{
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

	/// 超限界突破要求
	public static int gameConnect_super_limit_break_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		// The two lists are counted with 16-bit values here, not the 32-bit num of the
		// strengthening requests. use_user_item_id and use_item_id must each hold at least num and
		// item_num entries. Strings and ints alternate in no other order.
		GameConnectProt.super_limit_break_Q c = (GameConnectProt.super_limit_break_Q)_c;
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.target_item_id);
		off = off + GameConnectUtil.e_short2byte(pDat, off, size, c.num);
		for (int i=0;i<c.num;i++)
		{
			off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.use_user_item_id[i]);
		}
		off = off + GameConnectUtil.e_short2byte(pDat, off, size, c.item_num);
		for (int i=0;i<c.item_num;i++)
		{
			off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.use_item_id[i]);
		}
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.use_capital);
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.id);
		c = null;
		_c = null;
		return off;
	}

	/// 超限界突破応答
	public static GameConnect.GssProtocolBase gameConnect_super_limit_break_Response(byte[] pDat, int off, int size)
	{
		bool success = false;
		GameConnectProt.super_limit_break_R Res = null;
		try
		{
			Res = new GameConnectProt.super_limit_break_R();
			// The response is two bytes read in order: success, then up_level.
			Res.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			off++;
			Res.up_level = GameConnectUtil.d_byte2byte(pDat, off, size);
			off++;
			success = true;
		}
		finally
		{
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

	/// 回復要求
	public static int gameConnect_use_item_one_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		GameConnectProt.use_item_one_Q c = (GameConnectProt.use_item_one_Q)_c;
		// Fixed layout with no counted lists: user id, ticket string, item id, then a 16-bit
		// value.
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.item_id);
		off = off + GameConnectUtil.e_short2byte(pDat, off, size, c.now_en);
		c = null;
		_c = null;
		return off;
	}

	/// 回復応答
	public static GameConnect.GssProtocolBase gameConnect_use_item_one_Response(byte[] pDat, int off, int size)
	{
		bool success = false;
		GameConnectProt.use_item_one_R Res = null;
		try
		{
			Res = new GameConnectProt.use_item_one_R();
			Res.success = GameConnectUtil.d_byte2byte(pDat, off, size);
			off++;
			success = true;
		}
		finally
		{
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

	/// 課金判定要求
	public static int gameConnect_is_accounting_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		GameConnectProt.is_accounting_Q c = (GameConnectProt.is_accounting_Q)_c;
		// Unlike most requests here, no ticket_id is written. The body is a 32-bit user id
		// followed by one byte.
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		off = off + GameConnectUtil.e_byte2byte(pDat, off, size, c.os_type);
		c = null;
		_c = null;
		return off;
	}

	/// 課金判定応答
	public static GameConnect.GssProtocolBase gameConnect_is_accounting_Response(byte[] pDat, int off, int size)
	{
		bool success = false;
		GameConnectProt.is_accounting_R Res = null;
		try
		{
			Res = new GameConnectProt.is_accounting_R();
			// The single byte lands in flag rather than success. Callers must read that field.
			Res.flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			off++;
			success = true;
		}
		finally
		{
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

	/// Set背景ID
	public static int gameConnect_set_background_id_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		GameConnectProt.set_background_id_Q c = (GameConnectProt.set_background_id_Q)_c;
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
		off = off + GameConnectUtil.e_short2byte(pDat, off, size, c.background_id);
		c = null;
		_c = null;
		return off;
	}

	/// Set背景ID
	public static GameConnect.GssProtocolBase gameConnect_set_background_id_Response(byte[] pDat, int off, int size)
	{
		bool success = false;
		GameConnectProt.set_background_id_R Res = null;
		try
		{
			Res = new GameConnectProt.set_background_id_R();
			// The one-byte body is read into dummy so the message is consumed. The value is not
			// interpreted here.
			Res.dummy = GameConnectUtil.d_byte2byte(pDat, off, size);
			off++;
			success = true;
		}
		finally
		{
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

	/// オペレータ設定要求
	public static int gameConnect_set_operator_id_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		GameConnectProt.set_operator_id_Q c = (GameConnectProt.set_operator_id_Q)_c;
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.operator_id);
		off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.operator_item_id);
		c = null;
		_c = null;
		return off;
	}

	/// オペレータ設定応答
	public static GameConnect.GssProtocolBase gameConnect_set_operator_id_Response(byte[] pDat, int off, int size)
	{
		bool success = false;
		GameConnectProt.set_operator_id_R Res = null;
		try
		{
			Res = new GameConnectProt.set_operator_id_R();
			// Same one-byte dummy body as the background response.
			Res.dummy = GameConnectUtil.d_byte2byte(pDat, off, size);
			off++;
			success = true;
		}
		finally
		{
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

	/// クエスト参加人数取得要求
	public static int gameConnect_get_quest_player_num_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		GameConnectProt.get_quest_player_num_Q c = (GameConnectProt.get_quest_player_num_Q)_c;
		// The body is just the 32-bit user id.
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		c = null;
		_c = null;
		return off;
	}

	/// クエスト参加人数取得応答
	public static GameConnect.GssProtocolBase gameConnect_get_quest_player_num_Response(byte[] pDat, int off, int size)
	{
		bool success = false;
		int wkval;
		GameConnectProt.get_quest_player_num_R Res = null;
		try
		{
			Res = new GameConnectProt.get_quest_player_num_R();
			// The count is 32-bit and comes straight from received data, so it may be negative or
			// far larger than the payload.
			Res.num = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			// Every quest entry starts with a 4-byte length prefix, so num entries need at least
			// num × 4 bytes. Checking before make_quest keeps the allocation bounded by the
			// received data. Example: 40 bytes left and num 11 gives 44 > 40, so null. A negative
			// num also gives null.
			if (!isWithinData(pDat, off, Res.num, sizeof(Int32)))
			{
				return null;
			}
			Res.make_quest(Res.num);
			for (int i=0;i<Res.num;i++)
			{
				// Each string is preceded by its own 32-bit byte length.
				wkval = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
				// A zero or negative length means no bytes follow. quest[i] is then not assigned
				// by this loop.
				if (0 < wkval)
				{
					// Confirms the wkval string bytes fit before copying. A length past the end
					// makes the whole response null.
					if (!isWithinData(pDat, off, wkval, 1))
					{
						return null;
					}
					// mekeString takes wkval bytes from off, and off is then advanced by the same
					// count to reach the next prefix.
					Res.quest[i] = GameConnectUtil.mekeString(pDat, off, wkval);
					off = off + wkval;
				}
			}
			// The second list reuses the same num; no separate count is on the wire. player_num[i]
			// pairs with quest[i].
			Res.make_player_num(Res.num);
			// Rechecked because the strings moved off. num × 4 bytes must remain for the ints.
			if (!isWithinData(pDat, off, Res.num, sizeof(Int32)))
			{
				return null;
			}
			for (int i=0;i<Res.num;i++)
			{
				Res.player_num[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
			}
			success = true;
		}
		finally
		{
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

	/// プレイヤー情報取得要求
	public static int gameConnect_get_player_information_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		GameConnectProt.get_player_information_Q c = (GameConnectProt.get_player_information_Q)_c;
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.target_user_id);
		c = null;
		_c = null;
		return off;
	}

	/// プレイヤー情報取得応答
	public static GameConnect.GssProtocolBase gameConnect_get_player_information_Response(byte[] pDat, int off, int size)
	{
		bool success = false;
		int wkval;
		GameConnectProt.get_player_information_R Res = null;
		try
		{
			Res = new GameConnectProt.get_player_information_R();
			// The fixed part has known offsets from the start. The eleven scalar fields take 28
			// bytes, and the arrays and trailing scalars below take 144 more, so the nick_name
			// length prefix is at byte 172 and its text begins at 176.
			Res.target_user_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			Res.bases_level = GameConnectUtil.d_byte2short(pDat, off, size);
			off = off + sizeof(Int16);
			Res.colosseum_level = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			Res.ms_num = GameConnectUtil.d_byte2short(pDat, off, size);
			off = off + sizeof(Int16);
			Res.ws_num = GameConnectUtil.d_byte2short(pDat, off, size);
			off = off + sizeof(Int16);
			Res.character_num = GameConnectUtil.d_byte2short(pDat, off, size);
			off = off + sizeof(Int16);
			Res.friend_num = GameConnectUtil.d_byte2byte(pDat, off, size);
			off = off + sizeof(byte);
			Res.friend_max = GameConnectUtil.d_byte2byte(pDat, off, size);
			off = off + sizeof(byte);
			Res.colosseum_win = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			Res.background_id = GameConnectUtil.d_byte2short(pDat, off, size);
			off = off + sizeof(Int16);
			Res.operator_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			// These loops store into unit_appli_item_ids and the other arrays without allocating
			// them. Res must already hold arrays of at least 6, 15, 6, 6 and 15 entries. The
			// counts are fixed, not read from the data.
			for (int i=0;i<6;i++)
			{
				Res.unit_appli_item_ids[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
			}
			for (int i=0;i<15;i++)
			{
				Res.character_appli_item_ids[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
			}
			for (int i=0;i<6;i++)
			{
				Res.option_part_appli_item_ids[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
			}
			for (int i=0;i<6;i++)
			{
				// The levels are single bytes: 6 for units, then 15 for characters, 21 bytes
				// together.
				Res.unit_levels[i] = GameConnectUtil.d_byte2byte(pDat, off, size);
				off = off + sizeof(byte);
			}
			for (int i=0;i<15;i++)
			{
				Res.character_levels[i] = GameConnectUtil.d_byte2byte(pDat, off, size);
				off = off + sizeof(byte);
			}
			Res.ship_appli_item_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			Res.ship_character_appli_item_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			Res.ship_option_part_appli_item_id = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			Res.ship_level = GameConnectUtil.d_byte2byte(pDat, off, size);
			off = off + sizeof(byte);
			Res.ship_character_level = GameConnectUtil.d_byte2byte(pDat, off, size);
			off = off + sizeof(byte);
			Res.gj_info = GameConnectUtil.d_byte2byte(pDat, off, size);
			off = off + sizeof(byte);
			// This is the only length-prefixed field. It is bounds-checked, while the fixed part
			// above is read without isWithinData.
			wkval = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			// A zero or negative length leaves nick_name unassigned and ends the message after the
			// prefix.
			if (0 < wkval)
			{
				if (!isWithinData(pDat, off, wkval, 1))
				{
					return null;
				}
				Res.nick_name = GameConnectUtil.mekeString(pDat, off, wkval);
				off = off + wkval;
			}
			success = true;
		}
		finally
		{
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

	/// お知らせ取得要求
	public static int gameConnect_get_bulletin_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		GameConnectProt.get_bulletin_Q c = (GameConnectProt.get_bulletin_Q)_c;
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		c = null;
		_c = null;
		return off;
	}

	/// お知らせ取得応答
	public static GameConnect.GssProtocolBase gameConnect_get_bulletin_Response(byte[] pDat, int off, int size)
	{
		bool success = false;
		int wkval;
		GameConnectProt.get_bulletin_R Res = null;
		try
		{
			Res = new GameConnectProt.get_bulletin_R();
			// The count comes from a single byte, so it stays in 0–255 and the allocation is
			// bounded without a pre-check. Each string length is still checked.
			Res.num = GameConnectUtil.d_byte2byte(pDat, off, size);
			off = off + sizeof(byte);
			Res.make_bulletin_array(Res.num);
			for (int i=0;i<Res.num;i++)
			{
				wkval = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
				if (0 < wkval)
				{
					if (!isWithinData(pDat, off, wkval, 1))
					{
						return null;
					}
					Res.bulletin_array[i] = GameConnectUtil.mekeString(pDat, off, wkval);
					off = off + wkval;
				}
			}
			// time follows the last string, so its position depends on every length read above.
			Res.time = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			success = true;
		}
		finally
		{
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

	/// ログインボーナス取得要求
	public static int gameConnect_login_bonus_Request(byte[] pDat, int off, int size, GameConnect.GssProtocolBase _c)
	{
		GameConnectProt.login_bonus_Q c = (GameConnectProt.login_bonus_Q)_c;
		off = off + GameConnectUtil.e_int2byte(pDat, off, size, c.user_id);
		off = off + GameConnectUtil.e_string2byte(pDat, off, size, c.ticket_id);
		c = null;
		_c = null;
		return off;
	}

	/// ログインボーナス取得応答
	public static GameConnect.GssProtocolBase gameConnect_login_bonus_Response(byte[] pDat, int off, int size)
	{
		bool success = false;
		GameConnectProt.login_bonus_R Res = null;
		try
		{
			Res = new GameConnectProt.login_bonus_R();
			// The header is a 1-byte flag, a 16-bit continuation count and a 32-bit total: 7 bytes
			// before c_num.
			Res.flag = GameConnectUtil.d_byte2byte(pDat, off, size);
			off = off + sizeof(byte);
			Res.continuation_num = GameConnectUtil.d_byte2short(pDat, off, size);
			off = off + sizeof(Int16);
			Res.total_num = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			Res.c_num = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			// The unit is two ints because two parallel int arrays of c_num entries follow, ids
			// then amounts. One check covers both loops. Example: c_num 3 needs 24 bytes after the
			// count.
			if (!isWithinData(pDat, off, Res.c_num, sizeof(Int32) * 2))
			{
				return null;
			}
			Res.make_c_app_id_array(Res.c_num);
			// c_app_id_array[i] and c_app_num_array[i] pair up by index. All ids are read before
			// any amounts.
			for (int i=0;i<Res.c_num;i++)
			{
				Res.c_app_id_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
			}
			Res.make_c_app_num_array(Res.c_num);
			for (int i=0;i<Res.c_num;i++)
			{
				Res.c_app_num_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
			}
			Res.next_t_num = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			// Same two-array check for the next_t block, taken after the c block has moved off.
			if (!isWithinData(pDat, off, Res.next_t_num, sizeof(Int32) * 2))
			{
				return null;
			}
			Res.make_next_t_appid_array(Res.next_t_num);
			for (int i=0;i<Res.next_t_num;i++)
			{
				Res.next_t_appid_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
			}
			Res.make_next_t_num_array(Res.next_t_num);
			for (int i=0;i<Res.next_t_num;i++)
			{
				Res.next_t_num_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
			}
			// A single unchecked int sits between the next_t arrays and the get_t count.
			Res.next_t_login_num = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			Res.get_t_num = GameConnectUtil.d_byte2int(pDat, off, size);
			off = off + sizeof(Int32);
			// The final block has the same paired layout. The method ends after get_t_num_array
			// with no trailing field.
			if (!isWithinData(pDat, off, Res.get_t_num, sizeof(Int32) * 2))
			{
				return null;
			}
			Res.make_get_t_appid_aray(Res.get_t_num);
			for (int i=0;i<Res.get_t_num;i++)
			{
				Res.get_t_appid_aray[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
			}
			Res.make_get_t_num_array(Res.get_t_num);
			for (int i=0;i<Res.get_t_num;i++)
			{
				Res.get_t_num_array[i] = GameConnectUtil.d_byte2int(pDat, off, size);
				off = off + sizeof(Int32);
			}
			success = true;
		}
		finally
		{
			if (!success)
			{
				Res = null;
			}
		}
		return Res;
	}

/// プレイヤー保存情報
public class player_save_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// The constructor fills this with one instance. The wire format is not handled in this file.
	/// </summary>
	public GameConnectProt.player_info_data[] player_data;
	/// <summary>
	/// Each *_num field sits beside the array it sizes. These arrays stay null until the matching
	/// make_* method is called with a count.
	/// </summary>
	public Int16 unit_num;
	public GameConnectProt.unit_save_data[] unit_save_array;
	public Int16 ship_num;
	public GameConnectProt.battle_ship_save_data[] battle_ship_save_array;
	public Int16 character_num;
	public GameConnectProt.character_save_data[] character_save_array;
	public Int16 option_part_num;
	public GameConnectProt.option_part_save_data[] option_part_save_array;
	/// <summary>
	/// The item count is a single byte. item_save_app_id_array and item_save_array are parallel and
	/// are created by separate calls with the same count.
	/// </summary>
	public byte item_save_num;
	public Int32[] item_save_app_id_array;
	public Int16[] item_save_array;
	public GameConnectProt.force_save_data[] force_data;

	/// <summary>
	/// Only player_data (1 entry) and force_data (3 entries) are allocated here, each slot holding
	/// a fresh instance. The other arrays remain null.
	/// </summary>
	public player_save_data() : base(GAMECONNECT_CMDID.GAMECONNECT_PLAYER_SAVE_DATA_STRUCT)
	{
		make_player_data(1);
		make_force_data(3);
	}

	/// <summary>
	/// Replaces any existing array, discarding its contents. A count of 0 gives an empty array, and
	/// a negative count throws OverflowException from the array allocation. Each slot gets a new
	/// instance so callers can set fields directly.
	/// </summary>
	public void make_player_data(int count)
	{
		player_data = new GameConnectProt.player_info_data[count];
		for(int i=0;i<count;i++ )
		{
			player_data[i] = new GameConnectProt.player_info_data();
		}
	}
	public void make_unit_save_array(int count)
	{
		unit_save_array = new GameConnectProt.unit_save_data[count];
		for(int i=0;i<count;i++ )
		{
			unit_save_array[i] = new GameConnectProt.unit_save_data();
		}
	}
	public void make_battle_ship_save_array(int count)
	{
		battle_ship_save_array = new GameConnectProt.battle_ship_save_data[count];
		for(int i=0;i<count;i++ )
		{
			battle_ship_save_array[i] = new GameConnectProt.battle_ship_save_data();
		}
	}
	public void make_character_save_array(int count)
	{
		character_save_array = new GameConnectProt.character_save_data[count];
		for(int i=0;i<count;i++ )
		{
			character_save_array[i] = new GameConnectProt.character_save_data();
		}
	}
	public void make_option_part_save_array(int count)
	{
		option_part_save_array = new GameConnectProt.option_part_save_data[count];
		for(int i=0;i<count;i++ )
		{
			option_part_save_array[i] = new GameConnectProt.option_part_save_data();
		}
	}
	public void make_item_save_app_id_array(int count)
	{
		// A plain value array, zero-filled, with no objects to create.
		item_save_app_id_array = new Int32[count];
	}
	public void make_item_save_array(int count)
	{
		item_save_array = new Int16[count];
	}
	/// <summary>
	/// The constructor calls this with 3. Calling it again replaces all three records.
	/// </summary>
	public void make_force_data(int count)
	{
		force_data = new GameConnectProt.force_save_data[count];
		for(int i=0;i<count;i++ )
		{
			force_data[i] = new GameConnectProt.force_save_data();
		}
	}
}

/// ユニット保存情報
public class unit_save_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// The field order mirrors the ship record: id, level, lasting, exp, level_cap, then new,
	/// develop and lock flags, then status.
	/// </summary>
	public string user_item_id;
	public Int32 unit_id;
	public Int16 unit_level;
	public byte unit_lasting;
	public Int32 unit_exp;
	public byte level_cap;
	public byte new_flag;
	public byte develop_flag;
	public byte lock_flag;
	public Int16 status;

	/// <summary>
	/// The command id passed to the base constructor marks which record kind this object is.
	/// </summary>
	public unit_save_data() : base(GAMECONNECT_CMDID.GAMECONNECT_UNIT_SAVE_DATA_STRUCT)
	{
	}
}

/// 戦艦保存情報
public class battle_ship_save_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// The field order matches the per-ship block written by
	/// gameConnect_strengthening_ship_Request.
	/// </summary>
	public string user_item_id;
	public Int32 battle_ship_id;
	public Int16 battle_ship_level;
	public byte battle_ship_lasting;
	public Int32 battle_ship_exp;
	public byte level_cap;
	public byte new_flag;
	public byte develop_flag;
	public byte lock_flag;
	public Int16 status;

	public battle_ship_save_data() : base(GAMECONNECT_CMDID.GAMECONNECT_BATTLE_SHIP_SAVE_DATA_STRUCT)
	{
	}
}

/// キャラクタ保存情報
public class character_save_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// The field order matches the per-character block in
	/// gameConnect_strengthening_character_Request, which has no develop_flag.
	/// </summary>
	public string user_item_id;
	public Int32 character_id;
	public Int16 character_level;
	public byte character_lasting;
	public Int32 character_exp;
	public byte level_cap;
	public byte new_flag;
	public byte lock_flag;
	public Int16 status;

	public character_save_data() : base(GAMECONNECT_CMDID.GAMECONNECT_CHARACTER_SAVE_DATA_STRUCT)
	{
	}
}

/// オプションパーツ保存情報
public class option_part_save_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// There are no level or exp fields, unlike the unit, ship and character records.
	/// </summary>
	public string user_item_id;
	public Int32 option_part_id;
	public byte option_part_lasting;
	public byte new_flag;
	public Int16 status;

	public option_part_save_data() : base(GAMECONNECT_CMDID.GAMECONNECT_OPTION_PART_SAVE_DATA_STRUCT)
	{
	}
}

/// アイテム保存情報
public class item_save_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// A count and an id plus one flag byte. There is no user_item_id string here.
	/// </summary>
	public Int32 num;
	public Int32 item_id;
	public byte new_flag;

	public item_save_data() : base(GAMECONNECT_CMDID.GAMECONNECT_ITEM_SAVE_DATA_STRUCT)
	{
	}
}

/// 陣形保存情報
public class force_save_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// These arrays are sized by the constructor, but their string elements start null until
	/// assigned.
	/// </summary>
	public string[] unit_user_item_ids;
	public string[] character_user_item_ids;
	public string[] option_part_user_item_ids;
	public string ship_user_item_id;
	public string ship_character_user_item_id;
	public string ship_option_part_user_item_id;
	public string leader_id;
	public string leader_character_id;
	public string leader_option_part;
	public byte force_index;
	public string force_id;

	/// <summary>
	/// The sizes 6, 15 and 6 equal the fixed unit, character and option-part counts read by
	/// gameConnect_get_player_information_Response.
	/// </summary>
	public force_save_data() : base(GAMECONNECT_CMDID.GAMECONNECT_FORCE_SAVE_DATA_STRUCT)
	{
		make_unit_user_item_ids(6);
		make_character_user_item_ids(15);
		make_option_part_user_item_ids(6);
	}

	/// <summary>
	/// Each make_* call replaces the array with a new one of null strings.
	/// </summary>
	public void make_unit_user_item_ids(int count)
	{
		unit_user_item_ids = new string[count];
	}
	public void make_character_user_item_ids(int count)
	{
		character_user_item_ids = new string[count];
	}
	public void make_option_part_user_item_ids(int count)
	{
		option_part_user_item_ids = new string[count];
	}
}

/// ステージ情報保存情報
public class stage_save_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// A stage id string paired with one flag byte.
	/// </summary>
	public string stage_id;
	public byte stage_free_flag;

	public stage_save_data() : base(GAMECONNECT_CMDID.GAMECONNECT_STAGE_SAVE_DATA_STRUCT)
	{
	}
}

/// プレイヤー情報
public class player_info_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// A flat record with no arrays, so the constructor allocates nothing and the strings start
	/// null.
	/// </summary>
	public Int32 player_id;
	public string player_name;
	public Int16 bases_level;
	public Int32 bases_exp;
	public Int32 bases_next_exp;
	public Int16 action_en;
	public Int32 capital;
	public Int32 money;
	public Int16 colosseum_ticket;
	public Int16 free_ticket;
	public Int16 gold_ticket;
	public Int16 design_num;
	public Int32 guild_id;
	public Int32 colosseum_level;
	public Int32 colosseum_exp;
	public Int32 colosseum_win;
	public byte gj_point;
	public string en_end_time;
	public Int16 free_fm_ticket;
	public Int16 paid_fm_ticket;
	public Int16 background_id;
	public Int32 operator_id;
	public string operator_item_id;
	public Int16 platinum_ticket;

	public player_info_data() : base(GAMECONNECT_CMDID.GAMECONNECT_PLAYER_INFO_DATA_STRUCT)
	{
	}
}

/// プレゼント情報
public class present_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// A single record whose text fields (id, time, text) start null.
	/// </summary>
	public string id;
	public byte type;
	public Int32 card_id;
	public Int16 lv;
	public Int32 exp;
	public Int32 value;
	public string time;
	public string text;
	public byte level_cap;

	public present_data() : base(GAMECONNECT_CMDID.GAMECONNECT_PRESENT_DATA_STRUCT)
	{
	}
}

/// マッチアップ可能ユーザー情報
public class matchup_user_info : GameConnect.GssProtocolBase
{
	/// <summary>
	/// level, user_id and attack are 32-bit, while unit_num is one byte.
	/// </summary>
	public Int32 level;
	public Int32 user_id;
	public string name;
	public Int32 attack;
	public byte unit_num;
	public Int32 leader_id;

	public matchup_user_info() : base(GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_USER_INFO_STRUCT)
	{
	}
}

/// ユニットベースパラメータ
public class unit_base_param : GameConnect.GssProtocolBase
{
	/// <summary>
	/// Field widths differ from ship_base_param: weapon_effect is Int32 and cost is a byte here,
	/// but Int16 in the ship record.
	/// </summary>
	public Int32 appli_item_id;
	public byte series;
	public string name;
	public Int32 disposal_price;
	public byte rarity;
	public byte lasting;
	public string weapon_name;
	public Int16 weapon_range;
	public Int16 weapon_category;
	public Int32 weapon_effect;
	public Int16 weapon_hit;
	public byte wake;
	public Int32 hp;
	public Int16 weapon_power;
	public Int16 defense;
	public Int16 response;
	public byte speed;
	public byte cost;
	public byte rightness;
	public Int32 ability1;
	public Int32 ability2;
	public Int32 ability3;
	public Int32 ability4;
	public Int32 ability5;
	public byte size;
	public Int32 reference_id;
	public Int32 suicide_id;
	public Int16 crash_effect;

	public unit_base_param() : base(GAMECONNECT_CMDID.GAMECONNECT_UNIT_BASE_PARAM_STRUCT)
	{
	}
}

/// 戦艦ベースパラメータ
public class ship_base_param : GameConnect.GssProtocolBase
{
	public Int32 appli_item_id;
	public byte series;
	public string name;
	public Int32 disposal_price;
	public byte rarity;
	public byte lasting;
	public string weapon_name;
	public Int16 weapon_range;
	public Int16 weapon_category;
	/// <summary>
	/// This is Int16, unlike the Int32 weapon_effect in unit_base_param.
	/// </summary>
	public Int16 weapon_effect;
	public Int16 weapon_hit;
	public byte wake;
	public Int32 hp;
	public Int16 weapon_power;
	public Int16 defense;
	public Int16 response;
	public byte speed;
	/// <summary>
	/// cost is 16-bit here and is followed by deployment, which unit_base_param lacks.
	/// </summary>
	public Int16 cost;
	public byte deployment;
	public byte rightness;
	public Int32 ability1;
	public Int32 ability2;
	public Int32 ability3;
	/// <summary>
	/// Three level and id pairs follow, each a byte level and a 32-bit id.
	/// </summary>
	public byte develop_lv1;
	public Int32 develop_id1;
	public byte develop_lv2;
	public Int32 develop_id2;
	public byte develop_lv3;
	public Int32 develop_id3;
	public byte size;
	public Int32 reference_id;
	public Int32 suicide_id;
	public Int16 crash_effect;
	public byte subcrew_num;
	public byte leader_num;
	public byte leader_sub_seat;

	public ship_base_param() : base(GAMECONNECT_CMDID.GAMECONNECT_SHIP_BASE_PARAM_STRUCT)
	{
	}
}

/// キャラクタベースパラメータ
public class character_base_param : GameConnect.GssProtocolBase
{
	/// <summary>
	/// This record has no weapon block. The three power fields replace it, and growth_type,
	/// growth_rate and wake_growth add per-level data.
	/// </summary>
	public Int32 appli_item_id;
	public byte series;
	public string name;
	public Int32 disposal_price;
	public byte rarity;
	public byte lasting;
	public Int16 short_power;
	public Int16 middle_power;
	public Int16 long_power;
	public Int16 defense;
	public Int16 response;
	public byte wake;
	public byte cost;
	public byte growth_type;
	public byte growth_rate;
	public byte wake_growth;
	public Int16 skill;
	public Int16 subskill;
	public byte sub_cost;

	public character_base_param() : base(GAMECONNECT_CMDID.GAMECONNECT_CHARACTER_BASE_PARAM_STRUCT)
	{
	}
}

/// ステージ情報ベースパラメータ
public class stage_info_base_param : GameConnect.GssProtocolBase
{
	/// <summary>
	/// Three string ids and a name come before the numeric fields.
	/// </summary>
	public string id;
	public string name;
	public string free_stage_id1;
	public string free_stage_id2;
	public Int16 en;
	public byte location;
	public Int32 exp;
	public Int32 capital;
	public byte type;
	public Int16 level;
	/// <summary>
	/// remuneration_num is one byte. remuneration_array stays null until make_remuneration_array is
	/// called.
	/// </summary>
	public byte remuneration_num;
	public Int32[] remuneration_array;

	public stage_info_base_param() : base(GAMECONNECT_CMDID.GAMECONNECT_STAGE_INFO_BASE_PARAM_STRUCT)
	{
	}
	/// <summary>
	/// Replaces the array with count zeroed entries. A negative count throws OverflowException.
	/// </summary>
	public void make_remuneration_array(int count)
	{
		remuneration_array = new Int32[count];
	}
}

/// オプションパーツ基礎パラメータ
public class option_part_base_param : GameConnect.GssProtocolBase
{
	/// <summary>
	/// This shares appli_item_id, name, description, trade_flag and disposal_price with
	/// item_base_param, and adds the last three fields.
	/// </summary>
	public Int32 appli_item_id;
	public string name;
	public string description;
	public byte trade_flag;
	public Int32 disposal_price;
	public byte destruction;
	public Int32 exp;
	public byte limitbreak;

	public option_part_base_param() : base(GAMECONNECT_CMDID.GAMECONNECT_OPTION_PART_BASE_PARAM_STRUCT)
	{
	}
}

/// アイテム基礎パラメータ
public class item_base_param : GameConnect.GssProtocolBase
{
	/// <summary>
	/// The same leading five fields as option_part_base_param, without the extras.
	/// </summary>
	public Int32 appli_item_id;
	public string name;
	public string description;
	public byte trade_flag;
	public Int32 disposal_price;

	public item_base_param() : base(GAMECONNECT_CMDID.GAMECONNECT_ITEM_BASE_PARAM_STRUCT)
	{
	}
}

/// 設計ベースパラメータ
public class design_base_param : GameConnect.GssProtocolBase
{
	/// <summary>
	/// Two unit ids and their byte levels, plus design_unit_id, make up one design entry.
	/// </summary>
	public Int32 id;
	public Int32 unit_id_1;
	public Int32 unit_id_2;
	public Int32 design_unit_id;
	public byte unit_lv_1;
	public byte unit_lv_2;
	public byte design_num;

	public design_base_param() : base(GAMECONNECT_CMDID.GAMECONNECT_DESIGN_BASE_PARAM_STRUCT)
	{
	}
}

/// ボスレイド
public class raid_boss_data : GameConnect.GssProtocolBase
{
	/// <summary>
	/// The record holds only a 32-bit id.
	/// </summary>
	public Int32 id;

	public raid_boss_data() : base(GAMECONNECT_CMDID.GAMECONNECT_RAID_BOSS_DATA_STRUCT)
	{
	}
}

/// フレンド時のプレイヤー情報
public class friend_info : GameConnect.GssProtocolBase
{
	/// <summary>
	/// Three string fields (name, login_time, board_url) start null, and the rest are numeric.
	/// </summary>
	public Int32 user_id;
	public string name;
	public Int16 level;
	public Int32 class_level;
	public byte friend_num;
	public byte friend_max;
	public Int32 leader_id;
	public string login_time;
	public byte has_board_update;
	public string board_url;
	public byte gj_info;

	public friend_info() : base(GAMECONNECT_CMDID.GAMECONNECT_FRIEND_INFO_STRUCT)
	{
	}
}

/// マッチアップ可能ユーザー編成情報
public partial class matchup_force_info : GameConnect.GssProtocolBase
{
	/// <summary>
	/// These five ship fields are single 32-bit values, not arrays.
	/// </summary>
	public Int32 ship_id;
	public Int32 ship_level;
	public Int32 ship_character_id_array;
	public Int32 ship_character_exp_array;
	public Int32 ship_option_part_id;
	/// <summary>
	/// The unit arrays are sized 6 and the character arrays 15 by the constructor, matching the
	/// counts used by the player information response.
	/// </summary>
	public Int32[] unit_id_array;
	public Int16[] unit_level_array;
	public Int32[] unit_option_part_id_array;
	public Int32[] character_id_array;
	public Int16[] character_exp_array;

	/// <summary>
	/// The constructor allocates all five arrays as zero-filled value arrays.
	/// </summary>
	public matchup_force_info() : base(GAMECONNECT_CMDID.GAMECONNECT_MATCHUP_FORCE_INFO_STRUCT)
	{
		make_unit_id_array(6);
		make_unit_level_array(6);
		make_unit_option_part_id_array(6);
		make_character_id_array(15);
		make_character_exp_array(15);
	}
	/// <summary>
	/// Replaces the array. Callers that change the count must keep the parallel unit arrays the
	/// same length.
	/// </summary>
	public void make_unit_id_array(int count)
	{
		unit_id_array = new Int32[count];
	}
	public void make_unit_level_array(int count)
	{
		unit_level_array = new Int16[count];
	}
}
}
}
