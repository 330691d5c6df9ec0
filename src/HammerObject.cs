/// <summary>
/// ハンマー攻撃
/// </summary>

internal class HammerObject : AttackObjectBase {

	public SpriteAnimeObject m_animetion = new SpriteAnimeObject();
	private DamageObject m_damageObj;
	private BattleUnit m_target;
   
	/// <summary>
	/// isEnd reports this instead of m_end, so the object stays alive while the hammer flies back
	/// after m_end is set.
	/// </summary>
	bool m_allEnd = false;
	private SpriteAnimetion.OSpriteInfo m_info;
	public static HammerObject createObject(
		ObjectManager manager,
		BattleUnit unit,
		BattleAnimetionData data,
		BattleUnit target,
		SpriteAnimetion.OSpriteInfo info,
		WeaponInterface.AddParam p  ){
		HammerObject retval = new HammerObject();
		retval.m_manager = manager;
		retval.m_animetion.copy( data.m_bulletAnim );
		retval.m_animetion.ChangeSeq( 0 );
		retval.m_animetion.m_scale.Set( 1f ,1f ,1f );
		retval.m_animetion.Update();
		retval.m_unit = unit;
		retval.m_target = target;
			// Starts at the OSpriteInfo offset from the unit; the same offset from the unit's
			// current position is the return point.
			retval.m_pos.copy( info.m_posX + unit.m_pos.x ,
			info.m_posY + unit.m_pos.y ,0f );

		retval.m_first = ( info.m_flip & 2 ) == 2 ? true : false;//trueで後方
		retval.m_data = data;
		retval.m_damageObj = new DamageObject( unit ,target ,data.m_damagePar ,p ,true );
		retval.m_info = info;
		return retval;
	}
	
	public override void draw(){
		m_animetion.Draw();
	}
	public override bool isEnd(){
		return m_allEnd;
	}
	public override void update(){
		if( m_allEnd ){
			return;
		}

		// Return phase: the step is the smaller of the remaining distance and param.speed. With
		// speed 6 and 4 left, the hammer lands exactly and finishes; a distance equal to the speed
		// finishes one frame later, at distance 0.
		if( m_end ){
			ValteRio.Math.Vector2 v = ValteRio.Math.Vector2.normal( new ValteRio.Math.Vector2( m_info.m_posX + m_unit.m_pos.x ,m_info.m_posY + m_unit.m_pos.y ) - 
				new ValteRio.Math.Vector2( m_pos.x ,m_pos.y ) );
			float speed = ValteRio.Math.Vector2.lenght( new ValteRio.Math.Vector2( m_info.m_posX + m_unit.m_pos.x ,m_info.m_posY + m_unit.m_pos.y ) - 
				new ValteRio.Math.Vector2( m_pos.x ,m_pos.y ) );
			speed = ValteRio.Math.Common.MIN( speed ,m_data.param.speed );
			m_pos.x += v.x * speed;
			m_pos.y += v.y * speed;

			m_animetion.m_pos = ValteRio.Math.Common.ValteRioToUnityVal( m_pos );
			
			m_animetion.Update();
				
			if( speed < m_data.param.speed  ){
				m_unit.noMoveReset();
				m_unit.noWayReset();
				m_allEnd = true;
				// Set to -1 when the hammer is home; the flight phase holds it at 0 every frame.
				m_unit.draw_obj.m_player.m_deleteSeqIndex = -1;
			}
			return;
		}
			
		if(
			m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR ||
			m_target.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED ){
			// A repairing or dead target sends the hammer straight into the return phase without a
			// strike.
			m_end = true;
			return;
		}
		m_unit.draw_obj.m_player.m_deleteSeqIndex = 0;
		
		ValteRio.Math.Vector3 target_vector = targetVector(m_target);
		m_pos.x += (target_vector.x * m_data.param.speed);
		m_pos.y += (target_vector.y * m_data.param.speed);
		m_animetion.m_pos = ValteRio.Math.Common.ValteRioToUnityVal( m_pos );
		m_animetion.m_dir.z = getTargetDir(m_target);
		m_animetion.Update();

			//距離に応じた終わり方
		float pp = ValteRio.Math.Vector2.lenght(
			new ValteRio.Math.Vector2( m_pos.x ,m_pos.y ) -
			m_target.m_pos );
		
		// Contact is within 90% of the target's size of its position; hit or miss, this hammer and
		// every linked hammer switch to returning, and linked objects must be HammerObject.
		if( pp <= m_target.getSize() * 0.9f ){
			if( isHit( m_target ,1f ,m_damageObj.m_addParam ) ){
			//打撃処理
				m_manager.add( EffectObject.createObject(m_data ,new ValteRio.Math.Vector2( m_pos.x  ,m_pos.y ) ,m_target ,m_damageObj ) );
				m_end = true;
				for(int i = 0 ;i < m_linkObject.Count ;i++ ){
					(m_linkObject[i] as HammerObject).m_end = true;
				}
			}
			else{
				m_damageObj.attackMissAction( m_target );
				m_end  = true;
				for(int i = 0 ;i < m_linkObject.Count ;i++ ){
					(m_linkObject[i] as HammerObject).m_end = true;
				}
			}
		}
		
	}
}
