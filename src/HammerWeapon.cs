/*
 * Makes one HammerObject per attack count when the attack fires and keeps them in a list. It draws
 * a chain line from the unit to each live hammer in two passes, behind or in front according to
 * each hammer's isFirst.
 */
using System.Collections.Generic;

/// <summary>ハンマー（種別7）：HammerObject を投げて戻す。鎖は drawFirst（奥）/ drawNormal（手前）でユニットから描く</summary>
public class HammerWeapon : WeaponInterface
{
	List<HammerObject> m_hammers = new List<HammerObject>();

	public static HammerWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		HammerWeapon obj = new HammerWeapon();
		obj.init(unit, data, p);
		return obj;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit target)
	{
		List<BattleObject> list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			HammerObject obj = HammerObject.createObject(manager, m_unit, m_data, target, getFireInfo(i), m_addParam);
			m_hammers.Add(obj);
			list.Add(obj);
		}
		linkObjects(ref list);
		addObjects(manager, ref list);
		// Returns 3 when at least one hammer was made and 0 when attackNum is zero.
		return list.Count > 0 ? 3 : 0;
	}

	public void drawFirst()
	{
		drawChain(true);
	}

	public void drawNormal()
	{
		drawChain(false);
	}

	void drawChain(bool first)
	{
		// Ended hammers are removed first, so their chains are no longer drawn.
		m_hammers.RemoveAll(h => h.isEnd());
		for (int i = 0; i < m_hammers.Count; i++)
		{
			if (m_hammers[i].isFirst() != first)
			{
				continue;
			}
			ValteRio2DManager.drawLine(m_unit.draw_obj.m_pos.x, m_unit.draw_obj.m_pos.y, m_hammers[i].m_pos.x, m_hammers[i].m_pos.y, 0.5f, 3, 0.6f, 0.6f, 0.6f, 1f);
		}
	}
}
