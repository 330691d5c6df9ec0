/// <summary>
/// キャラクターの成長タイプの表（DATA_BASE_PATH の growth_type.bytes：タイプ,レベルごとの成長率を"/"区切り）. パックに無ければ読まない
/// </summary>
public class CharacterGrowthTypeDatabase
{
	public static CSVReader2 m_database = null;

	public static void createDataBase()
	{
		byte[] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "growth_type.bytes");
		// When the file is missing, m_database keeps its previous value (null at first), so
		// readers must check it. Each row is a byte type followed by a float array.
		if (data == null)
		{
			return;
		}
		m_database = new CSVReader2();
		m_database.createItem(data, CSVReader2.func_byte, CSVReader2.func_float_array);
	}
}
