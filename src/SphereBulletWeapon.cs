/*
 * For each attack, spawns one bullet per attack count of the animation data. Each bullet plays the
 * fire animation at its matching attack position. All bullets are registered with the manager
 * together, and the fire-lock mask for that many bullets is returned.
 */
using System.Collections.Generic;

/// <summary>貫通弾（種別27）：まっすぐ飛んで触れた敵それぞれに一度ずつ当たる</summary>
public class SphereBulletWeapon : WeaponInterface
{
	public static SphereBulletWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		SphereBulletWeapon obj = new SphereBulletWeapon();
		obj.init(unit, data, p);
		return obj;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit target)
	{
		List<BattleObject> list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			list.Add(SphereBulletObject.createObject(manager, m_unit, target, m_data, getFireInfo(i), m_addParam));
			// Attack positions are stored starting from 1, so one is subtracted to get the index
			// the unit expects.
			m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), null, this, false, false);
		}
		addObjects(manager, ref list);
		return fireLockMask(list.Count);
	}
}
