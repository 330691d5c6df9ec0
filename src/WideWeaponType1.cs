/*
 * Area weapons. attackAdd creates one WideWeaponObject per due attack position, holding the target
 * plus living enemies near it. It plays the fire animation and a bullet animation whose callback
 * is that object's fireAnimCallBack. Type2 and Type3 only widen m_wide, from 60 to 90 and 120.
 */
using System.Collections.Generic;
using ValteRio.Math;

/// <summary>範囲射撃（種別3,4,5）：目標と、目標から m_wide 以内の敵へ同時に当てる。当たりは弾アニメの "attack" で決まる</summary>
public class WideWeaponType1 : WeaponInterface
{
	protected float m_wide = 60f;

	public static WideWeaponType1 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		WideWeaponType1 obj = new WideWeaponType1();
		obj.init(unit, data, p);
		return obj;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit target)
	{
		List<BattleObject> list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			// Area targets are gathered anew for each attack position.
			WideWeaponObject obj = WideWeaponObject.createObject(manager, m_unit, m_data, getFireInfo(i), m_addParam, getAreaTargets(target));
			list.Add(obj);
			m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), null, this, true, true, false);
			m_unit.addFireAnim(m_data.m_bulletAnim, (short)(m_data.getAttackPos()[i] - 1), new SpriteAnimePlayer.userFuncCallback(obj.fireAnimCallBack), this, true, true, false);
		}
		linkObjects(ref list);
		// Unlike WeaponTester, the objects are linked but not added to the manager here.
		return fireLockMask(list.Count);
	}

	protected BattleUnit[] getAreaTargets(BattleUnit target)
	{
		List<BattleUnit> list = new List<BattleUnit>();
		list.Add(target);
		List<BattleUnit> targets = m_unit.m_manager.getTargets(m_unit.getArmy());
		for (int i = 0; i < targets.Count; i++)
		{
			// The target was added first and is skipped here so it appears once; dead units are
			// left out.
			if (targets[i] == target || !targets[i].isAlive())
			{
				continue;
			}
			// Distance runs from the target's center to the other unit's edge. For example, a unit
			// of size 20 whose center is 75 away is in range at m_wide 60, since 75 - 20 = 55.
			if (Vector2.lenght(targets[i].m_pos - target.m_pos) - targets[i].getSize() <= m_wide)
			{
				list.Add(targets[i]);
			}
		}
		return list.ToArray();
	}
}

public class WideWeaponType2 : WideWeaponType1
{
	public static new WideWeaponType2 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		WideWeaponType2 obj = new WideWeaponType2();
		obj.init(unit, data, p);
		// Set after init, replacing the field's initial 60.
		obj.m_wide = 90f;
		return obj;
	}
}

public class WideWeaponType3 : WideWeaponType1
{
	public static new WideWeaponType3 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		WideWeaponType3 obj = new WideWeaponType3();
		obj.init(unit, data, p);
		obj.m_wide = 120f;
		return obj;
	}
}
