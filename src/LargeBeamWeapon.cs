/*
 * Fires a straight beam. At attack time it collects the target plus every living enemy that
 * isInsideTarget places within BEAM_WIDTH of the line from the shooter toward the target. It then
 * creates one WideWeaponObject per attack slot; each carries that fixed hit list and is tied to
 * its fire animation callback. The fire angle is stored for getFireDir, and fireLineDraw draws the
 * aiming line while the unit has a target.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ビーム（種別8,9,10）：撃った向きの直線上（幅 BEAM_WIDTH）の敵すべてに当てる。
/// 当たりは発射アニメの "attack" で決まる。構え中は射線を描く
/// </summary>
public class LargeBeamWeapon : WeaponInterface
{
	public const float BEAM_WIDTH = 20f;
	float m_fireDir = 0;

	public static LargeBeamWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		LargeBeamWeapon obj = new LargeBeamWeapon();
		obj.init(unit, data, p);
		return obj;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit target)
	{
		ValteRio.Math.Vector2 d = target.m_pos - m_unit.m_pos;
		// A zero offset yields 0 instead of an undefined angle. For example, d = (10, 0) gives
		// Atan2(-10, 0) = -π/2, which is negated to π/2.
		m_fireDir = (d.x == 0 && d.y == 0) ? 0 : (float)-Math.Atan2(-d.x, -d.y);
		ValteRio.Math.Vector3 normal = ValteRio.Math.Vector3.normal(new ValteRio.Math.Vector3(d.x, d.y, 0));

		List<BattleUnit> hits = new List<BattleUnit>();
		hits.Add(target);
		List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.getArmy());
		for (int i = 0; i < units.Count; i++)
		{
			if (units[i] == target || !units[i].isAlive())
			{
				continue;
			}
			// The hit list is fixed here at firing, so units that move into the line afterwards
			// are not added.
			if (m_unit.isInsideTarget(normal, m_unit.m_pos, units[i].m_pos, 0, BEAM_WIDTH, units[i].getSize()))
			{
				hits.Add(units[i]);
			}
		}

		List<BattleObject> list = new List<BattleObject>();
		for (int i = 0; i < m_data.attackNum(); i++)
		{
			// ToArray runs on every iteration, so each object receives its own array holding the
			// same hits.
			WideWeaponObject obj = WideWeaponObject.createObject(manager, m_unit, m_data, getFireInfo(i), m_addParam, hits.ToArray());
			list.Add(obj);
			m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), new SpriteAnimePlayer.userFuncCallback(obj.fireAnimCallBack), this, true, true, false);
		}
		linkObjects(ref list);
		return fireLockMask(list.Count);
	}

	/// <summary>発射アニメを回す角度（ラジアン）</summary>
	public float getFireDir()
	{
		return m_fireDir;
	}

	/// <summary>構え中の射線</summary>
	public void fireLineDraw()
	{
		BattleUnit target = m_unit.getTarget();
		if (target == null)
		{
			return;
		}
		// Half of BEAM_WIDTH is passed as the line width argument.
		ValteRio2DManager.drawLine(m_unit.m_pos.x, m_unit.m_pos.y, target.m_pos.x, target.m_pos.y, 0.5f, BEAM_WIDTH * 0.5f, 1f, 0.3f, 0.3f, 0.2f);
	}
}
