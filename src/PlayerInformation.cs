/*
 * Holds one player's profile data, filled field by field from a get_player_information_R network
 * response by createObject.
 */
using PrilaLio;
using UnityEngine;

public class PlayerInformation
{
	public int target_user_id;
	public int bases_level;
	public int colosseum_level;
	public int ms_num;
	public int ws_num;
	public short character_num;
	public int friend_num;
	public byte friend_max;
	public int colosseum_win;
	public int background_id;
	public int operator_id;
	public int[] unit_appli_item_ids;
	public int[] character_appli_item_ids;
	public int[] option_part_appli_item_ids;
	/// <summary>
	/// Levels are held as bytes, so each one is in the range 0 to 255.
	/// </summary>
	public byte[] unit_levels;
	public byte[] character_levels;
	public int ship_appli_item_id;
	public int ship_character_appli_item_id;
	public int ship_option_part_appli_item_id;
	public int ship_level;
	public int ship_character_level;
	public int gj_info;
	public string nick_name;


	/// <summary>
	/// d must be non-null, since every line reads from it. Each field is assigned directly with no
	/// check or conversion, so the values stay exactly as the response holds them.
	/// </summary>
	public static PlayerInformation createObject(GameConnectProt.get_player_information_R d)
	{
		PlayerInformation temp = new PlayerInformation();

		temp.target_user_id = d.target_user_id;
		temp.bases_level = d.bases_level;
		temp.colosseum_level = d.colosseum_level;
		temp.ms_num = d.ms_num;
		temp.ws_num = d.ws_num;
		temp.character_num = d.character_num;
		temp.friend_num = d.friend_num;
		temp.friend_max = d.friend_max;
		temp.colosseum_win = d.colosseum_win;
		temp.background_id = d.background_id;
		temp.operator_id = d.operator_id;
		temp.unit_appli_item_ids = d.unit_appli_item_ids;
		temp.character_appli_item_ids = d.character_appli_item_ids;
		temp.option_part_appli_item_ids = d.option_part_appli_item_ids;
		temp.unit_levels = d.unit_levels;
		temp.character_levels = d.character_levels;
		temp.ship_appli_item_id = d.ship_appli_item_id;
		temp.ship_character_appli_item_id = d.ship_character_appli_item_id;
		temp.ship_option_part_appli_item_id = d.ship_option_part_appli_item_id;
		temp.ship_level = d.ship_level;
		temp.ship_character_level = d.ship_character_level;
		temp.gj_info = d.gj_info;
		temp.nick_name  = d.nick_name;

		return temp;
	}

}
