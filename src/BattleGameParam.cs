/*
 * Holds battle modifier tables loaded from three CSV files: range-type matchups, a single terrain
 * row and rarity bonuses. loadDatas must run before the getters. Each loader replaces its static
 * table with the rows whose first column equals the given LOAD_TYPE. When a table or row is
 * missing, lookups fall back to no modifier: a multiplier of 1 and an addition of 0.
 */
using System.Collections.Generic;

/// <summary>
/// 戦闘の相性表：三すくみ（射程種別の相性）、地形適性、レアリティ補正。
/// 表は DATA_BASE_PATH の battle_three_way / battle_terrain / battle_rarity（先頭列が LOAD_TYPE）。
/// 表に無いものは補正なし（倍率1、加算0）
/// </summary>
public class BattleGameParam
{
	public enum LOAD_TYPE
	{
		NormalQuest,
		SPQuest,
		Raidboss,
		Gcolo,
	}

	/// <summary>ユニットの向き（アニメのシーケンス番号）</summary>
	public enum DirParam
	{
		DOWN,
		RIGHT,
		LEFT,
		UP,
	}

	public static void loadDatas(LOAD_TYPE type)
	{
		ThreeWayDeadlock.load((byte)type);
		TerrainReasonable.load((byte)type);
		RarityParam.load((byte)type);
	}

	/// <summary>三すくみ：攻撃側・防御側の射程種別（1近 2中 3遠、0は相性なし）での倍率</summary>
	public class ThreeWayDeadlock
	{
		static List<float[]> m_rows = new List<float[]>();	// 攻撃種別, 防御種別, 攻撃倍率, 命中倍率

		public static void load(byte type)
		{
			m_rows = readRows("battle_three_way.bytes", type, 4);
		}

		static float get(byte attack, byte defence, int column)
		{
			for (int i = 0; i < m_rows.Count; i++)
			{
				// The first matching row wins. An attack/defence pair that is not in the table
				// gives 1.0 for both attack and hit.
				if (m_rows[i][0] == attack && m_rows[i][1] == defence)
				{
					return m_rows[i][column];
				}
			}
			return 1.0f;
		}

		public static float getAttackParam(byte attack, byte defence)
		{
			return get(attack, defence, 2);
		}

		public static float getHitParam(byte attack, byte defence)
		{
			return get(attack, defence, 3);
		}
	}

	/// <summary>地形適性：適性あり（ATTACK～SPEED）と適性なし（D_～）の補正。SPEED は移動速度への加算</summary>
	public class TerrainReasonable
	{
		public enum DataType
		{
			ATTACK,
			DEFENCE,
			HIT,
			ABS,
			SPEED,
			D_ATTACK,
			D_DEFENCE,
			D_HIT,
			D_ABS,
			D_SPEED,
		}

		static float[] m_param = null;

		public static void load(byte type)
		{
			List<float[]> rows = readRows("battle_terrain.bytes", type, 10);
			// Only the first row for this type is kept. If there is no such row, getParam returns
			// the neutral defaults.
			m_param = rows.Count > 0 ? rows[0] : null;
		}

		public static float getParam(DataType type)
		{
			if (m_param == null)
			{
				// The speed entries are additions, so their neutral value is 0, not 1.
				return (type == DataType.SPEED || type == DataType.D_SPEED) ? 0.0f : 1.0f;
			}
			return m_param[(int)type];
		}
	}

	/// <summary>レアリティ補正：武器の射程種別とレアリティごとの射程倍率・攻撃速度倍率・移動速度加算（種別0は全種別）</summary>
	public class RarityParam
	{
		static List<float[]> m_rows = new List<float[]>();	// 射程種別, レアリティ, 射程倍率, 攻撃速度倍率, 移動速度加算

		public static void load(byte type)
		{
			m_rows = readRows("battle_rarity.bytes", type, 5);
		}

		static float get(short weaponType, byte rarity, int column, float def)
		{
			float[] any = null;
			for (int i = 0; i < m_rows.Count; i++)
			{
				if (m_rows[i][1] != rarity)
				{
					continue;
				}
				// An exact weapon-type row returns at once, while a type-0 row of the same rarity
				// is kept only as a fallback; the last such row seen is used. Example: with rows
				// (0,3,…) and (2,3,…), weapon 2 gets the type-2 row and weapon 1 gets the type-0
				// row.
				if (m_rows[i][0] == weaponType)
				{
					return m_rows[i][column];
				}
				if (m_rows[i][0] == 0)
				{
					any = m_rows[i];
				}
			}
			return any == null ? def : any[column];
		}

		public static float getMltRange(short weaponType, byte rarity)
		{
			return get(weaponType, rarity, 2, 1.0f);
		}

		public static float getMltAttackSpeed(short weaponType, byte rarity)
		{
			return get(weaponType, rarity, 3, 1.0f);
		}

		public static float getAddMoveSpeed(short weaponType, byte rarity)
		{
			return get(weaponType, rarity, 4, 0.0f);
		}
	}

	/// <summary>表の LOAD_TYPE が type の行を、先頭列を除いた num 列の数値で返す。表が無ければ空</summary>
	static List<float[]> readRows(string name, byte type, int num)
	{
		List<float[]> rows = new List<float[]>();
		byte[] data = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + name);
		if (data == null)
		{
			return rows;
		}
		// Column 0 is parsed as the byte LOAD_TYPE and the next num columns as floats. Cells
		// beyond those are never read.
		CSVReader2.createFunc[] func = new CSVReader2.createFunc[num + 1];
		func[0] = CSVReader2.func_byte;
		for (int i = 1; i <= num; i++)
		{
			func[i] = CSVReader2.func_float;
		}
		CSVReader2 csv = new CSVReader2();
		csv.createItem(data, func);
		for (int i = 0; i < csv.getItemArrayNum(); i++)
		{
			if (csv.getItem<byte>(i, 0) != type)
			{
				continue;
			}
			float[] row = new float[num];
			for (int j = 0; j < num; j++)
			{
				row[j] = csv.getItem<float>(i, j + 1);
			}
			rows.Add(row);
		}
		return rows;
	}
}
