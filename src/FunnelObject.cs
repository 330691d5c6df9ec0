/// <summary>
/// Remote strike drawn over the target. After wait_time frames it plays an animation that follows
/// the target's drawn position at a random fixed rotation. Hit and miss rolls, and the damage, are
/// scaled by par. Strikes come from animCallback on animation user-data events naming attack or
/// damage, and once more when the animation ends if the damage object has not ended; a repairing or
/// dead target cancels the object.
/// </summary>
internal class FunnelObject : AttackObjectBase {

	private DamageObject m_damageObj;
	private BattleUnit m_target;
	private float m_dir;
	private float wait_time;
	private float par = 1f;//大きさ調整、狙う位置を調整する
	private SpriteAnimeObject m_object = new SpriteAnimeObject();
	public static FunnelObject createObject(
			ObjectManager manager ,
			BattleUnit unit ,BattleUnit target ,
			BattleAnimetionData data ,
			SpriteAnimetion.OSpriteInfo info ,
			float par ,
			float wait ,
			WeaponInterface.AddParam p ){
		FunnelObject retval = new FunnelObject();
		retval.m_manager = manager;
		retval.m_object.copy( data.m_bulletAnim );
		retval.m_object.ChangeSeq( 0 );
		retval.m_object.m_scale.Set( 1f ,1f ,1f );
		retval.m_object.setUserDataCallback( new SpriteAnimePlayer.userFuncCallback( retval.animCallback ) );

		retval.m_unit = unit;
		retval.m_target = target;

		retval.m_first =  ( info.m_flip & 2 ) == 2 ?
			true : false;
		retval.m_data = data;
		// par scales both the damage passed here and the factor given to isHit.
		retval.m_damageObj = new DamageObject( retval.m_unit ,target ,data.m_damagePar * par ,p ,true );
		// A random angle in degrees, kept for the whole life of the object and converted to
		// radians for the sprite.
		retval.m_dir = GameParameter.getRandum( 360 );
		retval.par = par;
		retval.wait_time = wait;
		retval.m_object.Update();

		
		retval.m_object.m_dir.z = ValteRio.Math.Common.GET_RADIAN( retval.m_dir );
		retval.m_object.m_pos = target.draw_obj.m_pos;
		retval.m_object.Update();
		return retval;
	}

	public override void draw(){
		m_object.Draw();
	}
	
	public override void update(){
		if( m_end ){
			return;
		}

		// wait_time counts down one per update, so a wait of 10 delays the start by 10 updates.
		if( wait_time > 0 ){
			wait_time--;
			return;
		}
		
		if(
			m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR ||
			m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED ){
			m_end = true;
			return;
		}

		m_object.m_dir.z = ValteRio.Math.Common.GET_RADIAN( m_dir );
		m_object.m_pos = m_target.draw_obj.m_pos;
		m_object.Update();
		
		if( m_object.isEnd() ){
			//打撃処理
			if( !m_damageObj.m_end  ){
				if( isHit( m_target ,par ,m_damageObj.m_addParam ) ){
					m_manager.add( EffectObject.createObject(m_data ,new ValteRio.Math.Vector2( m_target.draw_obj.m_pos.x  ,m_target.draw_obj.m_pos.y ) ,m_target ,m_damageObj ) );
				}
				else{
					m_damageObj.attackMissAction( m_target );
				}
			}
			m_end = true;
		}
	}
	
	private void animCallback( string str ){
		if(
			m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR ||
			m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED ){
			return;
		}

		// Each event whose name contains attack or damage is a separate roll, so one animation can
		// strike several times.
		if( str.Contains( "attack" ) || str.Contains( "damage" ) ){
			if( isHit( m_target ,par ,m_damageObj.m_addParam ) ){
				m_manager.add( EffectObject.createObject(m_data ,new ValteRio.Math.Vector2( m_target.draw_obj.m_pos.x  ,m_target.draw_obj.m_pos.y ) ,m_target ,m_damageObj ) );
			}else{
				m_damageObj.attackMissAction( m_target );
			}
			
		}
	}
	
}
