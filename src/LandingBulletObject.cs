/// <summary>
/// Ranged bullet that flies from an offset of the attacker's drawn position toward the target and,
/// on contact, rolls hit or miss on the target. A hit creates an EffectObject carrying the damage
/// object. The damage object's temp_hitcallBack, set in the factory, damages every unit the
/// HitCallback returns whenever it is called with a string naming damage or attack. Linked bullets
/// end together, and a repairing or dead target ends the bullet without effect.
/// </summary>
internal class LandingBulletObject : AttackObjectBase {

	protected DamageObject m_damageObj;
	protected BattleUnit m_target;
	protected SpriteAnimeObject m_object = new SpriteAnimeObject();
	
	/// <summary>
	/// Supplies the units the hit callback acts on; it is called anew at each qualifying event.
	/// </summary>
	public delegate BattleUnit[] HitCallback();
	
	protected HitCallback m_callback;//HitCallbackが入る

	
	public static LandingBulletObject createObject(
			ObjectManager manager ,
			BattleUnit unit,BattleUnit target,
			BattleAnimetionData data ,
			SpriteAnimetion.OSpriteInfo info ,
			HitCallback callback ,
			WeaponInterface.AddParam p ){
		LandingBulletObject retval = new LandingBulletObject();
		retval.m_manager = manager;
		retval.m_object.copy( data.m_bulletAnim );
		retval.m_object.ChangeSeq( 0 );
		retval.m_object.m_scale.Set( 1f ,1f ,1f );
		retval.m_object.Update();
		retval.m_unit = unit;
		retval.m_target = target;

		retval.m_pos.copy( info.m_posX + unit.draw_obj.m_pos.x ,info.m_posY + unit.draw_obj.m_pos.y ,0f );
		retval.m_first =  ( info.m_flip & 2 ) == 2 ?
			true : false;
		retval.m_data = data;
		retval.m_damageObj = new DamageObject( retval.m_unit ,target ,data.m_damagePar ,p ,true );

		
		
		//＝＝＝＝＝遠隔攻撃は当たった瞬間周囲のダメージが入る処理
		
		retval.m_damageObj.temp_hitcallBack = delegate( string str ){
			// A repairing target or one at 0 HP makes the callback do nothing.
			if( target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR ){
				return;
			}
			if( target.m_nowHP > 0 ){
				if(  str.Contains( "damage" ) || str.Contains( "attack" ) ){
					BattleUnit[] list = callback( );
					
					ValteRioDebugLogSystem.debugLog( "call aaaaaa ; " + str +" : " + list.Length );
					
					for( int i = 0 ;i < list.Length ;i++ ){
						
						// m_end is reset before each action so every unit in the list is processed
						// by the damage object.
						retval.m_damageObj.m_end =false;
						
						// The main target was already rolled in update before the effect was
						// created, so it is hit without a second roll; other units roll isHit with
						// the attack's range type and element.
						if( target == list[i] ){
							retval.m_damageObj.attackHitAction( list[i] ,0 );
						}
						else if( BattleMath.isHit( unit ,list[i] ,1f ,p.lenType ,p.element ) ){
							retval.m_damageObj.attackHitAction( list[i] ,0 );
						}
						else{
							retval.m_damageObj.attackMissAction( list[i] );
						}
					}
				}
			}
		};
		retval.m_callback = callback;
		return retval;
	}
	
	public override void draw(){
		m_object.Draw();
	}
	
	public override void update(){
		if( m_end ){
			return;
		}

		if(
			m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR ||
			m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED ){
			m_end = true;
			return;
		}
		ValteRio.Math.Vector3 target_vector = targetVector(m_target);
		m_pos.x += (target_vector.x * m_data.param.speed);
		m_pos.y += (target_vector.y * m_data.param.speed);
		m_object.m_pos = ValteRio.Math.Common.ValteRioToUnityVal( m_pos );
		
		m_object.m_dir.z = getTargetDir(m_target);
		m_object.Update();
		
		float pp = ValteRio.Math.Vector2.lenght(
			new ValteRio.Math.Vector2( m_pos.x ,m_pos.y ) -
			m_target.m_pos );
		
		// Contact is within 90% of the target's size; a miss ends this bullet and the linked ones
		// without creating an EffectObject.
		if( pp <= m_target.getSize() * 0.9f ){
			if( isHit( m_target ,1f ,m_damageObj.m_addParam ) ){
				m_manager.add( EffectObject.createObject(m_data ,new ValteRio.Math.Vector2( m_pos.x  ,m_pos.y ) ,m_target ,m_damageObj ) );
				
				m_end = true;
				for(int i = 0 ;i < m_linkObject.Count ;i++ ){
					(m_linkObject[i] as LandingBulletObject).m_end = true;
				}
			}
		
			else{
				m_end = true;
				m_damageObj.attackMissAction( m_target );
				for(int i = 0 ;i < m_linkObject.Count ;i++ ){
					(m_linkObject[i] as LandingBulletObject).m_end = true;
				}
			}
		}
	}
}
