/*
 * Makes assault attack objects. attackAdd creates one AssaultWeaponObject per attack count at the
 * unit's current sequence point for that attack position, queues a fire animation there, links the
 * objects and registers them with the manager. It returns 3 when any were made, else 0.
 */
using System.Collections.Generic;

public class AssaultWeapon : WeaponInterface
{
    public AssaultWeapon()
    {
    }

    public static AssaultWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
    {
        AssaultWeapon assaultWeapon = new AssaultWeapon();
        assaultWeapon.init(unit, data, p);
        return assaultWeapon;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> list = new List<BattleObject>();
        for (int i = 0; i < this.m_data.attackNum(); i++)
        {
            BattleObject battleObject = null;
            // Attack positions are 1-based, so 1 becomes index 0 of getSeqInfoNow; the same index
            // picks the fire animation's point below.
            battleObject = AssaultWeaponObject.createObject(manager, this.m_unit, this.m_data, temp, this.m_unit.draw_obj.m_player.getSeqInfoNow()[this.m_data.getAttackPos()[i] - 1], this.m_addParam);
            list.Add(battleObject);
            this.m_unit.addFireAnim(this.m_data.m_fireAnim, (short)(this.m_data.getAttackPos()[i] - 1), null, this, false, false, false);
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
