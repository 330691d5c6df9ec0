/*
 * Plays a melee animation on the attacking unit and damages every living target within weapon
 * range in the half-plane the unit faces, always including the chosen target. update() waits one
 * frame to install the animation's user-data callback, then keeps the animation on the unit,
 * turned to its facing. An "attack" event, or failing one the animation's end, runs hitCheck(),
 * which filters the candidates and rolls hit or miss for each.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ValteRio.Math;
using Vector3 = ValteRio.Math.Vector3;

/// <summary>
/// 範囲近接攻撃
/// </summary>
internal class AreaCloseWeaponObject : AttackObjectBase
{
    public SpriteAnimeObject m_animetion;
    private DamageObject m_damageObj;
    private BattleUnit m_target;
    private bool attack = false;
    private bool anim_flag = false;
    private WeaponInterface.AddParam m_add;

    public AreaCloseWeaponObject() { }

    public static AreaCloseWeaponObject createObject(BattleUnit unit,
        BattleAnimetionData data,
        BattleUnit target, WeaponInterface.AddParam p)
    {
        AreaCloseWeaponObject r = new AreaCloseWeaponObject();

        r.m_animetion = new SpriteAnimeObject();
        r.m_animetion.copy(data.m_bulletAnim);
        r.m_animetion.ChangeSeq(0);
        r.m_animetion.m_scale.Set(1, 1, 1);

        r.m_unit = unit;
        r.m_target = target;
        r.m_data = data;
        r.m_damageObj = new DamageObject(unit, target, data.m_damagePar, p, true);
        r.m_add = p;

        return r;
    }

    public override void draw()
    {
        if (anim_flag)
        {
            m_animetion.Draw();
        }
    }

    public override void update()
    {
        if (!m_end)
        {
            // The first update only installs the callback and enables drawing, so the animation
            // starts advancing on the next frame.
            if (!anim_flag)
            {
                anim_flag = true;
                m_animetion.setUserDataCallback(callback);
                return;
            }
            m_animetion.m_pos.x = m_unit.draw_obj.m_pos.x;
            m_animetion.m_pos.y = m_unit.draw_obj.m_pos.y;
            m_animetion.m_pos.z = m_unit.draw_obj.m_pos.z - 1;

            // Facings 0, 1, 2 and 3 turn the animation 180, 90, 270 and 0 degrees.
            if (m_unit.m_way == 0)
            {
                m_animetion.m_dir.z = ValteRio.Math.Common.GET_RADIAN(180);
            }
            else if (m_unit.m_way == 1)
            {
                m_animetion.m_dir.z = ValteRio.Math.Common.GET_RADIAN(90);
            }
            else if (m_unit.m_way == 2)
            {
                m_animetion.m_dir.z = ValteRio.Math.Common.GET_RADIAN(270);
            }
            else if (m_unit.m_way == 3)
            {
                m_animetion.m_dir.z = 0;
            }

            m_animetion.Update();

            if (m_animetion.isEnd())
            {
                // The attack flag lets an animation without an "attack" event still deal damage
                // when it finishes.
                if (!attack) { hitCheck(); }
                m_end = true;
            }
        }
        // This cleanup runs on every update once m_end is set: it releases the unit's movement and
        // facing locks and clears its draw offset.
        if (m_end)
        {
            m_unit.noMoveReset();
            m_unit.noWayReset();
            m_unit.m_drawOffset.copy(0, 0);
            m_animetion.setUserDataCallback(null);
            return;
        }
    }
    
    public void hitCheck()
    {
        List<BattleUnit> hits = new List<BattleUnit>(m_unit.m_manager.getTargets(m_unit.m_army));
        Vector3 dir = new Vector3(0, 0, 0);
        bool is_target = false;

        // The facing becomes a unit vector: 0 is +y, 3 is -y, 1 is +x and 2 is -x.
        if (m_unit.m_way == 0) { dir.y = 1; }
        else if(m_unit.m_way == 3) { dir.y = -1; }
        else if (m_unit.m_way == 1) { dir.x = 1; }
        else if (m_unit.m_way == 2) { dir.x = -1; }

        for (int i = 0; i < hits.Count; i++)
        {
            if (hits[i].m_nowHP == 0)
            {
                hits.RemoveAt(i);
                i--;
                continue;
            }
            
            if (hits[i] == this.m_target)
            {
                is_target = true;
                continue;
            }

            Vector3 v = new Vector3(hits[i].m_pos.x - m_unit.m_pos.x, hits[i].m_pos.y - m_unit.m_pos.y, 0);

            float d = Vector3.dotProduct(dir, Vector3.normal(v));

            // A negative dot product means the unit lies behind the attacker; for facing 1, a unit
            // at relative (-3, 5) gives about -0.51 and is dropped.
            if (d < 0)
            {
                hits.RemoveAt(i);
                i--;
            }
            else if(BattleMath.getUnitToUnitRange(m_unit, hits[i]) > m_data.param.range)
            {
                hits.RemoveAt(i);
                i--;
            }
            else
            {
                continue;
            }
        }

        // The chosen target is appended when it was not kept above, which also happens when its HP
        // is 0, so it is always in the damage list.
        if (!is_target)
        {
            hits.Add(this.m_target);
        }
        // Every hit uses the data's damage share m_damagePar, as the object built in createObject.
        for (int i = 0; i < hits.Count; i++)
        {

            DamageObject d = new DamageObject(
                m_unit,
                hits[i],
                m_data.m_damagePar,
                m_add,
                true);
            if (BattleMath.isHit(m_unit, hits[i], 1, m_add.lenType, m_add.element))
            {
                d.attackHitAction(hits[i]);
            }
            else
            {
                d.attackMissAction(hits[i]);
            }
        }

        this.attack = true;
    }

    public void callback(string str)
    {
        ValteRioDebugLogSystem.debugLog(str);

        if (str == "attack")
        {
            hitCheck();
        }
    }
}
