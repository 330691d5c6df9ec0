/*
 * Runs a close-range attack. The attacker's drawn position lunges toward the target, the hit
 * animation plays on the target, and when it ends the damage resolves as a hit or a miss. With
 * continuation on, a random roll can repeat the whole sequence with fresh damage until the roll
 * fails or the target dies. Ending resets the attacker's movement and draw offset.
 */
using UnityEngine;

public class TestClose : AttackObjectBase
{
	
	public SpriteAnimeObject m_animetion;
	DamageObject m_damageObj;
	BattleUnit m_target;
	
	bool anim_flag = false;
	

	/// <summary>
	/// Lunge counter from -4 to 4; the hit animation becomes visible from 0.
	/// </summary>
	int anim_frame = -4;
	bool	m_continuation;
	float	m_continuationPar = 0;
	
	
	//============================================================
	/*!
	 	@brief		生成
	 	@param[in]	unit	攻撃を仕掛けたい対象
	 	@param[in]	data 	攻撃アニメーションのデータ
	 	@param[in]	target	攻撃対象
	 	@param[in]	continuation	クリティカル的なもの、連続で攻撃をするかどうか
	 	@note		近距離攻撃を作るには、簡潔にして便利な仕様を心がけましょう。
	*/
	//============================================================
	public static TestClose createObject(BattleUnit unit, BattleAnimetionData data, BattleUnit target,
		WeaponInterface.AddParam p, bool continuation = false)
	{
		TestClose obj = new TestClose();
		obj.m_animetion = new SpriteAnimeObject();
		obj.m_animetion.copy(data.m_hitAnim) ;
		obj.m_animetion.ChangeSeq(0);
		obj.m_animetion.m_scale.Set(1, 1, 1);	
		
		obj.m_unit = unit;
		obj.m_target = target;
		
		obj.m_damageObj = new DamageObject(unit, target, data.m_damagePar, p, true);
	
		obj.m_continuation = continuation;
		// The animation data's speed serves as the percent chance of another strike.
		obj.m_continuationPar = data.param.speed;
		return obj;
	}

	
	//============================================================
	/*!
	 	@brief		BattleObject interface　描画
	*/
	//============================================================
	public override void draw()
	{
		if(anim_flag)
			m_animetion.Draw();
	}
	
	//============================================================
	/*!
	 	@brief		BattleObject interface					@n
	 				攻撃を当てるorはずしたら、データ的に死ぬ		@n
	 				第2射以降はアニメーションの終わりで判断すること	@n
					「弾」という概念を導入
	*/
	//============================================================
	public override void update()
	{
		// Once ended, each further update clears the attacker's movement locks and offset again.
		if(m_end)
		{
			m_unit.noMoveReset();
			m_unit.noWayReset();
			
			m_unit.m_drawOffset.copy(0,0);
			return;
		}
		
		if(anim_frame < 4)
		{
			ValteRio.Math.Vector2 vec = ValteRio.Math.Vector2.normal(m_target.m_pos - m_unit.m_pos);
			// Offset length is 16 minus the frame squared: -4 gives 0, -2 gives 12, 0 gives 16 and
			// 3 gives 7. The last value stays until the end resets it to zero.
			float len = (16 - anim_frame * anim_frame);
			vec *= len;

			m_unit.m_drawOffset.copy(vec.x, vec.y);
			anim_frame++;
			if(anim_frame >= 0)
			{
				anim_flag = true;
			}
			return ;
		}
		if(anim_flag)
		{
			if(m_animetion.isEnd()&& !m_end)
			{
				if(isHit(m_target,1, m_damageObj.m_addParam))
				{
					m_damageObj.attackHitAction(m_target,0);
				}
				else
				{
					m_damageObj.attackMissAction(m_target);
				}
				
				if(m_continuation && m_target.isAlive())
				{
					// Compared with GameParameter.getRandum(100), so a speed of 30 continues when
					// the roll is under 30. A restart reruns the lunge and the hit animation.
					if(GameParameter.getRandum(100) < m_continuationPar)
					{
						anim_frame = -4;
						m_animetion.ChangeSeq(0);
						m_damageObj = new DamageObject(m_unit, m_target, m_damageObj.m_par, m_damageObj.m_addParam, m_damageObj.m_mulitHit);
						return ;
					}
					else
					{
						m_unit.noMoveReset();
						m_unit.noWayReset();
			
						m_unit.m_drawOffset.copy(0,0);
						m_end = true;
					}
				}
				else
				{
					
				 	m_unit.noMoveReset();
					m_unit.noWayReset();

					m_unit.m_drawOffset.copy(0,0);
					m_end = true;
				}
			}
			m_animetion.m_pos.Set(m_target.m_pos.x, m_target.m_pos.y, -5);
			m_animetion.m_scale.Set(1,1,1);
			m_animetion.Update();
		}
	}

}
