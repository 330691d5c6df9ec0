/*
 * Adds one unit to the battle when its trigger fires. createObject stores the unit parameters and
 * the trigger. update advances the trigger every frame, and EventManager calls exec only while
 * isActive reports the trigger as set. exec adds the unit once and then marks the event ended.
 */
using UnityEngine;

public class AddUnitEvent : EventManager.EventObjectInterface {
    private UnitManager m_unitManager;
    private EventTrigger m_trigger;
    private bool m_end;
    private PrilaLio.GameConnectProt.battle_base_param m_param;
    private byte m_army;
    private byte m_stageType;
    private int m_camp;
    private short m_addLevel;
    private int m_hp = -1;

    public AddUnitEvent() {
    }

    /// <summary>
    /// hp of -1 keeps whatever HP addUnit gives the unit; any other value overwrites it after
    /// spawning.
    /// </summary>
    public static AddUnitEvent createObject(UnitManager unit, byte army, PrilaLio.GameConnectProt.battle_base_param p, EventTrigger triggr, byte stage_type, short add, int hp) {
        AddUnitEvent aue = new AddUnitEvent();
        aue.m_param = p;
        aue.m_unitManager = unit;
        aue.m_trigger = triggr;
        aue.m_army = army;
        aue.m_stageType = stage_type;
        // The camp string must parse as an integer or int.Parse throws; for example "20" gives 9.
        aue.m_camp = int.Parse(p.camp) - 11;
        aue.m_addLevel = add;
        aue.m_hp = hp;
        return aue;
    }

    public bool isEnd() {
        return m_end;
    }

    public bool isActive() {
        return m_trigger.isTrigger();
    }

    public void exec(ValteRioInput input) {
        if (m_end) {
            return;
        }
        // The final flag is false only when stage type is 0 and raid_boss_flag is 0; every other
        // combination passes true.
        m_unitManager.addUnit(m_param, m_army, m_stageType, m_addLevel, m_stageType == 0 && m_param.raid_boss_flag == 0 ? false : true);
        // Treats the last unit in this army's list as the one addUnit just created, so that call
        // must append before this line runs.
        BattleUnit bu = m_unitManager.getArrys(m_army)[(m_unitManager.getArrys(m_army).Count - 1)];
        if (m_hp != -1) {
            bu.m_nowHP = m_hp;
        }
        bu.draw_obj.m_pos.Set(bu.m_pos.x, bu.m_pos.y - 15f, -0.2f);
        bu.draw_obj.Update();
        BattleScene.getEffectObjManager().add(AddUnitEffect.createObject(bu));
        ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(8), 0);
        // Setting the flag after the first spawn makes later exec calls return early, so the unit
        // is never added twice.
        m_end = true;
    }

    public int getPriority() {
        return 1000;
    }

    public byte getChengeMode() {
        return 0;
    }

    public void draw() {
    }

    public bool isAddUnit() {
        return true;
    }

    public void update() {
        m_trigger.update();
    }
}
