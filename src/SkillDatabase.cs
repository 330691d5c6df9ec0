/// <summary>
/// スキルの名前と説明の表（DATA_BASE_PATH の skill.bytes：id,name,text）. パックに無ければ読まない
/// </summary>
public class SkillDatabase
{
	/// <summary>
	/// Null until createDataBase reads the file, and still null when the load returns nothing.
	/// </summary>
	public static CSVReader2 m_database = null;

	public static void createDataBase()
	{
		byte[] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "skill.bytes");
		if (data == null)
		{
			return;
		}
		m_database = new CSVReader2();
		// Columns are parsed as int, string, string.
		m_database.createItem(data, CSVReader2.func_int, CSVReader2.func_string, CSVReader2.func_string);
	}
}
