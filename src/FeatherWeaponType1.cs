/*
 * Makes feather attack objects of a set width and height. For a player unit, the unit's temp
 * position is first clamped into the map and kept out of the region beyond x 440 and y 880, and
 * that position is used. Otherwise the object places itself. Each object may load a start
 * animation and is set up with an empty callback. The objects are then linked and registered, and
 * the method returns 3 if any were made.
 */
using System;
using System.Collections.Generic;

class FeatherWeaponType1 : WeaponInterface
{
    /// <summary>
    /// Size passed to every FeatherWeaponObject; FeatherWeaponType2 overrides both in its factory.
    /// </summary>
    protected float width = 90f;
    protected float height = 40f;

    public FeatherWeaponType1()
    {
    }

    public static FeatherWeaponType1 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
    {
        FeatherWeaponType1 featherWeaponType = new FeatherWeaponType1();
        // m_ferstAnimeNumber is set from fire_effect, so each object loads its own start animation
        // in attackAdd.
        featherWeaponType.initNoFerstAnime(unit, data, p);
        featherWeaponType.m_ferstAnimeNumber = data.param.fire_effect;
        return featherWeaponType;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> list = new List<BattleObject>();
        for (int i = 0; i < this.m_data.attackNum(); i++)
        {
            AttackObjectBase obj = null;
            if (this.m_unit.m_army == UnitManager.ARMY_TYPE_PLAYER)
            {
                // Keeps the whole unit inside the map; the vertical margin is scaled by
                // UNIT_ELLIPSE_PARAM because the unit's footprint is an ellipse.
                this.m_unit.m_temp.x = ValteRio.Math.Common.CLAMP(UnitManager.MAP_WIDTH_SIZE - this.m_unit.getSize(),this.m_unit.getSize(), this.m_unit.m_temp.x);
                this.m_unit.m_temp.y = ValteRio.Math.Common.CLAMP(UnitManager.MAP_HEIGHT_SIZE - this.m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM,this.m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM, this.m_unit.m_temp.y);
                // If the unit overlaps past both 440 and 880, the axis whose centre is farther
                // past its bound is the one snapped back. With x 470 and y 890, 30 > 10, so y is
                // moved to touch 880 and x stays.
                if (this.m_unit.m_temp.x + this.m_unit.getSize() > 440f && this.m_unit.m_temp.y + this.m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM > 880f)
                {
                    if (this.m_unit.m_temp.x - 440f > this.m_unit.m_temp.y - 880f)
                    {
                        this.m_unit.m_temp.y = 880f - this.m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM;
                    }
                    else
                    {
                        this.m_unit.m_temp.x = 440f - this.m_unit.getSize();
                    }
                }
                obj = FeatherWeaponObject.createObject(this.m_unit, this.m_data, temp,this.width,this.height, this.m_unit.m_temp.x, this.m_unit.m_temp.y,this.m_addParam);
            }
            else
            {
                obj = FeatherWeaponObject.createObject(this.m_unit, this.m_data, temp,this.width,this.height,this.m_addParam);
            }
            if (this.m_ferstAnimeNumber != 0)
            {
                // The effect number is zero-padded to four digits, so 12 gives
                // "attack/0012_a.bytes"; the animation faces the unit's way.
                obj.loadStarteAnime(GameResourcesRoot.EFFECT_PATH + "attack/" + string.Format("{0:0000}", m_ferstAnimeNumber) + "_a.bytes", this.m_unit,this.m_unit.m_way);
            }
            short index_temp;
            index_temp = (short)(this.m_data.getAttackPos()[i] - 1);
            // The empty callback means no fire animation is queued when the object fires.
            obj.setup(manager, delegate (){});
            list.Add(obj);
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
