/*
 * Loads the sub-skill rows from sub_skill.bytes into m_subSkillList, and searchSkill looks them up
 * by ID with m_dummy as the fallback. A skill with an update_id is swapped for that skill when a
 * team member's ID / 100 equals update_chara / 100. getStaticUpdateSUbSkill checks a saved force
 * by offset through the user's save data. getUpdateSubSkillList checks each unit's main character
 * and its three sub characters.
 */
using System.Collections.Generic;

/// <summary>
/// キャラクターのサブスキル(副官スキル)
/// type 0:共通 1:MS専用 2:戦艦専用
/// update_id が0でなければ、update_chara と同じキャラ(ID/100が同じ)が同じ編成にいるとき update_id のスキルになる
/// </summary>
public class CharacterSubSkill
{
	public short id;
	public string name = string.Empty;
	public byte type;
	public short speed;
	public short critical;
	public short repair;				// 修理速度(%)
	public short repair_num;
	public short break_repair_num;
	public short chara_awake;
	public short chara_close_attack;
	public short chara_middle_attack;
	public short chara_far_attack;
	public short chara_abs;
	public short chara_def;
	public short update_id;
	public int update_chara;

	public static List<CharacterSubSkill> m_subSkillList = new List<CharacterSubSkill>();
	/// <summary>
	/// Every stat is 0 and the name is empty, so a failed lookup adds nothing.
	/// </summary>
	public static CharacterSubSkill m_dummy = new CharacterSubSkill();

	/// <summary>
	/// sub_skill.bytes(CSV)から読み込む ファイルが無いときは前のまま
	/// </summary>
	public static void createDataBase()
	{
		byte[] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "sub_skill.bytes");
		if(data == null) {
			return;
		}
		CSVReader2 csv = new CSVReader2();
		// The 16 column readers are in file order, and the getItem indexes below must match them.
		csv.createItem(data,
			CSVReader2.func_short, CSVReader2.func_string, CSVReader2.func_byte,
			CSVReader2.func_short, CSVReader2.func_short, CSVReader2.func_short, CSVReader2.func_short, CSVReader2.func_short,
			CSVReader2.func_short, CSVReader2.func_short, CSVReader2.func_short, CSVReader2.func_short, CSVReader2.func_short, CSVReader2.func_short,
			CSVReader2.func_short, CSVReader2.func_int);
		// A new list replaces the old one, so a reload drops the earlier entries instead of
		// merging with them.
		m_subSkillList = new List<CharacterSubSkill>();
		for(int i = 0; i < csv.getItemArrayNum(); ++i) {
			CharacterSubSkill skill = new CharacterSubSkill();
			skill.id = csv.getItem<short>(i, 0);
			skill.name = csv.getItem<string>(i, 1);
			skill.type = csv.getItem<byte>(i, 2);
			skill.speed = csv.getItem<short>(i, 3);
			skill.critical = csv.getItem<short>(i, 4);
			skill.repair = csv.getItem<short>(i, 5);
			skill.repair_num = csv.getItem<short>(i, 6);
			skill.break_repair_num = csv.getItem<short>(i, 7);
			skill.chara_awake = csv.getItem<short>(i, 8);
			skill.chara_close_attack = csv.getItem<short>(i, 9);
			skill.chara_middle_attack = csv.getItem<short>(i, 10);
			skill.chara_far_attack = csv.getItem<short>(i, 11);
			skill.chara_abs = csv.getItem<short>(i, 12);
			skill.chara_def = csv.getItem<short>(i, 13);
			skill.update_id = csv.getItem<short>(i, 14);
			skill.update_chara = csv.getItem<int>(i, 15);
			m_subSkillList.Add(skill);
		}
	}

	/// <summary>
	/// 見つからないときは何も上がらないダミー(ID 0)
	/// </summary>
	public static CharacterSubSkill searchSkill(short id)
	{
		// Find returns the first match, so among duplicate IDs the earliest row is used.
		CharacterSubSkill skill = m_subSkillList.Find(s => s.id == id);
		if(skill == null) {
			return(m_dummy);
		}
		return(skill);
	}

	/// <summary>
	/// 保存されている編成 offset から上位スキルを探す offset -1 は編成外なのでそのまま
	/// </summary>
	public static CharacterSubSkill getStaticUpdateSUbSkill(CharacterSubSkill skill, int offset)
	{
		// A negative offset or an update_id of 0 returns the skill unchanged.
		if(offset < 0 || skill.update_id == 0) {
			return(skill);
		}
		ForceInfo[] force = GlobalDatas.m_userdata.m_force[offset];
		for(int i = 0; i < force.Length; ++i) {
			CharData chara = GlobalDatas.m_userdata.searchItemIDCharaSaveData(force[i].CharNumber);
			// Characters match on ID / 100. For example, an update_chara of 40012300 matches any
			// card 400123xx. The replacement is looked up once and is not checked for a further
			// update.
			if(chara != null && chara.id / 100 == skill.update_chara / 100) {
				return(searchSkill(skill.update_id));
			}
		}
		return(skill);
	}

	/// <summary>
	/// 渡された編成メンバーから上位スキルを探す
	/// </summary>
	public static CharacterSubSkill getUpdateSubSkillList(CharacterSubSkill skill, MachineParameter[] units)
	{
		if(skill.update_id == 0) {
			return(skill);
		}
		for(int i = 0; i < units.Length; ++i) {
			// Collects the main character and all three sub characters of each unit.
			int[] ids = { units[i].m_chara.getID(), units[i].m_chara_sub1.getID(), units[i].m_chara_sub2.getID(), units[i].m_chara_sub3.getID() };
			for(int j = 0; j < ids.Length; ++j) {
				// An ID of 0 marks an empty seat and never matches.
				if(ids[j] != 0 && ids[j] / 100 == skill.update_chara / 100) {
					return(searchSkill(skill.update_id));
				}
			}
		}
		return(skill);
	}
}
