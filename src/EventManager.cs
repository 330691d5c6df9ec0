/*
 * Runs battle events in priority order and decides whether they halt the battle. setEventObject
 * sorts interface events by descending priority. main refreshes plain EventObject entries, updates
 * and executes each event that has not ended, and stops at the first one returning a non-NONE
 * change mode. Only when no event stops the loop are ended events purged. isAddUnit reports
 * whether updateEvent found an active unit-adding event.
 */
using System;
using System.Collections.Generic;

public class EventManager {
    public static byte EVENT_NONE = 0;
    public static byte EVENT_STOP = 1;
    private List<EventManager.EventObjectInterface> m_eventList = new List<EventManager.EventObjectInterface>();
    private UnitManager m_unitManager;
    private bool m_addEventActive;
    public List<EventObject> m_eventObjectList = new List<EventObject>();

    public EventManager() {
    }

    public void setUnitManager(UnitManager manager) {
        m_unitManager = manager;
    }

    public void setEventObject(EventManager.EventObjectInterface obj) {
        if (obj == null) {
            return;
        }
        m_eventList.Add(obj);
        m_eventList.Sort(delegate (EventManager.EventObjectInterface x, EventManager.EventObjectInterface y) {
        EventManager.EventObjectInterface a = x;
        EventManager.EventObjectInterface b = y;
        // b minus a sorts higher priority first. For example, priority 1000 (AddUnitEvent) runs
        // before 900 (script) and 800 (camera). List.Sort is not stable, so equal priorities may
        // reorder.
        return b.getPriority() - a.getPriority();
        });
    }

    public void setEventObject(EventObject obj) {
        if (obj == null) {
            return;
        }
        // EventObject entries stay in insertion order and are driven only by updateEvent.
        m_eventObjectList.Add(obj);
        m_eventList.Sort(delegate (EventManager.EventObjectInterface x, EventManager.EventObjectInterface y) {
        EventManager.EventObjectInterface a = x;
        EventManager.EventObjectInterface b = y;
        return b.getPriority() - a.getPriority();
        });
    }

    public void init() {
        m_eventList.Clear();
        m_eventObjectList.Clear();
    }

    /// <summary>
    /// ev is skipped so a caller can exclude itself. The flag is only ever set here, never cleared;
    /// main clears it each frame.
    /// </summary>
    public void updateEvent(EventManager.EventObjectInterface ev) {
        for (int i = 0; i < m_eventObjectList.Count; ++i) {
            if (m_eventObjectList[i].main(m_unitManager, this)) {
                // Removed when main returns true; the index is stepped back so the next entry is
                // not skipped.
                m_eventObjectList.RemoveAt(i);
                --i;
            }
        }
        for (int i = 0; i < m_eventList.Count; ++i) {
            EventManager.EventObjectInterface j = m_eventList[i];
            if (j == ev) {
                continue;
            }
            if (!j.isEnd()) {
                if (j.isActive()) {
                    if (j.isAddUnit()) {
                        m_addEventActive = true;
                        return;
                    }
                }
            }
        }
    }

    public byte main(ValteRioInput input) {
        m_addEventActive = false;
        updateEvent(null);
        for (int i = 0; i < m_eventList.Count; ++i) {
            EventManager.EventObjectInterface j = m_eventList[i];
            if (!j.isEnd()) {
                j.update();
                if (j.isActive()) {
                    j.exec(input);
                    // Returning here leaves lower-priority events unexecuted this frame and skips
                    // the purge of ended events below.
                    if (j.getChengeMode() != EVENT_NONE) {
                        return j.getChengeMode();
                    }
                }
            }
        }
        for (int i = 0; i < m_eventList.Count; ++i) {
            EventManager.EventObjectInterface j = m_eventList[i];
            if (j.isEnd()) {
                m_eventList.RemoveAt(i);
                --i;
            }
        }
        return EventManager.EVENT_NONE;
    }

    public bool isAddUnit() {
        return m_addEventActive;
    }

    /// <summary>
    /// Only active events are drawn, in priority order. Drawing stops after the first active event
    /// whose change mode is not EVENT_NONE, so that event covers lower-priority ones.
    /// </summary>
    public void draw() {
        for (int i = 0; i < m_eventList.Count; ++i) {
            EventManager.EventObjectInterface j = m_eventList[i];
            if (j.isActive()) {
                j.draw();
                if (j.getChengeMode() != EVENT_NONE) {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Clears only the interface events; EventObject entries remain until init.
    /// </summary>
    public void exit() {
        m_eventList.Clear();
    }

    /// <summary>
    /// Contract for events in m_eventList: update runs every frame until isEnd; exec and draw run
    /// only while isActive; a non-zero getChengeMode halts processing of lower-priority events.
    /// </summary>
    public interface EventObjectInterface {
        bool isEnd();

        bool isActive();

        void exec(ValteRioInput input);

        int getPriority();

        byte getChengeMode();

        void draw();

        bool isAddUnit();

        void update();
    }
}
