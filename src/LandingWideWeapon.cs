/*
 * Builds area-on-landing attacks. attackAdd spawns one homing bullet per attack slot, and all of
 * them share one callback. When a bullet invokes that callback, it returns the chosen target plus
 * every living enemy within m_wide of it. The subclasses differ only in the radius and bullet
 * class they pass through the shared create<T> factory: radii 60, 90 and 120 with
 * LandingBulletObject, and 60 to 210 with LandingBulletObject2. create<T> writes the radius and
 * flag after init, so init still sees the field defaults (60, false).
 */
using System.Collections.Generic;
using ValteRio.Math;

/// <summary>
/// 着弾範囲攻撃（種別13,14,15,29,30,31,36,37,38）：追尾弾が着弾すると目標から m_wide 以内の敵にも当たる。
/// Type2 系は LandingBulletObject2（目標も命中判定する）
/// </summary>
public class LandingWideWeapon : WeaponInterface
{
	/// <summary>
	/// Reach of the splash, in the same units as unit positions. It is compared against the
	/// distance between centres minus the other unit's size.
	/// </summary>
	protected float m_wide = 60f;
	/// <summary>
	/// Chooses the bullet class in attackAdd: true spawns LandingBulletObject2, false spawns
	/// LandingBulletObject.
	/// </summary>
	protected bool m_allHitCheck = false;

	protected static T create<T>(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p, float wide, bool allHitCheck) where T : LandingWideWeapon, new()
	{
		T obj = new T();
		obj.init(unit, data, p);
		obj.m_wide = wide;
		obj.m_allHitCheck = allHitCheck;
		return obj;
	}

	public static LandingWideWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		return create<LandingWideWeapon>(data, unit, p, 60f, false);
	}

	public override int attackAdd(ObjectManager manager, BattleUnit target)
	{
		List<BattleObject> list = new List<BattleObject>();
		// The lambda captures target and runs the area search only when a bullet invokes it. The
		// search therefore uses positions and alive states from that moment, not from firing time.
		LandingBulletObject.HitCallback callback = () => getLandingTargets(target);
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			if (m_allHitCheck)
			{
				list.Add(LandingBulletObject2.createObject(manager, m_unit, target, m_data, getFireInfo(i), callback, m_addParam));
			}
			else
			{
				list.Add(LandingBulletObject.createObject(manager, m_unit, target, m_data, getFireInfo(i), callback, m_addParam));
			}
			// Subtracting 1 turns the stored attack position into the index handed to addFireAnim;
			// for example, a stored 3 becomes 2.
			m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), null, this, false, false);
		}
		linkObjects(ref list);
		addObjects(manager, ref list);
		// The lock mask is derived from the number of bullets spawned, which equals attackNum().
		return fireLockMask(list.Count);
	}

	protected BattleUnit[] getLandingTargets(BattleUnit target)
	{
		List<BattleUnit> list = new List<BattleUnit>();
		// The chosen target goes in first with no alive check. The loop below skips it, so it is
		// never listed twice.
		list.Add(target);
		List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.getArmy());
		for (int i = 0; i < units.Count; i++)
		{
			if (units[i] == target || !units[i].isAlive())
			{
				continue;
			}
			// Edge-distance test: a unit 100 away with size 45 gives 100 - 45 = 55, which falls
			// inside the default radius of 60.
			if (Vector2.lenght(units[i].m_pos - target.m_pos) - units[i].getSize() <= m_wide)
			{
				list.Add(units[i]);
			}
		}
		return list.ToArray();
	}
}

public class LandingWideWeapon2 : LandingWideWeapon
{
	/// <summary>
	/// Static createObject is hidden with new, not overridden, so the radius used depends on which
	/// class's createObject the caller names.
	/// </summary>
	public static new LandingWideWeapon2 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p) { return create<LandingWideWeapon2>(data, unit, p, 90f, false); }
}

public class LandingWideWeapon3 : LandingWideWeapon
{
	public static new LandingWideWeapon3 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p) { return create<LandingWideWeapon3>(data, unit, p, 120f, false); }
}

public class LandingWideWeaponType2 : LandingWideWeapon
{
	public static new LandingWideWeaponType2 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p) { return create<LandingWideWeaponType2>(data, unit, p, 60f, true); }
}

public class LandingWideWeaponType22 : LandingWideWeapon
{
	public static new LandingWideWeaponType22 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p) { return create<LandingWideWeaponType22>(data, unit, p, 90f, true); }
}

public class LandingWideWeaponType23 : LandingWideWeapon
{
	public static new LandingWideWeaponType23 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p) { return create<LandingWideWeaponType23>(data, unit, p, 120f, true); }
}

public class LandingWideWeaponType24 : LandingWideWeapon
{
	public static new LandingWideWeaponType24 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p) { return create<LandingWideWeaponType24>(data, unit, p, 150f, true); }
}

public class LandingWideWeaponType25 : LandingWideWeapon
{
	public static new LandingWideWeaponType25 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p) { return create<LandingWideWeaponType25>(data, unit, p, 180f, true); }
}

public class LandingWideWeaponType26 : LandingWideWeapon
{
	public static new LandingWideWeaponType26 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p) { return create<LandingWideWeaponType26>(data, unit, p, 210f, true); }
}
