/*
 * Keeps battle statistics in one static Parameter instance that every method shares. The
 * statistics are elapsed time, break count, tickets, capital, damage totals and reinforcement and
 * G-break flags. Until init creates that instance, every setter does nothing, and every getter
 * returns 0 or false. Calling init again discards all earlier values. setAddForceFlag also queues
 * a pair of events on the scene's EventManager the first time a given reinforcement id is raised.
 */
using UnityEngine;

internal class BattleChecker {
    private class Parameter {
        public int breakNum;
        public int time;
        public int ticketNum;
        public int capital;
        public bool add_force;
        public bool gbreak_flag;
        public bool m_gbreak_twifold;
        public int m_damage;
        public int m_damageNum;
        public int m_endbreakTime;
        /// <summary>
        /// Ten slots, one for each reinforcement id 0 to 9; each slot records whether that id's
        /// events were already queued.
        /// </summary>
        public bool[] add_force_list = new bool[10];

        public Parameter() {
        }
    }
    private static BattleChecker.Parameter m_param = null;

    public BattleChecker() {
    }

    public static void init() {
        m_param = new BattleChecker.Parameter();
    }

    public static void addTime(int p) {
        if (m_param == null) {
            return;
        }
        m_param.time += p;
    }

    /// <summary>
    /// Refreshes the event manager's pending-event state before counting the break. It then records
    /// the current accumulated time as the time of this break.
    /// </summary>
    public static void addBreak() {
        if (m_param == null) {
            return;
        }
        EventManager dlg_mgr = BattleScene.getEventManager();
        if (dlg_mgr != null) {
            dlg_mgr.updateEvent(null);
        }
        ++m_param.breakNum;
        setEndBreakTime(m_param.time);
    }

    public static int getTime() {
        if (m_param == null) {
            return 0;
        }
        return m_param.time;
    }

    public static int getBreak() {
        if (m_param == null) {
            return 0;
        }
        return m_param.breakNum;
    }

    public static void addTicket(int num) {
        if (m_param == null) {
            return;
        }
        m_param.ticketNum += num;
    }

    public static int getTicket() {
        if (m_param == null) {
            return 0;
        }
        return m_param.ticketNum;
    }

    public static void addCapital(int c) {
        if (m_param == null) {
            return;
        }
        m_param.capital += c;
    }

    public static int getCapital() {
        if (m_param == null) {
            return 0;
        }
        return m_param.capital;
    }

    /// <summary>
    /// The global add_force flag is stored even when id is out of range, but only ids 0 to 9 can
    /// queue events.
    /// </summary>
    public static void setAddForceFlag(bool f, int id) {
        if (m_param == null) {
            return;
        }
        m_param.add_force = f;
        if (m_param.add_force_list.Length <= id || id < 0) {
            return;
        }
        // Events are queued only on a false-to-true change for this id, so repeated calls with the
        // same id do not duplicate them.
        if (!m_param.add_force_list[id] && f) {
            // Script names use id + 11, so ids 0 to 9 map to 11 to 20. Id 9 (20) queues the
            // G-break pair, and id 3 queues "reinforcement_14".
            if (id + 11 == 20) {
                BattleScene.getEventManager().setEventObject(GBreakEvent.createObject(BattleScene.getUnitManager(), BattleScene.getScriptManager(), "ggene_break"));
                // The script event gets priority 900. EventManager runs higher priorities first,
                // so it runs after priority-1000 events such as AddUnitEvent.
                BattleScene.getEventManager().setEventObject(ScriptEventObject.createObject(BattleScene.getScriptManager(), "ggene_break", BattleScene.getUnitManager(), 900));
            } else {
                BattleScene.getEventManager().setEventObject(ReinforcementEvent.createObject(BattleScene.getUnitManager(), BattleScene.getScriptManager(), "reinforcement_" + ((id + 11).ToString())));
                BattleScene.getEventManager().setEventObject(ScriptEventObject.createObject(BattleScene.getScriptManager(), "reinforcement_" + ((id + 11).ToString()), BattleScene.getUnitManager(), 900));
            }
        }
        // Set even when f is false, so a later call with true for this id will not queue events.
        m_param.add_force_list[id] = true;
    }

    public static bool getAddForceFlag() {
        if (m_param == null) {
            return false;
        }
        return m_param.add_force;
    }

    public static bool getAddForceEventFlag(int id) {
        if (m_param == null) {
            return false;
        }
        if (m_param.add_force_list.Length <= id || id < 0) {
            return false;
        }
        return m_param.add_force_list[id];
    }

    /// <summary>
    /// The twofold flag only ever becomes true here; clearing gbreak_flag leaves it set until init
    /// is called again.
    /// </summary>
    public static void setGbreakFlag(bool f) {
        if (m_param == null) {
            return;
        }
        if (f) {
            m_param.m_gbreak_twifold = true;
        }
        m_param.gbreak_flag = f;
    }

    public static bool getGbreakFlag() {
        if (m_param == null) {
            return false;
        }
        return m_param.gbreak_flag;
    }

    public static bool getGbreakTwifoldFlag() {
        if (m_param == null) {
            return false;
        }
        return m_param.m_gbreak_twifold;
    }

    /// <summary>
    /// Each call adds d to the total and counts one hit, so callers can derive an average from
    /// getDamage and getDamageNum.
    /// </summary>
    public static void addDamage(int d) {
        if (m_param == null) {
            return;
        }
        m_param.m_damage += d;
        m_param.m_damageNum++;
    }

    public static int getDamage() {
        if (m_param == null) {
            return 0;
        }
        return m_param.m_damage;
    }

    public static int getDamageNum() {
        if (m_param == null) {
            return 0;
        }
        return m_param.m_damageNum;
    }

    public static void setEndBreakTime(int time) {
        if (m_param == null) {
            return;
        }
        m_param.m_endbreakTime = time;
    }

    public static int getEndBreakTime() {
        if (m_param == null) {
            return 0;
        }
        return m_param.m_endbreakTime;
    }
}
