/*
 * Applies one attack to several targets at once, triggered by an event from the fire animation.
 * createObject keeps the targets and builds one DamageObject per target in the same order, each
 * given the animation data's m_damagePar share. fireAnimCallBack acts only on event strings
 * containing "attack". For each target it then either adds a hit EffectObject through the manager
 * or runs the miss action, and finally sets m_end so the object finishes after one volley.
 */
using System;
using System.Collections.Generic;


class WideWeaponObject : AttackObjectBase
{
    /// <summary>ダメージ関連オブジェクト</summary>
    List<DamageObject> m_damageObject;
    List<BattleUnit> m_target;

    //---------------------------------[]----------------------------------
    //
    //    機能：インスタンスを生成する
    //
    //    引数：
    //        manager：オブジェクトのマネージャー
    //        unit：攻撃元
    //        data：エフェクトデータ
    //        info：エフェクト情報
    //        target：攻撃対象
    //
    //    返値：生成したインスタンス
    //
    //    メモ：なし
    //
    //---------------------------------[]----------------------------------
    public static WideWeaponObject createObject(ObjectManager manager,
                                            BattleUnit unit,
                                            BattleAnimetionData data,
                                            SpriteAnimetion.OSpriteInfo info,
                                            WeaponInterface.AddParam p,
                                            params BattleUnit[] target)
    {
        WideWeaponObject tmp = new WideWeaponObject();
        tmp.m_manager = manager;
        tmp.m_unit = unit;
        // m_target and m_damageObject share indices, so target i is always handled with damage
        // object i.
        tmp.m_target = new List<BattleUnit>(target);
        tmp.m_data = data;
        tmp.m_damageObject = new List<DamageObject>();
        
        for (int i = 0; i < target.Length; i++)
        {
            tmp.m_damageObject.Add(new DamageObject(unit, target[i], data.m_damagePar, p ,true));
        }

        return tmp;
    }

    //---------------------------------[]----------------------------------
    //
    //    機能：アニメーションのアニメーションイベントのコールバック
    //
    //    引数：
    //        str：アニメーションイベントから来た文字列
    //
    //    返値：無し
    //
    //    メモ：なし
    //
    //---------------------------------[]----------------------------------
    public void fireAnimCallBack(String str)
    {
        ValteRioDebugLogSystem.debugLog("fireAnimCallback");
        if (str.Contains("attack"))
        {
            for (int i = 0; i < m_target.Count; i++)
            {
                // A target with 0 or less HP counts as a miss without calling isHit. When m_data
                // is null, a hit adds no effect and runs no miss action either.
                if (m_target[i].m_nowHP > 0 && isHit(m_target[i], 1, m_damageObject[i].m_addParam))
                {
                    if (m_data != null) m_manager.add(EffectObject.createObject(m_data, m_target[i].m_pos, m_target[i], m_damageObject[i]));
                }
                else
                {
                    m_damageObject[i].attackMissAction(m_target[i]);
                }
            }
            // Set only after an attack event, so any other event leaves the object running.
            m_end = true;
        }
        else
        {
        }
    }
}
