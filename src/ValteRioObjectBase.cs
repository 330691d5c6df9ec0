/*
 * A base component that registers itself with ValteRioObjectManager on Awake. It is updated either
 * by that manager or, when MonoUpdate is true, by Unity's own Update call.
 */
using UnityEngine;

/// <summary>
/// UnityのMonoからオブジェクトマネージャを動かす時に、
/// Awake時にオブジェクトマネージャに登録される共通部分
/// </summary>
public class ValteRioObjectBase : MonoBehaviour
{
    public bool MonoUpdate = false;

    int _priority = 0;
    public int m_priority = 0;

    public void Awake()
    {
        ValteRioObjectManager.addObejct(this);
    }

    public virtual int priority()
    {
        return 0;
    }

    /// <summary>
    /// ソートの基準が変わったかどうか
    /// </summary>
    public virtual bool sortCheck()
    {
        // This returns true once when m_priority differs from _priority, and it always sets
        // m_priority back to _priority.
        if (_priority != m_priority)
        {
            m_priority = _priority;
            return true;
        }

        m_priority = _priority;
        return false;
    }

    public virtual void update()
    {
    }

    public void Update()
    {
        if (!MonoUpdate)
        {
            return;
        }

        update();
    }
}
