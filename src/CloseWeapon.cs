/*
 * Makes close-range attack objects. attackAdd creates one TestClose object per attack count
 * against the given target, links them and registers them with the manager. It returns 3 when any
 * were made, else 0.
 */
using System.Collections.Generic;

public class CloseWeapon : WeaponInterface
{
    /// <summary>
    /// Set only by the factory and passed unchanged to every TestClose object this weapon creates.
    /// </summary>
    bool m_continuation = false;
    public CloseWeapon()
    {
    }

    public static CloseWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p, bool continuation = false)
    {
        CloseWeapon closeWeapon = new CloseWeapon();
        closeWeapon.init(unit, data, p);
        closeWeapon.m_continuation = continuation;
        return closeWeapon;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> list = new List<BattleObject>();
        for (int i = 0; i < this.m_data.attackNum(); i++)
        {
            BattleObject battleObject = null;
            battleObject = TestClose.createObject(this.m_unit, this.m_data, temp, this.m_addParam, this.m_continuation);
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
