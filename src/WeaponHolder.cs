/*
 * Keeps a rotation of weapons for a battle unit. getNextWeapon picks m_weapons[m_index % count]
 * (null when empty), and resetIndex and resetTime rewind the rotation and its timing.
 * createObjectDummey returns a one-element list holding a single-weapon holder.
 */
using System.Collections.Generic;

/// <summary>武器の持ち替え枠：枠の武器を順に使う。createObjectDummey はユニットの武器一つの主武器枠だけを作る</summary>
public class WeaponHolder
{
	List<WeaponInterface> m_weapons = new List<WeaponInterface>();
	int m_index = 0;

	public static List<WeaponHolder> createObjectDummey(BattleUnit unit, UnitManager manager, int effectId)
	{
		WeaponHolder holder = new WeaponHolder();
		holder.m_weapons.Add(unit.createWeapon(effectId, manager, null));
		return new List<WeaponHolder>() { holder };
	}

	public WeaponInterface getNextWeapon()
	{
		if (m_weapons.Count == 0)
		{
			return null;
		}
		return m_weapons[m_index % m_weapons.Count];
	}

	/// <summary>枠の武器の攻撃時間を最初に戻す</summary>
	public void resetTime()
	{
		for (int i = 0; i < m_weapons.Count; i++)
		{
			m_weapons[i].nextReset(true);
		}
	}

	public void resetIndex()
	{
		m_index = 0;
	}
}
