/*
 * Tracks time-limited quest stages reported by the server and shows each stage's remaining time as
 * a six-digit hours, minutes and seconds sprite counter. Connect builds a network request. On
 * success it stamps Drawer.startTime and fills a static map from stage id string to the time span
 * the server sent. Drawers made from that map show the span minus the time elapsed since
 * startTime, measured with the shared clock s_time that TimeUpdate refreshes. All of this state is
 * static, so every Drawer and caller see the same map and clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ValteRio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using PrilaLio;


//ゲリラクエスト
public class Guerrilla
{
    const bool CONNECT_OFF = false;


    //=========================================================
    //=========================================================
    //=========================================================
    //残り時間計算

    public class Drawer
    {
        //アニメ
        ValteRio_AnimeObject[] temp;
        /// <summary>
        /// Base sprite at index 0 of temp; createObject makes it the root of the other eight, and
        /// only its position is set from x and y.
        /// </summary>
        public ValteRio_AnimeObject qd_time = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(0, 0, 0), new ValteRio.Math.Vector3(1, 1, 1),
        0.0f, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), 11);
        public ValteRio_AnimeObject qd_timebar1 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(148, 4, 0), new ValteRio.Math.Vector3(1, 1, 1),
        0.0f, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), 54);
        public ValteRio_AnimeObject qd_timebar2 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(115, 4, 0), new ValteRio.Math.Vector3(1, 1, 1),
        0.0f, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), 54);
        /// <summary>
        /// Digit sprites, right to left: seconds ones and tens, minutes ones and tens, hours ones
        /// and tens; updateTime switches their sequences.
        /// </summary>
        public ValteRio_AnimeObject qd_time000001 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(168, 5, 0), new ValteRio.Math.Vector3(1, 1, 1),
        0.0f, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), 44);
        public ValteRio_AnimeObject qd_time000010 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(155, 5, 0), new ValteRio.Math.Vector3(1, 1, 1),
        0.0f, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), 44);
        public ValteRio_AnimeObject qd_time000100 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(136, 5, 0), new ValteRio.Math.Vector3(1, 1, 1),
        0.0f, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), 44);
        public ValteRio_AnimeObject qd_time001000 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(123, 5, 0), new ValteRio.Math.Vector3(1, 1, 1),
        0.0f, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), 44);
        public ValteRio_AnimeObject qd_time010000 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(103, 5, 0), new ValteRio.Math.Vector3(1, 1, 1),
        0.0f, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), 44);
        public ValteRio_AnimeObject qd_time100000 = new ValteRio_AnimeObject(new ValteRio.Math.Vector3(91, 5, 0), new ValteRio.Math.Vector3(1, 1, 1),
        0.0f, "menu/data/anim/quest3.bytes", new Color(1, 1, 1, 1), 44);

        //取得時間
        TimeSpan time;
        //ゲリラ開始時間
        public static DateTime startTime;
        //残り時間
        TimeSpan span;
        /// <summary>
        /// Shared clock read by every Drawer's main; TimeUpdate must be called to move it forward,
        /// otherwise the counters stop changing.
        /// </summary>
        static DateTime s_time;

        public float x;
        public float y;

        public static Drawer createObject(TimeSpan t,float x, float y)
        {
            Drawer d = new Drawer();
            d.time = t;
            // The first span uses the real clock, while main later uses s_time.
            d.span = d.time - (DateTime.Now - startTime);
            d.x = x;
            d.y = y;
            d.qd_time.pos.x = x;
            d.qd_time.pos.y = y;
            d.temp = new ValteRio_AnimeObject[] { d.qd_time, d.qd_timebar1, d.qd_timebar2, d.qd_time000001, d.qd_time000010, d.qd_time000100, d.qd_time001000, d.qd_time010000, d.qd_time100000 };

            // Index 0 is skipped so qd_time does not become its own root.
            for (int i = 1; i < d.temp.Length; ++i)
            {
                d.temp[i].root = d.qd_time;
            }
            return d;
        }

        public static void TimeUpdate()
        {
            s_time = DateTime.Now;
        }

        public void main()
        {
            //残り時間
            span = time - (s_time - startTime);
            temp[0].pos.x = x;
            temp[0].pos.y = y;
            // TotalHours is truncated to whole hours, so spans longer than a day keep counting
            // hours: 26:05:09 passes h = 26, not the Hours component 2. For example, a reported
            // 1:30:00 with s_time 10 minutes after startTime gives 1:20:00.
            updateTime((int)span.TotalHours, span.Minutes, span.Seconds);

            for (int i = 0; i < temp.Length; ++i)
            {
                temp[i].main(null);
            }
        }
        public void updateTime(int h, int m, int s)
        {
            // Once the span goes negative the remainders are negative and get clamped to 0, so an
            // expired timer shows zeros; hours wrap at 100, so 125 shows as 25.
            int dai1 = ValteRio.Math.Common.MAX(0, s % 10);
            int dai10 = ValteRio.Math.Common.MAX(0, s % 100 / 10);
            int fun1 = ValteRio.Math.Common.MAX(0, m % 10);
            int fun10 = ValteRio.Math.Common.MAX(0, m % 100 / 10);
            int jikan1 = ValteRio.Math.Common.MAX(0, h % 10);
            int jikan10 = ValteRio.Math.Common.MAX(0, h % 100 / 10);

            // The sequence index is 44 plus the digit, so 9 seconds selects 53.
            qd_time000001.anim.ChangeSeq((short)(44 + dai1));
            qd_time000010.anim.ChangeSeq((short)(44 + dai10));

            qd_time000100.anim.ChangeSeq((short)(44 + fun1));
            qd_time001000.anim.ChangeSeq((short)(44 + fun10));

            qd_time010000.anim.ChangeSeq((short)(44 + jikan1));
            qd_time100000.anim.ChangeSeq((short)(44 + jikan10));
        }

        public void draw()
        {
            for (int i = 0; i < temp.Length; ++i)
            {
                temp[i].draw();
            }
        }
    }

    //=========================================================
    //=========================================================
    //=========================================================
    //外部取得

    public class Connect
    {
        /// <summary>
        /// Both flags must be true or the request delegate returns null.
        /// </summary>
        public static bool isGet = true;
        public static bool isGuerrilla = false;
        /// <summary>
        /// Maps stage id strings to reported spans; the map is cleared and refilled on each
        /// successful non-null response.
        /// </summary>
        protected static Dictionary<string, TimeSpan> map = new Dictionary<string, TimeSpan>();

        public static Drawer getObject(string id,float x = 0,float y = 0)
        {
            TimeSpan t;
            // Unknown ids return null; every call builds a new Drawer.
            if (!map.TryGetValue(id, out t))
            {
                return null;
            }
            
            return Drawer.createObject(t,x,y);
        }

        public static bool isGuerrillaQuest() 
        {
            foreach(string s in map.Keys)
            {
                // Keys are parsed as integers; ids below 99000 count here, and 99000 and above
                // count in isGuerrillaRaidBoss.
                if (int.Parse(s) < 99000)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool isGuerrillaRaidBoss()
        {
            foreach (string s in map.Keys)
            {
                if (int.Parse(s) >= 99000)
                {
                    return true;
                }
            }

            return false;
        }

        public static string getSampleID()
        {
            if (!isGuerrilla) return null;
            if (map == null) return null;
            try
            {
                if (map.Count <= 0) return null;

                // Starts at 99999 and keeps the numerically smallest key, so keys 10020 and 99001
                // yield 10020; a key that fails to parse lands in the catch and the method returns
                // null.
                string id = "99999";
                foreach (string s in map.Keys)
                {
                    if (int.Parse(id) > int.Parse(s))
                    {
                        id = s;
                    }
                }
                return id;
            }
            catch (Exception)
            { 
            }

            return null;
        }

        public static NetworkThreadObject createConnectObject(MenuScene manager)
        {
            return new NetworkThreadObject(
            delegate
            {
                if (!isGuerrilla || !isGet)
                {
                    return null;
                }
                Debug.LogWarning("Guerrilla Connect start");

                return new get_guerrilla_state_Q()
                {
                    user_id = LocalSaveData.getUserID(),
                };
            },
                    manager.createSuccessCall(
        (GssProtocolBase r) =>
        {
            // startTime is stamped when the response arrives, before the null check, so Drawers
            // measure elapsed time from receipt.
            Drawer.startTime = DateTime.Now;
            Debug.LogWarning("Guerrilla Connect end");
            if (r == null) 
            {
                Debug.LogWarning("Guerrilla Connect end r == null");
                return;
            }
            get_guerrilla_state_R mr = (get_guerrilla_state_R)r;
            // Old entries are cleared only after a non-null response; Dictionary.Add throws if a
            // stage id appears twice.
            map.Clear();
            for (int i = 0; i < mr.num; ++i)
            {
                ValteRioDebugLogSystem.debugLog(mr.time[i]);
                Debug.LogWarning("Guerrilla : " + mr.stage_id[i]);
                map.Add(mr.stage_id[i], TimeSpan.Parse(mr.time[i]));
            }
        }),

        manager.createErrorCall(
        () =>
        {
        }),

        false, 200);
        }
    }
    //=========================================================
}
