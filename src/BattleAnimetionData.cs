/*
 * Holds one attack's timing and effect ids, loads its fire, bullet and hit sprite animations, and
 * steps a timeline that reports which attack positions fire on each update. Parameter is filled by
 * createCsvReader or one of the dummeyCreate methods. load must run after that, so the animations
 * exist and m_damagePar is set. update advances m_time by the given speed and gathers the frames
 * crossed in that step into m_num and m_posList, which attackNum and getAttackPos return. The
 * getNext methods look ahead from m_time without changing it, and reset clears per-loop state.
 */
using System;
using System.Collections.Generic;

public class BattleAnimetionData
{
    public class Parameter
    {
        public int id;
        public byte type;
        public float speed;
        public float range;
        public int fire_effect;
        public int bullet_effect;
        public int hit_effect;

        //複数照準用
        public List<int> frame = new List<int>();
        /// <summary>
        /// Paired with frame by index: attack_pos[i] fires when the timeline crosses frame[i].
        /// Parameter only appends to both lists and never clears them.
        /// </summary>
        public List<byte> attack_pos = new List<byte>();
        public int fire_se;
        public byte nock_back;
        /// <summary>
        /// Stays 1 unless a CSV row sets it; getDebugData reports it and scales it by speed for
        /// type 28.
        /// </summary>
        public byte hit_num = 1;
        /// <summary>
        /// エディタ用ダミー作成
        /// 150 fire:12
        /// 190 obj :18
        /// 410 hit :30
        /// 
        /// 50  fire:0
        /// 70  hit :8
        /// </summary>
        public void dummeyCreate()
        {
            //id					1
            //attack_type			8
            //speed					5
            //range					120
            //attack_effect			1044
            //hit_effect			3002

            bullet_effect = 0;
            // frame and attack_pos are appended, so calling a dummeyCreate twice, or after
            // createCsvReader, adds extra timeline entries.
            fire_effect = 1044;
            frame.Add(360);
            attack_pos.Add(1);
            hit_effect = 3002;
            id = 1;
            range = 120f;
            speed = 5;
            type = 8;
        }

        public void dummeyCreate2()
        {
            //id					1
            //attack_type			8
            //speed					5
            //range					120
            //se					se_010
            //attack_effect			0
            //hit_effect			3008

            bullet_effect = 0;
            fire_effect = 0;
            frame.Add(180);
            attack_pos.Add(1);
            hit_effect = 3008;
            id = 2;
            range = 1f;
            speed = 1;
            type = 1;
        }

        public void dummeyCreate3()
        {
            //		id					1
            //		type				2
            //		length				200
            //		speed				5
            //		fire				1001
            //		bullet				2001
            //		hit					3001

            bullet_effect = 2001;
            fire_effect = 1001;
            frame.Add(180);
            attack_pos.Add(1);
            hit_effect = 3001;
            id = 1;
            range = 200f;
            speed = 5;
            type = 2;
        }


        public void createCsvReader(CSVReader2 csv, int id)
        {
            // Both sides are cast to int for the comparison. -1 means no row matched, and every
            // field is then left unchanged.
            int index = csv.searchItemIndex("id", id, (a, b) => { return (int)a == (int)b; });
            if (index == -1) return;

            // Effect ids come through Int16 and are widened to int, so CSV effect ids are limited
            // to the Int16 range.
            bullet_effect = csv.getItem<Int16>(index, "bullet");
            fire_effect = csv.getItem<Int16>(index, "fire");
            // Times are read as floats and truncated to whole values, so 12.9 becomes 12. They are
            // appended after any entries already present.
            float[] tmpFrame = csv.getItem<float[]>(index, "time");
            for (int i = 0; i < tmpFrame.Length; i++)
            {
                frame.Add((int)tmpFrame[i]);
            }
            // Appended in the same order as time so frame[i] and attack_pos[i] stay paired; the
            // row should give both columns the same count.
            byte[] tmpPos = csv.getItem<byte[]>(index, "pos");
            for (int i = 0; i < tmpPos.Length; i++)
            {
                attack_pos.Add(tmpPos[i]);
            }
            hit_effect = csv.getItem<Int16>(index, "hit");
            this.id = csv.getItem<int>(index, "id");
            range = csv.getItem<float>(index, "length");
            speed = csv.getItem<float>(index, "speed");
            type = csv.getItem<Byte>(index, "type");
            fire_se = csv.getItem<Int16>(index, "se");
            hit_num = csv.getItem<Byte>(index, "hit_num");
            nock_back = csv.getItem<Byte>(index, "back");
        }
    }

    /// <summary>
    /// Each animation stays null when its effect id in param is 0 or less.
    /// </summary>
    public SpriteAnimeObject m_fireAnim;
    public SpriteAnimeObject m_bulletAnim;
    public SpriteAnimeObject m_hitAnim;
    public Parameter param = new Parameter();
    /// <summary>
    /// Advanced by update in the same units as the values in param.frame.
    /// </summary>
    public double m_time;
    byte m_num;
    public bool m_oneLoopEnd;
    /// <summary>
    /// Positions gathered by the last update, in frame order; getAttackPos hands out this same
    /// list.
    /// </summary>
    List<byte> m_posList = new List<byte>();
    /// <summary>
    /// 攻撃時に同時攻撃の時に攻撃数で割ってダメージを分散するために必要な数値
    /// </summary>
    public float m_damagePar = 1;

    /// <summary>
    /// Passing false clears only the loop flag and the gathered positions, so the timeline
    /// continues from where it stopped.
    /// </summary>
    public void reset(bool time)
    {
        if (time)
        {
            m_time = 0;
        }
        m_oneLoopEnd = false;
        m_posList.Clear();
    }

    string createAnimPath(int number)
    {
        // Zero-pads to four digits, so 7 gives attack/0007_a.bytes under EFFECT_PATH; ids with
        // more digits are written in full.
        return GameResourcesRoot.EFFECT_PATH + "attack/" + string.Format("{0:0000}", number) + "_a.bytes";
    }

    public void load()
    {
        if (param.fire_effect > 0)
        {
            
            m_fireAnim = new SpriteAnimeObject();
            m_fireAnim.LoadFromFile(createAnimPath(param.fire_effect));
        }
        if (param.bullet_effect > 0)
        {
            m_bulletAnim = new SpriteAnimeObject();
            m_bulletAnim.LoadFromFile(createAnimPath(param.bullet_effect));
        }

        if (param.hit_effect > 0)
        {
            m_hitAnim = new SpriteAnimeObject();
            m_hitAnim.LoadFromFile(createAnimPath(param.hit_effect));
        }

        // Counts attack moments and skips an entry only when it equals the one before it. For
        // example, frame 60,60,90 gives 2 and m_damagePar 0.5, but equal times that are not
        // adjacent count again. The loop reads attack_pos.Count entries of frame, so frame must be
        // at least that long.
        float countAttack=0;
        int index = -1;
        for( int i = 0; i != param.attack_pos.Count; i++ ){
            if(param.frame[i] == index){
                continue;
            }
            index = param.frame[i];
            countAttack += 1;
        }
        // When there are no attack positions, the divisor falls back to 1 and m_damagePar stays 1.
        m_damagePar = 1/(countAttack <=0 ? 1 : countAttack);
    }

    public void update(float speed)
    {

        // This return comes before the clear below, so attackNum and getAttackPos keep the results
        // of the last update that got past it.
        if (param.frame.Count == 0 || param.type == 0)
        {
            return;
        }

        // A single entry at 0 can never fall inside the window below, which starts above m_time.
        if (param.frame.Count == 1 && param.frame[0] == 0)
        {
            return;
        }

        m_num = 0;
        m_posList.Clear();

        // Takes every frame in the window (m_time, m_time + speed]. With m_time 25 and speed 10, a
        // frame at 30 fires but one at 25 does not. Entries sharing a time all fire in the same
        // call.
        for (int i = 0; i < param.frame.Count; i++)
        {
            if (param.frame[i] > (float)m_time && param.frame[i] <= (float)(m_time + speed))
            {
                m_num++;
                m_posList.Add(param.attack_pos[i]);
            }
        }

        m_time += speed;

        // Going past the last frame rewinds to 0 and discards the overshoot. For example, last
        // frame 60 with m_time 55 and speed 10 reaches 65, which resets m_time to 0.
        if (param.frame[param.frame.Count - 1] < m_time)
        {
            m_time = 0;
            m_oneLoopEnd = true;
        }

        // Landing exactly on the last frame marks the loop finished without rewinding; the rewind
        // then happens on the next update.
        if (param.frame[param.frame.Count - 1] <= m_time)
        {
            m_oneLoopEnd = true;
        }
    }

    public byte attackNum()
    {
        return m_num;
    }

    public List<byte> getAttackPos()
    {
        return m_posList;
    }

    public float getNextTime()
    {
        // Uses >= so a frame equal to m_time counts as next, and entries of 0 are skipped; frame
        // 0,30,60 with m_time 30 gives 30. Returns 1 when none is left.
        for (int i = 0; i < param.frame.Count; i++)
        {
            if (param.frame[i] >= m_time && param.frame[i] != 0)
            {
                return param.frame[i];
            }
        }
        return 1;
    }

    //次の同時攻撃数を取得
    public int getNextAttackNum()
    {
        int num = 0;
        for (int i = 0; i < param.frame.Count; i++)
        {
            // Finds the first frame after m_time, then counts every later entry with the same time
            // wherever it sits. Frame 30,60,60,90 with m_time 30 gives 2; past the last frame the
            // result is 0.
            if (param.frame[i] > m_time)
            {
                num++;
                for (int j = i + 1; j < param.frame.Count; j++)
                {
                    if (param.frame[j] == param.frame[i])
                    {
                        num++;
                    }
                }
                break;
            }
        }
        return num;
    }

    public float getNowTime()
    {
        return (float)m_time;
    }

    public int[] getNextPos()
    {
        List<int> pos = new List<int>();
        for (int i = 0; i < param.frame.Count; i++)
        {
            // Uses the same search as getNextAttackNum but returns the positions of those entries;
            // the array is empty when none remain.
            if (param.frame[i] > m_time)
            {
                pos.Add((int)param.attack_pos[i]);
                for (int j = i + 1; j < param.frame.Count; j++)
                {
                    if (param.frame[j] == param.frame[i])
                    {
                        pos.Add((int)param.attack_pos[j]);
                    }
                }
                break;
            }
        }

        return pos.ToArray();
    }

    /// <summary>
    /// エディタ表示用にエラーをキャッチ
    /// </summary>
    /// <param name="time"></param>
    /// <param name="num"></param>
    /// <param name="mnum"></param>
    public void getDebugData(out float time, out int num, out int mnum)
    {
        try
        {
            // An empty frame list throws here, and any failure falls back to time 3600 with both
            // counts 0.
            time = (param.frame[param.frame.Count - 1]);
            num = param.hit_num;
            // For type 28 the count becomes hit_num times speed truncated to int, while mnum keeps
            // the plain hit_num.
            if (param.type == 28)
            {
                num = num * (int)param.speed;
            } 
            mnum = param.hit_num;
        }
        catch
        {
            time = 3600;
            num = 0;
            mnum = 0;
        }
    }
}
