/*
 * Turns the attacking unit itself into a feather projectile. The unit's sprite is swapped for a
 * flight animation, and the unit accelerates toward a fixed landing point, then decelerates past
 * it. Along the way it rolls hit or miss on each opposing unit that enters a box around it, and
 * finally plays a hit animation before its saved sprite is restored. Either factory fills the same
 * fields; the second also supplies the landing point and turns the unit toward it. update drives
 * every frame, getTargetPos fixes the landing point once and keeps the facing in step, and
 * isHitArea records each tested unit in hit_list.
 */
using System.Collections.Generic;

internal class FeatherWeaponObject : AttackObjectBase {
	//========data==============
	//最低攻撃力
	private const float attack_min = 1f;
	//加速する速度
	private const float add_speed = 1.05f;
	//減速する速度
	private const float sub_speed = 0.8f;

	//==========================
	public SpriteAnimeObject m_animetion;
	/// <summary>
	/// Built from the hit animation; it replaces the unit's sprite once deceleration ends, and its
	/// finish triggers the final cleanup in update.
	/// </summary>
	public SpriteAnimeObject m_endAnimetion;
	
	private DamageObject m_damageObj;
	private BattleUnit m_target;
	private bool anime_on = false;

	private float m_width;
	private float m_height;
	
	/// <summary>
	/// Heading from getAngleOfFire signed by getLineToPointLeftRight; it is only refreshed while
	/// accelerating, so deceleration keeps the last heading.
	/// </summary>
	private float dir;
	
	/// <summary>
	/// Set to 1 once getTargetPos has fixed next_pos, so the landing point is computed only once
	/// even if the target moves.
	/// </summary>
	private byte move_flag = 0;
	private bool m_animeEnd = false;
	private ValteRio.Math.Vector2 next_pos;
	/// <summary>
	/// Units already accepted by isHitArea; each opposing unit gets at most one hit or miss per
	/// feather.
	/// </summary>
	private List<BattleUnit> hit_list = new List<BattleUnit>();
	private int wait_count = 12;
	
	public static FeatherWeaponObject createObject(
			BattleUnit unit,
			BattleAnimetionData data,
			BattleUnit target,float width,float height,
			WeaponInterface.AddParam p ){
		// next_pos stays null here, so the first update has getTargetPos place the landing point
		// just beyond the target.
		FeatherWeaponObject retval = new FeatherWeaponObject();
		retval.m_animetion = new SpriteAnimeObject();
		retval.m_animetion.copy( data.m_bulletAnim );
		retval.m_animetion.ChangeSeq( unit.m_way );
		retval.m_animetion.m_scale.Set( 1f ,1f ,1f );
		
		retval.m_endAnimetion = new SpriteAnimeObject();
		retval.m_endAnimetion.copy( data.m_hitAnim );
		retval.m_endAnimetion.ChangeSeq( unit.m_way );
		retval.m_endAnimetion.m_scale.Set( 1f ,1f ,1f );
		
		retval.m_unit = unit;
		retval.m_target = target;
		retval.m_damageObj = new DamageObject( unit ,target ,data.m_damagePar ,p ,true );
		retval.attack_speed = data.param.speed;
		
		retval.m_height = height;
		retval.m_width = width;
		
		// The unit's current sprite is saved so both cleanup paths in update can put it back.
		retval.backup = unit.draw_obj;
		
		return retval;
	}
	
	//=============指定位置で使う版
	public static FeatherWeaponObject createObject(
			BattleUnit unit,
			BattleAnimetionData data,
			BattleUnit target,float width,float height,
			float x ,float y,
			WeaponInterface.AddParam p ){
		FeatherWeaponObject retval = new FeatherWeaponObject();
		
		
		// Facing from the unit toward (x,y): a unit at (100,100) aiming at (150,120) has a mostly
		// horizontal normal with positive x, so muki is 1; a dominant negative y gives 3.
		ValteRio.Math.Vector2 normal = ValteRio.Math.Vector2.normal( new ValteRio.Math.Vector2( x - unit.m_pos.x ,y - unit.m_pos.y ) );
		
		byte muki = 0;
		if( ValteRio.Math.Common.ABS( normal.x ) > ValteRio.Math.Common.ABS( normal.y ) ){
			muki = normal.x >= 0 ? (byte)1 : (byte)2;			
		}
		else{
			muki = normal.y >= 0 ? (byte)0 : (byte)3;
			
		}
		
		// A unit for which isNoWay is true keeps its facing, and the animations below use whatever
		// m_way ends up as.
		if( muki != unit.m_way && !unit.isNoWay() ){
			unit.m_way = muki;
			unit.chenge = true;
		}

		retval.m_animetion = new SpriteAnimeObject();
		retval.m_animetion.copy( data.m_bulletAnim );
		retval.m_animetion.ChangeSeq( unit.m_way );
		retval.m_animetion.m_scale.Set( 1f ,1f ,1f );
		
		retval.m_endAnimetion = new SpriteAnimeObject();
		retval.m_endAnimetion.copy( data.m_hitAnim );
		retval.m_endAnimetion.ChangeSeq( unit.m_way );
		retval.m_endAnimetion.m_scale.Set( 1f ,1f ,1f );
		
		retval.m_unit = unit;
		retval.m_target = target;
		retval.m_damageObj = new DamageObject( unit ,target ,data.m_damagePar ,p ,true );
		retval.attack_speed = data.param.speed;
		
		retval.m_height = height;
		retval.m_width = width;
		
		// Supplying next_pos makes getTargetPos skip its computed point and fly to (x,y).
		retval.next_pos = new ValteRio.Math.Vector2( x ,y );
		
		retval.backup = unit.draw_obj;
		return retval;
	}


	/// <summary>
	/// Nothing is drawn here because update installs the flight or hit animation as the unit's own
	/// draw_obj.
	/// </summary>
	public override void draw(){

	}
	
	public override void update(){
		// Final phase: wait for the hit animation, now the unit's draw_obj, to finish before
		// restoring the unit.
		if( m_animeEnd ){
			if( m_unit.draw_obj.isEnd() ){
				m_end = true;
				m_unit.noMoveReset();
				m_unit.noWayReset();

				m_unit.m_drawOffset.copy( 0f ,0f );					
				m_unit.noHitCheck = false;
				m_damageObj.m_end = true;
				m_unit.draw_obj = backup;

				// Only a living player unit is put back to UNIT_STATE_NONE; other units keep their
				// state.
				if( m_unit.m_army == UnitManager.ARMY_TYPE_PLAYER && m_unit.m_nowHP > 0 ){
					m_unit.m_state = BattleUnit.BattleParameterUtil.UNIT_STATE_NONE;
				}
			}
		}
		else{
		
			// Reinstalled every frame so the unit keeps showing the flight animation.
			m_unit.draw_obj = m_animetion;

			// An ended object or a dead unit aborts the flight at once, skipping the hit
			// animation.
			if( m_end || m_unit.m_nowHP <= 0 ){
				
				m_unit.noMoveReset();
				m_unit.noWayReset();
				m_unit.m_drawOffset.copy( 0f ,0f );
				m_unit.noHitCheck = false;
				m_damageObj.m_end = true;
				m_unit.draw_obj = backup;
				m_end = true;
			}
			else{
				m_unit.noHitCheck = true;
				
				
				float speed = 0f;
				
				if( !downSpeed ){
					
					// A move under 0.1 since the last frame counts as stalled; more than 10
					// stalled frames in a row force deceleration so the flight still ends if the
					// unit stops advancing.
					if( ValteRio.Math.Vector2.lenght( m_befoer_pos - m_unit.m_pos ) < 0.1f ){
						error_count++;
					}
					else{
						error_count = 0;
					}
					m_befoer_pos.copy( m_unit.m_pos );
					
					attack_speed *= add_speed;
					// CLAMP takes the upper bound first, so attack_speed is capped at 8.
					attack_speed = ValteRio.Math.Common.CLAMP( 8f ,0f ,attack_speed );
					
					ValteRio.Math.Vector2 target_pos = getTargetPos( m_target );
					debug_pos = target_pos;

					float len = ValteRio.Math.Vector2.lenght( target_pos - m_unit.m_pos );
					
					// The step never passes the landing point; once it covers the remaining
					// distance, deceleration starts on the next frame.
					speed = ValteRio.Math.Common.MIN( len ,attack_speed );
					if( speed >= len  || error_count > 10){
						downSpeed = true;
					}
					dir = m_unit.getAngleOfFire( new ValteRio.Math.Vector3( 0f ,-1f ,0f ) ,m_unit.m_pos ,target_pos  ) * m_unit.getLineToPointLeftRight( new ValteRio.Math.Vector3( 0f ,-1f ,0f ) ,m_unit.m_pos ,target_pos );
				}
				else{
					// Decelerating keeps flying along the last dir, so the unit slides past the
					// landing point until attack_speed falls to attack_min or below.
					attack_speed *= sub_speed;
				
					speed = attack_speed;
					
					if( attack_speed <= attack_min ){
					
						m_unit.draw_obj = m_endAnimetion;
						m_animeEnd = true;
						
						return;
					}
				}
				
				// Rotates the up vector (0,-1) by dir to get the heading, then scales it by this
				// frame's step.
				ValteRio.Math.Vector3 dir_vector = new ValteRio.Math.Vector3( 0f ,-1f ,0f ) * ValteRio.Math.Matrix44.createRotationZ( dir );
				dir_vector *= speed;
				
				m_unit.m_pos.x += dir_vector.x;
				m_unit.m_pos.y += dir_vector.y;
					
				
				// Keeps the unit inside the map, with the vertical margin scaled by
				// UNIT_ELLIPSE_PARAM.
				m_unit.m_pos.x = ValteRio.Math.Common.CLAMP(  UnitManager.MAP_WIDTH_SIZE - m_unit.getSize() ,m_unit.getSize() ,m_unit.m_pos.x );
				m_unit.m_pos.y = ValteRio.Math.Common.CLAMP(  UnitManager.MAP_HEIGHT_SIZE - m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM ,m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM ,m_unit.m_pos.y );
				
				// When the right edge passes 440 and the lower edge passes 880, the unit is pushed
				// back along one axis: to the y limit if it is further past 440 than past 880,
				// otherwise to the x limit.
				if( m_unit.m_pos.x + m_unit.getSize() > 440f && m_unit.m_pos.y + m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM > 880f ){
					if( m_unit.m_pos.x - 440f  > m_unit.m_pos.y - 880f ){
						m_unit.m_pos.y = 880f - m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM;
					}
					else{
						m_unit.m_pos.x = 440f - m_unit.getSize();
					}
				}
				
				m_unit.m_move.copy( m_unit.m_pos );
				
				
				// Opponents are enemies for a player unit and players for any other army.
				List<BattleUnit> list = m_unit.m_manager.getArrys(
					m_unit.m_army == UnitManager.ARMY_TYPE_PLAYER ? UnitManager.ARMY_TYPE_ENEMY : UnitManager.ARMY_TYPE_PLAYER );
					
				for( int i = 0 ;i < list.Count ;i++ ){
					if( list[i].m_nowHP <= 0 ) continue;
					
					if( isHitArea( list[i] ) ){
					
						// m_end is set back to false after each action, so the damage object stays
						// active for later targets.
						if( isHit( list[i] ,1f ,m_damageObj.m_addParam ) ){
							m_damageObj.attackHitAction( list[i] ,0 );
							m_damageObj.m_end = false;
						}
						else{
							m_damageObj.attackMissAction( list[i] );
							m_damageObj.m_end = false;
						}
					}
				}
				
			}
		}
	}
	
	
	ValteRio.Math.Vector2 ferst_normal;
	bool downSpeed = false;
	
	ValteRio.Math.Vector2 m_befoer_pos = new ValteRio.Math.Vector2( 0f ,0f );
	//次の目標彩を求める
	private ValteRio.Math.Vector2 getTargetPos( BattleUnit u ){
		ValteRio.Math.Vector2 _pos = new ValteRio.Math.Vector2( m_unit.m_pos.x ,m_unit.m_pos.y );

		// Runs once when no point was given: the landing point lies beyond the target along the
		// approach line at touching distance, so unit (0,0), target (100,0) and sizes 10 and 8
		// give (118,0) before clamping.
		if( move_flag == 0 && next_pos == null ){
			
			
			ferst_normal = ValteRio.Math.Vector2.normal( u.m_pos - m_unit.m_pos );
			
			ValteRio.Math.Vector2 temp_normal = new ValteRio.Math.Vector2( ferst_normal.x ,ferst_normal.y );
			float lenght = u.getSize() + m_unit.getSize();
			temp_normal.x *= lenght;
			temp_normal.y *= lenght;
			_pos.copy( u.m_pos.x ,u.m_pos.y );
			_pos.x += temp_normal.x;
			_pos.y += temp_normal.y;
			// Same map clamp and 440/880 push-out as update, so the point agrees with the
			// positions update allows.
			_pos.x = ValteRio.Math.Common.CLAMP(  UnitManager.MAP_WIDTH_SIZE - m_unit.getSize() ,m_unit.getSize() ,_pos.x );
			_pos.y = ValteRio.Math.Common.CLAMP(  UnitManager.MAP_HEIGHT_SIZE - m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM ,m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM ,_pos.y );
				
			if( _pos.x + m_unit.getSize() > 440f && _pos.y + m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM > 880f ){
				if( _pos.x - 440f  > _pos.y - 880f ){
					_pos.y = 880f - m_unit.getSize() * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM;
				}
				else{
					_pos.x = 440f - m_unit.getSize();
				}
			}
			
			next_pos = new ValteRio.Math.Vector2( _pos );
			move_flag = 1;
		}
		
		// Facing is recomputed on every call from the current position to next_pos; unlike the
		// second factory this ignores isNoWay and also switches both animations' sequences.
		ValteRio.Math.Vector2 _normal = ValteRio.Math.Vector2.normal( new ValteRio.Math.Vector2( next_pos.x - m_unit.m_pos.x ,next_pos.y - m_unit.m_pos.y ) );
		
		byte muki = 0;
		if( ValteRio.Math.Common.ABS( _normal.x ) > ValteRio.Math.Common.ABS( _normal.y ) ){
			muki = _normal.x >= 0 ? (byte)1 : (byte)2;			
		}
		else{
			muki = _normal.y >= 0 ? (byte)0 : (byte)3;
			
		}
		
		if( muki != m_unit.m_way ){
			m_unit.m_way = muki;
			m_unit.chenge = true;
			m_animetion.ChangeSeq( m_unit.m_way );
			m_endAnimetion.ChangeSeq( m_unit.m_way );
		}
		
		// The stored next_pos is returned, so every call yields the same landing point.
		return next_pos;
	}
	
	
	private int error_count = 0;
	
	private ValteRio.Math.Vector2 debug_pos;
	private void attack_animetion(){

	}


	private SpriteAnimeObject backup;
	
	private float attack_speed = attack_min;
	
	/// <summary>
	/// Rejects units already listed and units at range m_width + m_height or more. Otherwise the
	/// offset from the unit's draw_obj is rotated 90 degrees when m_way is 1 or 2 and must satisfy
	/// |x| &lt;= m_width + unit size and |y| &lt;= m_width / 2; m_width 40 and size 10 give limits
	/// of 50 and 20.
	/// </summary>
	public bool isHitArea( BattleUnit u ){
		for( int i = 0 ;i < hit_list.Count ;i++ ){
			if( hit_list[i] == u ){
				return false;
			}
		}
		
		//範囲の外かどうか判定
		if( BattleMath.getUnitToUnitRange(  m_unit ,u ) >= m_width + m_height ){
			return false;
		}
		
		
		float aaa= 0f;
		
		if (m_unit.m_way == 0){
		
		}
		else if( m_unit.m_way == 1 ){
			aaa = 90f;
		}
		else if( m_unit.m_way == 2 ){
			aaa = 90f;
		}
		else if( m_unit.m_way == 3 ){
			
		}

		ValteRio.Math.Vector3 target_vect = new ValteRio.Math.Vector3(
				u.m_pos.x - m_unit.draw_obj.m_pos.x ,
				u.m_pos.y - m_unit.draw_obj.m_pos.y ,
				0f
			);

		target_vect *= ValteRio.Math.Matrix44.createRotationZDeg( aaa );

		//当たり範囲の補正
		float offset = 0f;
		float _high_lenght = m_width + offset + m_unit.getSize();//範囲の幅
		float _width_lenght = (m_width + offset * BattleUnit.BattleParameterUtil.UNIT_ELLIPSE_PARAM) * 0.5f;//範囲の縦の幅
	
		
		//真ん中に合わせる
		float __x = ValteRio.Math.Common.ABS( target_vect.x );
		float __y = ValteRio.Math.Common.ABS( target_vect.y );
		if( __x > _high_lenght ){
			return false;
		}
		
		if( __y > _width_lenght ){
			return false;
		}

		// A unit is recorded only once it is inside the box, so one that is in range but outside
		// it can be tested again on later frames.
		hit_list.Add( u );
		return true;

	}

}
