/*
 * Keyframe animation of four Vector4 channels (position, rotation, scale and color), each a list
 * of KeyState values interpolated linearly by time. The add methods mark the lists unsorted, and
 * update sorts them once and recomputes the end time m_timeMax. update then advances Time by
 * Spped, handles looping and writes the interpolated values into the m_end fields that the getters
 * read. After each step it runs the update callback, a one-shot end callback and the linked
 * object. The constructor puts a key at time 0 into every channel, so each list holds at least one
 * key until exit clears them.
 */
using ValteRio.Math;
using System.Collections.Generic;

public class ValteRioAnimetionObject
{
    public enum AnimType
    {
        Translate,
        Rotation,
        Scaling,
        Color,
        Max
    }
    /// <summary>
    /// POS, SCALE and ROT are the channel numbers taken by addAnimetion and the getters;
    /// getTransForm is the same value as POS.
    /// </summary>
    public const int POS = (int)AnimType.Translate, SCALE = (int)AnimType.Scaling, ROT = (int)AnimType.Rotation, getTransForm = POS;

    public class KeyState
    {
        public float time;
        public Vector4 m_data = new Vector4();

        public KeyState(float key, Vector4 data)
        {
            // The components are copied into the key's own vector, so later changes to the passed
            // vector do not alter the key.
            m_data.set(data.x, data.y, data.z, data.w);
            time = key;
        }
    }

    public interface ValteRioAnimObjLinkInterface
    {
        void updateAnim(ValteRioAnimetionObject obj);
    }

    public delegate void CallBack();
    public delegate void updateCallBack(ValteRioAnimetionObject anim);

    List<KeyState> m_posKeys = new List<KeyState>();
    List<KeyState> m_dirKeys = new List<KeyState>();
    List<KeyState> m_sizeKeys = new List<KeyState>();
    List<KeyState> m_colorKeys = new List<KeyState>();

    protected CallBack endCallBack;
    protected updateCallBack m_update;

    bool isSort = false;

    /// <summary>
    /// ループする場合はtrue
    /// </summary>
    public bool isLoop = false;
	/// <summary>
	/// This is the time of the latest key over all four channels; sort sets it, and it stays 0
	/// until the first sort.
	/// </summary>
	float m_timeMax = 0 ;
	
	/// <summary>
	/// These hold the current channel values; update writes them and the getters read them.
	/// </summary>
	public Vector4 m_endPos = new Vector4() ;

	public Vector4 m_endDir = new Vector4() ;
	public Vector4 m_endSize = new Vector4() ;
	public Vector4 m_endColor = new Vector4() ;

	public ValteRioAnimObjLinkInterface m_linkObject ;

    float m_time = 0;
    /// <summary>
    /// スピードは+の値でも－の値でも可能。
    /// </summary>
    public float Spped
    {
        get;
        set;
    }

    /// <summary>
    /// 0~m_timeMax (clamp)
    /// </summary>
    public float Time
    {
        get
        {
            return m_time;
        }
        set
        {
            m_time = Common.CLAMP(m_timeMax, 0, value);
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="pos">初期座標</param>
    /// <param name="dir">初期の回転情報</param>
    /// <param name="size">初期の拡縮情報</param>
    /// <param name="color">初期のカラー情報</param>
    public ValteRioAnimetionObject(Vector4 pos, Vector4 dir, Vector4 size, Vector4 color)
    {
        // With the default speed, each update call moves Time forward by one unit.
        Spped = 1.0f;
        Time = 0;
        addTransAnim(new KeyState(0.0f, pos));
        addRotationAnim(new KeyState(0.0f, dir));
        addScaleAnim(new KeyState(0.0f, size));
        addColorAnim(new KeyState(0.0f, color));

		// Until an update actually moves Time, the getters return these initial values.
		m_endPos = pos;
		m_endDir = dir;
		m_endSize = size;
		m_endColor = color;
    }

    public void setCallBack(CallBack call)
    {
        endCallBack = call;
    }

    public void setUpdateCallBack(updateCallBack call)
    {
        m_update = call;
    }

    /// <summary>
    /// オブジェクトを生成する。
    /// </summary>
    public static ValteRioAnimetionObject createObject(float[] pKey, Vector4[] pos,
        float[] dKey, Vector4[] dir,
        float[] sKey, Vector4[] size,
        float[] cKey, Vector4[] color)
    {
        //インスタンスを生成。初期状態もここで作る
        ValteRioAnimetionObject pObj = new ValteRioAnimetionObject((pos == null) ? new Vector4(0, 0, 0, 0) : pos[0],
            (dir == null) ? new Vector4(0, 0, 0, 0) : dir[0],
            (size == null) ? new Vector4(1, 1, 1, 1) : size[0],
            (color == null) ? new Vector4(0.5f, 0.5f, 0.5f, 1) : color[0]);

        //座標情報を挿入する
        if (pKey != null && pos != null)
        {
            // Element 0 of each value array is the time-0 key made by the constructor, so key
            // arrays are read from index 1 and pKey[0] is ignored. Each value array must be at
            // least as long as its key array. A null value array gives one fixed key: zeros for
            // position and rotation, ones for scale, opaque mid-gray for color.
            for (int i = 1; i < pKey.Length; i++)
            {
                pObj.addTransAnim(new KeyState(pKey[i], pos[i]));
            }
        }

        //回転情報を挿入する
        if (dKey != null && dir != null)
        {
            for (int i = 1; i < dKey.Length; i++)
            {
                pObj.addRotationAnim(new KeyState(dKey[i], dir[i]));
            }
        }

        //拡縮情報を挿入する
        if (sKey != null && size != null)
        {
            for (int i = 1; i < sKey.Length; i++)
            {
                pObj.addScaleAnim(new KeyState(sKey[i], size[i]));
            }
        }

        //カラー情報を挿入する
        if (cKey != null && color != null)
        {
            for (int i = 1; i < cKey.Length; i++)
            {
                pObj.addColorAnim(new KeyState(cKey[i], color[i]));
            }
        }

        return pObj;
    }

    public static ValteRioAnimetionObject createTransObject(float[] key, Vector4[] pos)
    {
        //インスタンスを生成。初期状態もここで作る
        ValteRioAnimetionObject pObj = new ValteRioAnimetionObject((pos == null) ? new Vector4(0, 0, 0, 0) : pos[0],
            new Vector4(0, 0, 0, 0),
            new Vector4(1, 1, 1, 1),
            new Vector4(0.5f, 0.5f, 0.5f, 1));

        //座標情報を挿入する
        if (key != null && pos != null)
        {
            // This uses the same layout as createObject: key[0] is ignored and pos[0] is the
            // time-0 key, while the other channels keep one fixed default key.
            for (int i = 1; i < key.Length; i++)
            {
                pObj.addTransAnim(new KeyState(key[i], pos[i]));
            }
        }

        return pObj;
    }



    protected Vector4 getNowState(List<KeyState> list)
    {
        // A channel with a single key is constant.
        if (list.Count <= 1)
        {
            return list[0].m_data;
        }
        Vector4 now = new Vector4();

        //0に戻った場合。
        if (Time <= 0)
        {
            now = list[0].m_data;
            return now;
        }

        //前後のキーステートを獲得する
        for (int i = 0; i < list.Count - 1; i++)
        {
            // The first key later than Time closes the segment. With keys at 0 (x = 0) and 10 (x =
            // 20) and Time 5: s = 10, t = 5, s becomes 0.5, so x = 0 + 20 * 0.5 = 10.
            if (list[i + 1].time > Time)
            {
                float s = list[i + 1].time - list[i].time;
                // Two keys at the same time make a zero-length segment, which is skipped to avoid
                // dividing by zero.
                if (s == 0)
                {
                    continue ;
                }
                float t = Time - list[i].time;
                if (t <= 0)
                {
                    //時間が足りない
                    return list[i].m_data;
                }
                s = t / s;
                //前後のキーの差分を計算
                Vector4 vector = Vector4.subtraction(list[i + 1].m_data, list[i].m_data);

                now.set(
                    list[i].m_data.x + (vector.x * s),
                    list[i].m_data.y + (vector.y * s),
                    list[i].m_data.z + (vector.z * s),
                    list[i].m_data.w + (vector.w * s)
                    );
                return now;
            }
        }

        // When Time is at or past the last key, the channel holds the last key's value.
        now = list[list.Count - 1].m_data;
        return now;
    }



    /// <summary>
    /// 時間を進めて現在の状態を更新する
    /// </summary>
    public void update()
    {
        // Sorting first puts keys added since the last update in time order and refreshes
        // m_timeMax before the loop checks below use it.
        sort();
        if (isLoop)
        {
            if (Spped < 0)
            {
                // With negative speed, a step that would reach 0 restarts from m_timeMax, as the
                // forward branch below restarts from 0.
                if ((Time + Spped) <= 0)
                {
                    Time = m_timeMax ;
                }
            }
            else
            {
                // Forward looping rewinds Time before the step when that step would reach
                // m_timeMax.
                if ((Time + Spped) >= m_timeMax)
                {
                    Time = m_time - (Time + Spped) ;
                }
            }
        }

        // Time is saved so the channels are recomputed only when the step actually moved it; once
        // Time is held at an end, the values stay as they were.
        m_buferTime = Time;
        Time = Time + Spped;

        if (m_buferTime != Time)
        {
            m_endPos = getNowState(m_posKeys);
            m_endDir = getNowState(m_dirKeys);
            m_endSize = getNowState(m_sizeKeys);
            m_endColor = getNowState(m_colorKeys);
        }

        if (m_update != null)
        {
            m_update(this);
        }

        //アニメーションが終わったら、Delegateを実行
        if (endCallBack != null)
        {
            if (isEnd())
            {
                // The end callback runs at most once: it is cleared after firing and must be set
                // again with setCallBack for a later end.
                endCallBack();
                endCallBack = null;
            }
        }

		// The linked object is told last, after the channel values and both callbacks for this
		// step.
		if(m_linkObject != null)
		{
			m_linkObject.updateAnim(this);
		}
    }

    /// <summary>
    /// This holds Time as it was before the latest step of update.
    /// </summary>
    public float m_buferTime = 0;
    public void linkUpdate()
    {
        // This pushes the current values without advancing time, and it calls the linked object
        // before the update callback, the reverse of update's order.
        if (m_linkObject != null)
        {
            m_linkObject.updateAnim(this);
        }
        if (m_update != null)
        {
            m_update(this);
        }
    }

    /// <summary>
    /// type uses the AnimType numbers; any other value, Max included, adds nothing.
    /// </summary>
    public void addAnimetion(KeyState data, int type)
    {
        switch (type)
        {
            case (int)AnimType.Translate:
                addTransAnim(data);
                break;
            case (int)AnimType.Rotation:
                addRotationAnim(data);
                break;
            case (int)AnimType.Scaling:
                addScaleAnim(data);
                break;
            case (int)AnimType.Color:
                addColorAnim(data);
                break;
            default:
                break;
        }
    }

    public void addTransAnim(KeyState data)
    {
        m_posKeys.Add(data);
        // Each add marks the lists unsorted, so the next update re-sorts them and recomputes
        // m_timeMax.
        isSort = false;
    }
    public void addRotationAnim(KeyState data)
    {
        m_dirKeys.Add(data);
        isSort = false;
    }
    public void addScaleAnim(KeyState data)
    {
        m_sizeKeys.Add(data);
        isSort = false;
    }
    public void addColorAnim(KeyState data)
    {
        m_colorKeys.Add(data);
        isSort = false;
    }

    public void exit()
    {
        // This clears every key, including the time-0 keys from the constructor.
        Time = 0;
        m_colorKeys.Clear();
        m_posKeys.Clear();
        m_dirKeys.Clear();
        m_sizeKeys.Clear();
    }

    /// <summary>
    /// ソートをかける
    /// </summary>
    public void sort()
    {
        //ソート済みの場合は、処理を飛ばす
        if (isSort == false)
        {
            m_posKeys.Sort(delegate(KeyState x, KeyState y)
            {
                if (x.time < y.time) return -1;
                if (x.time > y.time) return 1;
                return 0;
            });

            m_sizeKeys.Sort(delegate(KeyState x, KeyState y)
            {
                if (x.time < y.time) return -1;
                if (x.time > y.time) return 1;
                return 0;
            });

            m_dirKeys.Sort(delegate(KeyState x, KeyState y)
            {
                if (x.time < y.time) return -1;
                if (x.time > y.time) return 1;
                return 0;
            });

            m_colorKeys.Sort(delegate(KeyState x, KeyState y)
            {
                if (x.time < y.time) return -1;
                if (x.time > y.time) return 1;
                return 0;
            });

            // Each channel needs at least one key here. If position keys end at 30 and color keys
            // end at 45, m_timeMax is 45, and position holds its last value from 30 on.
            float trans = m_posKeys[m_posKeys.Count - 1].time;
            float size = m_sizeKeys[m_sizeKeys.Count - 1].time;
            float dir = m_dirKeys[m_dirKeys.Count - 1].time;
            float color = m_colorKeys[m_colorKeys.Count - 1].time;
            m_timeMax = Common.MAX(Common.MAX(trans, size), Common.MAX(dir, color));
            isSort = true;
        }
    }

    public bool isEnd()
    {
        if(isLoop)
        {
            return false ;
        }
        // With m_timeMax at 0, as when every key sits at time 0 or before the first sort, the
        // animation counts as ended at once.
        if (m_timeMax <= 0)
        {
            return true;
        }

        // A speed of zero is judged as forward, so the animation ends only if Time has reached
        // m_timeMax.
        if (Spped >= 0)
        {
            if (m_timeMax <= Time)
            {
                return true;
            }
        }
        else
        {
            if (Time <= 0)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// 現在の値を3次元ベクトルで返す。型はAnimTypeで判定
    /// </summary>
    public Vector3 getValteRioVector3(int type)
    {
        // Only x, y and z are copied; the color's alpha is available through getColor.
        Vector3 vec = new Vector3();
        switch (type)
        {
            case (int)AnimType.Translate:
                vec.set(m_endPos.x, m_endPos.y, m_endPos.z);
                break;
            case (int)AnimType.Scaling:
                vec.set(m_endSize.x, m_endSize.y, m_endSize.z);
                break;
            case (int)AnimType.Rotation:
                vec.set(m_endDir.x, m_endDir.y, m_endDir.z);
                break;
            case (int)AnimType.Color:
                vec.set(m_endColor.x, m_endColor.y, m_endColor.z);
                break;
            default:
                break;
        }
        return vec;
    }
    /// <summary>
    /// An unknown type gives a zero vector, the same as getValteRioVector3.
    /// </summary>
    public UnityEngine.Vector3 getUnityVector3(int type)
    {
        switch (type)
        {
            case (int)AnimType.Translate:
                return new UnityEngine.Vector3(m_endPos.x, m_endPos.y, m_endPos.z);
            case (int)AnimType.Scaling:
                return new UnityEngine.Vector3(m_endSize.x, m_endSize.y, m_endSize.z);
            case (int)AnimType.Rotation:
                return new UnityEngine.Vector3(m_endDir.x, m_endDir.y, m_endDir.z);
            case (int)AnimType.Color:
                return new UnityEngine.Vector3(m_endColor.x, m_endColor.y, m_endColor.z);
            default:
                break;
        }
        return new UnityEngine.Vector3(0,0,0);
    }
    public UnityEngine.Color getColor()
    {
        // All four components are used here, with w as the alpha.
        return new UnityEngine.Color(m_endColor.x, m_endColor.y, m_endColor.z, m_endColor.w);
    }
}
