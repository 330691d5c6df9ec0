/// <summary>
/// Represents one option part. An id is resolved by setID into two records: a database info record
/// that supplies the name, description, trade and price data, and an effect record that supplies
/// the battle and status modifiers. Objects come either from the user's saved item data
/// (createObject) or from a bare id with no save (createObjectNoSave). Most getters read the effect
/// record directly. The power, defense, hit, response and speed getters zero their bonus unless the
/// given BattleUnit meets the effect's conditions, and mitigation cuts incoming power by a
/// per-damage-type percentage or flat amount. m_info and m_effect are filled only inside setID, so
/// it must run before any getter.
/// </summary>
public class OpObject
{
    /// <summary>
    /// Stays -1 until setID assigns it; both factory methods call setID, so objects built through
    /// them never keep -1.
    /// </summary>
    private int m_id = -1;
    private int m_item_id = -1;
    /// <summary>
    /// Set to 9 by createObject, or to the caller's value by createObjectNoSave.
    /// </summary>
    private byte m_lasting;
    private byte m_use;

    /// <summary>
    /// After setID this holds either the effect entry whose id matches or entry 0 of
    /// OptionPartEffect.m_partEffect.
    /// </summary>
    private OptionPartEffect m_effect;
    /// <summary>
    /// Null for objects built by createObjectNoSave; getSeverItemID and getNewFlag check for null
    /// before reading it.
    /// </summary>
    private OpData m_save;

    private DataBaseOptionParts.OptionPartsInfo m_info;

    public OpObject()
    {
    }

    /// <summary>
    /// Looks up saved data by item id string. If no save is found, the part gets id 0; otherwise it
    /// gets the saved id. Either way lasting is fixed at 9.
    /// </summary>
    public static OpObject createObject(string item_id)
    {
        OpObject @object = new OpObject();
        @object.m_save = GlobalDatas.m_userdata.searchItemIDOpSaveData(item_id);
        if (@object.m_save == null)
        {
            @object.setID(0);
        }
        else
        {
            @object.setID(@object.m_save.id);
        }
        @object.m_lasting = 9;
        return @object;
    }

    /// <summary>
    /// Builds a part from a known id with no save record, so save-dependent getters return their
    /// defaults ("0" and 0).
    /// </summary>
    public static OpObject createObjectNoSave(int id, byte lasting = 0)
    {
        OpObject @object = new OpObject();
        @object.setID(id);
        @object.setLasting(lasting);
        @object.m_save = null;
        return @object;
    }

    public int getID()
    {
        return m_id;
    }

    public int setID(int id)
    {
        // Both records are resolved before m_id is stored, so every later getter reads records
        // that match the new id.
        this.m_info = DataBaseOptionParts.searchIDInfo(id);
        this.m_effect = OptionPartEffect.m_partEffect.Find((OptionPartEffect e) => e.id == id);
        // An id with no effect entry falls back to entry 0, so effect getters still return values
        // instead of dereferencing null.
        if (this.m_effect == null)
        {
            this.m_effect = OptionPartEffect.m_partEffect[0];
        }
        m_id = id;
        m_id = (int)id;
        return m_id;
    }

    public int getIcon()
    {
        // Integer division keeps only the digits above the ten-millions place, e.g. an info ID of
        // 123456789 gives icon 12.
        return this.m_info.ID / 10000000;
    }

    public OpData getSaveData()
    {
        return this.m_save;
    }

    public byte getLasting()
    {
        return m_lasting;
    }

    public byte setLasting(byte last)
    {
        m_lasting = last;
        return m_lasting;
    }

    /// <summary>
    /// The attach getters and setters ignore their arguments, store nothing and return constants:
    /// 0, or -1 for getAttachSaveIndex.
    /// </summary>
    public byte getAttachMsWs()
    {
        return 0;
    }

    public byte setAttachMsWs(byte attach)
    {
        return 0;
    }

    public short getAttachSaveIndex()
    {
        return -1;
    }

    public short setAttachSaveIndex(short attachIndex)
    {
        return 0;
    }

    public string getName()
    {
        return this.m_info.Name;
    }

    public string getDescription()
    {
        return this.m_info.Description;
    }

    public int getTrade()
    {
        return this.m_info.TradeFlag;
    }

    public int getDisposal()
    {
        return this.m_info.disaposal_price;
    }

    public byte getDestruction()
    {
        return this.m_info.Destruction;
    }

    public byte getLimitbreak()
    {
        return this.m_info.Limitbreak;
    }

    public int getExp()
    {
        return this.m_info.Exp;
    }

    /// <summary>
    /// Returns the string "0" in place of an item id for parts without save data.
    /// </summary>
    public string getSeverItemID()
    {
        if (this.m_save == null)
        {
            return "0";
        }
        return this.m_save.item_id;
    }

    public int getAbility()
    {
        return 0;
    }

    public byte getNewFlag()
    {
        if (this.m_save == null)
        {
            return 0;
        }
        return this.m_save.new_flag;
    }

    public bool isAttachUnit()
    {
        // Attach code 1 marks a unit-only part, 2 a ship-only part and 3 a part for both, so
        // isAttachUnit and isAttachShip are both true for 3.
        if (this.m_effect.attach != 1 && this.m_effect.attach != 3)
        {
            return false;
        }
        return true;
    }

    public bool isAttachShip()
    {
        if (this.m_effect.attach != 2 && this.m_effect.attach != 3)
        {
            return false;
        }
        return true;
    }

    public byte getAttach()
    {
        return this.m_effect.attach;
    }

    public int getAbilityNo()
    {
        return (int)this.m_effect.id;
    }

    /// <summary>
    /// Each condition flag on the effect must be met by the battle unit or the result is 0; without
    /// a unit, any conditional effect yields 0.
    /// </summary>
    public short getPower(UnitObject u, BattleUnit unit = null)
    {
        short num = 0;
        if (this.m_effect.act_hp > 0f)
        {
            if (unit == null)
            {
                return 0;
            }
            // The HP gate holds only while current HP is at or below act_hp times max HP, both
            // truncated to int: with act_hp 0.3 and max HP 1000 the threshold is 300, so 301 HP
            // gives 0 and 300 HP passes.
            if ((int)unit.m_nowHP > (int)(this.m_effect.act_hp * (float)unit.m_machine.getHP()))
            {
                return 0;
            }
        }
        // Skill-gated effects count only while BattleScene reports a skill in progress.
        if (this.m_effect.act_skill)
        {
            if (unit == null)
            {
                return 0;
            }
            if (!BattleScene.isSkill())
            {
                return 0;
            }
        }
        // Runaway-gated effects count only while the unit itself is in runaway state.
        if (this.m_effect.no_control)
        {
            if (unit == null)
            {
                return 0;
            }
            if (!unit.isRunaway())
            {
                return 0;
            }
        }
        // Bonuses stack on the base power. For example, weapon category 5 with b_plus 10, no wake
        // need and power 5 gives 15. Category 4 adds m_plus, and a positive wake need adds w_plus
        // on top.
        if ((int)u.getWeaponCategory() == 5 || (int)u.getWeaponCategory() == 6 || (int)u.getWeaponCategory() == 3)
        {
            num += this.m_effect.b_plus;
        }
        if ((int)u.getNeedWake() > 0)
        {
            num += this.m_effect.w_plus;
        }
        if ((int)u.getWeaponCategory() == 4)
        {
            num += this.m_effect.m_plus;
        }
        return num += this.m_effect.power;
    }

    /// <summary>
    /// Uses the same HP and runaway gates as getPower but has no skill gate.
    /// </summary>
    public short getDefense(BattleUnit unit = null)
    {
        if (this.m_effect.act_hp > 0f)
        {
            if (unit == null)
            {
                return 0;
            }
            if ((int)unit.m_nowHP > (int)(this.m_effect.act_hp * (float)unit.m_machine.getHP()))
            {
                return 0;
            }
        }
        if (this.m_effect.no_control)
        {
            if (unit == null)
            {
                return 0;
            }
            if (!unit.isRunaway())
            {
                return 0;
            }
        }
        return this.m_effect.defense;
    }

    /// <summary>
    /// Only the HP gate applies here; a runaway condition does not suppress the hit bonus.
    /// </summary>
    public short getHit(BattleUnit unit = null)
    {
        if (this.m_effect.act_hp > 0f)
        {
            if (unit == null)
            {
                return 0;
            }
            if ((int)unit.m_nowHP > (int)(this.m_effect.act_hp * (float)unit.m_machine.getHP()))
            {
                return 0;
            }
        }
        return this.m_effect.hit;
    }

    /// <summary>
    /// getResponse and getSpeed apply the same HP and runaway gates as getDefense.
    /// </summary>
    public short getResponse(BattleUnit unit = null)
    {
        if (this.m_effect.act_hp > 0f)
        {
            if (unit == null)
            {
                return 0;
            }
            if ((int)unit.m_nowHP > (int)(this.m_effect.act_hp * (float)unit.m_machine.getHP()))
            {
                return 0;
            }
        }
        if (this.m_effect.no_control)
        {
            if (unit == null)
            {
                return 0;
            }
            if (!unit.isRunaway())
            {
                return 0;
            }
        }
        return this.m_effect.response;
    }

    public short getSpeed(BattleUnit unit = null)
    {
        if (this.m_effect.act_hp > 0f)
        {
            if (unit == null)
            {
                return 0;
            }
            if ((int)unit.m_nowHP > (int)(this.m_effect.act_hp * (float)unit.m_machine.getHP()))
            {
                return 0;
            }
        }
        if (this.m_effect.no_control)
        {
            if (unit == null)
            {
                return 0;
            }
            if (!unit.isRunaway())
            {
                return 0;
            }
        }
        return this.m_effect.speed;
    }

    /// <summary>
    /// Reports whether the HP gate is currently met. It is false when the effect has no HP
    /// condition (act_hp of 0 or less) or no unit is given.
    /// </summary>
    public bool isActHp(BattleUnit unit = null)
    {
        if (this.m_effect.act_hp > 0f)
        {
            if (unit == null)
            {
                return false;
            }
            if ((int)unit.m_nowHP <= (int)(this.m_effect.act_hp * (float)unit.m_machine.getHP()))
            {
                return true;
            }
        }
        return false;
    }

    public float getHp()
    {
        return this.m_effect.hp;
    }

    public byte getDeployment()
    {
        return this.m_effect.frame;
    }

    public float getUnitExp()
    {
        return this.m_effect.u_exp;
    }

    public float getCharaExp()
    {
        return this.m_effect.c_exp;
    }

    public int getUseNum()
    {
        return this.m_effect.use_num;
    }

    public float getBreakRepair()
    {
        return this.m_effect.b_repair;
    }

    /// <summary>
    /// The four chara bonuses apply only when the machine's wake is at least act_wake; below that
    /// they return 0.
    /// </summary>
    public short getCharaClosePower(MachineParameter param)
    {
        if ((int)this.m_effect.act_wake <= (int)param.getWake())
        {
            return (short)this.m_effect.chara_c_power;
        }
        return 0;
    }

    public short getCharaMiddlePower(MachineParameter param)
    {
        if ((int)this.m_effect.act_wake <= (int)param.getWake())
        {
            return (short)this.m_effect.chara_m_power;
        }
        return 0;
    }

    public short getCharaLongPower(MachineParameter param)
    {
        if ((int)this.m_effect.act_wake <= (int)param.getWake())
        {
            return (short)this.m_effect.chara_l_power;
        }
        return 0;
    }

    public short getCharaResponse(MachineParameter param)
    {
        if ((int)this.m_effect.act_wake <= (int)param.getWake())
        {
            return (short)this.m_effect.chara_response;
        }
        return 0;
    }

    /// <summary>
    /// Returns the effect's chara_wake value, which is separate from the act_wake threshold used by
    /// the gated getters.
    /// </summary>
    public short getWake()
    {
        return (short)this.m_effect.chara_wake;
    }

    public short getAddCloseHit()
    {
        return (short)this.m_effect.c_hit;
    }

    public short getAddMiddleHit()
    {
        return (short)this.m_effect.m_hit;
    }

    public short getAddLongHit()
    {
        return (short)this.m_effect.l_hit;
    }

    public byte getDefenseType()
    {
        return (byte)this.m_effect.m_defense_type;
    }

    public float getHitRepair()
    {
        return this.m_effect.repair;
    }

    public float getDamegeMulit()
    {
        return this.m_effect.d_plus;
    }

    public float getSkillUp()
    {
        return this.m_effect.g_plus;
    }

    /// <summary>
    /// Returns the power left after this part's damage reduction.
    /// </summary>
    public int mitigation(int power, byte type, short wake)
    {
        int num = 0;
        // A wake below act_wake disables all mitigation and returns the incoming power unchanged.
        if (wake < this.m_effect.act_wake)
        {
            return power;
        }
        // A positive m_dummey_system overrides the type table: a random roll at or below it
        // cancels all damage, and any other roll passes the power through unreduced.
        if (m_effect.m_dummey_system > 0)
        {
            if (GameParameter.getRandum(100) <= this.m_effect.m_dummey_system)
            {
                return 0;
            }
            return power;
        }
        // Type 0, and any type above 7, leave num at 0, so the power passes through unchanged.
        switch (type)
        {
            case 0:
                return power;
            case 1:
                num = (int)this.m_effect.m_shock;
                break;
            case 2:
                num = (int)this.m_effect.m_wrestle;
                break;
            case 3:
                num = (int)this.m_effect.m_beam_wrestle;
                break;
            case 4:
                num = (int)this.m_effect.m_physics;
                break;
            case 5:
                num = (int)this.m_effect.m_damege;
                break;
            case 6:
                num = (int)this.m_effect.m_special_beam;
                break;
            case 7:
                num = (int)this.m_effect.m_special;
                break;
        }
        if (num == 0)
        {
            return power;
        }
        // Values up to 100 are a percentage cut: power 200 with num 25 gives 0.75 × 200 = 150,
        // truncated toward zero by the int cast.
        if (num <= 100)
        {
            float num2 = 1f - (float)num * 0.01f;
            power = (int)(num2 * (float)power);
        }
        else if (num > 100)
        {
            // Values above 100 are a flat subtraction clamped at zero: power 200 with num 150
            // gives 50, and with num 250 gives 0.
            power = ValteRio.Math.Common.MAX(0, power - num);
        }
        return power;
    }

    public bool isInvalidWakeWeapon()
    {
        return this.m_effect.wake_no_use;
    }

    public byte getJammer()
    {
        return this.m_effect.jammer;
    }

    public bool isRunaway()
    {
        return this.m_effect.no_control;
    }

    public byte getRightness()
    {
        return (byte)this.m_effect.rightness;
    }

    public byte getCost()
    {
        return this.m_effect.cost;
    }

    public short getShipCost()
    {
        return this.m_effect.ship_cost;
    }

    public byte getShockDef()
    {
        return this.m_effect.shock_def;
    }

    /// <summary>
    /// Reads the effect's first_runaway flag, which is separate from no_control returned by
    /// isRunaway.
    /// </summary>
    public bool isRanawayMode2()
    {
        return this.m_effect.first_runaway;
    }

    public byte getStun()
    {
        return this.m_effect.stun;
    }

    public byte getStunTime()
    {
        return this.m_effect.stunTime;
    }

    public byte getSubSheet()
    {
        return this.m_effect.sub_sheet;
    }

    /// <summary>
    /// These fixing and uniformity getters return the effect fields unchanged and apply no wake, HP
    /// or runaway gating.
    /// </summary>
    public int getFixingDamage()
    {
        return this.m_effect.fixing_damage;
    }

    public int getReceivesFixingDamage()
    {
        return this.m_effect.receives_fixing_damage;
    }

    public short getFixingHit()
    {
        return this.m_effect.fixing_hit;
    }

    public short getFixingAbs()
    {
        return this.m_effect.fixing_abs;
    }

    public int getUniformityDamageNullity()
    {
        return this.m_effect.uniformity_damage_nullity;
    }

    public float getUniformityDamagePar()
    {
        return this.m_effect.uniformity_damage_par;
    }

    public float getMultipleDamageNullity()
    {
        return this.m_effect.multiple_damage_nullity;
    }

    public float getMaxHpMulti()
    {
        return this.m_effect.max_hp_multi;
    }

    public float getFirstRoundReduction()
    {
        return this.m_effect.first_round_reduction;
    }
}
