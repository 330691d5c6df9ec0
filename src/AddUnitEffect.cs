/*
 * Builds an effect that plays sequence 0 of the mfx_001_a effect animation at three times its size
 * on a target unit, filling fields inherited from RepairEffectObject.
 */
using UnityEngine;
using ValteRio.Math;

/// <summary>
/// 部隊追加システムをエフェクトで再生する
/// </summary>
class AddUnitEffect : RepairEffectObject
{
    public AddUnitEffect()
    {
    }

    /// <summary>
    /// オブジェクト作成
    /// </summary>
    /// <param name="target">再生対象ユニット</param>
    /// <returns>AddUnitEffect</returns>
    public static AddUnitEffect createObject(BattleUnit target)
    {
        AddUnitEffect r = new AddUnitEffect();
        r.m_anim = new SpriteAnimeObject();
        r.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "001/mfx_001_a.bytes");
        r.m_anim.ChangeSeq(0);
        r.m_anim.m_scale.Set(3, 3, 1);
        r.m_target = target;

        return r;
    }
}
