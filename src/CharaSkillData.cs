/// <summary>
/// キャラ固有スキルの名前と説明：charaSkill[スキルID, 0] が名前、[スキルID, 1] が説明。
/// DATA_BASE_PATH の chara_skill.bytes（id,name,text）から初めて使う時に読む。表に無いIDは空文字
/// </summary>
public class CharaSkillData
{
	public static string[,] charaSkill = load();

	/// <summary>
	/// Runs from the static field initializer the first time CharaSkillData is touched, so
	/// CharacterSkill.m_skillList must already be filled by then.
	/// </summary>
	static string[,] load()
	{
		// The row count is the largest ID seen in the skill list and in the CSV, plus one. For
		// example, a skill ID of 120 and a CSV ID of 130 give 131 rows.
		int num = 0;
		for (int i = 0; i < CharacterSkill.m_skillList.Count; i++)
		{
			num = System.Math.Max(num, CharacterSkill.m_skillList[i].id + 1);
		}
		CSVReader2 csv = null;
		byte[] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "chara_skill.bytes");
		if (data != null)
		{
			csv = new CSVReader2();
			csv.createItem(data, CSVReader2.func_int, CSVReader2.func_string, CSVReader2.func_string);
			for (int i = 0; i < csv.getItemArrayNum(); i++)
			{
				num = System.Math.Max(num, csv.getItem<int>(i, 0) + 1);
			}
		}
		// Every cell starts as an empty string, so IDs with no CSV row read as empty.
		string[,] table = new string[num, 2];
		for (int i = 0; i < num; i++)
		{
			table[i, 0] = string.Empty;
			table[i, 1] = string.Empty;
		}
		// CSV rows overwrite the cells in file order, so a later row with the same ID wins.
		for (int i = 0; csv != null && i < csv.getItemArrayNum(); i++)
		{
			table[csv.getItem<int>(i, 0), 0] = csv.getItem<string>(i, 1);
			table[csv.getItem<int>(i, 0), 1] = csv.getItem<string>(i, 2);
		}
		return table;
	}
}
