/*
 * Battle unit with up to three weapon holders: the first feeds the main weapon and the second and
 * third feed two sub weapons, and every attack step tries all of them. The constructor builds the
 * holders and takes each one's current weapon. attackFunc moves a slot to the next weapon only
 * while the unit is not locked, then attacks with any weapon whose target is in range. Attack
 * results set m_noMove and m_noWay, which then block weapon switching and fire-line drawing.
 * weaponReset rewinds every holder and reloads all three slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleUnit2 : BattleUnit {

    WeaponInterface m_subWeapon1;
    WeaponInterface m_subWeapon2;
    /// <summary>
    /// Starts as an empty list, so every Count check below works even when the constructor returns
    /// early.
    /// </summary>
    List<WeaponHolder> m_holders = new List<WeaponHolder>();

    /// <summary>
    /// The base gets a null manager and null parameters, and the fields are filled in here instead.
    /// A null manager or param returns before any of them are set.
    /// </summary>
    public BattleUnit2(UnitManager manager,MachineParameter param, bool hit) : base(null, null, hit) {
        if (manager == null) {
            return;
        }
        if (param == null) {
            return;
        }

        m_machine = param;
        m_manager = manager;
        m_ai = new BattleUnit.UnitAISystem(this);

        // Slot order matters: holder 0 becomes the main weapon and holders 1 and 2 become the sub
        // weapons. A missing holder leaves its slot null.
        m_holders = WeaponHolder.createObjectDummey(this, manager, m_machine.m_unit.getWeaponEffect());

        m_weapon = m_holders.Count > 0 ? m_holders[0].getNextWeapon() : null;
        m_subWeapon1 = m_holders.Count > 1 ? m_holders[1].getNextWeapon() : null;
        m_subWeapon2 = m_holders.Count > 2 ? m_holders[2].getNextWeapon() : null;

        // Computed only after the weapon slots are assigned.
        m_appreciation = getAttackArea();

        m_nowHP = m_machine.getHP();

        m_hitFlag = hit;
        m_useAbilityNum1 = m_machine.m_ability1.getUseNum();
        m_useAbilityNum2 = m_machine.m_ability2.getUseNum();
        m_useAbilityNum3 = m_machine.m_ability3.getUseNum();
        m_useAbilityNum4 = m_machine.m_part.getUseNum();
        // The blow object comes from the first of ability 1, 2, 3 and the part whose ID has a
        // database entry. createObject returns null for IDs of zero or below, and for IDs with no
        // entry, so the next check is tried.
        if (m_blowObject == null) {
            m_blowObject = BlowObject.createObject(m_machine.m_ability1.getID());
        }
        if (m_blowObject == null) {
            m_blowObject = BlowObject.createObject(m_machine.m_ability2.getID());
        }
        if (m_blowObject == null) {
            m_blowObject = BlowObject.createObject(m_machine.m_ability3.getID());
        }
        if (m_blowObject == null) {
            m_blowObject = BlowObject.createObject(m_machine.m_part.getID());
        }

        // Each sub skill count keeps its default when the matching skill is null.
        if (m_machine.sub1_skill != null) sub_skill_num_1 = m_machine.sub1_skill.break_repair_num;
        if (m_machine.sub2_skill != null) sub_skill_num_2 = m_machine.sub2_skill.break_repair_num;
        if (m_machine.sub3_skill != null) sub_skill_num_3 = m_machine.sub3_skill.break_repair_num;
    }
    ///<summary>
    ///サブ武器攻撃
    ///</summary>
    public bool subAttackFunc(BattleUnit target, ObjectManager manager, ref WeaponInterface subWeapon, WeaponHolder holder) {
	    //次の武器を取得
	    if (subWeapon == null) {
		    return false;
	    }
	    // The slot switches to the holder's next weapon only when the current one reports it is
	    // finished and the unit is not locked. nextReset is told whether the holder actually hands
	    // out a different weapon. subWeapon is passed by ref, so the caller's field is updated.
	    if (subWeapon.nextWeapon() && !m_noWay && !m_noMove) {
            subWeapon.nextReset(holder.getNextWeapon() != subWeapon);
		    subWeapon = holder.getNextWeapon();
	    }

	    if (subWeapon != null) {
            // Weapon types 8 and 9 use a range of 99999, so for them only minLen limits the
            // attack.
            float attackArea = ((subWeapon.getParam().param.type == 8 || subWeapon.getParam().param.type == 9) ? 99999f : getWeaponAttackArea(subWeapon));
		    if (getTargetLength(target) < attackArea && subWeapon.m_addParam.minLen <= getTargetLength(target)) {
			    m_state = BattleParameterUtil.UNIT_STATE_BATTLE;
                    int n = subWeapon.attack(manager);
                    // Bit 1 of the attack result sets m_noMove and bit 2 sets m_noWay. Either flag
                    // stops weapon switching on later calls.
                    if ((n & 1) == 1) {
                        m_noMove = true;
                    }
                    if ((n & 2) == 2) {
                        m_noWay = true;
                    }
                    return true;
            }
	    }
	    return false;
    }
    ///<summary>
    ///攻撃制御
    ///</summary>
    protected override bool attackFunc(BattleUnit target, ObjectManager manager) {
	    //次の武器を取得
	    if (m_weapon != null && m_weapon.nextWeapon()&& !m_noWay && !m_noMove) {
            m_weapon.nextReset(m_holders[0].getNextWeapon() != m_weapon);
		    m_weapon = m_holders[0].getNextWeapon();
	    }

	    //自&相手が交戦レンジ内の場合
        bool f = false;
        if (m_weapon != null)
        {
            float attackArea = ((m_weapon.getParam().param.type == 8 || m_weapon.getParam().param.type == 9) ? 99999f : getAttackArea());
            if (getTargetLength(target) < attackArea && m_weapon.m_addParam.minLen <= getTargetLength(target))
            {
                m_state = BattleParameterUtil.UNIT_STATE_BATTLE;
                int n = m_weapon.attack(manager);
                if ((n & 1) == 1)
                {
                    m_noMove = true;
                }
                if ((n & 2) == 2)
                {
                    m_noWay = true;
                }
                f = true;
            }
        }

        // Both sub weapons always get their attempt, even after the main weapon fired. The method
        // returns true if any of the three weapons attacked.
        var s0 = false;
        var s1 = false;
        if (m_holders.Count > 1)
        {
            s0 = subAttackFunc(target, manager, ref m_subWeapon1, m_holders[1]);
        }
        if (m_holders.Count > 2)
        {
            s1 = subAttackFunc(target, manager, ref m_subWeapon2, m_holders[2]);
        }
        if (s0)
        {
            return true;
        }
        if (s1)
        {
            return true;
        }
        return f;
    }
    ///<summary>
    ///攻撃レンジを返す
    ///</summary>
    public float getWeaponAttackArea(WeaponInterface w) {
        // Example: range 100 with a rarity multiplier of 1.2 and a wake value of 10 gives
        // 100*1.2+10*0.5 = 125. Without a wake requirement the result is 120.
        if (m_machine.m_unit.getNeedWake() > 0) {
		    return w.range()*BattleGameParam.RarityParam.getMltRange(m_machine.m_unit.getWeaponType() ,m_machine.m_unit.getRarity())+m_machine.getWake(this)*0.5f;//攻撃距離をかける
        }
	    return w.range()*BattleGameParam.RarityParam.getMltRange(m_machine.m_unit.getWeaponType(),m_machine.m_unit.getRarity());//攻撃距離をかける
    }
    ///<summary>
    ///射線表示
    ///</summary>
    public override void drawFireLine() {
        //DEDの場合通らない。
        if(!isActive())return;
        
        WeaponInterface[] weapons = new WeaponInterface[]{m_weapon,m_subWeapon1,m_subWeapon2};
        for(int i=0;i<weapons.Length;i++){
            if(weapons[i]==null)continue;

            // Types 8, 9 and 10 are cast to LargeBeamWeapon here, and their fire line is hidden
            // while m_noWay or m_noMove is set.
            if(weapons[i].getParam().param.type==8 || weapons[i].getParam().param.type == 9 || weapons[i].getParam().param.type == 10) {
                if (!m_noWay && !m_noMove) {
                    ((LargeBeamWeapon)weapons[i]).fireLineDraw();
                }
		    }
	    }
    }
    ///<summary>
    ///重兵器描画
    ///</summary>
    //描画用関数
    public override void hummerDraw(float offsetz) {
        WeaponInterface[] weapons = new WeaponInterface[]{m_weapon,m_subWeapon1,m_subWeapon2};
        for(int i=0;i<weapons.Length;i++){
            if(weapons[i]==null)continue;
		    // Type 7 weapons are drawn as hammers only while the unit has HP. A negative offsetz
		    // selects drawFirst; otherwise drawNormal is used.
		    if (weapons[i].getParam().param.type == 7 && m_nowHP > 0) {
                if (offsetz < 0) {
				    ((HammerWeapon)weapons[i]).drawFirst();
                } else {
                    ((HammerWeapon)weapons[i]).drawNormal();
                }
		    }
	    }
    }
    ///<summary>
    ///ウエポンリセット
    ///</summary>
    public override void weaponReset() {
        // Each holder's time and index are reset before its next weapon is taken, so each slot
        // returns to its holder's starting weapon.
        if (m_holders.Count > 0)
        {
            m_holders[0].resetTime();
            m_holders[0].resetIndex();
            m_weapon = m_holders[0].getNextWeapon();
        }

        if (m_holders.Count > 1) {
            m_holders[1].resetTime();
            m_holders[1].resetIndex();
            m_subWeapon1 = m_holders[1].getNextWeapon();
        }

        if (m_holders.Count > 2)
        {
            m_holders[2].resetTime();
            m_holders[2].resetIndex();
            m_subWeapon2 = m_holders[2].getNextWeapon();
        }
    }
}
