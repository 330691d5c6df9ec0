/*
 * Moves a round projectile in a straight line from its shooter toward the target's position at
 * launch, and applies a hit or miss to each enemy it comes within reach of. createObject fixes the
 * direction, radius and damage parameters. update moves the bullet, ends it outside the screen
 * margins, and tests nearby units each frame, remembering every unit it has touched.
 */
using UnityEngine;
using System.Collections.Generic;

class SphereBulletObject : AttackObjectBase
{
	SpriteAnimeObject m_object = new SpriteAnimeObject();
	
	
	DamageObject m_damageObj ;
	/// <summary>
	/// Units already resolved; each unit is dealt with at most once per bullet.
	/// </summary>
	List<BattleUnit> m_hits = new List<BattleUnit>();
	BattleUnit	m_target;
	BattleAnimetionData	m_attackData;
	
	ValteRio.Math.Vector2	m_vec;
	float m_r;
	
	//============================================================
	/*!
	 	@brief		コンストラクタ
	*/
	//============================================================
	public SphereBulletObject()
	{
		
	}
	
	//============================================================
	/*!
	 	@brief		生成
	*/
	//============================================================
	public static SphereBulletObject createObject(ObjectManager manager,
													BattleUnit unit, BattleUnit target, 
													BattleAnimetionData data, SpriteAnimetion.OSpriteInfo info,
													WeaponInterface.AddParam p, float r = 60)
	{
		SphereBulletObject obj = new SphereBulletObject();
		obj.m_manager = manager;
		obj.m_object.copy(data.m_bulletAnim);
		obj.m_object.ChangeSeq(0);
		obj.m_object.m_scale.Set(1,1,1);
		obj.m_object.Update();
		
		
		obj.m_unit = unit;
		obj.m_target = target;
		obj.m_pos.copy(info.m_posX + unit.draw_obj.m_pos.x,
						info.m_posY + unit.draw_obj.m_pos.y, 0);
					
		// Bit 2 of the sprite flip flags sets m_first.
		obj.m_first =  (info.m_flip & 2) == 2 ? true : false;
		
		
		obj.m_data = data;
		obj.m_damageObj = new DamageObject(obj.m_unit, target, data.m_damagePar, p, true);
		// Direction is normalised once here, so the bullet does not follow a target that moves.
		obj.m_vec = ValteRio.Math.Vector2.normal(target.m_pos - unit.m_pos);
		
		obj.m_r = r;
		return obj;
	}

	
	//============================================================
	/*!
	 	@brief		BattleObject interface　描画
	*/
	//============================================================
	public override void draw()
	{
		m_object.Draw();
	}
	
	//============================================================
	/*!
	 	@brief		BattleObject interface　更新
	*/
	//============================================================
	public override void update()
	{
		// Bounds grow with the radius: with r 60 the bullet ends past x 860 or below x -140. This
		// is the only place update sets m_end, so hits alone do not stop the bullet.
		if(m_pos.x > 800 + m_r || m_pos.x < -80 - m_r ||
			m_pos.y > 1000 + m_r || m_pos.y < -80 - m_r)
		{
			m_end = true;
			return ;
		}
		if(m_end) return ;
		m_pos.x += m_vec.x * m_data.param.speed;
		m_pos.y += m_vec.y * m_data.param.speed;
		
		m_object.m_pos = ValteRio.Math.Common.ValteRioToUnityVal(m_pos);
		m_object.Update();

		List<BattleUnit> _list = BattleScene.UnitMassManager.getTargetList(m_pos.x, m_pos.y, m_r);
		
		if(_list == null)
		{
			_list = new List<BattleUnit>();
		}
		
		// The target is always tested even if the area query missed it; if it appears twice,
		// m_hits stops the second pass.
		_list.Add(m_target);
		
		for(int i = 0; i < _list.Count;++i)
		{
			if(_list[i].getArmy() == m_unit.getArmy())
			{
				continue;
			}
			
			if(_list[i].m_nowHP <= 0 ||
				_list[i].m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR)
			{
				continue;
			}

			bool _hit = false;
			for(int j = 0; j < m_hits.Count;++j)
			{
				if(_list[i] == m_hits[j])
				{
					_hit = true;
					break;
				}
			}
			if(_hit)
			{
				continue;
			}

			//当たり判定
			if(m_r + _list[i].getSize() >
			   ValteRio.Math.Vector2.lenght(new ValteRio.Math.Vector2(m_pos.x - _list[i].m_pos.x,m_pos.y - _list[i].m_pos.y)))
			{
				// Reached when the distance between centres is less than the bullet radius plus
				// the unit size; for example, r 60 and size 20 hit within 80.
				DamageObject obj = new DamageObject(m_unit, _list[i],
													m_data.m_damagePar, m_damageObj.m_addParam, true);
				if(BattleMath.isHit(m_unit, _list[i], 1,m_damageObj.m_addParam.lenType, m_damageObj.m_addParam.element))
				{
					obj.attackHitAction(_list[i],0);

				}
				else
				{
					obj.attackMissAction(_list[i]);
				}
				// Added after a hit and after a miss alike, so neither repeats.
				m_hits.Add(_list[i]);
			}
		}
	}
}
