/// <summary>
/// レイドボスの能力の表（DATA_BASE_PATH の raidboss_status.bytes：id,hp,attack,defense）. パックに無ければ読まない
/// </summary>
public class RaidBossStatusDatabase
{
	public static CSVReader2 m_database = null;

	public static void createDatabase()
	{
		byte[] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "raidboss_status.bytes");
		// A missing file returns before m_database is assigned, so it stays null or keeps the
		// table from an earlier successful call.
		if (data == null)
		{
			return;
		}
		m_database = new CSVReader2();
		m_database.createItem(data, CSVReader2.func_int, CSVReader2.func_int, CSVReader2.func_int, CSVReader2.func_int);
	}
}
