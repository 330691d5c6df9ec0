/*
 * A static registry that drives every registered ValteRioObjectBase from one main call, in
 * priority order. main first drops destroyed entries and asks each eligible object whether its
 * sort key changed. It re-sorts the list when needed, then calls update on each enabled, active
 * object that has MonoUpdate off. Registration and setSortFlag only set a flag, so the sort
 * happens on the next main call.
 */
using System.Collections.Generic;

class ValteRioObjectManager
{
    public static List<ValteRioObjectBase> m_list = new List<ValteRioObjectBase>();

    private static bool m_isSort = false;

    /// <summary>
    /// ソートの基準が変わった時の処理。
    /// </summary>
    public static void setSortFlag()
    {
        m_isSort = true;
    }

    /// <summary>
    /// オブジェクトの登録
    /// </summary>
    public static void addObejct(ValteRioObjectBase o)
    {
        if (o == null)
        {
            return;
        }

        m_list.Add(o);
        m_isSort = true;
    }

    /// <summary>
    /// 主処理
    /// </summary>
    public static void main(ValteRioInput input)
    {
        //ソートの基準が変わったか判定
        for (int i = 0; i < m_list.Count; ++i)
        {
            // A null (destroyed) entry is removed from the list so objects after it are still
            // checked and updated.
            if (m_list[i] == null)
            {
                m_list.RemoveAt(i);
                --i;
                continue;
            }

            //有効判定
            if (!m_list[i].enabled)
            {
                continue;
            }

            // Objects with MonoUpdate true are updated through their own Update, so they are
            // skipped here.
            if (m_list[i].MonoUpdate)
            {
                continue;
            }

            if (!m_list[i].gameObject.activeSelf)
            {
                continue;
            }

            // The loop does not stop at the first true, so every eligible object's sortCheck runs
            // and resets its m_priority.
            if (m_list[i].sortCheck())
            {
                m_isSort = true;
            }
        }

        if (m_isSort)
        {
            // The sort is ascending, so a lower priority() updates earlier. List.Sort is not
            // stable, so objects with equal priority, such as all that keep the base value 0, may
            // change order after a sort.
            m_list.Sort
                (
                    delegate(ValteRioObjectBase a, ValteRioObjectBase b)
                    {
                        if (a.priority() > b.priority())
                        {
                            return 1;
                        }
                        else if (a.priority() < b.priority())
                        {
                            return -1;
                        }
                        return 0;
                    }
                );
            m_isSort = false;
        }

        for (int i = 0; i < m_list.Count; ++i)
        {
            // The same filters as the first pass decide which objects get update.
            if (m_list[i] == null)
            {
                continue;
            }

            //有効判定
            if (!m_list[i].enabled)
            {
                continue;
            }

            if (m_list[i].MonoUpdate)
            {
                continue;
            }

            if (!m_list[i].gameObject.activeSelf)
            {
                continue;
            }

            m_list[i].update();
        }
    }
}
