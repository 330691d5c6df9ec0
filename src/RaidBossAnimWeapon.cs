/*
 * Attacks without a chosen target. Each update advances the animation data by one step. For every
 * attack that step reports, it plays a fire animation and rolls hit or miss separately against
 * each living enemy within range.
 */
using System.Collections.Generic;

/// <summary>
/// 討伐ボス演出武器（種別99）：目標を持たず、毎フレーム update で攻撃時間を進め、
/// 攻撃位置ごとに発射アニメを出して射程内の敵すべてに当てる
/// </summary>
public class RaidBossAnimWeapon : WeaponInterface
{
	public static RaidBossAnimWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		RaidBossAnimWeapon obj = new RaidBossAnimWeapon();
		obj.init(unit, data, p);
		return obj;
	}

	public override void update()
	{
		m_data.update(1);
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			// Attack positions in the data are 1-based and the fire animation takes a 0-based
			// index, so position 1 becomes 0.
			m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), null, this, false, false);
			List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.getArmy());
			for (int j = 0; j < units.Count; j++)
			{
				if (!units[j].isAlive() || unitToUnitLength(m_unit, units[j]) > range())
				{
					continue;
				}
				DamageObject d = new DamageObject(m_unit, units[j], m_data.m_damagePar, m_addParam);
				if (BattleMath.isHit(m_unit, units[j], 1, m_addParam.lenType, m_addParam.element))
				{
					d.attackHitAction(units[j]);
				}
				else
				{
					d.attackMissAction(units[j]);
				}
			}
		}
	}
}
