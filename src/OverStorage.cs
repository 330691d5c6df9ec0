/*
 * Checks whether the player owns more MS, ships, characters or option parts than the matching
 * storage limit allows, and holds the two warning messages shown in that case.
 */
using UnityEngine;

/// <summary>
/// 倉庫あふれのチェック. MS・戦艦・キャラ・パーツの所持数が倉庫の数を超えていれば出撃できない
/// </summary>
public class OverStorage
{
	public static ValteRioFontSystem.ValteRioStringData[] comment_all = new ValteRioFontSystem.ValteRioStringData[]
	{
		ValteRioFontSystem.ValteRioStringData.createObject("倉庫已經超過上限。\n", 1, Color.white),
		ValteRioFontSystem.ValteRioStringData.createObject("請出售或整理ＭＳ、戰艦、角色、配件後再出擊。", 1, Color.yellow),
	};

	public static ValteRioFontSystem.ValteRioStringData[] comment_over_list = new ValteRioFontSystem.ValteRioStringData[]
	{
		ValteRioFontSystem.ValteRioStringData.createObject("倉庫已經超過上限。\n", 1, Color.white),
		ValteRioFontSystem.ValteRioStringData.createObject("請使用道具擴充倉庫、或出售多餘的項目。", 1, Color.yellow),
	};

	/// <summary>
	/// どれか一つでも倉庫を超えていれば true
	/// </summary>
	public static bool isAll()
	{
		UserData u = GlobalDatas.m_userdata;
		// A strict greater-than test, so 100 units with storage 100 is still allowed and 101 is
		// not.
		return u.m_units.Count > u.m_unit_storage
			|| u.m_ships.Count > u.m_ship_storage
			|| u.m_chars.Count > u.m_char_storage
			|| u.m_ops.Count > u.m_op_storage;
	}

	/// <summary>
	/// アイテム一覧で知らせるか（倉庫を広げる道具を使う画面なので、同じあふれを見る）
	/// </summary>
	public static bool isItem()
	{
		// Uses the same test as isAll, so both screens warn on exactly the same conditions.
		return isAll();
	}
}
