/*
 * Holds a table of character skill bonuses, looks entries up by id, tests whether an entry has any
 * effect under given battle conditions, and sums entries field by field. Each CharacterSkill is a
 * flat record of public bonus fields. searchSkill scans the static m_skillList and falls back to
 * the table's all-zero first entry, so callers always receive an object. isActive returns true as
 * soon as any field departs from its neutral value; some fields count only when the ground or the
 * c, m and l counts allow. The + operator merges two records into a fresh one: it adds most
 * fields, clamps some sums to fixed ranges and merges the factor fields around a neutral 1.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A record of per-skill bonuses. Zero means no effect for every integral field and for hp, while
/// three_way, three_way_dis and the fixing_damage_par fields use 1 as their no-effect value;
/// isActive and operator + both rely on these neutral values.
/// </summary>
public class CharacterSkill
{
    /// <summary>
    /// Key matched by searchSkill; operator + never assigns it, so every sum has id 0.
    /// </summary>
    public short id;
    /// <summary>
    /// In the table, ids 1 to 12 each set c_critical in three runs of 3, 6, 9 and 12. All three
    /// critical fields still count toward isActive and are summed by operator +.
    /// </summary>
    public short c_critical;
    public short m_critical;
    public short l_critical;
    public short c_power;
    public short m_power;
    public short l_power;
    public short defense;
    public short response;
    public short wake;
    /// <summary>
    /// A float fraction rather than a whole number: entries 37 to 40 use 0.02 to 0.08 in steps of
    /// 0.02, and operator + adds it with no cast or clamp, so 0.02 plus 0.08 gives 0.10.
    /// </summary>
    public float hp;
    /// <summary>
    /// Entries 41 to 44 pair ship with ship_speed; isActive treats either one alone as enough to be
    /// active.
    /// </summary>
    public short ship;
    /// <summary>
    /// Byte fields such as this one hold 0 to 255, and operator + narrows their int sum back to
    /// byte.
    /// </summary>
    public byte morale;
    public byte speed_up;
    /// <summary>
    /// g_battle, s_battle and w_battle count toward isActive only when BattleMath.isRightness
    /// returns a positive value for kinds 1, 2 and 3 respectively on the given ground.
    /// </summary>
    public short g_battle;
    public short s_battle;
    public short w_battle;
    /// <summary>
    /// a_battle needs no ground check in isActive, unlike the three fields before it.
    /// </summary>
    public short a_battle;
    public short special;
    /// <summary>
    /// Entries 73 to 84 each raise one stemi field by 10 to 25 and lower the matching cc, cm or cf
    /// defence by 3 to 12 in the same entry.
    /// </summary>
    public short stemi_close;
    public short stemi_middle;
    public short stemi_fer;
    public short ship_battle;
    /// <summary>
    /// Summed with a clamp to 0 to 4 by operator +; entries 89 to 92 take it from 2 up to 4.
    /// </summary>
    public short long_battle;
    /// <summary>
    /// Every table entry that sets these defence fields stores a negative value. isActive counts
    /// only positive values here, so those entries are reported active through their stemi field
    /// instead.
    /// </summary>
    public short cc_defence;
    public short cm_defence;
    public short cf_defence;
    /// <summary>
    /// Also clamped to 0 to 4 when summed; entries 90 to 92 set it to 1 or 2 alongside long_battle.
    /// </summary>
    public short battle_time;
    public byte ship_speed;
    /// <summary>
    /// Each sq field has a *_normal twin, and entries 93 to 104 set each pair together; for
    /// example, id 95 gives sq_close 40 and sq_close_normal 9. isActive accepts either field of a
    /// pair.
    /// </summary>
    public short sq_close;
    public short sq_middle;
    public short sq_fer;
    public short sq_close_normal;
    public short sq_middle_normal;
    public short sq_fer_normal;
    /// <summary>
    /// Clamped to 0 to 100 by operator +, so two id 108 entries (50 each) sum to exactly 100, and
    /// adding a third still gives 100.
    /// </summary>
    public byte def_shock;
    /// <summary>
    /// The three range boosts are each clamped to 0 to 10 when summed, and full_boost to 0 to 8;
    /// for example, id 112 (5) plus id 111 (4) gives 9, and a further id 110 (3) caps at 10.
    /// </summary>
    public byte s_boost;
    public byte m_boost;
    public byte l_boost;
    public short full_boost;
    /// <summary>
    /// g_reasonable, s_reasonable and w_reasonable are not read by isActive and are not assigned by
    /// operator +, so a sum always has them at 0.
    /// </summary>
    public short g_reasonable;
    public short s_reasonable;
    public short w_reasonable;
    /// <summary>
    /// Clamped to 0 to 20 when summed, like chara_boost_normal; entries 125 to 128 set both fields
    /// together.
    /// </summary>
    public byte chara_boost;
    public byte chara_boost_normal;
    /// <summary>
    /// Leader fields come as a larger value plus a *_normal value; for example, id 131 sets
    /// s_leader 20 and s_leader_normal 4. all_leader is set by entries 141 to 144.
    /// </summary>
    public short s_leader;
    public short m_leader;
    public short l_leader;
    public short all_leader;
    public short s_leader_normal;
    public short m_leader_normal;
    public short l_leader_normal;
    public short all_leader_normal;
    /// <summary>
    /// Entries 145 to 148 pair a hit add of 6 to 18 with a critical add of 1 to 4.
    /// </summary>
    public short shot_hit_add;
    public short shot_cli_add;
    /// <summary>
    /// Declared int, but operator + casts each sum to short before storing it in the int field.
    /// </summary>
    public int add_sl_power;
    public int add_ml_power;
    public int add_ll_power;
    /// <summary>
    /// The combi add and multi fields, for attack and defence alike, count in isActive only when
    /// the matching c, m or l argument is at least 3.
    /// </summary>
    public short combi_s_add;
    public short combi_s_multi;
    public short combi_m_add;
    public short combi_m_multi;
    public short combi_l_add;
    public short combi_l_multi;
    public short combi_def_s_add;
    public short combi_def_s_multi;
    public short combi_def_m_add;
    public short combi_def_m_multi;
    public short combi_def_l_add;
    public short combi_def_l_multi;
    public short ship_support_add;
    /// <summary>
    /// The combi *_all fields count in isActive with no count condition, unlike the add and multi
    /// fields above.
    /// </summary>
    public short combi_s_all;
    public short combi_m_all;
    public short combi_l_all;
    public short combi_def_s_all;
    public short combi_def_m_all;
    public short combi_def_l_all;
    public short wake_attack;
    /// <summary>
    /// A factor whose neutral value is 1. isActive counts any value other than 1, and operator +
    /// merges two factors as a + b - 1, so 1.2 and 1.1 combine to 1.3 while two 1s stay 1.
    /// </summary>
    public float three_way = 1f;
    public float three_way_dis = 1f;
    /// <summary>
    /// allRange and pressure are clamped to 0 to 50 when summed.
    /// </summary>
    public byte allRange;
    public byte pressure;
    public short close_assist_hit;
    public short close_assist_critical;
    public short feeling_hit;
    public short feeling_critical;
    /// <summary>
    /// Clamped to 0 to 100 when summed; luck_shot and three_way_nullity are clamped to 0 to 8.
    /// </summary>
    public short luck;
    public byte three_way_nullity;
    public byte luck_shot;
    /// <summary>
    /// Clamped to 0 to 32767 when summed, which is the top of the short range, so the cast back to
    /// short stays within range.
    /// </summary>
    public short enormous;
    /// <summary>
    /// Each size has a nullity count, clamped to 0 to 8 when summed, and a par factor whose neutral
    /// value is 1.
    /// </summary>
    public byte fixing_damage_nullity_s;
    /// <summary>
    /// isActive counts this factor only above 1, unlike three_way, which counts any change.
    /// operator + merges it as a + b - 1 and then clamps below at 0, so 0.3 and 0.4 give 0 rather
    /// than -0.3.
    /// </summary>
    public float fixing_damage_par_s = 1f;
    public byte fixing_damage_nullity_m;
    public float fixing_damage_par_m = 1f;
    public byte fixing_damage_nullity_l;
    public float fixing_damage_par_l = 1f;

    /// <summary>
    /// Leaves every field at its initializer value: 0 for most fields and 1 for the factor fields.
    /// A new instance is therefore inactive for isActive, and adding it to another skill leaves
    /// that skill's in-range summed values unchanged apart from id.
    /// </summary>
    public CharacterSkill() {
    }

    /// <summary>
    /// Static table shared by every caller. Index 0 is a default instance with id 0 and no bonus,
    /// which searchSkill returns for unknown ids. After it, ids 1 to 148 appear in order, so each
    /// entry's index equals its id, though searchSkill matches on id and does not rely on that.
    /// Entries come in runs of four ids that raise the same field or field pair in ascending tiers;
    /// for example, ids 13 to 16 set c_power to 5, 10, 15 and 20.
    /// </summary>
    public static List<CharacterSkill> m_skillList = new List<CharacterSkill>()
    {
        new CharacterSkill(),
        new CharacterSkill()
        {
            id = 1,
            c_critical = 3
        },
        new CharacterSkill()
        {
            id = 2,
            c_critical = 6
        },
        new CharacterSkill()
        {
            id = 3,
            c_critical = 9
        },
        new CharacterSkill()
        {
            id = 4,
            c_critical = 12
        },
        new CharacterSkill()
        {
            id = 5,
            c_critical = 3
        },
        new CharacterSkill()
        {
            id = 6,
            c_critical = 6
        },
        new CharacterSkill()
        {
            id = 7,
            c_critical = 9
        },
        new CharacterSkill()
        {
            id = 8,
            c_critical = 12
        },
        new CharacterSkill()
        {
            id = 9,
            c_critical = 3
        },
        new CharacterSkill()
        {
            id = 10,
            c_critical = 6
        },
        new CharacterSkill()
        {
            id = 11,
            c_critical = 9
        },
        new CharacterSkill()
        {
            id = 12,
            c_critical = 12
        },
        new CharacterSkill()
        {
            id = 13,
            c_power = 5
        },
        new CharacterSkill()
        {
            id = 14,
            c_power = 10
        },
        new CharacterSkill()
        {
            id = 15,
            c_power = 15
        },
        new CharacterSkill()
        {
            id = 16,
            c_power = 20
        },
        new CharacterSkill()
        {
            id = 17,
            m_power = 5
        },
        new CharacterSkill()
        {
            id = 18,
            m_power = 10
        },
        new CharacterSkill()
        {
            id = 19,
            m_power = 15
        },
        new CharacterSkill()
        {
            id = 20,
            m_power = 20
        },
        new CharacterSkill()
        {
            id = 21,
            l_power = 5
        },
        new CharacterSkill()
        {
            id = 22,
            l_power = 10
        },
        new CharacterSkill()
        {
            id = 23,
            l_power = 15
        },
        new CharacterSkill()
        {
            id = 24,
            l_power = 20
        },
        new CharacterSkill()
        {
            id = 25,
            defense = 5
        },
        new CharacterSkill()
        {
            id = 26,
            defense = 10
        },
        new CharacterSkill()
        {
            id = 27,
            defense = 15
        },
        new CharacterSkill()
        {
            id = 28,
            defense = 20
        },
        new CharacterSkill()
        {
            id = 29,
            response = 5
        },
        new CharacterSkill()
        {
            id = 30,
            response = 10
        },
        new CharacterSkill()
        {
            id = 31,
            response = 15
        },
        new CharacterSkill()
        {
            id = 32,
            response = 20
        },
        new CharacterSkill()
        {
            id = 33,
            wake = 5
        },
        new CharacterSkill()
        {
            id = 34,
            wake = 10
        },
        new CharacterSkill()
        {
            id = 35,
            wake = 15
        },
        new CharacterSkill()
        {
            id = 36,
            wake = 20
        },
        new CharacterSkill()
        {
            id = 37,
            hp = 0.02f
        },
        new CharacterSkill()
        {
            id = 38,
            hp = 0.04f
        },
        new CharacterSkill()
        {
            id = 39,
            hp = 0.06f
        },
        new CharacterSkill()
        {
            id = 40,
            hp = 0.08f
        },
        new CharacterSkill()
        {
            id = 41,
            ship = 5,
            ship_speed = 1
        },
        new CharacterSkill()
        {
            id = 42,
            ship = 10,
            ship_speed = 1
        },
        new CharacterSkill()
        {
            id = 43,
            ship = 10,
            ship_speed = 2
        },
        new CharacterSkill()
        {
            id = 44,
            ship = 15,
            ship_speed = 2
        },
        new CharacterSkill()
        {
            id = 45,
            morale = 1
        },
        new CharacterSkill()
        {
            id = 46,
            morale = 2
        },
        new CharacterSkill()
        {
            id = 47,
            morale = 3
        },
        new CharacterSkill()
        {
            id = 48,
            morale = 4
        },
        new CharacterSkill()
        {
            id = 49,
            speed_up = 2
        },
        new CharacterSkill()
        {
            id = 50,
            speed_up = 3
        },
        new CharacterSkill()
        {
            id = 51,
            speed_up = 4
        },
        new CharacterSkill()
        {
            id = 52,
            speed_up = 5
        },
        new CharacterSkill()
        {
            id = 53,
            g_battle = 4
        },
        new CharacterSkill()
        {
            id = 54,
            g_battle = 8
        },
        new CharacterSkill()
        {
            id = 55,
            g_battle = 12
        },
        new CharacterSkill()
        {
            id = 56,
            g_battle = 16
        },
        new CharacterSkill()
        {
            id = 57,
            s_battle = 4
        },
        new CharacterSkill()
        {
            id = 58,
            s_battle = 8
        },
        new CharacterSkill()
        {
            id = 59,
            s_battle = 12
        },
        new CharacterSkill()
        {
            id = 60,
            s_battle = 16
        },
        new CharacterSkill()
        {
            id = 61,
            w_battle = 4
        },
        new CharacterSkill()
        {
            id = 62,
            w_battle = 8
        },
        new CharacterSkill()
        {
            id = 63,
            w_battle = 12
        },
        new CharacterSkill()
        {
            id = 64,
            w_battle = 16
        },
        new CharacterSkill()
        {
            id = 65,
            a_battle = 3
        },
        new CharacterSkill()
        {
            id = 66,
            a_battle = 6
        },
        new CharacterSkill()
        {
            id = 67,
            a_battle = 9
        },
        new CharacterSkill()
        {
            id = 68,
            a_battle = 12
        },
        new CharacterSkill()
        {
            id = 69,
            special = 2
        },
        new CharacterSkill()
        {
            id = 70,
            special = 4
        },
        new CharacterSkill()
        {
            id = 71,
            special = 6
        },
        new CharacterSkill()
        {
            id = 72,
            special = 8
        },
        new CharacterSkill()
        {
            id = 73,
            stemi_close = 10,
            cc_defence = -3
        },
        new CharacterSkill()
        {
            id = 74,
            stemi_close = 15,
            cc_defence = -6
        },
        new CharacterSkill()
        {
            id = 75,
            stemi_close = 20,
            cc_defence = -9
        },
        new CharacterSkill()
        {
            id = 76,
            stemi_close = 25,
            cc_defence = -12
        },
        new CharacterSkill()
        {
            id = 77,
            stemi_middle = 10,
            cm_defence = -3
        },
        new CharacterSkill()
        {
            id = 78,
            stemi_middle = 15,
            cm_defence = -6
        },
        new CharacterSkill()
        {
            id = 79,
            stemi_middle = 20,
            cm_defence = -9
        },
        new CharacterSkill()
        {
            id = 80,
            stemi_middle = 25,
            cm_defence = -12
        },
        new CharacterSkill()
        {
            id = 81,
            stemi_fer = 10,
            cf_defence = -3
        },
        new CharacterSkill()
        {
            id = 82,
            stemi_fer = 15,
            cf_defence = -6
        },
        new CharacterSkill()
        {
            id = 83,
            stemi_fer = 20,
            cf_defence = -9
        },
        new CharacterSkill()
        {
            id = 84,
            stemi_fer = 25,
            cf_defence = -12
        },
        new CharacterSkill()
        {
            id = 85,
            ship_battle = 6
        },
        new CharacterSkill()
        {
            id = 86,
            ship_battle = 9
        },
        new CharacterSkill()
        {
            id = 87,
            ship_battle = 12
        },
        new CharacterSkill()
        {
            id = 88,
            ship_battle = 15
        },
        new CharacterSkill()
        {
            id = 89,
            long_battle = 2
        },
        new CharacterSkill()
        {
            id = 90,
            long_battle = 3,
            battle_time = 1
        },
        new CharacterSkill()
        {
            id = 91,
            long_battle = 4,
            battle_time = 1
        },
        new CharacterSkill()
        {
            id = 92,
            long_battle = 4,
            battle_time = 2
        },
        new CharacterSkill()
        {
            id = 93,
            sq_close = 20,
            sq_close_normal = 3
        },
        new CharacterSkill()
        {
            id = 94,
            sq_close = 30,
            sq_close_normal = 6
        },
        new CharacterSkill()
        {
            id = 95,
            sq_close = 40,
            sq_close_normal = 9
        },
        new CharacterSkill()
        {
            id = 96,
            sq_close = 50,
            sq_close_normal = 12
        },
        new CharacterSkill()
        {
            id = 97,
            sq_middle = 20,
            sq_middle_normal = 3
        },
        new CharacterSkill()
        {
            id = 98,
            sq_middle = 30,
            sq_middle_normal = 6
        },
        new CharacterSkill()
        {
            id = 99,
            sq_middle = 40,
            sq_middle_normal = 9
        },
        new CharacterSkill()
        {
            id = 100,
            sq_middle = 50,
            sq_middle_normal = 12
        },
        new CharacterSkill()
        {
            id = 101,
            sq_fer = 20,
            sq_fer_normal = 3
        },
        new CharacterSkill()
        {
            id = 102,
            sq_fer = 30,
            sq_fer_normal = 6
        },
        new CharacterSkill()
        {
            id = 103,
            sq_fer = 40,
            sq_fer_normal = 9
        },
        new CharacterSkill()
        {
            id = 104,
            sq_fer = 50,
            sq_fer_normal = 12
        },
        new CharacterSkill()
        {
            id = 105,
            def_shock = 20
        },
        new CharacterSkill()
        {
            id = 106,
            def_shock = 30
        },
        new CharacterSkill()
        {
            id = 107,
            def_shock = 40
        },
        new CharacterSkill()
        {
            id = 108,
            def_shock = 50
        },
        new CharacterSkill()
        {
            id = 109,
            s_boost = 2
        },
        new CharacterSkill()
        {
            id = 110,
            s_boost = 3
        },
        new CharacterSkill()
        {
            id = 111,
            s_boost = 4
        },
        new CharacterSkill()
        {
            id = 112,
            s_boost = 5
        },
        new CharacterSkill()
        {
            id = 113,
            m_boost = 2
        },
        new CharacterSkill()
        {
            id = 114,
            m_boost = 3
        },
        new CharacterSkill()
        {
            id = 115,
            m_boost = 4
        },
        new CharacterSkill()
        {
            id = 116,
            m_boost = 5
        },
        new CharacterSkill()
        {
            id = 117,
            l_boost = 2
        },
        new CharacterSkill()
        {
            id = 118,
            l_boost = 3
        },
        new CharacterSkill()
        {
            id = 119,
            l_boost = 4
        },
        new CharacterSkill()
        {
            id = 120,
            l_boost = 5
        },
        new CharacterSkill()
        {
            id = 121,
            full_boost = 1
        },
        new CharacterSkill()
        {
            id = 122,
            full_boost = 2
        },
        new CharacterSkill()
        {
            id = 123,
            full_boost = 3
        },
        new CharacterSkill()
        {
            id = 124,
            full_boost = 4
        },
        new CharacterSkill()
        {
            id = 125,
            chara_boost = 3,
            chara_boost_normal = 1
        },
        new CharacterSkill()
        {
            id = 126,
            chara_boost = 5,
            chara_boost_normal = 2
        },
        new CharacterSkill()
        {
            id = 127,
            chara_boost = 7,
            chara_boost_normal = 3
        },
        new CharacterSkill()
        {
            id = 128,
            chara_boost = 9,
            chara_boost_normal = 4
        },
        new CharacterSkill()
        {
            id = 129,
            s_leader = 10,
            s_leader_normal = 2
        },
        new CharacterSkill()
        {
            id = 130,
            s_leader = 15,
            s_leader_normal = 3
        },
        new CharacterSkill()
        {
            id = 131,
            s_leader = 20,
            s_leader_normal = 4
        },
        new CharacterSkill()
        {
            id = 132,
            s_leader = 25,
            s_leader_normal = 5
        },
        new CharacterSkill()
        {
            id = 133,
            m_leader = 10,
            m_leader_normal = 2
        },
        new CharacterSkill()
        {
            id = 134,
            m_leader = 15,
            m_leader_normal = 3
        },
        new CharacterSkill()
        {
            id = 135,
            m_leader = 20,
            m_leader_normal = 4
        },
        new CharacterSkill()
        {
            id = 136,
            m_leader = 25,
            m_leader_normal = 5
        },
        new CharacterSkill()
        {
            id = 137,
            l_leader = 10,
            l_leader_normal = 2
        },
        new CharacterSkill()
        {
            id = 138,
            l_leader = 15,
            l_leader_normal = 3
        },
        new CharacterSkill()
        {
            id = 139,
            l_leader = 20,
            l_leader_normal = 4
        },
        new CharacterSkill()
        {
            id = 140,
            l_leader = 25,
            l_leader_normal = 5
        },
        new CharacterSkill()
        {
            id = 141,
            all_leader = 10,
            all_leader_normal = 2
        },
        new CharacterSkill()
        {
            id = 142,
            all_leader = 15,
            all_leader_normal = 3
        },
        new CharacterSkill()
        {
            id = 143,
            all_leader = 20,
            all_leader_normal = 4
        },
        new CharacterSkill()
        {
            id = 144,
            all_leader = 25,
            all_leader_normal = 5
        },
        new CharacterSkill()
        {
            id = 145,
            shot_hit_add = 6,
            shot_cli_add = 1
        },
        new CharacterSkill()
        {
            id = 146,
            shot_hit_add = 10,
            shot_cli_add = 2
        },
        new CharacterSkill()
        {
            id = 147,
            shot_hit_add = 14,
            shot_cli_add = 3
        },
        new CharacterSkill()
        {
            id = 148,
            shot_hit_add = 18,
            shot_cli_add = 4
        } };

    /// <summary>
    /// Returns true when any bonus field departs from its neutral value. It checks the fields one
    /// by one and returns at the first hit, so the result is an OR over all checks and their order
    /// only affects how soon it returns. Integer fields and hp must be strictly positive, so
    /// negative values do not count. ground is consulted only for g_battle, s_battle and w_battle,
    /// and c, m and l only for the conditional combi fields. id and the reasonable fields are never
    /// read. For the default entry at index 0 it returns false for any arguments.
    /// </summary>
    public bool isActive(int c, int m, int l, byte ground) {
        if (this.c_critical > 0) {
            return true;
        }
        if (this.m_critical > 0) {
            return true;
        }
        if (this.l_critical > 0) {
            return true;
        }
        if (this.c_power > 0) {
            return true;
        }
        if (this.m_power > 0) {
            return true;
        }
        if (this.l_power > 0) {
            return true;
        }
        if (this.defense > 0) {
            return true;
        }
        if (this.response > 0) {
            return true;
        }
        if (this.wake > 0) {
            return true;
        }
        if (this.hp > 0f) {
            return true;
        }
        if (this.ship > 0) {
            return true;
        }
        if (this.morale > 0) {
            return true;
        }
        if (this.speed_up > 0) {
            return true;
        }
        // The && short-circuits, so isRightness is called only when g_battle is positive; a
        // positive g_battle on ground where isRightness gives 0 or less is not counted by this
        // check.
        if (this.g_battle > 0 && BattleMath.isRightness(1, ground) > 0) {
            return true;
        }
        if (this.s_battle > 0 && BattleMath.isRightness(2, ground) > 0) {
            return true;
        }
        if (this.w_battle > 0 && BattleMath.isRightness(3, ground) > 0) {
            return true;
        }
        if (this.a_battle > 0) {
            return true;
        }
        if (this.special > 0) {
            return true;
        }
        if (this.stemi_close > 0) {
            return true;
        }
        if (this.stemi_middle > 0) {
            return true;
        }
        if (this.stemi_fer > 0) {
            return true;
        }
        if (this.ship_battle > 0) {
            return true;
        }
        if (this.long_battle > 0) {
            return true;
        }
        // Only positive defence values count here; table entries 73 to 84 store negatives in these
        // fields but have already returned true through their stemi field.
        if (this.cc_defence > 0) {
            return true;
        }
        if (this.cm_defence > 0) {
            return true;
        }
        if (this.cf_defence > 0) {
            return true;
        }
        if (this.battle_time > 0) {
            return true;
        }
        if (this.ship_speed > 0) {
            return true;
        }
        if (this.sq_close > 0) {
            return true;
        }
        if (this.sq_middle > 0) {
            return true;
        }
        if (this.sq_fer > 0) {
            return true;
        }
        if (this.sq_close_normal > 0) {
            return true;
        }
        if (this.sq_middle_normal > 0) {
            return true;
        }
        if (this.sq_fer_normal > 0) {
            return true;
        }
        if (this.def_shock > 0) {
            return true;
        }
        if (this.s_boost > 0) {
            return true;
        }
        if (this.m_boost > 0) {
            return true;
        }
        if (this.l_boost > 0) {
            return true;
        }
        if (this.full_boost > 0) {
            return true;
        }
        if (this.chara_boost > 0) {
            return true;
        }
        if (this.chara_boost_normal > 0) {
            return true;
        }
        if (this.s_leader > 0) {
            return true;
        }
        if (this.m_leader > 0) {
            return true;
        }
        if (this.l_leader > 0) {
            return true;
        }
        if (this.all_leader > 0) {
            return true;
        }
        if (this.s_leader_normal > 0) {
            return true;
        }
        if (this.m_leader_normal > 0) {
            return true;
        }
        if (this.l_leader_normal > 0) {
            return true;
        }
        if (this.all_leader_normal > 0) {
            return true;
        }
        // The shot adds, the add_*_power fields and the combi *_all fields all count whenever
        // positive, with no ground or count condition.
        if (this.shot_cli_add > 0) {
            return true;
        }
        if (this.shot_hit_add > 0) {
            return true;
        }
        if (this.add_sl_power > 0) {
            return true;
        }
        if (this.add_ml_power > 0) {
            return true;
        }
        if (this.add_ll_power > 0) {
            return true;
        }
        if (this.ship_support_add > 0) {
            return true;
        }
        if (this.combi_s_all > 0) {
            return true;
        }
        if (this.combi_m_all > 0) {
            return true;
        }
        if (this.combi_l_all > 0) {
            return true;
        }
        if (this.combi_def_s_all > 0) {
            return true;
        }
        if (this.combi_def_m_all > 0) {
            return true;
        }
        if (this.combi_def_l_all > 0) {
            return true;
        }
        if (this.wake_attack > 0) {
            return true;
        }
        // three_way and three_way_dis count in either direction, so a factor of 0.8 counts just as
        // 1.2 does.
        if (this.three_way != 1f) {
            return true;
        }
        if (this.three_way_dis != 1f) {
            return true;
        }
        if (this.allRange > 0) {
            return true;
        }
        if (this.pressure > 0) {
            return true;
        }
        if (this.close_assist_hit > 0) {
            return true;
        }
        if (this.close_assist_critical > 0) {
            return true;
        }
        if (this.feeling_hit > 0) {
            return true;
        }
        if (this.feeling_critical > 0) {
            return true;
        }
        if (this.luck > 0) {
            return true;
        }
        if (this.luck_shot > 0) {
            return true;
        }
        if (this.three_way_nullity > 0) {
            return true;
        }
        if (this.enormous > 0) {
            return true;
        }
        if (this.fixing_damage_nullity_s > 0) {
            return true;
        }
        // The par factors count only above 1, so a value such as 0.5 does not make the skill
        // active on its own.
        if (this.fixing_damage_par_s > 1f) {
            return true;
        }
        if (this.fixing_damage_nullity_m > 0) {
            return true;
        }
        if (this.fixing_damage_par_m > 1f) {
            return true;
        }
        if (this.fixing_damage_nullity_l > 0) {
            return true;
        }
        if (this.fixing_damage_par_l > 1f) {
            return true;
        }
        // The combi add and multi fields apply only from a count of 3 upward: with c = 2, a
        // combi_s_add of 5 is not counted, while with c = 3 it returns true. Each block is checked
        // separately, so a high m does not unlock the s fields.
        if (c >= 3) {
            if (this.combi_s_add > 0) {
                return true;
            }
            if (this.combi_s_multi > 0) {
                return true;
            }
            if (this.combi_def_s_add > 0) {
                return true;
            }
            if (this.combi_def_s_multi > 0) {
                return true;
            }
        }
        if (m >= 3) {
            if (this.combi_m_add > 0) {
                return true;
            }
            if (this.combi_m_multi > 0) {
                return true;
            }
            if (this.combi_def_m_add > 0) {
                return true;
            }
            if (this.combi_def_m_multi > 0) {
                return true;
            }
        }
        if (l >= 3) {
            if (this.combi_l_add > 0) {
                return true;
            }
            if (this.combi_l_multi > 0) {
                return true;
            }
            if (this.combi_def_l_add > 0) {
                return true;
            }
            if (this.combi_def_l_multi > 0) {
                return true;
            }
        }

        // Reached only when every check failed: a zero-bonus skill, or one whose only values are
        // negative, blocked by ground or count, or held in the unread reasonable fields.
        return false;
    }

    /// <summary>
    /// Linear scan with List.Find, which returns the first entry whose id matches, or null when
    /// none does. The returned object is the shared table instance, not a copy, so writing to its
    /// fields changes that skill for every later lookup. Build modified values with operator + or a
    /// new instance instead.
    /// </summary>
    public static CharacterSkill searchSkill(short id) {
        CharacterSkill characterSkill = CharacterSkill.m_skillList.Find((CharacterSkill s) => s.id == id);
        // An unknown id, such as 500 or -1, yields the neutral default at index 0 rather than
        // null, so callers need no null check.
        if (characterSkill == null) {
            characterSkill = CharacterSkill.m_skillList[0];
        }
        return characterSkill;
    }

    /// <summary>
    /// Builds a new CharacterSkill from two operands without changing either; both must be
    /// non-null, since every assigned field is read from each. Whole-number fields are added as int
    /// and cast back to their field type. Some go through ValteRio.Math.Common.CLAMP, whose
    /// constant arguments bound the sum between 0 and the first value: long_battle 4 from id 92
    /// plus 4 from id 91 gives 8, clamped to 4. Fields without a clamp are only cast; in the
    /// default unchecked context a byte morale of 200 plus 100 becomes 44.
    /// </summary>
    public static CharacterSkill operator + (CharacterSkill vec1, CharacterSkill vec2) {
        // Because a fresh object is returned, totals can be folded as total = total + skill,
        // starting from new CharacterSkill() or the default entry at index 0. A zero adds nothing,
        // and a factor of 1 merged by a + b - 1 leaves the other factor as it was, so the starting
        // value does not change in-range sums.
        return new CharacterSkill()
        {
            c_critical = (short)((int)vec1.c_critical + (int)vec2.c_critical),
            m_critical = (short)((int)vec1.m_critical + (int)vec2.m_critical),
            l_critical = (short)((int)vec1.l_critical + (int)vec2.l_critical),
            c_power = (short)((int)vec1.c_power + (int)vec2.c_power),
            m_power = (short)((int)vec1.m_power + (int)vec2.m_power),
            l_power = (short)((int)vec1.l_power + (int)vec2.l_power),
            defense = (short)((int)vec1.defense + (int)vec2.defense),
            response = (short)((int)vec1.response + (int)vec2.response),
            wake = (short)((int)vec1.wake + (int)vec2.wake),
            hp = vec1.hp + vec2.hp,
            ship = (short)((int)vec1.ship + (int)vec2.ship),
            morale = (byte)((int)vec1.morale + (int)vec2.morale),
            speed_up = (byte)((int)vec1.speed_up + (int)vec2.speed_up),
            g_battle = (short)((int)vec1.g_battle + (int)vec2.g_battle),
            s_battle = (short)((int)vec1.s_battle + (int)vec2.s_battle),
            w_battle = (short)((int)vec1.w_battle + (int)vec2.w_battle),
            a_battle = (short)((int)vec1.a_battle + (int)vec2.a_battle),
            special = (short)((int)vec1.special + (int)vec2.special),
            stemi_close = (short)((int)vec1.stemi_close + (int)vec2.stemi_close),
            stemi_middle = (short)((int)vec1.stemi_middle + (int)vec2.stemi_middle),
            stemi_fer = (short)((int)vec1.stemi_fer + (int)vec2.stemi_fer),
            ship_battle = (short)((int)vec1.ship_battle + (int)vec2.ship_battle),
            long_battle = (short)ValteRio.Math.Common.CLAMP(4, 0, (int)vec1.long_battle + (int)vec2.long_battle),
            cc_defence = (short)((int)vec1.cc_defence + (int)vec2.cc_defence),
            cm_defence = (short)((int)vec1.cm_defence + (int)vec2.cm_defence),
            cf_defence = (short)((int)vec1.cf_defence + (int)vec2.cf_defence),
            battle_time = (short)ValteRio.Math.Common.CLAMP(4, 0, (int)vec1.battle_time + (int)vec2.battle_time),
            ship_speed = (byte)((int)vec1.ship_speed + (int)vec2.ship_speed),
            sq_close = (short)((int)vec1.sq_close + (int)vec2.sq_close),
            sq_middle = (short)((int)vec1.sq_middle + (int)vec2.sq_middle),
            sq_fer = (short)((int)vec1.sq_fer + (int)vec2.sq_fer),
            sq_close_normal = (short)((int)vec1.sq_close_normal + (int)vec2.sq_close_normal),
            sq_middle_normal = (short)((int)vec1.sq_middle_normal + (int)vec2.sq_middle_normal),
            sq_fer_normal = (short)((int)vec1.sq_fer_normal + (int)vec2.sq_fer_normal),
            def_shock = (byte)ValteRio.Math.Common.CLAMP(100, 0, (int)vec1.def_shock + (int)vec2.def_shock),
            s_boost = (byte)ValteRio.Math.Common.CLAMP(10, 0, (int)vec1.s_boost + (int)vec2.s_boost),
            m_boost = (byte)ValteRio.Math.Common.CLAMP(10, 0, (int)vec1.m_boost + (int)vec2.m_boost),
            l_boost = (byte)ValteRio.Math.Common.CLAMP(10, 0, (int)vec1.l_boost + (int)vec2.l_boost),
            full_boost = (short)ValteRio.Math.Common.CLAMP(8, 0, (int)vec1.full_boost + (int)vec2.full_boost),
            chara_boost = (byte)ValteRio.Math.Common.CLAMP(20, 0, (int)vec1.chara_boost + (int)vec2.chara_boost),
            chara_boost_normal = (byte)ValteRio.Math.Common.CLAMP(20, 0, (int)vec1.chara_boost_normal + (int)vec2.chara_boost_normal),
            s_leader = (short)((int)vec1.s_leader + (int)vec2.s_leader),
            m_leader = (short)((int)vec1.m_leader + (int)vec2.m_leader),
            l_leader = (short)((int)vec1.l_leader + (int)vec2.l_leader),
            all_leader = (short)((int)vec1.all_leader + (int)vec2.all_leader),
            s_leader_normal = (short)((int)vec1.s_leader_normal + (int)vec2.s_leader_normal),
            m_leader_normal = (short)((int)vec1.m_leader_normal + (int)vec2.m_leader_normal),
            l_leader_normal = (short)((int)vec1.l_leader_normal + (int)vec2.l_leader_normal),
            all_leader_normal = (short)((int)vec1.all_leader_normal + (int)vec2.all_leader_normal),
            shot_cli_add = (short)((int)vec1.shot_cli_add + (int)vec2.shot_cli_add),
            shot_hit_add = (short)((int)vec1.shot_hit_add + (int)vec2.shot_hit_add),
            add_sl_power = (short)((int)vec1.add_sl_power + (int)vec2.add_sl_power),
            add_ml_power = (short)((int)vec1.add_ml_power + (int)vec2.add_ml_power),
            add_ll_power = (short)((int)vec1.add_ll_power + (int)vec2.add_ll_power),
            combi_s_add = (short)((int)vec1.combi_s_add + (int)vec2.combi_s_add),
            combi_m_add = (short)((int)vec1.combi_m_add + (int)vec2.combi_m_add),
            combi_l_add = (short)((int)vec1.combi_l_add + (int)vec2.combi_l_add),
            combi_s_multi = (short)((int)vec1.combi_s_multi + (int)vec2.combi_s_multi),
            combi_m_multi = (short)((int)vec1.combi_m_multi + (int)vec2.combi_m_multi),
            combi_l_multi = (short)((int)vec1.combi_l_multi + (int)vec2.combi_l_multi),
            combi_def_s_add = (short)((int)vec1.combi_def_s_add + (int)vec2.combi_def_s_add),
            combi_def_m_add = (short)((int)vec1.combi_def_m_add + (int)vec2.combi_def_m_add),
            combi_def_l_add = (short)((int)vec1.combi_def_l_add + (int)vec2.combi_def_l_add),
            combi_def_s_multi = (short)((int)vec1.combi_def_s_multi + (int)vec2.combi_def_s_multi),
            combi_def_m_multi = (short)((int)vec1.combi_def_m_multi + (int)vec2.combi_def_m_multi),
            combi_def_l_multi = (short)((int)vec1.combi_def_l_multi + (int)vec2.combi_def_l_multi),
            ship_support_add = (short)((int)vec1.ship_support_add + (int)vec2.ship_support_add),
            combi_s_all = (short)((int)vec1.combi_s_all + (int)vec2.combi_s_all),
            combi_m_all = (short)((int)vec1.combi_m_all + (int)vec2.combi_m_all),
            combi_l_all = (short)((int)vec1.combi_l_all + (int)vec2.combi_l_all),
            combi_def_s_all = (short)((int)vec1.combi_def_s_all + (int)vec2.combi_def_s_all),
            combi_def_m_all = (short)((int)vec1.combi_def_m_all + (int)vec2.combi_def_m_all),
            combi_def_l_all = (short)((int)vec1.combi_def_l_all + (int)vec2.combi_def_l_all),
            wake_attack = (short)((int)vec1.wake_attack + (int)vec2.wake_attack),
            three_way = vec1.three_way + vec2.three_way - 1f,
            three_way_dis = vec1.three_way_dis + vec2.three_way_dis - 1f,
            allRange = (byte)ValteRio.Math.Common.CLAMP(50, 0, (int)vec1.allRange + (int)vec2.allRange),
            pressure = (byte)ValteRio.Math.Common.CLAMP(50, 0, (int)vec1.pressure + (int)vec2.pressure),
            close_assist_hit = (short)((int)vec1.close_assist_hit + (int)vec2.close_assist_hit),
            close_assist_critical = (short)((int)vec1.close_assist_critical + (int)vec2.close_assist_critical),
            feeling_hit = (short)((int)vec1.feeling_hit + (int)vec2.feeling_hit),
            feeling_critical = (short)((int)vec1.feeling_critical + (int)vec2.feeling_critical),
            luck = (short)ValteRio.Math.Common.CLAMP(100, 0, (int)vec1.luck + (int)vec2.luck),
            luck_shot = (byte)ValteRio.Math.Common.CLAMP(8, 0, (int)vec1.luck_shot + (int)vec2.luck_shot),
            three_way_nullity = (byte)ValteRio.Math.Common.CLAMP(8, 0, (int)vec1.three_way_nullity + (int)vec2.three_way_nullity),
            enormous = (short)ValteRio.Math.Common.CLAMP(32767, 0, (int)vec1.enormous + (int)vec2.enormous),
            fixing_damage_nullity_s = (byte)ValteRio.Math.Common.CLAMP(8, 0, (int)vec1.fixing_damage_nullity_s + (int)vec2.fixing_damage_nullity_s),
            fixing_damage_par_s = ValteRio.Math.Common.CLAMP(float.MaxValue, 0f, vec1.fixing_damage_par_s + vec2.fixing_damage_par_s - 1f),
            fixing_damage_nullity_m = (byte)ValteRio.Math.Common.CLAMP(8, 0, (int)vec1.fixing_damage_nullity_m + (int)vec2.fixing_damage_nullity_m),
            fixing_damage_par_m = ValteRio.Math.Common.CLAMP(float.MaxValue, 0f, vec1.fixing_damage_par_m + vec2.fixing_damage_par_m - 1f),
            fixing_damage_nullity_l = (byte)ValteRio.Math.Common.CLAMP(8, 0, (int)vec1.fixing_damage_nullity_l + (int)vec2.fixing_damage_nullity_l),
            fixing_damage_par_l = ValteRio.Math.Common.CLAMP(float.MaxValue, 0f, vec1.fixing_damage_par_l + vec2.fixing_damage_par_l - 1f)
        };
    }
}
