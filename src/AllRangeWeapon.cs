/*
 * Builds wide-area attack objects for a battle unit. The static factory creates and initialises
 * the weapon. attackAdd then makes one WideWeaponObject per attack count, placed at the unit's
 * current sequence point for that attack position. Each object gets a target list from
 * getTargetListWideWeapon and queues a fire animation plus a bullet animation whose callback goes
 * back into that object. It returns 3 when any object was made and 0 otherwise.
 */
using System.Collections.Generic;

class AllRangeWeapon : WeaponInterface
{
    public int attack_num = 99;
    
    public AllRangeWeapon()
    {
    }

    public static AllRangeWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
    {
        AllRangeWeapon allRangeWeapon = new AllRangeWeapon();
        allRangeWeapon.init(unit, data, p);
        ValteRioDebugLogSystem.debugLog("-------------ALLRANGE");
        return allRangeWeapon;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> list = new List<BattleObject>();
        ValteRioDebugLogSystem.debugLog("-------------ALLRANGE attack");
        for (int i = 0; i < this.m_data.attackNum(); i++)
        {
            BattleUnit[] targetListWideWeapon = this.getTargetListWideWeapon(this.m_unit, temp, this.m_data);
            BattleObject battleObject = null;
            
            // Attack positions are 1-based, so subtracting 1 indexes getSeqInfoNow; the same index
            // is reused for both animations below.
            battleObject = WideWeaponObject.createObject(manager, this.m_unit, this.m_data, this.m_unit.draw_obj.m_player.getSeqInfoNow()[this.m_data.getAttackPos()[i] - 1], this.m_addParam, targetListWideWeapon);
            list.Add(battleObject);
            this.m_unit.addFireAnim(this.m_data.m_fireAnim, (short)(this.m_data.getAttackPos()[i] - 1), null, this, true, true, false);
            this.m_unit.addFireAnim(this.m_data.m_bulletAnim, (short)(this.m_data.getAttackPos()[i] - 1), new SpriteAnimePlayer.userFuncCallback(((WideWeaponObject)battleObject).fireAnimCallBack), this, true, true, false);
        }
        this.linkObjects(ref list);
        if (list.Count > 0)
        {
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// The given target always comes first, even if dead. Another unit from getTargets is added
    /// only when it is alive, is not the target and lies within the attacker's getAttackArea.
    /// </summary>
    protected BattleUnit[] getTargetListWideWeapon(BattleUnit unit, BattleUnit target, BattleAnimetionData data)
    {
        List<BattleUnit> list = new List<BattleUnit>();
        List<BattleUnit> targets = unit.m_manager.getTargets(unit.getArmy());
        list.Add(target);
        for (int i = 0; i < targets.Count; i++)
        {
            if (targets[i].isAlive())
            {
                if (!(targets[i] == target))
                {
                    if (this.unitToUnitLength(targets[i], unit) <= unit.getAttackArea())
                    {
                        list.Add(targets[i]);
                    }
                }
            }
        }
        return list.ToArray();
    }
}
