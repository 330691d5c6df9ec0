/// <summary>武器持ち替え枠のデータベース（戦闘ごとに作り直す）。枠の行データは無く、WeaponHolder.createObjectDummey が単一武器の枠を作る</summary>
public class WeaponHolderDataBase
{
	static WeaponHolderDataBase m_instance = null;

	public static void createInstance()
	{
		// Creates an instance only when none exists; deleteInstance clears it, so the next call
		// makes a fresh one.
		if (m_instance == null)
		{
			m_instance = new WeaponHolderDataBase();
		}
	}

	public static void deleteInstance()
	{
		m_instance = null;
	}
}
