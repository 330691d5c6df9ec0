/*
 * Bullet launched from a point on the attacker's sprite toward a target, optionally turned by an
 * angle, moving in a straight line each update. Nearby units come from a grid lookup, with the
 * target always added in front. In single mode it strikes the nearest enemy in reach and ends
 * together with its linked bullets; in all mode it passes through and strikes each enemy once.
 * Leaving the 720×960 area ends it. Hits are handed to an effect object added to the manager,
 * while misses run the miss action at once.
 */
using System;
using System.Collections.Generic;
using ValteRio;
using UnityEngine;

internal class RandomHitBulletObject : AttackObjectBase
{
	private SpriteAnimeObject m_object = new SpriteAnimeObject();

	private DamageObject m_damageObj;

	private BattleUnit m_target;

	private Vector2 normal;

	private float m_dir;

	public static int s_id = 0;

	private BattleUnit befoer;

	private bool m_all;

	private List<BattleUnit> m_skipList = new List<BattleUnit>();

	private int id;

	public static RandomHitBulletObject createObject(ObjectManager manager, BattleUnit unit, BattleUnit target, BattleAnimetionData data, SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p, float offset = 0f, bool all = false, bool two = false)
	{
		RandomHitBulletObject randomHitBulletObject = new RandomHitBulletObject
		{
			m_manager = manager
		};
		randomHitBulletObject.m_object.copy(data.m_bulletAnim);
		randomHitBulletObject.m_object.ChangeSeq(0);
		randomHitBulletObject.m_object.m_scale.Set(1f, 1f, 1f);
		randomHitBulletObject.m_object.Update();
		randomHitBulletObject.m_unit = unit;
		randomHitBulletObject.m_target = target;
		// Start point is the sprite info offset added to the unit's drawn position.
		randomHitBulletObject.m_pos.copy(info.m_posX + unit.draw_obj.m_pos.x, info.m_posY + unit.draw_obj.m_pos.y, 0f);
		// Bit 2 of the flip flags puts the bullet in the manager's first draw pass.
		randomHitBulletObject.m_first = (((info.m_flip & 2) == 2) ? true : false);
		randomHitBulletObject.m_data = data;
		randomHitBulletObject.m_damageObj = new DamageObject(randomHitBulletObject.m_unit, target, data.m_damagePar, p);
		Vector3 vector = new Vector3(target.m_pos.x - randomHitBulletObject.m_pos.x, target.m_pos.y - randomHitBulletObject.m_pos.y, 0f);
		// With two set, the aim runs from the unit's position instead of the bullet's start point.
		if (two)
		{
			vector = new Vector3(target.m_pos.x - unit.m_pos.x, target.m_pos.y - unit.m_pos.y, 0f);
		}
		// Turns the aim about the z axis by offset degrees before it is normalized.
		Matrix4x4 matrix4x = Matrix4x4.TRS(default(Vector3), Quaternion.AngleAxis(offset, new Vector3(0f, 0f, 1f)), new Vector3(1f, 1f, 1f));
		vector = matrix4x.MultiplyVector(vector);
		randomHitBulletObject.normal.Set(vector.x, vector.y);
		randomHitBulletObject.normal = randomHitBulletObject.normal.normalized;
		// Angle measured from the +y axis: a normal of (1, 0) gives -π/2.
		randomHitBulletObject.m_dir = (float)(0.0 - Math.Atan2(randomHitBulletObject.normal.x, randomHitBulletObject.normal.y));
		randomHitBulletObject.m_all = all;
		randomHitBulletObject.id = s_id;
		s_id++;
		return randomHitBulletObject;
	}

	public override void draw()
	{
		m_object.Draw();
	}

	public override void update()
	{
		if (m_end)
		{
			return;
		}
		// Bounds are checked before moving, so a bullet ends on the update after it leaves the
		// area.
		if (m_pos.x > 720f || m_pos.x < 0f || m_pos.y > 960f || m_pos.y < 0f)
		{
			m_end = true;
			return;
		}
		// Travels twice the weapon speed per update: speed 5 moves 10 units along the normal.
		m_pos.x += normal.x * m_data.param.speed * 2f;
		m_pos.y += normal.y * m_data.param.speed * 2f;
		m_object.m_pos = ValteRio.Math.Common.ValteRioToUnityVal(m_pos);
		m_object.m_dir.z = m_dir + ValteRio.Math.Common.GET_RADIAN(180f);
		m_object.Update();
		List<BattleUnit> list = BattleScene.UnitMassManager.getTargetList(m_pos.x, m_pos.y);
		if (list == null)
		{
			list = new List<BattleUnit>();
		}
		// The target may appear twice; in all mode the first hit sets befoer to it, so the second
		// copy is skipped.
		list.Insert(0, m_target);
		if (m_all)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].getArmy() == m_unit.getArmy() || list[i].m_nowHP <= 0 || list[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR || befoer == list[i])
				{
					continue;
				}
				bool flag = false;
				for (int j = 0; j < m_skipList.Count; j++)
				{
					if (m_skipList[j] == list[i])
					{
						flag = true;
						break;
					}
				}
				// Reach is 0.9 times the original target's size, whatever unit is being tested.
				if (!flag && ValteRio.Math.Vector2.lenght(new ValteRio.Math.Vector2(list[i].m_pos.x - m_pos.x, list[i].m_pos.y - m_pos.y)) <= m_target.getSize() * 0.9f)
				{
					m_skipList.Add(list[i]);
					befoer = list[i];
					// Linked objects are cast to this type, so every link must be a
					// RandomHitBulletObject.
					for (int k = 0; k < m_linkObject.Count; k++)
					{
						((RandomHitBulletObject)m_linkObject[k]).befoer = list[i];
					}
					if (isHit(list[i], 1f, m_damageObj.m_addParam))
					{
						m_manager.add(EffectObject.createObject(m_data, new ValteRio.Math.Vector2(m_pos.x, m_pos.y), list[i], new DamageObject(m_unit, list[i], m_data.m_damagePar, m_damageObj.m_addParam)));
					}
					else
					{
						new DamageObject(m_unit, list[i], m_data.m_damagePar, m_damageObj.m_addParam).attackMissAction(list[i]);
					}
				}
			}
			return;
		}
		// Single mode keeps the closest eligible unit by squared distance that is also within
		// reach.
		float num = float.MaxValue;
		BattleUnit battleUnit = null;
		for (int l = 0; l < list.Count; l++)
		{
			if (list[l].getArmy() == m_unit.getArmy() || list[l].m_nowHP <= 0 || list[l].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
			{
				continue;
			}
			float num2 = UnityEngine.Vector2.SqrMagnitude(new UnityEngine.Vector2(list[l].m_pos.x - m_pos.x, list[l].m_pos.y - m_pos.y));
			if (num2 < num && ValteRio.Math.Vector2.lenght(new ValteRio.Math.Vector2(list[l].m_pos.x - m_pos.x, list[l].m_pos.y - m_pos.y)) <= m_target.getSize() * 0.9f)
			{
				num = num2;
				battleUnit = list[l];
			}
		}
		if (battleUnit != null)
		{
			if (isHit(battleUnit, 1f, m_damageObj.m_addParam))
			{
				m_manager.add(EffectObject.createObject(m_data, new ValteRio.Math.Vector2(m_pos.x, m_pos.y), battleUnit, new DamageObject(m_unit, battleUnit, m_data.m_damagePar, m_damageObj.m_addParam)));
				// A hit or a miss ends this bullet and every linked one, so a volley resolves
				// once.
				m_end = true;
				for (int m = 0; m < m_linkObject.Count; m++)
				{
					((RandomHitBulletObject)m_linkObject[m]).m_end = true;
				}
			}
			else
			{
				m_end = true;
				new DamageObject(m_unit, battleUnit, m_data.m_damagePar, m_damageObj.m_addParam).attackMissAction(battleUnit);
				for (int n = 0; n < m_linkObject.Count; n++)
				{
					((RandomHitBulletObject)m_linkObject[n]).m_end = true;
				}
			}
		}
	}
}
