/*
 * Makes close-range area attack objects. The factory initialises the weapon. attackAdd creates one
 * AreaCloseWeaponObject per attack count aimed at the given target, links them and registers them
 * with the manager. It returns 3, or 0 when attackNum is zero or less and the list stays empty.
 */
using System.Collections.Generic;

class AreaCloseWeapon : WeaponInterface
{
    public AreaCloseWeapon()
    {
    }

    public static AreaCloseWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
    {
        AreaCloseWeapon areaCloseWeapon = new AreaCloseWeapon();
        areaCloseWeapon.init(unit, data, p);
        return areaCloseWeapon;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> list = new List<BattleObject>();
        for (int i = 0; i < this.m_data.attackNum(); i++)
        {
            BattleObject battleObject = null;
            battleObject = AreaCloseWeaponObject.createObject(this.m_unit, this.m_data, temp, this.m_addParam);
            list.Add(battleObject);
        }
        this.linkObjects(ref list);
        this.addObjects(manager, ref list);
        if (list.Count > 0)
        {
            return 3;
        }
        return 0;
    }
}
