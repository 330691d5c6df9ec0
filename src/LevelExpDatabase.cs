/// <summary>
/// カードのレベルの表（DATA_BASE_PATH の level_exp.bytes：レベル,そのレベルになる累計EXP）. パックに無ければ読まない
/// </summary>
public class LevelExpDatabase
{
	public static CSVReader2 m_database = null;

	public static void createDataBase()
	{
		byte[] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "level_exp.bytes");
		if (data == null)
		{
			return;
		}
		m_database = new CSVReader2();
		m_database.createItem(data, CSVReader2.func_short, CSVReader2.func_int);
	}

	/// <summary>
	/// 次のレベルの EXP. 表が無い・次のレベルが表に無いときは 0
	/// </summary>
	public static int getNextExp(short level)
	{
		int index = m_database == null ? -1 : m_database.searchItemIndex(0, (short)(level + 1), (a, b) => (short)a == (short)b);
		return(index < 0 ? 0 : m_database.getItem<int>(index, 1));
	}

	/// <summary>
	/// exp で届くレベル : level から limit (レベル上限) まで、次のレベルの EXP に届くだけ上げる
	/// </summary>
	public static short getLevel(short level, int exp, short limit)
	{
		while (level < limit && getNextExp(level) > 0 && exp >= getNextExp(level))
		{
			level++;
		}
		return(level);
	}
}
