/// <summary>
/// Melee strike. After a 12-frame wait the attacker dashes at the target with a step that grows by
/// half each frame, then lunges by draw offset. When the lunge is done, the hit animation plays at
/// the target, and hit or miss is rolled once when it finishes. update sequences the wait, dash and
/// lunge, and attack_animetion handles the lunge and the strike. Once m_end is set, update resets
/// the unit on every later frame.
/// </summary>
internal class FingerWeaponObject : AttackObjectBase {
	//========data==============
	const int attack_frame = 30;

	//加速する速度
	private const float add_speed = 1.5f;
	//========================	

	public SpriteAnimeObject m_animetion;

	private DamageObject m_damageObj;
	private BattleUnit m_target;
	bool anim_flag = false;
	private bool anime_on = false;
	
	/// <summary>
	/// Starts at -4 so the lunge offset 16 - anim_frame * anim_frame runs 0, 7, 12, 15, 16, 15, 12,
	/// 7 over eight frames, peaking at anim_frame 0.
	/// </summary>
	private int anim_frame = 0-4;
	
	private int attack_count = attack_frame;//加速モード用フレームカウント
	private float attack_speed = 1f;
	
	public static FingerWeaponObject createObject(
			BattleUnit unit,
			BattleAnimetionData data,
			BattleUnit target,
			WeaponInterface.AddParam p ){

		FingerWeaponObject retval = new FingerWeaponObject();
		retval.m_animetion = new SpriteAnimeObject();
		retval.m_animetion.copy( data.m_hitAnim );
		retval.m_animetion.ChangeSeq( 0 );
		retval.m_animetion.m_scale.Set( 1f ,1f ,1f );
		
		retval.m_unit = unit;
		retval.m_target = target;
		retval.m_damageObj = new DamageObject( unit ,target ,data.m_damagePar ,p ,true );
		
		return retval;
	}
	
	private int wait_count = 12;

	
	public override void draw(){
		if( anim_flag ){
			m_animetion.Draw();
		}
	}
	
	public override void update(){
		if( m_end ){
			m_unit.noMoveReset();
			m_unit.noWayReset();
			m_unit.m_drawOffset.copy( 0f ,0f );
			
			m_unit.clearFireAnime();
			return;
		}
		
		if( anime_on ){
			attack_animetion();			
		}
		else if( wait_count > 0 ){
			wait_count--;
		}
		else{


			float enemy_to_enemy_lenght = BattleMath.getUnitToUnitRange(  m_unit ,m_target );
			
			attack_speed *= add_speed;
			// CLAMP's upper bound is the range minus 1, so a step never closes the last unit of
			// distance; steps run 1.5, 2.25, 3.375 as attack_speed grows.
			float move_lenght = ValteRio.Math.Common.CLAMP( enemy_to_enemy_lenght - 1f ,0f ,attack_speed );
			
			ValteRio.Math.Vector2 move_vector = ValteRio.Math.Vector2.normal( m_target.m_pos - m_unit.m_pos );
			move_vector *= move_lenght;
			m_unit.m_pos += move_vector;
			m_unit.m_move.copy( m_unit.m_pos );
			
			enemy_to_enemy_lenght = BattleMath.getUnitToUnitRange(  m_unit ,m_target );
			// Within range 2 the lunge starts in this same frame.
			if( enemy_to_enemy_lenght <= 2f ){
				anime_on = true;
				attack_animetion();
			}
		}
	}

	private void attack_animetion(){
		if( anim_frame < 4 ){
			ValteRio.Math.Vector2 nnn = ValteRio.Math.Vector2.normal( m_target.m_pos - m_unit.m_pos );
			float offset = 16 - anim_frame * anim_frame;
			nnn *= offset;
			m_unit.m_drawOffset.copy( nnn.x ,nnn.y );
			
			anim_frame++;
			// anim_flag turns on once anim_frame reaches 0, so the hit animation is drawn from the
			// peak of the lunge; it is positioned and advanced only after the lunge frames.
			if( anim_frame >= 0){
				anim_flag = true;
			}
		}
		else{
			if( anim_flag ){
				// The strike waits for the hit animation's end, and the roll is skipped if the
				// attacker has died.
				if( m_animetion.isEnd() && !m_end ){
					if( m_unit.m_nowHP > 0 ){
						if( isHit( m_target ,1f ,m_damageObj.m_addParam ) ){
							m_damageObj.attackHitAction( m_target ,0 );
						}
						else{
							m_damageObj.attackMissAction( m_target );
						}
					}
					//一応設定しとく
					m_unit.noMoveReset();
					m_unit.noWayReset();
					
					m_unit.m_drawOffset.copy( 0f ,0f );
					
					m_unit.clearFireAnime();
	
					m_end = true;
				}
				m_animetion.m_pos.Set( m_target.m_pos.x ,m_target.m_pos.y ,-5f );
				m_animetion.m_scale.Set( 1f ,1f ,1f );
				
				m_animetion.Update();
			}
		}
	}

}
