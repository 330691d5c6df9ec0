/// <summary>
/// Combines one unit or ship with a main character, up to three sub characters, an option part and
/// three unit abilities, and derives battle stats, costs and experience gains from them. The
/// factories fill every slot, using zero-id placeholders for empty ones, either from the player's
/// saved force rows in GlobalDatas.m_userdata or from raw ids. Each factory sets the force index
/// and offset before resolving character sub skills, because isSubSkill reads the index.
/// updateSubSkillCheck then drops skills whose type does not fit ship or non-ship. Stat getters add
/// ability, part and sub skill bonuses to base values, and most keep totals at 1 or more.
/// </summary>
public class MachineParameter
{
    /// <summary>
    /// Shared by every instance and not readonly, so changing it changes getSpeed for all machines
    /// at once; for example a speed category of 8 gives 8 × 0.125 = 1.0.
    /// </summary>
    public static float MOVE_SPEED_COEFFICIENT = 0.125f;

    /// <summary>
    /// Holds either an MSObject or, when m_isShip is true, a WSObject; getSubSheetNum and
    /// getDeployment cast it to WSObject on the ship path.
    /// </summary>
    public UnitObject m_unit;

    public CharaObject m_chara;

    /// <summary>
    /// Sub character slots; non-ship units built from a force row fill only the first, and the
    /// other two get placeholders built from id "0".
    /// </summary>
    public CharaObject m_chara_sub1;

    public CharaObject m_chara_sub2;

    public CharaObject m_chara_sub3;

    public OpObject m_part;

    /// <summary>
    /// Abilities built by the factories from m_unit.getAbility(0..2); almost every stat helper sums
    /// these three together with m_part.
    /// </summary>
    public OpObject m_ability1;

    public OpObject m_ability2;

    public OpObject m_ability3;

    public OpObject m_ability4;

    public OpObject m_ability5;

    /// <summary>
    /// Picks which save field (m_unitSave or m_shipSave) is filled, which cost formula applies and
    /// which sub skill types updateSubSkillCheck removes.
    /// </summary>
    private bool m_isShip;

    /// <summary>
    /// Save records stay null when the factories get raw ids or an existing object, and also when
    /// an item id lookup finds nothing; update and the getSever* methods then skip or return null.
    /// </summary>
    private UnitData m_unitSave;

    private ShipData m_shipSave;

    private CharData m_charaSave;

    private CharData m_sub_charaSave1;

    private CharData m_sub_charaSave2;

    private CharData m_sub_charaSave3;

    private OpData m_opSave;

    /// <summary>
    /// Resolved sub skills; after the factories they may differ from the characters' base sub
    /// ability ids, which isUpdateSubSkill and isLevelUpSubSkill compare against.
    /// </summary>
    public CharacterSubSkill main_sub_skill;

    public CharacterSubSkill sub1_skill;

    public CharacterSubSkill sub2_skill;

    public CharacterSubSkill sub3_skill;

    /// <summary>
    /// Slot in the force row this machine came from; it defaults to 0, so factories must set it (to
    /// -1 when there is no slot) before isSubSkill is called, or the machine would count as slot 0.
    /// </summary>
    private int m_forceIndex;

    /// <summary>
    /// Force row index for write-backs; -1 means the machine is not tied to a saved force, and
    /// unSetOptionPart then does nothing.
    /// </summary>
    private int m_forceOffset = -1;

    /// <summary>
    /// Collects the unit item ids of slots 0 to 5 in the force row at offset, keeping only those
    /// that parse to a value above 0; Int64.Parse throws on a non-numeric or null entry rather than
    /// skipping it.
    /// </summary>
    public static System.Collections.Generic.List<string> getUseUnitList(int offset)
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        System.Int32 i;
        for (i = 0; i < 6; i++)
        {
            if (System.Int64.Parse(GlobalDatas.m_userdata.m_force[offset][i].UnitNumber) > 0L)
            {
                list.Add(GlobalDatas.m_userdata.m_force[offset][i].UnitNumber);
            }
        }
        return list;
    }

    /// <summary>
    /// Slot 6 of the force row holds the ship, so this list has zero or one entry.
    /// </summary>
    public static System.Collections.Generic.List<string> getUseShipList(int offset)
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        if (System.Int64.Parse(GlobalDatas.m_userdata.m_force[offset][6].UnitNumber) > 0L)
        {
            list.Add(GlobalDatas.m_userdata.m_force[offset][6].UnitNumber);
        }
        return list;
    }

    /// <summary>
    /// Characters are read from slots 0 to 6, covering the six units and the ship; sub character
    /// slots beyond 6 are not included.
    /// </summary>
    public static System.Collections.Generic.List<string> getUseCharaList(int offset)
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        System.Int32 i;
        for (i = 0; i < 7; i++)
        {
            if (System.Int64.Parse(GlobalDatas.m_userdata.m_force[offset][i].CharNumber) > 0L)
            {
                list.Add(GlobalDatas.m_userdata.m_force[offset][i].CharNumber);
            }
        }
        return list;
    }

    /// <summary>
    /// Option parts are read from the same slots 0 to 6 as characters.
    /// </summary>
    public static System.Collections.Generic.List<string> getUseOpList(int offset)
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        System.Int32 i;
        for (i = 0; i < 7; i++)
        {
            if (System.Int64.Parse(GlobalDatas.m_userdata.m_force[offset][i].OpNumber) > 0L)
            {
                list.Add(GlobalDatas.m_userdata.m_force[offset][i].OpNumber);
            }
        }
        return list;
    }

    /// <summary>
    /// Builds a machine from force row slot forceIndex. Slots 7 and up hold only a character and
    /// option part, so the unit id is "0" and every sub character is "0"; isShip is false there
    /// because forceIndex cannot be 6.
    /// </summary>
    public static MachineParameter createObject(int forceIndex, int offset)
    {
        ValteRioDebugLogSystem.debugLog("forceIndex = " + forceIndex + "offset = " + offset);
        if (forceIndex >= 7)
        {
            return MachineParameter.createObject("0", forceIndex == 6, GlobalDatas.m_userdata.m_force[offset][forceIndex].CharNumber, "0", "0", "0", GlobalDatas.m_userdata.m_force[offset][forceIndex].OpNumber, forceIndex, offset);
        }
        // For slots 0 to 5 the single sub character comes from slot forceIndex + 7 (slot 2 reads
        // slot 9) and sub slots 2 and 3 get "0"; the ship slot 6 takes three sub characters from
        // slots 13, 14 and 15.
        return MachineParameter.createObject(GlobalDatas.m_userdata.m_force[offset][forceIndex].UnitNumber, forceIndex == 6, GlobalDatas.m_userdata.m_force[offset][forceIndex].CharNumber, GlobalDatas.m_userdata.m_force[offset][forceIndex + 7].CharNumber, forceIndex != 6? "0" : GlobalDatas.m_userdata.m_force[offset][forceIndex + 7 + 1].CharNumber, forceIndex != 6? "0" : GlobalDatas.m_userdata.m_force[offset][forceIndex + 7 + 2].CharNumber, GlobalDatas.m_userdata.m_force[offset][forceIndex].OpNumber, forceIndex, offset);
    }

    /// <summary>
    /// Each item id is looked up in the user's save data; a hit builds the object from that id and
    /// keeps the save record, a miss builds a zero-id placeholder. force_index -1 marks a machine
    /// outside any force slot.
    /// </summary>
    public static MachineParameter createObject(
        string unit_item_id, 
        bool isShip, 
        string chara_item_id, 
        string sub_chara_item_id1, 
        string sub_chara_item_id2, 
        string sub_chara_item_id3, 
        string op_item_id, 
        System.Int32 force_index = - 1, 
        System.Int32 m_offset = 0)
    {
        MachineParameter machineParameter = new MachineParameter();
        machineParameter.m_unitSave = null;
        machineParameter.m_charaSave = null;
        machineParameter.m_opSave = null;
        machineParameter.m_shipSave = null;
        machineParameter.m_forceOffset = m_offset;
        machineParameter.m_isShip = isShip;
        // The ship path looks in ship saves and builds a WSObject; otherwise unit saves and an
        // MSObject are used, and only the matching save field is ever filled.
        if (isShip)
        {
            machineParameter.m_shipSave = GlobalDatas.m_userdata.searchItemIDShipSaveData(unit_item_id);
            machineParameter.m_unit = (machineParameter.m_shipSave == null)? 
                WSObject.createObjectNoSave(0, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0) : 
                WSObject.createObject(unit_item_id);
        }
        else
        {
            machineParameter.m_unitSave = GlobalDatas.m_userdata.searchItemIDUnitSaveData(unit_item_id);
            machineParameter.m_unit = (machineParameter.m_unitSave == null)? 
                MSObject.createObjectNoSave(0, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0) : 
                MSObject.createObject(unit_item_id);
        }
        machineParameter.m_charaSave = GlobalDatas.m_userdata.searchItemIDCharaSaveData(chara_item_id);
        machineParameter.m_chara = (machineParameter.m_charaSave == null)? 
            CharaObject.createObjectNoSave(0, 0, 0) : 
            CharaObject.createObject(chara_item_id);

        machineParameter.m_sub_charaSave1 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(sub_chara_item_id1);
        machineParameter.m_chara_sub1 = (machineParameter.m_sub_charaSave1 == null)?
            CharaObject.createObjectNoSave(0, 0, 0) : 
            CharaObject.createObject(sub_chara_item_id1);

        machineParameter.m_sub_charaSave2 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(sub_chara_item_id2);
        machineParameter.m_chara_sub2 = (machineParameter.m_sub_charaSave2 == null)? 
            CharaObject.createObjectNoSave(0, 0, 0) : 
            CharaObject.createObject(sub_chara_item_id2);

        machineParameter.m_sub_charaSave3 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(sub_chara_item_id3);
        machineParameter.m_chara_sub3 = (machineParameter.m_sub_charaSave3 == null)? 
            CharaObject.createObjectNoSave(0, 0, 0) : 
            CharaObject.createObject(sub_chara_item_id3);

        machineParameter.m_opSave = GlobalDatas.m_userdata.searchItemIDOpSaveData(op_item_id);
        // A missing option part is built as OpObject.createObject("0") instead of a no-save
        // placeholder.
        machineParameter.m_part = (machineParameter.m_opSave == null)? 
            OpObject.createObject("0") : 
            OpObject.createObject(op_item_id);

        // Must come before isSubSkill below, which decides from this index whether the main skill
        // is adjusted for the force offset.
        machineParameter.m_forceIndex = force_index;
        // Abilities take their ids from the unit just built, so m_unit must already be set; a
        // placeholder unit supplies whatever its getAbility returns.
        machineParameter.m_ability1 = OpObject.createObjectNoSave(machineParameter.m_unit.getAbility(0), 0);
        machineParameter.m_ability2 = OpObject.createObjectNoSave(machineParameter.m_unit.getAbility(1), 0);
        machineParameter.m_ability3 = OpObject.createObjectNoSave(machineParameter.m_unit.getAbility(2), 0);

        if(machineParameter.m_chara != null)
        {
            // Machines in slots 0 to 6 use the main character's skill as found by searchSkill; any
            // other index, including -1, passes it through getStaticUpdateSUbSkill with the force
            // offset.
            machineParameter.main_sub_skill = (machineParameter.isSubSkill()? 
                CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara.getSubAbility()), machineParameter.m_forceOffset) : 
                CharacterSubSkill.searchSkill(machineParameter.m_chara.getSubAbility()));
        }
        if(machineParameter.m_chara_sub1 != null)
        {
            machineParameter.sub1_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara_sub1.getSubAbility()), machineParameter.m_forceOffset);
        }
        if(machineParameter.m_chara_sub2 != null)
        {
            machineParameter.sub2_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara_sub2.getSubAbility()), machineParameter.m_forceOffset);
        }
        if(machineParameter.m_chara_sub3 != null)
        {
            machineParameter.sub3_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara_sub3.getSubAbility()), machineParameter.m_forceOffset);
        }
        // Runs last so the ship or non-ship type filter sees all three resolved sub skills.
        machineParameter.updateSubSkillCheck();
        return machineParameter;
    }

    /// <summary>
    /// Builds a machine from raw ids with no save records, so update and the getSever* methods have
    /// nothing to act on. A negative unit id or character id yields a zero-id placeholder; sub
    /// characters are built at level 1 with the main character's level cap, and the option part at
    /// level 10.
    /// </summary>
    public static MachineParameter createObjectNormal(int unit_id, short unit_level, bool isShip, int chara_id, short chara_level, int sub_chara1, int sub_chara2, int sub_chara3, int op_id, GameParameter.UNIT_TYPE type = GameParameter.UNIT_TYPE.NORMAL_UNIT, byte unit_level_cap = 0, byte chara_level_cap = 0)
    {
        MachineParameter machineParameter = new MachineParameter();
        machineParameter.m_unitSave = null;
        machineParameter.m_charaSave = null;
        machineParameter.m_opSave = null;
        machineParameter.m_shipSave = null;
        machineParameter.m_isShip = isShip;
        if (isShip)
        {
            machineParameter.m_unit = (unit_id < 0)? 
                WSObject.createObjectNoSave(0, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0) : 
                WSObject.createObjectNoSave(unit_id, unit_level, 0, type, unit_level_cap);
        }
        else
        {
            machineParameter.m_unit = (unit_id < 0)? 
                MSObject.createObjectNoSave(0, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0) : 
                MSObject.createObjectNoSave(unit_id, unit_level, 0, type, unit_level_cap);
        }
        machineParameter.m_chara = (chara_id >= 0)? 
            CharaObject.createObjectNoSave(chara_id, chara_level, chara_level_cap) : 
            CharaObject.createObjectNoSave(0, 0, 0);

        machineParameter.m_chara_sub1 = (sub_chara1 >= 0)? 
            CharaObject.createObjectNoSave(sub_chara1, 1, chara_level_cap) : 
            CharaObject.createObjectNoSave(0, 0, 0);
        machineParameter.m_chara_sub2 = (sub_chara2 >= 0)?
            CharaObject.createObjectNoSave(sub_chara2, 1, chara_level_cap) : 
            CharaObject.createObjectNoSave(0, 0, 0);
        machineParameter.m_chara_sub3 = (sub_chara3 >= 0)? 
            CharaObject.createObjectNoSave(sub_chara3, 1, chara_level_cap) : 
            CharaObject.createObjectNoSave(0, 0, 0);

        machineParameter.m_part = OpObject.createObjectNoSave(op_id, 10);
        // Both are set to -1 before isSubSkill runs, so the main skill always goes through
        // getStaticUpdateSUbSkill with offset -1 here.
        machineParameter.m_forceOffset = -1;
        machineParameter.m_forceIndex = -1;
        machineParameter.m_ability1 = OpObject.createObjectNoSave(machineParameter.m_unit.getAbility(0), 0);
        machineParameter.m_ability2 = OpObject.createObjectNoSave(machineParameter.m_unit.getAbility(1), 0);
        machineParameter.m_ability3 = OpObject.createObjectNoSave(machineParameter.m_unit.getAbility(2), 0);

        if(machineParameter.m_chara != null)
        {
            machineParameter.main_sub_skill = (machineParameter.isSubSkill()? 
                CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara.getSubAbility()), machineParameter.m_forceOffset) : 
                CharacterSubSkill.searchSkill(machineParameter.m_chara.getSubAbility()));
        }
        if(machineParameter.m_chara_sub1 != null)
        {
            machineParameter.sub1_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara_sub1.getSubAbility()), machineParameter.m_forceOffset);
        }
        if(machineParameter.m_chara_sub2 != null)
        {
            machineParameter.sub2_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara_sub2.getSubAbility()), machineParameter.m_forceOffset);
        }
        if(machineParameter.m_chara_sub3 != null)
        {
            machineParameter.sub3_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara_sub3.getSubAbility()), machineParameter.m_forceOffset);
        }
        machineParameter.updateSubSkillCheck();
        return machineParameter;
    }

    /// <summary>
    /// Wraps an existing non-ship unit object with placeholder characters and option part; the
    /// abilities are built from id "0" rather than from obj.getAbility, so unit abilities add
    /// nothing to the stats.
    /// </summary>
    public static MachineParameter createObjectNormal(MSObject obj)
    {
        MachineParameter machineParameter = new MachineParameter
                   {
                       m_unitSave = null, 
                       m_charaSave = null, 
                       m_opSave = null, 
                       m_shipSave = null, 
                       m_isShip = false, 
                       m_unit = obj, 
                       m_forceOffset = -1, 
                       m_forceIndex = -1, 
                       m_chara = CharaObject.createObjectNoSave(0, 0, 0), 
                       m_chara_sub1 = CharaObject.createObjectNoSave(0, 0, 0), 
                       m_chara_sub2 = CharaObject.createObjectNoSave(0, 0, 0), 
                       m_chara_sub3 = CharaObject.createObjectNoSave(0, 0, 0), 
                       m_part = OpObject.createObjectNoSave(0, 0), 
                       m_ability1 = OpObject.createObject("0"), 
                       m_ability2 = OpObject.createObject("0"), 
                       m_ability3 = OpObject.createObject("0")
                   };
        if(machineParameter.m_chara != null)
        {
            machineParameter.main_sub_skill = (machineParameter.isSubSkill()? 
                CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara.getSubAbility()), machineParameter.m_forceOffset) : 
                CharacterSubSkill.searchSkill(machineParameter.m_chara.getSubAbility()));
        }
        if(machineParameter.m_chara_sub1 != null)
        {
            machineParameter.sub1_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara_sub1.getSubAbility()), machineParameter.m_forceOffset);
        }
        if(machineParameter.m_chara_sub2 != null)
        {
            machineParameter.sub2_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara_sub2.getSubAbility()), machineParameter.m_forceOffset);
        }
        if(machineParameter.m_chara_sub3 != null)
        {
            machineParameter.sub3_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(machineParameter.m_chara_sub3.getSubAbility()), machineParameter.m_forceOffset);
        }
        machineParameter.updateSubSkillCheck();
        return machineParameter;
    }

    public void noLink()
    {
        return;
    }

    /// <summary>
    /// A unit counts as present when its id is nonzero.
    /// </summary>
    public bool isUnit()
    {
        bool flag;
        if (this.m_unit.getID() != 0)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
        return flag;
    }

    public bool isChara()
    {
        bool flag;
        if (this.m_chara.getID() != 0)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
        return flag;
    }

    public bool isOp()
    {
        bool flag;
        if (this.m_part.getID() != 0)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
        return flag;
    }

    public bool isShip()
    {
        return this.m_isShip;
    }

    /// <summary>
    /// Sums sub sheet counts from the option part and the three abilities; a ship also adds its own
    /// sub count. The result is clamped with bounds 1 and 0 for units and 3 and 0 for ships before
    /// the byte cast.
    /// </summary>
    public byte getSubSheetNum()
    {
        byte result;
        if (!this.isShip())
        {
            System.Int32 num = this.m_part.getSubSheet();
            result = (byte)(ValteRio.Math.Common.CLAMP(1, 0, (int)(num + this.m_ability1.getSubSheet() + this.m_ability2.getSubSheet() + this.m_ability3.getSubSheet())));
        }
        else
        {
            result = (byte)(ValteRio.Math.Common.CLAMP(3, 0, (int)(((WSObject)this.m_unit).getSubNum() + this.m_part.getSubSheet() + this.m_ability1.getSubSheet() + this.m_ability2.getSubSheet() + this.m_ability3.getSubSheet())));
        }
        return result;
    }

    /// <summary>
    /// Units pay for the unit, main character, first sub character's sub cost and option part.
    /// Ships leave out the unit's own cost (counted in getShipCost) and add all three sub character
    /// costs. The sum is truncated to short.
    /// </summary>
    public short getCost()
    {
        short result;
        if (!this.m_isShip)
        {
            result = (short)(this.m_unit.getCost() + this.m_chara.getCost() + this.m_chara_sub1.getSubCost() + this.m_part.getCost());
        }
        else
        {
            result = (short)(this.m_chara.getCost() + this.m_part.getCost() + this.m_chara_sub1.getSubCost() + this.m_chara_sub2.getSubCost() + this.m_chara_sub3.getSubCost());
        }
        return result;
    }

    /// <summary>
    /// Ship hull cost plus the ship cost bonuses of the abilities and option part; non-ship
    /// machines report 0.
    /// </summary>
    public short getShipCost()
    {
        short result;
        if (this.m_isShip)
        {
            result = (short)(this.m_unit.getCost() + this.addShipCost());
        }
        else
        {
            result = (short)0;
        }
        return result;
    }

    /// <summary>
    /// Without a battle unit the plain sum is returned with no lower bound; with one, the total is
    /// floored at 1 and player units add BattleScene.getSkillPower(unit, 0, 0). Element 0 makes
    /// getAddCharaPower use the weapon type, e.g. weapon 50 + character 20 + unit bonus -5 +
    /// character bonus 3 gives 68.
    /// </summary>
    public short getPower(BattleUnit unit = null)
    {
        if (unit == null)
        {
            return (short)(this.m_unit.getWeaponPower() + this.m_chara.getPower(this.m_unit.getWeaponType()) + this.getAddUnit_Power(unit) + this.getAddCharaPower(0));
        }
        System.Int32 num = 0;
        return (short)(ValteRio.Math.Common.MAX(1, num + this.m_unit.getWeaponPower() + this.m_chara.getPower(this.m_unit.getWeaponType()) + this.getAddCharaPower(0) + this.getAddUnit_Power(unit) + ((unit.getArmy() == UnitManager.ARMY_TYPE_PLAYER)? BattleScene.getSkillPower(unit, 0, 0) : 0)));
    }

    /// <summary>
    /// Like the other overload but character power and bonus follow the given type, and only this
    /// overload adds the manager's m_addPower_item for player units and passes element and type to
    /// the skill lookup.
    /// </summary>
    public short getPower(BattleUnit unit, byte element, short type)
    {
        if (unit == null)
        {
            return (short)(this.m_unit.getWeaponPower() + this.m_chara.getPower(type) + this.getAddUnit_Power(unit) + this.getAddCharaPower(type));
        }
        System.Int32 num = 0;
        if (unit.m_army == UnitManager.ARMY_TYPE_PLAYER)
        {
            num = (System.Int32)unit.m_manager.m_addPower_item;
        }
        return (short)(ValteRio.Math.Common.MAX(1, num + this.m_unit.getWeaponPower() + this.m_chara.getPower(type) + this.getAddCharaPower(type) + this.getAddUnit_Power(unit) + ((unit.getArmy() == UnitManager.ARMY_TYPE_PLAYER)? BattleScene.getSkillPower(unit, element, type) : 0)));
    }

    /// <summary>
    /// Base HP plus getAddUnit_Hp, which scales base HP by the summed ability factors; base 1000
    /// with factors totalling 0.15 gives 1150.
    /// </summary>
    public System.Int32 getHP()
    {
        return (System.Int32)(this.m_unit.getHp() + this.getAddUnit_Hp());
    }

    /// <summary>
    /// Player units add the manager's item defence and skill defence, and only the battle branch
    /// floors the total at 1.
    /// </summary>
    public short getDefence(BattleUnit unit = null)
    {
        if (unit == null)
        {
            return (short)(this.m_unit.getDefence() + this.m_chara.getDefence() + this.getAddUnit_Defense(unit) + this.getAddChara_Defence());
        }
        System.Int16 num = 0;
        if (unit.m_army == UnitManager.ARMY_TYPE_PLAYER)
        {
            num = unit.m_manager.m_addDefencei_tem;
        }
        return (short)(ValteRio.Math.Common.MAX(1, (System.Int32)(num + this.m_unit.getDefence() + this.m_chara.getDefence() + this.getAddChara_Defence() + this.getAddUnit_Defense(unit) + ((unit.getArmy() == UnitManager.ARMY_TYPE_PLAYER)? BattleScene.getSkillDefense(unit) : 0))));
    }

    /// <summary>
    /// Only the unit's weapon hit and ability bonuses count; the character has no share. The total
    /// is floored at 1.
    /// </summary>
    public short getHit(BattleUnit unit = null)
    {
        return (short)(ValteRio.Math.Common.MAX(1, (System.Int32)(this.m_unit.getWeaponHit() + this.getAddUnit_Hit(unit))));
    }

    /// <summary>
    /// The no-unit branch floors at 1; the battle branch adds the player's item and skill response
    /// with no lower bound.
    /// </summary>
    public short getAbs(BattleUnit unit = null)
    {
        if (unit == null)
        {
            return (short)(ValteRio.Math.Common.MAX(1, (System.Int32)(this.m_unit.getAbs() + this.m_chara.getAbs() + this.getAddUnit_Response(unit) + this.getAddChara_Response())));
        }
        System.Int16 num = 0;
        if (unit.m_army == UnitManager.ARMY_TYPE_PLAYER)
        {
            num = unit.m_manager.m_addAbs_item;
        }
        return (short)(this.m_unit.getAbs() + this.m_chara.getAbs() + num + this.getAddUnit_Response(unit) + this.getAddChara_Response() + ((unit.getArmy() == UnitManager.ARMY_TYPE_PLAYER)? BattleScene.getSkillResponse(unit) : 0));
    }

    /// <summary>
    /// Scales the speed category plus bonuses by MOVE_SPEED_COEFFICIENT; getAddUnit_Speed already
    /// keeps that sum at 1 or more, so the minimum is 0.125.
    /// </summary>
    public System.Single getSpeed(BattleUnit unit = null)
    {
        return (System.Single)MachineParameter.MOVE_SPEED_COEFFICIENT * (float)(this.m_unit.getSpeedCategory() + this.getAddUnit_Speed(unit));
    }

    /// <summary>
    /// Character arousal plus wake bonuses, and skill wake for player units, clamped with bounds
    /// 200 and 0.
    /// </summary>
    public short getWake(BattleUnit unit = null)
    {
        if (unit == null)
        {
            return (short)(ValteRio.Math.Common.CLAMP(200, 0, (int)(this.m_chara.getArousal() + this.getAddChara_Wake())));
        }
        return (short)(ValteRio.Math.Common.CLAMP(200, 0, (int)(this.m_chara.getArousal() + this.getAddChara_Wake() + ((unit.getArmy() == UnitManager.ARMY_TYPE_PLAYER)? BattleScene.getSkillWake(unit) : 0))));
    }

    public byte getRightness()
    {
        return BattleMath.getRightnessUnitAndOp(this.m_unit, this.m_part);
    }

    public short getBattleType()
    {
        return this.m_unit.getWeaponType();
    }

    public byte getUnitLasting()
    {
        return (byte)9;
    }

    public byte getCharaLasting()
    {
        return (byte)9;
    }

    public byte getOpLasting()
    {
        return (byte)9;
    }

    public void subLasting()
    {
        return;
    }

    /// <summary>
    /// Only ships deploy; the ship value plus ability bonuses is clamped with bounds 6 and 0.
    /// </summary>
    public byte getDeployment()
    {
        byte result;
        if (!this.isShip())
        {
            result = 0;
        }
        else
        {
            WSObject wsobject = (WSObject)this.m_unit;
            result = (byte)(ValteRio.Math.Common.CLAMP(6, 0, (int)(wsobject.getDeployment() + this.getAddShip_Deployment())));
        }
        return result;
    }

    /// <summary>
    /// Writes the option part id straight into the force row at the given offset; m_part and
    /// m_opSave are left as they are, so stats change only once the machine is rebuilt.
    /// </summary>
    public void setOptionPart(string op_index, System.Int32 offset)
    {
        if (this.m_forceIndex != - 1)
        {
            GlobalDatas.m_userdata.m_force[offset][this.m_forceIndex].OpNumber = op_index;
        }
    }

    /// <summary>
    /// Clears the option part in the row this machine came from; needs both index and offset, so
    /// machines built from raw ids are untouched.
    /// </summary>
    public void unSetOptionPart()
    {
        if (this.m_forceIndex != - 1 && this.m_forceOffset != - 1)
        {
            GlobalDatas.m_userdata.m_force[this.m_forceOffset][this.m_forceIndex].OpNumber = "0";
        }
    }

    /// <summary>
    /// Applies a battle's experience. Each id in item_id_array that matches a known booster id sets
    /// the multiplier, and a later match overwrites an earlier one, so the last matching id wins
    /// rather than the largest. Only objects with a save record are updated.
    /// </summary>
    public void update(System.Int32 exp, System.Int32[] item_id_array)
    {
        if (this.m_isShip)
        {
            if (this.m_shipSave != null)
            {
                System.Single num = 1f;
                System.Int32[] array = item_id_array;
                foreach (System.Int32 num1 in array)
                {
                    switch (num1)
                    {
                        case 80000601: 
                            num = 1.5f;
                            break;
                        case 80000602: 
                            num = 2f;
                            break;
                        case 80000603: 
                            num = 3f;
                            break;
                    }
                }
                // Ships get exp × multiplier with no ability or part bonus, e.g. 100 × 1.5 = 150.
                this.m_unit.setNowExp((System.Int32)(exp * num));
            }
        }
        else
        {
            if (this.m_unitSave != null)
            {
                System.Single num2 = 1f;
                foreach (System.Int32 num3 in item_id_array)
                {
                    switch (num3)
                    {
                        case 80000601: 
                            num2 = 1.5f;
                            break;
                        case 80000602: 
                            num2 = 2f;
                            break;
                        case 80000603: 
                            num2 = 3f;
                            break;
                    }
                }
                // Abilities and part add getUnitExp-weighted extra experience truncated to int;
                // the final value is (exp + extra) × multiplier, so exp 100, extra 0 and
                // multiplier 2 give 200.
                System.Int32 num4 = (System.Int32)((this.m_ability1.getUnitExp() + this.m_ability2.getUnitExp() + this.m_ability3.getUnitExp() + this.m_part.getUnitExp()) * exp);
                this.m_unit.setNowExp((System.Int32)((exp + num4) * num2));
            }
        }

        // Parallel arrays: entry l of the save list decides whether the character at entry l of
        // the object list is updated, so both must grow together. Only the main character is
        // listed, so sub characters receive no experience here.
        var list = new CharData[] { m_charaSave };
        var list2 = new CharaObject[] { m_chara };

        for (System.Int32 l = 0; l < list.Length; l++)
        {
            CharData charData = list[l];
            if (charData != null)
            {
                // Characters use their own booster id series, separate from the unit ids above,
                // with the same last-match-wins rule.
                System.Single num6 = 1f;
                System.Int32[] array4 = item_id_array;
                foreach (System.Int32 num7 in array4)
                {
                    switch (num7)
                    {
                        case 80000701: 
                            num6 = 1.5f;
                            break;
                        case 80000702: 
                            num6 = 2f;
                            break;
                        case 80000703: 
                            num6 = 3f;
                            break;
                    }
                }
                System.Int32 num8 = (System.Int32)((this.m_ability1.getCharaExp() + this.m_ability2.getCharaExp() + this.m_ability3.getCharaExp() + this.m_part.getCharaExp()) * exp);
                System.Single num9 = (exp + num8) * num6;
                list2[l].setNowExp((System.Int32)num9);
            }
        }
    }

    /// <summary>
    /// Sums power bonuses from the three abilities and option part. If they would push weapon power
    /// to 0 or below the bonus is cut so the total is exactly 1: weapon 30 with bonuses -40 gives
    /// -29.
    /// </summary>
    public short getAddUnit_Power(BattleUnit unit = null)
    {
        System.Int32 num = this.m_ability1.getPower(this.m_unit, unit) + this.m_ability2.getPower(this.m_unit, unit) + this.m_ability3.getPower(this.m_unit, unit) + this.m_part.getPower(this.m_unit, unit);
        if (num + this.m_unit.getWeaponPower() <= 0)
        {
            num = (System.Int32)(-(this.m_unit.getWeaponPower() - 1));
        }
        return (short)num;
    }

    /// <summary>
    /// Same floor rule as power, against base defence.
    /// </summary>
    public short getAddUnit_Defense(BattleUnit unit = null)
    {
        System.Int32 num = (System.Int32)(this.m_ability1.getDefense(unit) + this.m_ability2.getDefense(unit) + this.m_ability3.getDefense(unit) + this.m_part.getDefense(unit));
        if (num + this.m_unit.getDefence() <= 0)
        {
            num = (System.Int32)(-(this.m_unit.getDefence() - 1));
        }
        return (short)num;
    }

    /// <summary>
    /// Same floor rule, against the unit's base response value from getAbs.
    /// </summary>
    public short getAddUnit_Response(BattleUnit unit = null)
    {
        System.Int32 num = (System.Int32)(this.m_ability1.getResponse(unit) + this.m_ability2.getResponse(unit) + this.m_ability3.getResponse(unit) + this.m_part.getResponse(unit));
        if (num + this.m_unit.getAbs() <= 0)
        {
            num = (System.Int32)(-(this.m_unit.getAbs() - 1));
        }
        return (short)num;
    }

    /// <summary>
    /// Same floor rule, against weapon hit.
    /// </summary>
    public short getAddUnit_Hit(BattleUnit unit = null)
    {
        System.Int32 num = (System.Int32)(this.m_ability1.getHit(unit) + this.m_ability2.getHit(unit) + this.m_ability3.getHit(unit) + this.m_part.getHit(unit));
        if (num + this.m_unit.getWeaponHit() <= 0)
        {
            num = (System.Int32)(-(this.m_unit.getWeaponHit() - 1));
        }
        return (short)num;
    }

    /// <summary>
    /// Sub skill speed from all three sub characters is added before the floor against the speed
    /// category; the main character's skill does not count.
    /// </summary>
    public short getAddUnit_Speed(BattleUnit unit = null)
    {
        System.Int32 num = (System.Int32)(this.m_ability1.getSpeed(unit) + this.m_ability2.getSpeed(unit) + this.m_ability3.getSpeed(unit) + this.m_part.getSpeed(unit));
        if (this.sub1_skill != null)
        {
            num += this.sub1_skill.speed;
        }
        if (this.sub2_skill != null)
        {
            num += this.sub2_skill.speed;
        }
        if (this.sub3_skill != null)
        {
            num += this.sub3_skill.speed;
        }
        if (num + this.m_unit.getSpeedCategory() <= 0)
        {
            num = (System.Int32)(-(this.m_unit.getSpeedCategory() - 1));
        }
        return (short)num;
    }

    /// <summary>
    /// The ability and part values are multiplied by base HP, so they act as fractions of it rather
    /// than flat additions.
    /// </summary>
    public System.Int32 getAddUnit_Hp()
    {
        return (System.Int32)((System.Single)this.m_unit.getHp() * (this.m_ability1.getHp() + this.m_ability2.getHp() + this.m_ability3.getHp() + this.m_part.getHp()));
    }

    /// <summary>
    /// The byte cast takes the sum modulo 256 before getDeployment clamps it.
    /// </summary>
    public byte getAddShip_Deployment()
    {
        return (byte)(this.m_ability1.getDeployment() + this.m_ability2.getDeployment() + this.m_ability3.getDeployment() + this.m_part.getDeployment());
    }

    /// <summary>
    /// Adds only the three sub skills; null skills contribute nothing, and the result has no
    /// bounds.
    /// </summary>
    public System.Int32 getAddUnit_Critical()
    {
        System.Int32 result = 0;
        if (this.sub1_skill != null)
        {
            result += this.sub1_skill.critical;
        }
        if (this.sub2_skill != null)
        {
            result += this.sub2_skill.critical;
        }
        if (this.sub3_skill != null)
        {
            result += this.sub3_skill.critical;
        }
        return result;
    }

    /// <summary>
    /// Starts from 1 and adds 1% per repair point of each sub skill, e.g. repair 20 and 10 give
    /// 1.3.
    /// </summary>
    public System.Single getAddUnit_RepirSpeed()
    {
        var result = 1f;
        if (this.sub1_skill != null)
        {
            result += this.sub1_skill.repair * 0.01f;
        }
        if (this.sub2_skill != null)
        {
            result += this.sub2_skill.repair * 0.01f;
        }
        if (this.sub3_skill != null)
        {
            result += this.sub3_skill.repair * 0.01f;
        }
        return result;
    }

    public System.Int32 getAddUnit_RepirNum()
    {
        System.Int32 result = 0;
        if (this.sub1_skill != null)
        {
            result += this.sub1_skill.repair_num;
        }
        if (this.sub2_skill != null)
        {
            result += this.sub2_skill.repair_num;
        }
        if (this.sub3_skill != null)
        {
            result += this.sub3_skill.repair_num;
        }
        return result;
    }

    /// <summary>
    /// Ability, part and sub skill wake bonuses are summed with no floor; getWake applies the
    /// clamp.
    /// </summary>
    public short getAddChara_Wake()
    {
        System.Int32 num = this.m_ability1.getWake() + this.m_ability2.getWake() + this.m_ability3.getWake() + this.m_part.getWake();
        if (this.sub1_skill != null)
        {
            num += this.sub1_skill.chara_awake;
        }
        if (this.sub2_skill != null)
        {
            num += this.sub2_skill.chara_awake;
        }
        if (this.sub3_skill != null)
        {
            num += this.sub3_skill.chara_awake;
        }
        return (short)num;
    }

    /// <summary>
    /// Returns 0 with no character or a zero-id one. Element 0 falls back to the unit's weapon
    /// type; 1, 2 and 3 choose close, middle and long power, and any other value gives 0.
    /// </summary>
    public short getAddCharaPower(short element = 0)
    {
        short result;
        if (this.m_chara == null)
        {
            result = (short)0;
        }
        else
        {
            if (this.m_chara.getID() == 0)
            {
                result = (short)0;
            }
            else
            {
                if (element == 0)
                {
                    element = this.m_unit.getWeaponType();
                }
                short num = element;
                switch (num)
                {
                    case 1: 
                        result = this.getAddChara_ClosePower();
                        break;

                    case 2: 
                        result = this.getAddChara_MiddlePower();
                        break;

                    case 3: 
                        result = this.getAddChara_LongPower();
                        break;

                    default: 
                        result = (short)0;
                        break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Abilities and part receive this machine so they can judge their bonus from its contents. If
    /// the sum would bring close power to 0 or below it is cut to leave 1, or to 0 when there is no
    /// character.
    /// </summary>
    public short getAddChara_ClosePower()
    {
        System.Int32 num = this.m_ability1.getCharaClosePower(this) + this.m_ability2.getCharaClosePower(this) + this.m_ability3.getCharaClosePower(this) + this.m_part.getCharaClosePower(this);
        if (this.sub1_skill != null)
        {
            num += this.sub1_skill.chara_close_attack;
        }
        if (this.sub2_skill != null)
        {
            num += this.sub2_skill.chara_close_attack;
        }
        if (this.sub3_skill != null)
        {
            num += this.sub3_skill.chara_close_attack;
        }
        if (this.m_chara.getPower_Close() + num <= 0)
        {
            num = (System.Int32)((this.m_chara.getID() != 0)? - (this.m_chara.getPower_Close() - 1) : 0);
        }
        return (short)num;
    }

    /// <summary>
    /// Middle range version of the close power rule, using chara_middle_attack.
    /// </summary>
    public short getAddChara_MiddlePower()
    {
        System.Int32 num = this.m_ability1.getCharaMiddlePower(this) + this.m_ability2.getCharaMiddlePower(this) + this.m_ability3.getCharaMiddlePower(this) + this.m_part.getCharaMiddlePower(this);
        if (this.sub1_skill != null)
        {
            num += this.sub1_skill.chara_middle_attack;
        }
        if (this.sub2_skill != null)
        {
            num += this.sub2_skill.chara_middle_attack;
        }
        if (this.sub3_skill != null)
        {
            num += this.sub3_skill.chara_middle_attack;
        }
        if (this.m_chara.getPower_Middle() + num <= 0)
        {
            num = (System.Int32)((this.m_chara.getID() != 0)? - (this.m_chara.getPower_Middle() - 1) : 0);
        }
        return (short)num;
    }

    /// <summary>
    /// Long range version, using chara_far_attack from the sub skills.
    /// </summary>
    public short getAddChara_LongPower()
    {
        System.Int32 num = this.m_ability1.getCharaLongPower(this) + this.m_ability2.getCharaLongPower(this) + this.m_ability3.getCharaLongPower(this) + this.m_part.getCharaLongPower(this);
        if (this.sub1_skill != null)
        {
            num += this.sub1_skill.chara_far_attack;
        }
        if (this.sub2_skill != null)
        {
            num += this.sub2_skill.chara_far_attack;
        }
        if (this.sub3_skill != null)
        {
            num += this.sub3_skill.chara_far_attack;
        }
        if (this.m_chara.getPower_Far() + num <= 0)
        {
            num = (System.Int32)((this.m_chara.getID() != 0)? - (this.m_chara.getPower_Far() - 1) : 0);
        }
        return (short)num;
    }

    /// <summary>
    /// Character response bonus from abilities, part and sub skills, with the same keep-at-1 floor
    /// against the character's own value.
    /// </summary>
    public short getAddChara_Response()
    {
        short result;
        if (this.m_chara == null)
        {
            result = (short)0;
        }
        else
        {
            if (this.m_chara.getID() == 0)
            {
                result = (short)0;
            }
            else
            {
                System.Int32 num = this.m_ability1.getCharaResponse(this) + this.m_ability2.getCharaResponse(this) + this.m_ability3.getCharaResponse(this) + this.m_part.getCharaResponse(this);
                if (this.sub1_skill != null)
                {
                    num += this.sub1_skill.chara_abs;
                }
                if (this.sub2_skill != null)
                {
                    num += this.sub2_skill.chara_abs;
                }
                if (this.sub3_skill != null)
                {
                    num += this.sub3_skill.chara_abs;
                }
                if (this.m_chara.getAbs() + num <= 0)
                {
                    num = (System.Int32)((this.m_chara.getID() != 0)? - (this.m_chara.getAbs() - 1) : 0);
                }
                result = (short)num;
            }
        }
        return result;
    }

    /// <summary>
    /// Only sub skills feed this bonus; abilities and option part add no character defence.
    /// </summary>
    public short getAddChara_Defence()
    {
        short result;
        if (this.m_chara == null)
        {
            result = (short)0;
        }
        else
        {
            if (this.m_chara.getID() == 0)
            {
                result = (short)0;
            }
            else
            {
                System.Int32 num = 0;
                if (this.sub1_skill != null)
                {
                    num += this.sub1_skill.chara_def;
                }
                if (this.sub2_skill != null)
                {
                    num += this.sub2_skill.chara_def;
                }
                if (this.sub3_skill != null)
                {
                    num += this.sub3_skill.chara_def;
                }
                if (this.m_chara.getDefence() + num <= 0)
                {
                    num = (System.Int32)((this.m_chara.getID() != 0)? - (this.m_chara.getDefence() - 1) : 0);
                }
                result = (short)num;
            }
        }
        return result;
    }

    /// <summary>
    /// Without a battle unit it returns 0; otherwise the hit bonus for the unit's weapon range is
    /// summed from abilities and part, and an unknown weapon type returns 0 early. The unit is not
    /// passed on to the sources.
    /// </summary>
    public short getAddBattleHitParam(BattleUnit unit = null)
    {
        short result;
        if (unit == null)
        {
            result = (short)0;
        }
        else
        {
            System.Int32 num = 0;
            switch ((System.Int32)this.m_unit.getWeaponType())
            {
                case 1: 
                    num = this.m_ability1.getAddCloseHit() + this.m_ability2.getAddCloseHit() + this.m_ability3.getAddCloseHit() + this.m_part.getAddCloseHit();
                    break;

                case 2: 
                    num = this.m_ability1.getAddMiddleHit() + this.m_ability2.getAddMiddleHit() + this.m_ability3.getAddMiddleHit() + this.m_part.getAddMiddleHit();
                    break;

                case 3: 
                    num = this.m_ability1.getAddLongHit() + this.m_ability2.getAddLongHit() + this.m_ability3.getAddLongHit() + this.m_part.getAddLongHit();
                    break;

                default: 
                    result = (short)0;
                    return result;
            }
            result = (short)num;
        }
        return result;
    }

    public short addShipCost()
    {
        return (short)(this.m_ability1.getShipCost() + this.m_ability2.getShipCost() + this.m_ability3.getShipCost() + this.m_part.getShipCost());
    }

    /// <summary>
    /// Power, defence, hit and response are halved by integer division when isRightness gives 0.
    /// Example: 100, 80, 60, 40 halved give 140, HP 12000 adds 12, wake 150 adds 15 and two
    /// nonzero-id abilities add 10, for 177.
    /// </summary>
    public System.Int32 getSortParam(byte loc, params System.Int32[] raidboss)
    {
        System.Int32 num = 1;
        if (BattleMath.isRightness((System.Int32)this.getRightness(), loc) == 0)
        {
            num = 2;
        }
        System.Int32 num2 = (System.Int32)this.getPower(null) / num;
        System.Int32 num3 = (System.Int32)this.getDefence(null) / num;
        System.Int32 num4 = (System.Int32)this.getHit(null) / num;
        System.Int32 num5 = (System.Int32)this.getAbs(null) / num;
        System.Int32 result = num2 + num3 + num4 + num5 + (System.Int32)((System.Single)this.getHP() * 0.001f) + (System.Int32)this.getWake(null) / 10 + ((this.m_ability1.getID() == 0)? 0 : 5) + ((this.m_ability2.getID() == 0)? 0 : 5) + ((this.m_ability3.getID() == 0)? 0 : 5);
        return result;
    }

    public System.Int32 getLeaderNum()
    {
        System.Int32 result;
        if (!this.m_unit.isShip())
        {
            result = 0;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Returns 1 when the given sub slot's resolved skill id differs from that character's base sub
    /// ability id; a null skill or an offset outside 1 to 3 gives 0.
    /// </summary>
    public System.Int32 isUpdateSubSkill(System.Int32 offset)
    {
        if (offset == 1)
        {
            if (this.sub1_skill != null)
            {
                if (this.sub1_skill.id != this.m_chara_sub1.getSubAbility())
                {
                    return 1;
                }
            }
        }
        if (offset == 2)
        {
            if (this.sub2_skill != null)
            {
                if (this.sub2_skill.id != this.m_chara_sub2.getSubAbility())
                {
                    return 1;
                }
            }
        }
        if (offset == 3)
        {
            if (this.sub3_skill != null)
            {
                if (this.sub3_skill.id != this.m_chara_sub3.getSubAbility())
                {
                    return 1;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// False only for force slots 0 to 6; -1 and the slots from 7 up give true, which makes the
    /// factories adjust the main skill.
    /// </summary>
    public bool isSubSkill()
    {
        bool result;
        if (this.m_forceIndex >= 0 && this.m_forceIndex <= 6)
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    public CharacterSubSkill getMainCharaSubSkill()
    {
        return this.main_sub_skill;
    }

    /// <summary>
    /// Without a character save it reports false; otherwise it asks forceCheck about the
    /// character's item id with -1.
    /// </summary>
    public bool isForceChara()
    {
        bool result;
        if (this.m_charaSave == null)
        {
            result = false;
        }
        else
        {
            result = GlobalDatas.m_userdata.forceCheck(this.m_charaSave.item_id, - 1);
        }
        return result;
    }

    /// <summary>
    /// Re-resolves every skill against the given machines, then applies the same ship type filter
    /// as updateSubSkillCheck to the three sub skills, but not to the main skill, and without
    /// logging.
    /// </summary>
    public void updateSubSkill(params MachineParameter[] units)
    {
        if (this.m_chara != null)
        {
            this.main_sub_skill = CharacterSubSkill.getUpdateSubSkillList(CharacterSubSkill.searchSkill(this.m_chara.getSubAbility()), units);
        }
        if (this.m_chara_sub1 != null)
        {
            this.sub1_skill = CharacterSubSkill.getUpdateSubSkillList(CharacterSubSkill.searchSkill(this.m_chara_sub1.getSubAbility()), units);
            if ((this.sub1_skill.type == 1 && this.isShip()) || (this.sub1_skill.type == 2 && !this.isShip()))
            {
                this.sub1_skill = CharacterSubSkill.searchSkill(0);
            }
        }
        if (this.m_chara_sub2 != null)
        {
            this.sub2_skill = CharacterSubSkill.getUpdateSubSkillList(CharacterSubSkill.searchSkill(this.m_chara_sub2.getSubAbility()), units);
            if ((this.sub2_skill.type == 1 && this.isShip()) || (this.sub2_skill.type == 2 && !this.isShip()))
            {
                this.sub2_skill = CharacterSubSkill.searchSkill(0);
            }
        }
        if (this.m_chara_sub3 != null)
        {
            this.sub3_skill = CharacterSubSkill.getUpdateSubSkillList(CharacterSubSkill.searchSkill(this.m_chara_sub3.getSubAbility()), units);
            if ((this.sub3_skill.type == 1 && this.isShip()) || (this.sub3_skill.type == 2 && !this.isShip()))
            {
                this.sub3_skill = CharacterSubSkill.searchSkill(0);
            }
        }
    }

    /// <summary>
    /// True when the resolved main skill id differs from the character's base sub ability id;
    /// main_sub_skill must not be null.
    /// </summary>
    public bool isLevelUpSubSkill()
    {
        bool flag;
        if (this.main_sub_skill.id != this.m_chara.getSubAbility())
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
        return flag;
    }

    /// <summary>
    /// Type 1 sub skills are replaced by searchSkill(0) on ships and type 2 on units, so each
    /// machine keeps only skills matching its kind; other types are kept. Each present skill is
    /// logged first.
    /// </summary>
    public void updateSubSkillCheck()
    {
        if (this.sub1_skill != null)
        {
            ValteRioDebugLogSystem.debugLog(string.Concat(new System.Object[]
                                                      {
                                                          "sub skill 1 type ", 
                                                          this.sub1_skill.name, 
                                                          " : ", 
                                                          this.sub1_skill.type, 
                                                          " ship ", 
                                                          this.isShip()
                                                      }));
            if (this.sub1_skill.type == 1)
            {
                if (this.isShip())
                {
                    this.sub1_skill = CharacterSubSkill.searchSkill(0);
                }
            }
            else
            {
                if (this.sub1_skill.type == 2)
                {
                    if (!this.isShip())
                    {
                        this.sub1_skill = CharacterSubSkill.searchSkill(0);
                    }
                }
            }
        }
        if (this.sub2_skill != null)
        {
            ValteRioDebugLogSystem.debugLog(string.Concat(new System.Object[]
                                                      {
                                                          "sub skill 2 type ", 
                                                          this.sub2_skill.name, 
                                                          " : ", 
                                                          this.sub2_skill.type, 
                                                          " ship ", 
                                                          this.isShip()
                                                      }));
            if (this.sub2_skill.type == 1)
            {
                if (this.isShip())
                {
                    this.sub2_skill = CharacterSubSkill.searchSkill(0);
                }
            }
            else
            {
                if (this.sub2_skill.type == 2)
                {
                    if (!this.isShip())
                    {
                        this.sub2_skill = CharacterSubSkill.searchSkill(0);
                    }
                }
            }
        }
        if (this.sub3_skill != null)
        {
            ValteRioDebugLogSystem.debugLog(string.Concat(new System.Object[]
                                                      {
                                                          "sub skill 3 type ", 
                                                          this.sub3_skill.name, 
                                                          " : ", 
                                                          this.sub3_skill.type, 
                                                          " ship ", 
                                                          this.isShip()
                                                      }));
            if (this.sub3_skill.type == 1)
            {
                if (this.isShip())
                {
                    this.sub3_skill = CharacterSubSkill.searchSkill(0);
                }
            }
            else
            {
                if (this.sub3_skill.type == 2)
                {
                    if (!this.isShip())
                    {
                        this.sub3_skill = CharacterSubSkill.searchSkill(0);
                    }
                }
            }
        }
    }

    public System.Int32 getForceOffset()
    {
        return this.m_forceOffset;
    }

    /// <summary>
    /// Returns null when there is no unit save or the machine is a ship, so callers get a unit
    /// record only for units that came from saves.
    /// </summary>
    public PrilaLio.GameConnectProt.unit_save_data getSeverMsSaveData()
    {
        PrilaLio.GameConnectProt.unit_save_data result;
        if (this.m_unitSave == null || this.m_isShip)
        {
            result = null;
        }
        else
        {
            result = this.m_unitSave.getServerData();
        }
        return result;
    }

    /// <summary>
    /// Mirror of the unit check: null unless this is a ship with a ship save.
    /// </summary>
    public PrilaLio.GameConnectProt.battle_ship_save_data getSeverWsSaveData()
    {
        PrilaLio.GameConnectProt.battle_ship_save_data serverData;
        if (this.m_shipSave == null || !this.m_isShip)
        {
            serverData = null;
        }
        else
        {
            serverData = this.m_shipSave.getServerData();
        }
        return serverData;
    }

    public PrilaLio.GameConnectProt.character_save_data getSeverCharaSaveData()
    {
        PrilaLio.GameConnectProt.character_save_data result;
        if (this.m_charaSave == null)
        {
            result = null;
        }
        else
        {
            result = this.m_charaSave.getServerData();
        }
        return result;
    }

    public PrilaLio.GameConnectProt.character_save_data getSeverSubChara1SaveData()
    {
        PrilaLio.GameConnectProt.character_save_data serverData;
        if (this.m_sub_charaSave1 == null)
        {
            serverData = null;
        }
        else
        {
            serverData = this.m_sub_charaSave1.getServerData();
        }
        return serverData;
    }

    public PrilaLio.GameConnectProt.character_save_data getSeverSubChara2SaveData()
    {
        PrilaLio.GameConnectProt.character_save_data serverData;
        if (this.m_sub_charaSave2 == null)
        {
            serverData = null;
        }
        else
        {
            serverData = this.m_sub_charaSave2.getServerData();
        }
        return serverData;
    }

    public PrilaLio.GameConnectProt.character_save_data getSeverSubChara3SaveData()
    {
        PrilaLio.GameConnectProt.character_save_data serverData;
        if (this.m_sub_charaSave3 == null)
        {
            serverData = null;
        }
        else
        {
            serverData = this.m_sub_charaSave3.getServerData();
        }
        return serverData;
    }

    /// <summary>
    /// Sets the option part's lasting to 0 on the stored save record before serializing, so each
    /// call also changes that record.
    /// </summary>
    public PrilaLio.GameConnectProt.option_part_save_data getSeverOpSaveData()
    {
        PrilaLio.GameConnectProt.option_part_save_data result;
        if (this.m_opSave == null)
        {
            result = null;
        }
        else
        {
            this.m_opSave.lasting = 0;
            result = this.m_opSave.getServerData();
        }
        return result;
    }
}
