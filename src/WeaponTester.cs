/*
 * Standard shot weapon. For each due attack position it creates a LandingBulletObject aimed at the
 * target and plays the fire animation at that point. It then links the bullets, adds them to the
 * manager and returns fireLockMask for their count.
 */
using System.Collections.Generic;

/// <summary>通常射撃（種別2）：攻撃位置から目標へ追尾する弾を撃つ</summary>
public class WeaponTester : WeaponInterface
{
	public static WeaponTester createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		WeaponTester obj = new WeaponTester();
		obj.init(unit, data, p);
		return obj;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit target)
	{
		List<BattleObject> list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			// The hit-target list is a closure over this one target.
			list.Add(LandingBulletObject.createObject(manager, m_unit, target, m_data, getFireInfo(i), () => new BattleUnit[] { target }, m_addParam));
			m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), null, this, false, false);
		}
		linkObjects(ref list);
		addObjects(manager, ref list);
		return fireLockMask(list.Count);
	}
}
