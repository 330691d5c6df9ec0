/*
 * Battle arithmetic for damage, hit chance, terrain aptitude and unit distance, built on static
 * lookup tables and two CSV tables that may or may not be loaded. getDamagePoint and isHit follow
 * the same sequence. They normalize the weapon range and element, apply raid-boss matchup factors
 * from the suicide table, and resolve the three-way range pair. They then scale by the terrain
 * ratings from isRightness, apply the defender's option effects and make random rolls. Fixed
 * values on option objects short-circuit either path before the formula runs. loadDatabase and
 * loadUnitRarityDataBase must run before lookups return table values; until then, or after the
 * unload methods, every lookup returns a built-in default.
 */
using UnityEngine;
using System;

/// <summary>
/// Tuning values with no logic of their own. These are public static fields that are not readonly,
/// so any code can overwrite them for every reader. UnitSize and UnitDrawSize have six entries each
/// and AttackRange has five.
/// </summary>
public static class BattleParams
{
    public static float[] AttackRange = { 0.0f, 25.0f, 200.0f, 300.0f, 250.0f};    
    
    public static byte[] UnitSize = { 30, 45, 50, 135, 30, 180 };
    public static byte[] UnitDrawSize = { 0, 1, 1, 1, 1, 1 };  
    public static float BalletSpeed = 6.0f;
    public static byte WeaponWaitTime = 80;
    public static byte WeaponWaitTimeOne = 20;

    public enum ActionType
    {
        Dummey,
        Close,
        Middle,
        Far,
        RaidBoss_Close,
        RaidBoss_Middle,
        RaidBoss_Far,
    }
}

public class BattleMath
{
    /// <summary>
    /// Bit masks per location index, used by isRightness. 9 holds bits 0 and 3, 18 holds bits 1 and
    /// 4, 36 holds bits 2 and 5, and 63 holds all six. Each location therefore accepts one base
    /// aptitude bit and the strengthened bit three places above it. Location 0 is handled before
    /// this table is read.
    /// </summary>
    public static int[] RightnessType = { 63, 9, 18, 36, 63 };

    /// <summary>
    /// Maps an aptitude index, the byte stored on units, to a six-bit mask. Bits 0 to 2 are the
    /// base aptitudes named in the comments, and bits 3 to 5 are the strengthened forms of the same
    /// three, as built in getRightnessUnitAndOp. Entry order defines the index space, so reordering
    /// changes every stored index and the reverse lookup.
    /// </summary>
    public static int[] Aptitude = {
        0, //無
        1 << 1, //陸
        1 << 0, //空
        1 << 2, //海
        (1 << 1) + (1 << 2), //陸海
        (1 << 0) + (1 << 1), //空陸
        (1 << 0) + (1 << 1) + (1 << 2), //空陸海
        (1 << 0) + (1 << 2), //空海
        1 << 4,
        1 << 3,
        1 << 5,
        (1 << 2) + (1 << 4),
        (1 << 1) + (1 << 3),
        (1 << 1) + (1 << 5),
        (1 << 0) + (1 << 4),
        (1 << 0) + (1 << 5),
        (1 << 2) + (1 << 3),
        (1 << 4) + (1 << 5),
        (1 << 3) + (1 << 4),
        (1 << 3) + (1 << 5),
        (1 << 0) + (1 << 2) + (1 << 4),
        (1 << 1) + (1 << 2) + (1 << 3),
        (1 << 0) + (1 << 1) + (1 << 5),
        (1 << 0) + (1 << 4) + (1 << 5),
        (1 << 2) + (1 << 3) + (1 << 4),
        (1 << 1) + (1 << 3) + (1 << 5),
        (1 << 3) + (1 << 4) + (1 << 5),
    };

    /// <summary>
    /// Raid-boss matchup table. It is null until loadDatabase finds a file and again after
    /// unLoadDatabase; while null, searchSuicide uses suicideDefParam.
    /// </summary>
    static CSVReader2 m_suicideDatabase = null;
    /// <summary>
    /// Rarity table whose columns 1 to 3 feed getRarityAttackSpeed, getRarityMulthLenght and
    /// getRarityMoveSpeed. While it is null, each of those getters returns its default.
    /// </summary>
    static CSVReader2 m_unitParamDatabase = null;

    /// <summary> ユニットとオプションを合わせた地形適性を返す </summary>
    public static byte getRightnessUnitAndOp(UnitObject unit, OpObject op)
    {
        // An option rating of 0 adds nothing, so the unit's index passes through unchanged. The
        // unit value is an index into Aptitude, while the option value is used directly as a bit
        // mask.
        if (op.getRightness() == 0)
        {
            return unit.getRightness();
        }

        int unitAptitude = Aptitude[unit.getRightness()];
        int opAptitude = op.getRightness();
        int merged = unitAptitude | opAptitude;

        // 両方が持っている適性は強化される
        for (int bit = 0; bit < 3; ++bit)
        {
            // A base bit present in both masks also sets its strengthened bit. For example, unit
            // index 1 (mask 2) with option mask 6 share bit 1, so bit 4 is added and merged
            // becomes 22.
            if ((opAptitude & (1 << bit)) > 0 && (unitAptitude & (1 << bit)) > 0)
            {
                merged |= 1 << (bit + 3);
            }
        }

        // 強化された適性があれば通常の適性は外す
        int result = 0;
        // For each of the three columns only the strongest bit is kept: the strengthened bit if
        // set, otherwise the base bit. Continuing the example, 22 becomes 16 | 4 = 20.
        for (int bit = 0; bit < 3; ++bit)
        {
            int upper = merged & (1 << (bit + 3));
            if (upper == 0)
            {
                upper = merged & (1 << bit);
            }
            result |= upper;
        }

        // The reverse lookup turns the mask back into an index, so 20 becomes entry 11. The table
        // lists all 27 none/base/strengthened combinations of the three columns, so every mask
        // built by the loop above has an entry.
        int index = Array.IndexOf(Aptitude, result);
        if (index < 0)
        {
            return 0;
        }
        return (byte)index;
    }

    /// <summary>
    /// Overload that reads the machine's stored aptitude index.
    /// </summary>
    public static byte isRightness(MachineParameter m, byte location)
    {
        return isRightness(m.getRightness(), location);
    }

    public static byte isRightness(int type, byte location)
    {
        // Either index being 0 gives the normal rating 1. Rating 1 skips both terrain branches in
        // getDamagePoint and isHit, so the values there stay unscaled.
        if (type == 0 || location == 0)
        {
            return 1;
        }

        // Returns 2 when a strengthened bit matches (any bit 3 or above makes the value at least
        // 8), 1 when only a base bit matches, and 0 for no match. For example, type 9 (mask 8) on
        // location 1 (mask 9) gives 8, so 2; type 2 (mask 1) gives 1.
        int match = RightnessType[location] & Aptitude[type];
        if (match >= 8)
        {
            return 2;
        }
        if (match >= 1)
        {
            return 1;
        }
        return 0;
    }

    private static float searchSuicide(int suicide_id, int tagrte_unit, int offset)
    {
        // A non-positive id has no matchup row, so the neutral factor 1.0 applies.
        if (suicide_id <= 0)
        {
            return 1.0f;
        }

        // With no loaded table, the offset selects a built-in factor from suicideDefParam.
        if (m_suicideDatabase == null)
        {
            return suicideDefParam(offset);
        }

        // Ids at or past the row count use row 0, so row 0 acts as the general row for any id
        // outside the table.
        if (m_suicideDatabase.getItemArrayNum() <= suicide_id)
        {
            return m_suicideDatabase.getItem<float>(0, offset);
        }

        // Columns from index 5 onward hold target unit ids: six in the older layout and twelve in
        // the newer, per loadDatabase. A row's own factor applies only when the target id appears
        // among them; otherwise row 0's value at the same offset is returned.
        for (var i = 0; i < m_suicideDatabase.getItemNum() - 5; ++i)
        {
            if (tagrte_unit == m_suicideDatabase.getItem<int>(suicide_id, 5 + i))
            {
                return m_suicideDatabase.getItem<float>(suicide_id, offset);
            }
        }

        return m_suicideDatabase.getItem<float>(0, offset);
    }

    /// <summary>
    /// Offsets 1 and 2 are the attacker and defender factors for damage, and 3 and 4 are the same
    /// for hit, as passed by getDamagePoint and isHit. Any other offset gives 1.0.
    /// </summary>
    private static float suicideDefParam(int offset)
    {
        switch (offset)
        {
            case 1: return 2.0f;
            case 2: return 1.5f;
            case 3: return 1.5f;
            case 4: return 1.5f;
        }

        return 1.0f;
    }

    /// <summary> ダメージ計算の基本 </summary>
    public static int getDamagePoint(BattleUnit attack, BattleUnit defence, bool c, float percent,short type, byte element, int number, out bool cli, out int fdr, out int mdr,out int _udn,out int _udp)
    {
        // All outputs are set first because the fixed-damage branch returns early. On that path
        // cli stays false and every reported reduction stays 0.
        cli = false;
        mdr = 0;
        fdr = 0;
        _udn = 0;
        _udp = 0;

        //武器の射程、属性が以上の場合。自身の持っている武器の養成を入れる
        if (type == 0 || type >= 10)
        {
            // A range type of 0 or 10 and above is replaced by the base attribute of the
            // attacker's own weapon. The element gets the same treatment below, so the later
            // switches and tables only see weapon-derived values.
            type = GameParameter.WeaponRangeSetting.getBaseAttribute(attack.m_machine.m_unit.getWeaponType());
        }
        if (element == 0 || element >= 10)
        {
            element = GameParameter.AttributeSetting.getBaseAttribute(attack.m_machine.m_unit.getWeaponCategory());
        }

        OpObject[] ap = attack.getOpObjects(false);
        OpObject[] dp = defence.getOpObjects(false);

        //先に固定ダメージ系の計算
        int fd = fixedDamageCheck(ap,dp, attack, type);
        // Fixed damage from option objects replaces the whole formula. No terrain, mitigation,
        // critical or per-hit reduction touches it.
        if (fd > -1)
        {
            return fd;
        }

        //自殺補正
        float attackSuicide = 1.0f;
        float deffenceSuicide = 1.0f;
        // Matchup factors apply only in raid boss battles. Offset 1 scales the attacker's power.
        if (BattleScene.isRaidBossBattle())
        {
            attackSuicide = searchSuicide(
                attack.m_machine.m_unit.getSuicideID(),
                defence.m_machine.m_unit.getID(),
                1);
        }
        // Offset 2 scales the defender's defence. In the formula below, that scaled defence is
        // floored at 1 before dividing. So power 300 against defence 0 gives 300, then 450000
        // after the ×1500 step, whose two branches are identical.
        if (BattleScene.isRaidBossBattle())
        {
            deffenceSuicide = searchSuicide(
                defence.m_machine.m_unit.getSuicideID(),
                attack.m_machine.m_unit.getID(),
                2);
        }

        //                  攻撃力　　　　　　       ＋     副産効果     　　　　　　× 　武器能力値       ／    防御力
        float attackPower = (attack.m_machine.getPower(attack,element,type) + BattleScene.getThreeWayAddAttack(attack,defence)) * attackSuicide /ValteRio.Math.Common.MAX(1,defence.m_machine.getDefence(defence)*deffenceSuicide);

        //解らない自然値
        attackPower *= (attack.getArmy() == UnitManager.ARMY_TYPE_ENEMY) ? 1500 : 1500;

        // 三竦み
        byte wb = (byte)type;
        // wb starts as the attack's range type and db as the defender's weapon base range; both
        // feed the three-way table and the skill factor later.
        byte db = GameParameter.WeaponRangeSetting.getBaseAttribute(defence.m_machine.m_unit.getWeaponType());
        // attack
        if (attack.m_advantage)
        {
            // With the attacker's advantage flag, wb is rebuilt from the defender's base range
            // through the cycle 1→2, 2→3, 3→1, ignoring the attack's own type. Any other range
            // leaves wb unchanged.
            switch (GameParameter.WeaponRangeSetting.getBaseAttribute(defence.m_machine.m_unit.getWeaponType()))
            {
                case 1:
                    wb = 2;
                    break;
                case 2:
                    wb = 3;
                    break;
                case 3:
                    wb = 1;
                    break;
            }
        }
        // defence
        if (defence.m_advantage)
        {
            // The defender's flag mirrors this, rebuilding db from the attack type with the same
            // cycle.
            switch (type)
            {
                case 1:
                    db = 2;
                    break;
                case 2:
                    db = 3;
                    break;
                case 3:
                    db = 1;
                    break;
            }
        }

        // The attacker's cancel flag lifts a factor below 1 up to 1, and the defender's flag
        // lowers a factor above 1 down to 1. With both flags set the result is always 1.
        float thpw = BattleGameParam.ThreeWayDeadlock.getAttackParam(wb, db);
        //幸運フ
        if (attack.m_three_way_cancel && thpw < 1.0f)
        {
            thpw = 1.0f;
        }
        if (defence.m_three_way_cancel && thpw > 1.0f)
        {
            thpw = 1.0f;
        }

        attackPower *= thpw;

        //地形適性の計算 攻撃側
        if (isRightness(attack.m_machine, BattleScene.getGround()) == 0)
        {
            // Rating 0 applies the penalty parameter and rating 2 the bonus parameter; rating 1
            // leaves the value unchanged. The defender's rating is applied the same way just
            // below, also to the damage value.
            attackPower *= BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.D_ATTACK);
        }
        else if (isRightness(attack.m_machine, BattleScene.getGround()) == 2)
        {
            attackPower *= BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.ATTACK);
        }

        
        //地形適性の計算 防御側
        if (isRightness(defence.m_machine, BattleScene.getGround()) == 0)
        {
            attackPower *= BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.D_DEFENCE);
        }
        else if (isRightness(defence.m_machine, BattleScene.getGround()) == 2)
        {
            attackPower *= BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.DEFENCE);
        }


        //防御側のバリア
        attackPower = defence.mitigationBarrier((int)attackPower, element);

        //防御側のフィールド 相性見る
        attackPower = defence.mitigationField((int)attackPower, element);

        //防御側のシールド 相性見ない
        attackPower = defence.mitigationShield((int)attackPower, element);

        //防御側のアーマー。 相性見ない
        attackPower = defence.mitigationArmor((int)attackPower, element);


        // 必殺ダメージ増加 気力は考慮しません。
        int critical = 5;        
        // Each mitigation call above receives an int, so the fraction is dropped at every step, in
        // barrier, field, shield, armor order. Only player attackers add the skill critical bonus;
        // the unit's own bonus applies to both sides.
        if (attack.getArmy() == UnitManager.ARMY_TYPE_PLAYER)
        {
            critical = critical+ BattleScene.getSkillCritical(type, attack, element);
        }

        critical = critical + attack.m_machine.getAddUnit_Critical();

        // The comparison is <=, so a total of 5 succeeds on any roll up to and including 5. A
        // critical multiplies the damage by 1.3 and is reported through cli.
        int cch = GameParameter.getRandum(100);
        ValteRioDebugLogSystem.debugLog("Critical機率: " + critical + " 亂數: " + cch);
        if (cch <= critical)
        {
            cli = true;
            attackPower = attackPower * 1.3f;
        }
        else
        {
            cli = false;
        }

        //ダメージの能力倍率
        attackPower *= attack.m_machine.m_ability1.getDamegeMulit();
        attackPower *= attack.m_machine.m_ability2.getDamegeMulit();
        attackPower *= attack.m_machine.m_ability3.getDamegeMulit();
        // The part multiplier ends the machine multipliers. The skill factor next receives the
        // remapped wb and db, not the raw type, and percent from the caller is applied last.
        attackPower *= attack.m_machine.m_part.getDamegeMulit();

        //副数効果のスキルによる増加
        attackPower *= BattleScene.getSKillDamegaePar(attack, defence, wb, db);

        //進化値の計算
        attackPower *= percent;

        // udn is the largest uniformity threshold among the defender's options, or -1 if none.
        // When it exceeds the current damage, the damage is cut by the largest uniformity rate,
        // and both the threshold and the removed amount are reported. For example, 400 damage with
        // threshold 500 and rate 0.25 gives _udp 100 and 300 damage.
        int udn = getUniformityDamageNullity(dp);
        //均一化の計算     ＞ダメージ数値固定ダメージの制限
        if (udn > -1 && udn > attackPower)
        {
            _udn = udn;
            _udp = (int)(attackPower * getUniformityDamagePar(dp));
            attackPower *= 1.0f - getUniformityDamagePar(dp);
        }

        //1回発生の計算。
        if (number == 0)
        {
            // number 0 marks the first hit. The largest first-round rate removes that share of
            // damage and reports it in fdr; for example, 0.2 of 500 gives fdr 100 and leaves 400.
            // A rate of 0 or the -1 marker skips it.
            float fde = getFirstRoundReduction(dp);
            if (fde > 0)
            {
                fdr = (int)(attackPower * fde);
                attackPower *= (1.0f - fde);
            }
        }

        //2回以降発生の計算
        if (number > 0)
        {
            // Later hits use the largest multi-hit rate the same way, reported in mdr. Each hit
            // receives only one of the two reductions, and the result is floored at 0 and
            // truncated on return.
            float mde = getMultipleDamageNullity(dp);
            if (mde > 0)
            {
                mdr = (int)(attackPower * mde);
                attackPower *= (1.0f - mde);
            }
        }

        //0以下になったらダメージは0
        return (int)ValteRio.Math.Common.MAX(0,attackPower);
    }

    /// <summary>
    /// Gathers each defender option's value and returns the largest via getParam_Max. Any maximum
    /// of -1 or below collapses to -1, the no-effect marker tested by getDamagePoint. The three
    /// helpers after it do the same for their own option values.
    /// </summary>
    static private int getUniformityDamageNullity(OpObject[] dp)
    {
        int[] fd = new int[dp.Length];
        for (int n = 0; n < fd.Length; ++n)
        {
            fd[n] = dp[n].getUniformityDamageNullity();
        }
        int fds = ValteRio.Math.Common.getParam_Max<int>(fd);
        if (fds > -1)
        {
            return fds;
        }
        return -1;
    }
    static private float getUniformityDamagePar(OpObject[] dp)
    {
        float[] fd = new float[dp.Length];
        for (int n = 0; n < fd.Length; ++n)
        {
            fd[n] = dp[n].getUniformityDamagePar();
        }
        float fds = ValteRio.Math.Common.getParam_Max<float>(fd);
        if (fds > -1)
        {
            return fds;
        }
        return -1;
    }
    static private float getMultipleDamageNullity(OpObject[] dp)
    {
        float[] fd = new float[dp.Length];
        for (int n = 0; n < fd.Length; ++n)
        {
            fd[n] = dp[n].getMultipleDamageNullity();
        }
        float fds = ValteRio.Math.Common.getParam_Max<float>(fd);
        if (fds > -1)
        {
            return fds;
        }
        return -1;
    }

    static private float getFirstRoundReduction(OpObject[] dp)
    {
        float[] fd = new float[dp.Length];
        for (int n = 0; n < fd.Length; ++n)
        {
            fd[n] = dp[n].getFirstRoundReduction();
        }
        float fds = ValteRio.Math.Common.getParam_Max<float>(fd);
        if (fds > -1)
        {
            return fds;
        }
        return -1;
    }


    /// <summary>
    /// Returns a fixed damage value, or -1 for none. The defender's received fixed damage is
    /// checked first, and the attacker's own fixed damage is used only when that check is skipped
    /// or finds nothing.
    /// </summary>
    static private int fixedDamageCheck(OpObject[] ap,OpObject[] dp, BattleUnit attack, short type)
    {

        {
            {
                bool uso = true;
                if (attack.m_army == UnitManager.ARMY_TYPE_PLAYER)
                {
                    // For player attackers, a skill rate matching range type 1, 2 or 3 is rolled.
                    // Success clears uso, so the defender's fixed damage is ignored for this hit.
                    // Other types keep per at 0 and never roll.
                    int per = 0;

                    if (type == 1)
                    {
                        per = BattleScene.getSkillParam().fixing_damage_nullity_s;
                    }
                    else if (type == 2)
                    {
                        per = BattleScene.getSkillParam().fixing_damage_nullity_m;
                    }
                    else if (type == 3)
                    {
                        per = BattleScene.getSkillParam().fixing_damage_nullity_l;
                    }

                    if (per > 0 && per > GameParameter.getRandum(100))
                    {
                        uso = false;
                    }
                }

                if (uso)
                {
                    // Takes the largest received fixed damage among the defender's options; any
                    // value above -1, including 0, is returned.
                    int[] fd = new int[dp.Length];
                    for (int n = 0; n < fd.Length; ++n)
                    {
                        fd[n] = dp[n].getReceivesFixingDamage();
                    }
                    int fds = ValteRio.Math.Common.getParam_Max<int>(fd);
                    if (fds > -1)
                    {

                        if (attack.m_army == UnitManager.ARMY_TYPE_PLAYER)
                        {
                            // A player's skill rate for the range type scales the fixed value; for
                            // example, 200 with rate 0.5 returns 100. A rate of 0 leaves the value
                            // unchanged, and at most one of the type checks can match.
                            float par = 0;

                            if (type == 1)
                            {
                                par = BattleScene.getSkillParam().fixing_damage_par_s;
                            }
                            if (type == 2)
                            {
                                par = BattleScene.getSkillParam().fixing_damage_par_m;
                            }
                            if (type == 3)
                            {
                                par = BattleScene.getSkillParam().fixing_damage_par_l;
                            }

                            if (par > 0)
                            {
                                fds = (int)(fds * par);
                            }
                        }
                        return fds;
                    }
                }

                // Reached when uso is false or no defender option carries a fixed value. The
                // attacker options' largest fixed damage is then returned unscaled.
                int[] afd = new int[ap.Length];
                for (int n = 0; n < afd.Length; ++n)
                {
                    afd[n] = ap[n].getFixingDamage();
                }
                int afds = ValteRio.Math.Common.getParam_Max<int>(afd);
                if (afds > -1)
                {

                    return afds;
                }
            }
        }



        return -1;
    }

    /// <summary>
    /// The defender options' getFixingAbs value takes priority over the attacker options'
    /// getFixingHit value. -1 means neither exists, and isHit then runs its formula.
    /// </summary>
    static private int fixedHitCheck(BattleUnit attack, BattleUnit defence)
    {

        {
            OpObject[] dp = defence.getOpObjects(false);
            int[] fd = new int[dp.Length];
            for (int n = 0; n < fd.Length; ++n)
            {
                fd[n] = dp[n].getFixingAbs();
            }
            int fds = ValteRio.Math.Common.getParam_Max<int>(fd);
            if (fds > -1)
            {
                return fds;
            }
        }

        {
            OpObject[] ap = attack.getOpObjects(false);
            int[] fd = new int[ap.Length];
            for (int n = 0; n < fd.Length; ++n)
            {
                fd[n] = ap[n].getFixingHit();
            }
            int fds = ValteRio.Math.Common.getParam_Max<int>(fd);
            if (fds > -1)
            {
                return fds;
            }
        }

        return -1;
    }

    /// <summary> 回避するか回避しないか</summary>
    /// <returns></returns>
    public static bool isHit(BattleUnit attack, BattleUnit defence, float hit_par = 1.0f, short type = 0, byte element = 0)
    {

        int fh = -1;
        // A fixed chance bypasses everything below, including pressure and terrain. It hits when
        // the roll is below it. When the chance is under 100, a triggered jammer on the defender
        // forces a second roll, which must also come in below the chance.
        fh = fixedHitCheck(attack, defence);
        if (fh > -1)
        {
            bool frt = fh > GameParameter.getRandum(100);

            if (frt == true && fh < 100)
            {
                if (isJammer(defence))
                {
                    if (fh <= GameParameter.getRandum(100))
                    {
                        frt = false;
                    }
                }
            }
            return frt;
        }

        // A defender under pressure is always hit once no fixed chance applies.
        if (defence.m_pressure)
        {
            return true;
        }

        //武器の射程、属性が以上の場合。自身の持っている武器の養成を入れる
        if (type == 0 || type >= 10)
        {
            type = GameParameter.WeaponRangeSetting.getBaseAttribute(attack.m_machine.m_unit.getWeaponType());
        }
        if (element == 0 || element >= 10)
        {
            element = GameParameter.AttributeSetting.getBaseAttribute(attack.m_machine.m_unit.getWeaponCategory());
        }

        float attackSuicide = 1.0f;
        float deffenceSuicide = 1.0f;
        // Offsets 3 and 4 pick the hit-side factors from the same matchup rows used for damage.
        if (BattleScene.isRaidBossBattle())
        {
            attackSuicide = searchSuicide(
                attack.m_machine.m_unit.getSuicideID(),
                defence.m_machine.m_unit.getID(),
                3);
        }
        if (BattleScene.isRaidBossBattle())
        {
            deffenceSuicide = searchSuicide(
                defence.m_machine.m_unit.getSuicideID(),
                attack.m_machine.m_unit.getID(),
                4);
        }

        // Both start from the real weapon ranges, as in the damage calculation, and change only
        // with an advantage flag.
        byte wb = (byte)type;
        byte db = GameParameter.WeaponRangeSetting.getBaseAttribute(defence.m_machine.m_unit.getWeaponType());
        // attack
        if (attack.m_advantage)
        {
            switch (GameParameter.WeaponRangeSetting.getBaseAttribute(defence.m_machine.m_unit.getWeaponType()))
            {
                case 1:
                    wb = 2;
                    break;
                case 2:
                    wb = 3;
                    break;
                case 3:
                    wb = 1;
                    break;
            }
        }
        // defence
        if (defence.m_advantage)
        {
            switch (type)
            {
                case 1:
                    db = 2;
                    break;
                case 2:
                    db = 3;
                    break;
                case 3:
                    db = 1;
                    break;
            }
        }

        // The cancel rules match the damage path. Here the hit table's value is folded into
        // attackSuicide, so it scales the attacker's whole total.
        float thpw = BattleGameParam.ThreeWayDeadlock.getHitParam(wb, db);
        //幸運フ
        if (attack.m_three_way_cancel && thpw < 1.0f)
        {
            thpw = 1.0f;
        }
        if (defence.m_three_way_cancel && thpw > 1.0f)
        {
            thpw = 1.0f;
        }

        attackSuicide *= thpw;

        // Wake counts at 40% on both sides, and the attacker also adds getHit and the caller's
        // hit_par. For example, abs 50, hit 60 and wake 100 with factors of 1 give 150. A defender
        // with abs 40 and wake 50 gives 60.
        float hitPoint = (attack.m_machine.getAbs(attack) + attack.m_machine.getHit(attack)  + attack.m_machine.getWake(attack) * 0.4f) * attackSuicide * hit_par;
        float defencePoint = defence.m_machine.getAbs(defence) + defence.m_machine.getWake(defence) * 0.4f;
        
        defencePoint *= deffenceSuicide;

        //地形相性
        if (isRightness(attack.m_machine, BattleScene.getGround()) == 0)
        {
            // Terrain ratings scale hit and defence points separately, using their own penalty and
            // bonus parameters.
            hitPoint *= BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.D_HIT);
        }
        else if (isRightness(attack.m_machine, BattleScene.getGround()) == 2)
        {
            hitPoint *= BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.HIT);
        }
        
        //地形相性
        if (isRightness(defence.m_machine, BattleScene.getGround()) == 0)
        {
            defencePoint *= BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.D_ABS);
        }
        else if (isRightness(defence.m_machine, BattleScene.getGround()) == 2)
        {
            defencePoint *= BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.ABS);
        }
        
        
        // The gap is floored at 0 before the flat bonuses are added; the example above yields 90.
        float point = ValteRio.Math.Common.MAX(0.0f,hitPoint - defencePoint);
        point = point + attack.m_machine.getAddBattleHitParam(attack);

        // The ship skill value is added when a player ship attacks and subtracted when a player
        // ship defends. The shot bonus below applies only to player attackers.
        if (attack.m_machine.isShip() && attack.getArmy() == UnitManager.ARMY_TYPE_PLAYER)
        {
            point += BattleScene.getSkillShip();
        }

        if (defence.m_machine.isShip() && defence.getArmy() == UnitManager.ARMY_TYPE_PLAYER)
        {
            point -= BattleScene.getSkillShip();
        }

        if (attack.getArmy() == UnitManager.ARMY_TYPE_PLAYER)
        {
            point = point + BattleScene.getSkillShotAddParam(attack, (byte)type, element);
        }

        // The total is clamped with bounds 20 and 100 and rolled like the fixed chance, with the
        // same jammer reroll below 100. For example, 90 hits on a roll under 90, and a triggered
        // jammer then requires a second roll also under 90.
        int p = (int)ValteRio.Math.Common.CLAMP(100.0f, 20.0f, point);
        bool rt = p > GameParameter.getRandum(100);

        if (rt == true && p < 100)
        {
            if (isJammer(defence))
            {
                if (p <= GameParameter.getRandum(100))
                {
                    rt = false;
                }
            }
        }
        return rt;
    }

    /// <summary>
    /// Each defender option with a positive jammer value rolls independently, and the first success
    /// returns true, so several jammer options raise the overall chance. Options at 0 or below
    /// never roll.
    /// </summary>
    private static bool isJammer(BattleUnit defence)
    {
        OpObject[] dp = defence.getOpObjects(false);
        for (var i = 0; i < dp.Length; ++i)
        {
            if (dp[i].getJammer() <= 0)
            {
                continue;
            }

            if (dp[i].getJammer() > GameParameter.getRandum(100))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary> ユニットとユニットの間の距離を返す </summary>
    public static float getUnitToUnitRange(BattleUnit u1, BattleUnit u2)
    {
        ValteRio.Math.Vector2 p = u1.m_pos - u2.m_pos;

        float lenght = ValteRio.Math.Vector2.lenght(p);
        p = ValteRio.Math.Vector2.normal(p);

        p.y *= BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM;

        float size1 = u1.getSize();
        float size2 = u2.getSize();

        // Subtracts both unit sizes from the centre distance and floors the result at 0, so
        // overlapping units report 0. For example, centres 100 apart with sizes 30 and 45 give 25.
        return ValteRio.Math.Common.MAX(0, lenght - (size1 + size2));
    }

    public static void loadDatabase()
    {
        // Prefers the suicide_database3 file and falls back to suicide_database2; isFallback
        // selects the matching column parser.
        bool isFallback = false;
        var d = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "suicide_database3.bytes");
        if (d == null) {
            d = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "suicide_database2.bytes");
            isFallback = true;
        }

        // When neither file exists, the table is cleared so searchSuicide uses its built-in
        // defaults.
        if (d == null) {
            m_suicideDatabase = null;
            return;
        }

        m_suicideDatabase = new CSVReader2();
        if (!isFallback)
        {
            // Newer layout: an int column, four float columns read at offsets 1 to 4, then twelve
            // int columns that searchSuicide scans for target ids.
            m_suicideDatabase.createItem(d, new CSVReader2.createFunc[] {             
            CSVReader2.func_int,
            CSVReader2.func_float,
            CSVReader2.func_float,
            CSVReader2.func_float,
            CSVReader2.func_float,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int
            });
        }
        else
        {
            // The older layout has six target-id columns instead of twelve; searchSuicide bounds
            // its scan with getItemNum() rather than a fixed count.
            m_suicideDatabase.createItem(d, new CSVReader2.createFunc[] {             
            CSVReader2.func_int,
            CSVReader2.func_float,
            CSVReader2.func_float,
            CSVReader2.func_float,
            CSVReader2.func_float,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int,
            CSVReader2.func_int});
        }
    }

    public static void loadUnitRarityDataBase()
    {
        // Unlike loadDatabase, a missing file returns without clearing, so any table loaded
        // earlier stays in use.
        var d = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "unit_setting.bytes");

        if (d == null)
        {
            return;
        }

        m_unitParamDatabase = new CSVReader2();
        // Columns are a byte followed by three floats, read at offsets 1, 2 and 3 by the getters
        // below.
        m_unitParamDatabase.createItem(d, new CSVReader2.createFunc[] {             
            CSVReader2.func_byte,
            CSVReader2.func_float,
            CSVReader2.func_float,
            CSVReader2.func_float });
    }

    public static float getRarityAttackSpeed(byte index)
    {
        // No table, index 0, or an index at or past the row count all give 0. Otherwise the index
        // is used directly as the row number.
        if (m_unitParamDatabase == null)
        {
            return 0.0f;
        }

        if (index == 0)
        {
            return 0.0f;
        }

        if (m_unitParamDatabase.getItemArrayNum() <= index)
        {
            return 0;
        }

        return m_unitParamDatabase.getItem<float>(index, 1);
    }

    public static float getRarityMulthLenght(byte index)
    {
        // Same guards as above, but the default here is 1.0 instead of 0.
        if (m_unitParamDatabase == null)
        {
            return 1.0f;
        }

        if (index == 0)
        {
            return 1.0f;
        }

        if (m_unitParamDatabase.getItemArrayNum() <= index)
        {
            return 1.0f;
        }

        return m_unitParamDatabase.getItem<float>(index, 2);
    }

    public static float getRarityMoveSpeed(byte index)
    {
        // Move speed falls back to 0 under the same three guards.
        if (m_unitParamDatabase == null)
        {
            return 0.0f;
        }

        if (index == 0)
        {
            return 0.0f;
        }

        if (m_unitParamDatabase.getItemArrayNum() <= index)
        {
            return 0.0f;
        }

        return m_unitParamDatabase.getItem<float>(index, 3);
    }

    public static void unLoadDatabase()
    {
        // After this call searchSuicide uses suicideDefParam until loadDatabase runs again.
        m_suicideDatabase = null;
    }

    public static void unLoadUnitRarityDataBase()
    {
        // After this call the three rarity getters return their defaults until the table is loaded
        // again.
        m_unitParamDatabase = null;
    }
}
