/*
 * Carries one attack from m_attack. attackHitAction computes damage with
 * BattleMath.getDamagePoint, using m_par and the length type and element in m_addParam, then
 * applies it and shows the number. It also tells BattleScene about the hit and the damage, and
 * about the break the first time the target's HP reaches zero. attackMissAction shows "MISS" and
 * reports the miss and abs. Either call sets m_end, so later calls return at once until m_end is
 * reset.
 */
using ValteRio.Math;

/// <summary>
/// ダメージの受け渡し：命中なら BattleMath.getDamagePoint のダメージを与え、ゲージ・撃破を BattleScene に伝える。
/// 一度使うと m_end が立ち、以後は何もしない（続けて使う側が m_end を戻す）
/// </summary>
public class DamageObject
{
	public delegate void HitCallBack(string str);

	public BattleUnit m_attack;
	public BattleUnit m_target;
	public float m_par;							// 威力の倍率（同時攻撃の分配など）
	public WeaponInterface.AddParam m_addParam;
	public bool m_mulitHit;						// 一つのヒット演出の中で何度も当たるか
	public bool m_end = false;
	public HitCallBack temp_hitcallBack = null;	// ヒット演出のイベントを横取りする（着弾範囲攻撃）

	public DamageObject(BattleUnit att, BattleUnit def, float par, WeaponInterface.AddParam p, bool multiHit = false)
	{
		m_attack = att;
		m_target = def;
		m_par = par;
		// A null p is replaced with a default AddParam, so reading lenType and element later needs
		// no null check.
		m_addParam = p == null ? new WeaponInterface.AddParam() : p;
		m_mulitHit = multiHit;
	}

	/// <summary>命中。hitIndex は同じ攻撃の何発目か（0が初弾）</summary>
	public void attackHitAction(BattleUnit target, int hitIndex = 0)
	{
		if (m_end || target == null)
		{
			return;
		}
		// m_end is set before the HP check, so a hit on a target already at 0 HP still uses up
		// this object.
		m_end = true;
		if (target.m_nowHP <= 0)
		{
			return;
		}

		bool critical;
		int fdr, mdr, udn, udp;
		int damage = BattleMath.getDamagePoint(m_attack, target, false, m_par, m_addParam.lenType, m_addParam.element, hitIndex,
			out critical, out fdr, out mdr, out udn, out udp);
		target.unitDamage(damage);

		target.m_damageIndex = BattleUnit.damageOffsetx.Length - 1;
		target.m_damageColor = 128;
		addText(target, damage.ToString(), critical);

		BattleScene.attackHit(m_attack, target);
		BattleScene.damege(target, m_attack);

		// The m_thisBreakUnit check reports a break only once per target, crediting the first
		// attacker that brings its HP to zero or below.
		if (target.m_nowHP <= 0 && target.m_thisBreakUnit == null)
		{
			target.m_thisBreakUnit = m_attack;
			BattleScene.breakUnit(m_attack, target);
		}
	}

	/// <summary>回避された</summary>
	public void attackMissAction(BattleUnit target)
	{
		if (m_end || target == null)
		{
			return;
		}
		m_end = true;
		addText(target, "MISS", false);
		BattleScene.attackMiss(m_attack, target);
		BattleScene.abs(target, m_attack);
	}

	static void addText(BattleUnit target, string text, bool critical)
	{
		ObjectManager manager = BattleScene.getEffectObjManager();
		if (manager != null)
		{
			// A critical hit passes 14 instead of 10, along with the critical flag.
			manager.add(new DmageDrawObject(target, text, critical ? 14 : 10, 0, critical));
		}
	}
}
