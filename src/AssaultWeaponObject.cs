/*
 * Runs a charge attack: the attacker is hidden and locked in place while an animation travels from
 * its position to the target and then back to the start point. Each frame, update() moves the
 * travelling position by up to the weapon speed and damages each enemy it touches once. Hitting
 * the main target, or the target repairing or dying, sets m_end and starts the return. isEnd()
 * reports completion only once the return is within 1 unit of the start.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ValteRio.Math;
using Vector2 = ValteRio.Math.Vector2;
using Vector3 = ValteRio.Math.Vector3;

public class AssaultWeaponObject : AttackObjectBase
{
    private BattleUnit m_target;
    private DamageObject m_damageObj;
    public SpriteAnimeObject m_anim = new SpriteAnimeObject();
    private bool m_allEnd = false;
    private float m_r = 0;
    private Vector3 m_befoer = new Vector3();

    private List<BattleUnit> m_hits = new List<BattleUnit>();

    public AssaultWeaponObject() { }

    public static AssaultWeaponObject createObject(ObjectManager manager,
                                                   BattleUnit unit,
                                                   BattleAnimetionData data,
                                                   BattleUnit target,
                                                   SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p)
    {
        AssaultWeaponObject r = new AssaultWeaponObject();
        r.m_manager = manager;
        r.m_anim.copy(data.m_bulletAnim);
        r.m_anim.ChangeSeq(0);
        r.m_anim.m_scale.Set(1, 1, 1);
        r.m_anim.m_pos.Set(unit.m_pos.x, unit.m_pos.y, 0);
        r.m_anim.Update();
        r.m_unit = unit;
        r.m_target = target;
        r.m_pos.copy(unit.m_pos.x, unit.m_pos.y, 0);
        // The knock-back value serves as the radius of the travelling hit circle.
        r.m_r = data.param.nock_back;
        // Bit 0x02 of the sprite's flip flags marks the attack as first.
        r.m_first = (((info.m_flip & 0x02) == 0x02) ? true : false);
        r.m_data = data;
        r.m_befoer.copy(r.m_unit.m_pos.x, r.m_unit.m_pos.y, 0);
        r.m_damageObj = new DamageObject(unit, target, data.m_damagePar, p, true);
        return r;
    }

    public override void update()
    {
        //自分が死亡したら攻撃を終了する
        if (m_unit.m_nowHP <= 0)
        {
            m_allEnd = true;
            return;
        }

        if (m_allEnd)
        {
            m_unit.skipDrawUnit = false;
            return;
        }

        m_unit.skipDrawUnit = true;
        m_unit.noMoveSet();
        m_unit.noWaySet();

        // A target that is repairing or dead ends the charge and turns the motion back toward the
        // start point.
        if (m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR
            || m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED)
        {
            m_end = true;
        }

        Vector2 targetPos = new Vector2(m_target.m_pos);
        float r = 0;

        //攻撃終了したら戻る
        if (m_end)
        {
            targetPos.copy(m_befoer.x, m_befoer.y);
            r = Vector2.lenght(new Vector2(m_pos.x, m_pos.y) - targetPos);

            if (r <= 1)
            {
                m_unit.noMoveReset();
                m_unit.noWayReset();
                m_allEnd = true;
                m_unit.skipDrawUnit = false;
                return;
            }
        }
        else
        {
            r = Vector2.lenght(new Vector2(m_pos.x, m_pos.y) - targetPos);
        }
        Vector3 v = Vector3.normal(new Vector3(targetPos.x, targetPos.y, 0) - m_pos);

        // Stepping by the smaller of the remaining distance and the speed stops exactly on the
        // goal: with 7 left at speed 10, it moves 7.
        m_pos.x += v.x * ValteRio.Math.Common.MIN(r, m_data.param.speed);
        m_pos.y += v.y * ValteRio.Math.Common.MIN(r, m_data.param.speed);
        m_anim.m_pos = ValteRio.Math.Common.ValteRioToUnityVal(this.m_pos);

        float aaa = m_pos.x - targetPos.x;
        float aab = m_pos.y - targetPos.y;

        if (aaa == 0 && aab == 0)
        {
            m_anim.m_dir.z = 0;
        }

        // Uses the same angle formula as AttackObjectBase.getTargetDir.
        m_anim.m_dir.z = (float)-Math.Atan2(aaa, aab);
        m_anim.Update();

        List<BattleUnit> hits = BattleScene.UnitMassManager.getTargetList(m_pos.x, m_pos.y, this.m_r);
        // A null search result becomes an empty list, and the main target is appended so it is
        // always considered even if the search misses it.
        if(hits == null)
        {
            hits = new List<BattleUnit>();
        }
        hits.Add(m_target);
        for (int i = 0; i < hits.Count; i++)
        {
            if (hits[i].getArmy() == m_unit.getArmy()) { continue; }
            if(hits[i].m_nowHP <= 0 || hits[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR) { continue; }
            bool isHit = false;
            // m_hits keeps every unit already struck, so each is damaged at most once over the
            // whole charge, including a target listed twice and units met on the way back.
            for (int j = 0; j < m_hits.Count; j++)
            {
                if (hits[i] == m_hits[j])
                {
                    isHit = true;
                    break;
                }
            }
            if (isHit) { continue; }

            // Contact means the distance is below the hit radius plus the unit size: radius 20 and
            // size 16 reach 36, so a unit 30 away is hit.
            if ((m_r + hits[i].getSize()) > Vector2.lenght(new Vector2(m_pos.x - hits[i].m_pos.x, m_pos.y - hits[i].m_pos.y)))
            {
                DamageObject d = new DamageObject(
                m_unit,
                hits[i],
                m_data.m_damagePar,
                m_damageObj.m_addParam,
                true);

                if (BattleMath.isHit(m_unit, hits[i], 1, m_damageObj.m_addParam.lenType, m_damageObj.m_addParam.element))
                {
                    d.attackHitAction(hits[i]);
                }
                else
                {
                    d.attackMissAction(hits[i]);
                }
                if (this.m_target == hits[i]) { m_end = true; }
                m_hits.Add(hits[i]);
            }
        }
    }

    public override bool isEnd()
    {
        return m_allEnd;
    }

    public override void draw()
    {
        this.m_anim.Draw();
    }
}
