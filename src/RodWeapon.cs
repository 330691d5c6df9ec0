/*
 * Creates one RodWeaponObject per attack and binds each one's fireAnimCallBack to its fire
 * animation. The objects are linked here but not added to the manager. The call returns the
 * fire-lock mask for their count.
 */
using System.Collections.Generic;

/// <summary>ロッド（種別12）：発射アニメの "attack" で目標に当てる</summary>
public class RodWeapon : WeaponInterface
{
	public static RodWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		RodWeapon obj = new RodWeapon();
		obj.init(unit, data, p);
		return obj;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit target)
	{
		List<BattleObject> list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			RodWeaponObject obj = RodWeaponObject.createObject(manager, m_unit, m_data, target, m_addParam);
			list.Add(obj);
			m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), new SpriteAnimePlayer.userFuncCallback(obj.fireAnimCallBack), this, true, true, false);
		}
		linkObjects(ref list);
		return fireLockMask(list.Count);
	}
}
