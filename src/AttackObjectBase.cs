/*
 * Serves as the base for battle attack objects, holding the attacking unit, its animation data, an
 * end flag and an optional start effect. setup() registers that effect with the object manager and
 * stores a callback. update_wait() then returns true while the effect plays, and fires the
 * callback once the effect has ended or if there was none. Subclasses override update(), draw()
 * and isEnd(); the other helpers give hit rolls, facing angles and unit vectors from m_pos toward
 * a target.
 */
using System;
using UnityEngine;
using ValteRio.Math;
using System.Collections.Generic;
using Vector2 = ValteRio.Math.Vector2;
using Vector3 = ValteRio.Math.Vector3;

public class AttackObjectBase : BattleObject
{
    public delegate void AttackCallBack();

    protected ObjectManager m_manager;

    public Vector3 m_pos = new Vector3(0, 0, 0);

    /// <summary>
    /// 攻撃中のユニット
    /// </summary>
    protected BattleUnit m_unit;

    /// <summary>
    /// 終了フラグ
    /// </summary>
    protected bool m_end = false;

    /// <summary>
    /// 会心判定
    /// </summary>
    protected bool m_critical = false;

    /// <summary>
    /// アニメーションの情報
    /// </summary>
    protected BattleAnimetionData m_data;

    /// <summary>
    /// 先手フラグ
    /// </summary>
    public bool m_first = false;

    /// <summary>
    /// 追加で表示するオブジェェクトかずかをためる
    /// </summary>
    protected List<BattleObject> m_linkObject = new List<BattleObject>();

    private bool m_attackEnd = false;

    protected AttackCallBack abe = null;

    /// <summary>
    /// 攻撃時に出るエフェクト
    /// </summary>
    public UnitEffectObject m_startAnime = null;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AttackObjectBase()
    {

    }

    #region メソッド

    /// <summary>
    /// 先手か
    /// </summary>
    /// <returns></returns>
    public bool isFirst()
    {
        return this.m_first;
    }

    /// <summary>
    /// 会心判定の値を見て判定する
    /// </summary>
    public void checkCritical()
    {

    }

    /// <summary>
    /// 描画
    /// </summary>
    public virtual void draw()
    {

    }

    /// <summary>
    /// 更新
    /// </summary>
    public virtual void update()
    {

    }

    public bool isHit(BattleUnit target, float par = 1, WeaponInterface.AddParam p = null)
    {
        // Without an AddParam, the par argument is ignored and the roll uses 1 with range type and
        // element 0; in both cases a target at 0 HP counts as a miss.
        if (p == null)
        {
            return BattleMath.isHit(m_unit, target, 1, 0, 0) && target.m_nowHP > 0;
        }
        else
        {
            return BattleMath.isHit(m_unit, target, par, p.lenType, p.element) && target.m_nowHP > 0;
        }
    }

    /// <summary>
    /// 終了しているか返す
    /// </summary>
    /// <returns></returns>
    public virtual bool isEnd()
    {
        return m_end;
    }

    public BattleUnit getUnit()
    {
        return m_unit;
    }

    /// <summary>
    /// ターゲットのほうに向くベクトル
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public float getTargetDir(BattleUnit target)
    {
        // The angle is the negated atan2 of the offset from the target to this object: a target 10
        // to the right gives atan2(-10, 0) = -π/2, returned as π/2, and the same position returns
        // 0.
        float aaa = m_pos.x - target.m_pos.x;
        float aab = m_pos.y - target.m_pos.y;

        if (aaa == 0 && aab == 0)
        {
            return 0;
        }

        return (float)-Math.Atan2(aaa, aab);
    }

    /// <summary>
    /// ターゲットのほうに向くベクトル
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public float getTargetDir(Vector2 v)
    {
        float aaa = m_pos.x - v.x;
        float aab = m_pos.y - v.y;

        if (aaa == 0 && aab == 0)
        {
            return 0;
        }

        return (float)-Math.Atan2(aaa, aab);
    }

    /// <summary>
    /// ターゲットのほうに向く方向ベクトルを求める
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public Vector3 targetVector(BattleUnit target)
    {
        return Vector3.normal(new Vector3(target.m_pos.x, target.m_pos.y, 0) - m_pos);
    }

    /// <summary>
    /// ターゲットのほうに向く方向ベクトルを求める
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public Vector3 targetVector(BattleUnit target, float offset)
    {
        Vector3 v1 = Vector3.normal(new Vector3(target.m_pos.x, target.m_pos.y, 0) - m_pos);

        // The target point is shifted by v1's swapped components times offset; from the origin
        // toward (10, 0) with offset 5, v1 is (1, 0), the point becomes (10, 5) and the result is
        // about (0.894, 0.447).
        Vector3 v2 = new Vector3(target.m_pos.x + (v1.y * offset), target.m_pos.y + (v1.x * offset), 0);
        
        return Vector3.normal(v2 - m_pos);
    }

    /// <summary>
    /// Returns null unless a subclass overrides it.
    /// </summary>
    public virtual BattleUnit getTarget()
    {
        return null;
    }

    public virtual void setLink(BattleObject obj)
    {
        this.m_linkObject.Add(obj);
    }

    /// <summary>
    /// 攻撃時に出るアニメを読み込み
    /// </summary>
    /// <param name="path">パス</param>
    /// <param name="target">出力対象ユニット</param>
    /// <param name="way">出力方向</param>
    public void loadStarteAnime(string path, BattleUnit target, short way = 0)
    {
        // With no path, no start effect is made, so update_wait() runs the callback at once.
        if(path == null)
        {
            return;
        }

        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile(path);
        // way selects the animation sequence to play.
        anim.ChangeSeq(way);
        anim.Update();

        this.m_startAnime = new UnitEffectObject(target, anim);
    }

    /// <summary>
    ///デフォルトの味方登録関数を実行する
    /// </summary>
    public void setup(ObjectManager manager, AttackCallBack callback = null)
    {
        if(m_startAnime != null)
        {
            manager.add(m_startAnime);
        }
        this.abe = callback;
    }

    public bool update_wait()
    {
        // The callback is cleared after it runs, so later calls return false without calling it
        // again.
        if(m_startAnime == null)
        {
            if (this.abe != null)
            {
                this.abe();
                this.abe = null;
            }
            return false;
        }

        if (this.m_startAnime.isEnd())
        {
            if (this.abe != null)
            {
                this.abe();
                this.abe = null;
            }
            return false;
        }
        return true;
    }
    #endregion

}
