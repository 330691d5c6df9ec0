/*
 * Spawns funnel projectiles for one attack: all at the given target, or, when created with all
 * set, spread at random over living enemies inside the unit's attack area. Each funnel in a burst
 * waits WAIT_STEP frames longer than the one before it, and one fire animation is queued per
 * attack.
 */
using System.Collections.Generic;

/// <summary>
/// ファンネル（種別6,28）：hit_num 基を少しずつ遅らせて目標に出す。
/// 種別28（all）は speed 倍の数を射程内の敵に散らす
/// </summary>
public class FunnelWeapon : WeaponInterface
{
	const float WAIT_STEP = 8f;
	bool m_all = false;

	public static FunnelWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p, bool all)
	{
		FunnelWeapon obj = new FunnelWeapon();
		obj.init(unit, data, p);
		obj.m_all = all;
		return obj;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit target)
	{
		List<BattleUnit> targets = new List<BattleUnit>();
		if (m_all)
		{
			List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.getArmy());
			for (int i = 0; i < units.Count; i++)
			{
				if (units[i].isAlive() && unitToUnitLength(m_unit, units[i]) <= m_unit.getAttackArea())
				{
					targets.Add(units[i]);
				}
			}
		}
		// With no enemy in range, or when not in all mode, every funnel goes to the passed target.
		if (targets.Count == 0)
		{
			targets.Add(target);
		}
		// Example: in all mode, hit_num 3 and speed 2 give 6 funnels per attack, with waits of 0,
		// 8, 16, 24, 32 and 40.
		int num = m_data.param.hit_num * (m_all ? (int)m_data.param.speed : 1);
		List<BattleObject> list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			for (int j = 0; j < num; j++)
			{
				BattleUnit t = m_all ? targets[GameParameter.getRandum(targets.Count)] : target;
				list.Add(FunnelObject.createObject(manager, m_unit, t, m_data, getFireInfo(i), 1f, j * WAIT_STEP, m_addParam));
			}
			m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), null, this, false, false);
		}
		addObjects(manager, ref list);
		// The lock mask is computed from the number of funnels actually spawned.
		return fireLockMask(list.Count);
	}
}
