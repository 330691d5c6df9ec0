/*
 * Close attack that plays the attacking unit's own strike sequence and damages living enemies in
 * front of it within weapon range. update starts the sequence once and registers callback, which
 * runs hitCheck on an "attack" event; if the sequence ends before any hitCheck ran, it runs then.
 * After that, each update resets the unit's movement, facing, offset and idle sequence. Nothing is
 * drawn by this object.
 */
using ValteRio;
using ValteRio.Math;
using System.Collections.Generic;

public class RaidBossCloseObject : AttackObjectBase
{
	public SpriteAnimeObject m_animetion;

	private DamageObject m_damageObj;

	private BattleUnit m_target;

	private bool attack;

	private bool anim_flag;

	public static RaidBossCloseObject createObject(BattleUnit unit, BattleAnimetionData data, BattleUnit target, WeaponInterface.AddParam p)
	{
		RaidBossCloseObject obj = new RaidBossCloseObject();
		obj.m_animetion = new SpriteAnimeObject();
		obj.m_animetion.copy(data.m_hitAnim);
		obj.m_animetion.ChangeSeq(0);
		obj.m_animetion.m_scale.Set(1f, 1f, 1f);
		obj.m_unit = unit;
		obj.m_target = target;
		obj.m_data = data;
		obj.m_damageObj = new DamageObject(unit, target, data.m_damagePar, p);
		return obj;
	}

	public override void draw()
	{
	}

	public override void update()
	{
		if (!m_end)
		{
			if (!anim_flag)
			{
				anim_flag = true;
				// Facing 0 plays sequence 2 and any other facing plays 3; the end branch picks
				// idle 0 or 1 the same way.
				m_unit.draw_obj.ChangeSeq((short)((m_unit.m_way == 0) ? 2 : 3));
				m_unit.draw_obj.setUserDataCallback(callback);
			}
			else if (m_unit.draw_obj.isEnd())
			{
				if (!attack)
				{
					hitCheck();
				}
				m_end = true;
			}
		}
		// Runs on every update once m_end is set, not only on the frame it turns true.
		if (m_end)
		{
			m_unit.noMoveReset();
			m_unit.noWayReset();
			m_unit.m_drawOffset.copy(0f, 0f);
			m_unit.draw_obj.ChangeSeq((short)((m_unit.m_way != 0) ? 1 : 0));
			m_unit.draw_obj.setUserDataCallback(null);
		}
	}

	public void hitCheck()
	{
		List<BattleUnit> list = new List<BattleUnit>(m_unit.m_manager.getTargets(m_unit.m_army));
		Vector3 forward = new Vector3(0f, 0f, 0f);
		// Forward is +y for facing 0 and -y otherwise; units with a negative dot product lie
		// behind and are dropped.
		if (m_unit.m_way == 0)
		{
			forward.y = 1f;
		}
		else
		{
			forward.y = -1f;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].m_nowHP == 0)
			{
				list.RemoveAt(i);
				i--;
			}
			else if (list[i] == m_target)
			{
				continue;
			}
			else
			{
				Vector3 vector = new Vector3(list[i].m_pos.x - m_unit.m_pos.x, list[i].m_pos.y - m_unit.m_pos.y, 0f);
				if (Vector3.dotProduct(forward, Vector3.normal(vector)) < 0f)
				{
					list.RemoveAt(i);
					i--;
				}
				else if (BattleMath.getUnitToUnitRange(m_unit, list[i]) > m_data.param.range)
				{
					list.RemoveAt(i);
					i--;
				}
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			// Each swept unit gets its own damage object with the data's share of the damage and
			// the shared extra parameters.
			DamageObject damageObject = new DamageObject(m_unit, list[j], m_data.m_damagePar, m_damageObj.m_addParam);
			if (BattleMath.isHit(m_unit, list[j], 1f, m_damageObj.m_addParam.lenType, m_damageObj.m_addParam.element))
			{
				damageObject.attackHitAction(list[j]);
			}
			else
			{
				damageObject.attackMissAction(list[j]);
			}
		}
		// Marks that damage was applied so the end-of-sequence fallback in update does not apply
		// it again.
		attack = true;
	}

	public void callback(string str)
	{
		ValteRioDebugLogSystem.debugLog(str);
		if (str == "attack")
		{
			hitCheck();
		}
	}
}
