/*
 * For each attack, creates a bullet with a random angle offset and the all flag, and plays the
 * fire animation at the 0-based attack position. It then links and registers the bullets and
 * returns the fire-lock mask for their count.
 */
using System.Collections.Generic;

/// <summary>散弾ライフル（種別32,33）：±SPREAD 度ばらけて直進し最寄りの敵に当たる。33（all）は貫通する</summary>
public class RandomHitRifle : WeaponInterface
{
	const int SPREAD = 15;
	bool m_all = false;

	public static RandomHitRifle createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p, bool all)
	{
		RandomHitRifle obj = new RandomHitRifle();
		obj.init(unit, data, p);
		obj.m_all = all;
		return obj;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit target)
	{
		List<BattleObject> list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			// With SPREAD 15 the call is getRandum(31) minus 15, so a result of 0 gives -15 and 30
			// gives +15.
			float offset = GameParameter.getRandum(SPREAD * 2 + 1) - SPREAD;
			list.Add(RandomHitBulletObject.createObject(manager, m_unit, target, m_data, getFireInfo(i), m_addParam, offset, m_all));
			m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), null, this, false, false);
		}
		linkObjects(ref list);
		addObjects(manager, ref list);
		return fireLockMask(list.Count);
	}
}
