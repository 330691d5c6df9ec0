/*
 * Battle events that share one interface of exec, draw, isEnd, getPriority and getChengeMode, and
 * each returns EVENT_STOP from getChengeMode until it ends. The reinforcement event plays an
 * animation and sound, fades a cover in, hides battle objects, moves the camera, then fades the
 * cover out. The return camera allows one instance at a time and ends early once all enemies or
 * raid bosses are destroyed. The script event runs a labelled script until the script reports it
 * is done. The static flags isEvent and one_flag carry state between instances.
 */
using UnityEngine;
using ValteRio.Math;
using ValteRio;
using static PrilaLio.GameConnectProt;

public class ReinforcementEvent : EventManager.EventObjectInterface
{
	/// <summary>
	/// Set when an instance is created and cleared only when isEnd observes mode 4.
	/// </summary>
	public static bool isEvent = false;
	public SpriteAnimeObject m_obj = new SpriteAnimeObject();
	public ScriptManager.LabelObject.CameraData m_cameraData = null;
	/// <summary>
	/// Steps: 0 animation, 1 fade in, 2 camera, 3 fade out, 4 finished.
	/// </summary>
	public int m_mode = 0;
	/// <summary>
	/// Starting at 0.5 with a step of 0.025, the fade-in takes 20 exec calls and the fade-out from
	/// 1 takes 40.
	/// </summary>
	public float m_alpha = 0.5f;
	public float m_add_alpha = 0.025f;
	public UnitManager m_unitManager = null;
	public bool m_se = false;
	public static ReinforcementEvent createObject(UnitManager managr, ScriptManager script, string srp ) {
		ReinforcementEvent obj = new ReinforcementEvent();
		obj.m_cameraData = script.getCameraInfo(srp);
		obj.m_unitManager = managr;
		obj.load();

		// Queues a camera event under the same label, built from the manager's current offset,
		// target and army.
		script.addScriptEvent(
			srp, 
			new  ScriptManager.LabelObject.CameraEvent_Add(
				managr.m_offset,
				managr.m_cameraTarget,
				managr.m_cameraArmy,
				true
				)
			);
		isEvent = true;
		return obj;
	}
	public static ReinforcementEvent createObject( UnitManager managr, float offset ) 
	{
		ReinforcementEvent obj = new ReinforcementEvent();
		obj.m_cameraData = new ScriptManager.LabelObject.CameraData();
		// A target of -1 makes mode 2 use this offset directly instead of a unit's position.
		obj.m_cameraData.target = -1;
		obj.m_cameraData.offset = offset;
		obj.m_unitManager = managr;
		obj.load();
		isEvent = true;
		return obj;
	}
	
	
	public virtual void load() {
		m_obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/zouen.bytes" );
		m_obj.ChangeSeq( 0 );
		m_obj.m_pos.Set( 0, 0, -51 );
		m_obj.m_scale.Set( 1, 1, 1 );
		m_obj.m_speed = 1;
		m_obj.Update();
	}

	//終了条件 
	public virtual bool isEnd() {
		 // Reading the end state also clears the shared flag.
		 if( m_mode == 4 ) isEvent = false;
		 return m_mode == 4;
	
	}
	
	public virtual void playSe() {
		// Mode 0 runs on every exec, so this guard keeps the sound to a single play.
		if( m_se == false ) {
			ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath( (int)GameParameter.SoundSEFix.reinforcement ), 0 );
			m_se = true;
		}
	}
		
	//動作アクティブ
	public bool isActive()
	{
		return true;
	}
	//実行部
	public void exec( ValteRioInput input ) {
		switch( m_mode ) {
			case 0:
				playSe();
				// Tracks the camera's vertical offset so the animation stays on screen while the
				// camera moves.
				m_obj.m_pos.Set( 0, ValteRioSceneManager.getCameraOffset().y, -51 );
				m_obj.Update();
				if( m_obj.isEnd() == true ) {
					m_mode ++;
				}
				break;
			
			case 1:
				m_alpha = Common.MIN( 1, m_alpha + m_add_alpha );
				if( m_alpha >= 1 ) {
					BattleScene.setObjectHide( true );
					m_mode ++;
				}
				
				break;
			
			case 2:
				//ズーム上書き 
				if( m_cameraData != null ) {
					m_unitManager.m_cameraTarget = -1; 
			
					if( m_cameraData.target > -1 ) {
						// The ID is two digits, so target 5 is looked up as "05".
						battle_base_param data = BattleScene.searchUnitToID( string.Format("{0:00}", m_cameraData.target ) );
						if( data != null ) {
							// Example: pos_y 10 gives -240 + 300 = 60, within the 0 and 480
							// bounds.
							m_unitManager.m_offset = Common.CLAMP( 480, 0, -240 + data.pos_y * 30 );
							m_unitManager.updateCameraTarget();
						}
					}
					else {
						m_unitManager.m_offset = Common.CLAMP( 480, 0, m_cameraData.offset );
						m_unitManager.updateCameraTarget();
					}
				}
				else {
					
				}
					
				
				
				// Advances even when no unit is found, in which case the camera is left unchanged.
				m_mode ++;
					break;
			case 3:
				m_alpha = Common.MAX( 0, m_alpha - m_add_alpha );
				if( m_alpha <= 0 ) {
					m_mode ++;
				}			
				break;
				
			case 4:
				break;
		}
		
	}

	//プライオリティ
	public int getPriority() 
	{
		return 3000;
	}
	
	//モードチェンジ
	public byte getChengeMode()
	{
		return !isEnd() ? EventManager.EVENT_STOP: (byte)0;
	}
	
	//2D描画部
	public void draw() {
		bool back_depth = ValteRio2DManager.getDepthEnable();
		ValteRio2DManager.setDepthEnable( false );
		// The full-screen cover uses m_alpha and follows the camera offset, with depth testing off
		// and restored afterwards.
		ValteRio2DManager.drawSprite( "", -1, -1, 802, 480 + 2, -20,
			Matrix44.createTranslate(0, ValteRioSceneManager.getCameraOffset().y, 0),
			0.0f, 0.0f, 0, m_alpha, 0, 0, 0, 0, false, false
		);
		
		if( m_obj.isEnd() == false ) m_obj.Draw();
		ValteRio2DManager.setDepthEnable( back_depth );
	
	}
	
	//UnitManager 参加ｏｒ参加させない 
	public bool isAddUnit()
	{
		return false;
	
	}
	
	public void update() {}
}

//戻りホーミングのカメラをコントロールする 
class ReturnCameraObject : CameraSetEvent {
	/// <summary>
	/// Blocks a second instance until the current one reaches mode 4.
	/// </summary>
	public static bool one_flag = false;
	public ReturnCameraObject() {
		
	}

	
	public static ReturnCameraObject createObject( 
		UnitManager managr, float h, int target,  byte army, bool wait = true, int pri = 800  )
	{
		if( one_flag ) return null;
		
		ReturnCameraObject obj = new ReturnCameraObject();
		obj.load();
		obj.m_height = h;
		obj.m_target = target;
		obj.m_unitManager = managr;
		obj.m_touch_wait = wait;
		obj.m_priorty = pri;
		obj.m_army = army;
		one_flag = true;
		return obj;
	}
	
	public override void exec( ValteRioInput input ) {
		base.exec( input );
		// Battle objects become visible again from mode 2 of the base sequence.
		if ( m_mode >= 2 ) BattleScene.setObjectHide( false );
		// １体の時は無し
		if( BattleScene.getUnitManager().isEnemyAllDestroy() || BattleScene.getUnitManager().isRaidBossAllDestroy() ) {
			// If no event then asks to add units, the objects are hidden again and mode 3 jumps
			// straight to the end.
			BattleScene.getEventManager().updateEvent(null);
			if( !BattleScene.getEventManager().isAddUnit() ) {
				if  ( m_mode >= 2 ) BattleScene.setObjectHide( true ); 
				if( m_mode == 3 ) m_mode = 4;

			}			
		}
		
		if( m_mode == 4 ) {
			one_flag = false;
		}
	}
	
}


class ScriptEventObject : EventManager.EventObjectInterface {
	public static ScriptEventObject createObject( 
	 ScriptManager script, string label, UnitManager manager, int priority )
	{
		ScriptEventObject sc = new ScriptEventObject();
		sc.m_label_name = label;
		sc.m_end = false;
		sc.m_script = script;
		sc.m_unitManager = manager;
		sc.m_priority = priority;
		return sc;
	}
	
	
	private ScriptManager m_script;
	private string m_label_name = string.Empty;
	private UnitManager m_unitManager;
	private bool m_end = false;
	private int m_priority;
	
	public bool isEnd()
	{
		return m_end;	
	}

	public bool isActive() {
		return ! m_end;
	}
	
	public void exec( ValteRioInput input ) {
		// The script returning false marks the event finished.
		if( m_script.main( m_label_name, input, m_unitManager ) == false ) {
			m_end = true;
		}
	}
	
	public int getPriority() 
	{
		return m_priority;
	}
	
	public byte getChengeMode()
	{
		return !isEnd() ? EventManager.EVENT_STOP: (byte)0;
	}
	
	public void draw() {
		// Clears depth over a 720 by 960 area, then draws shifted by the camera offset and resets
		// the offset so later drawing is unaffected.
		ValteRio2DManager.clearDepth( 0, 0, 720, 960, 100 );
		ValteRio2DManager.m_drawOffset.set( 0, ValteRioSceneManager.getCameraOffset().y, 0 );
		m_script.draw( m_label_name );
		ValteRio2DManager.sendBuffer( false );
		ValteRio2DManager.m_drawOffset.set( 0, 0, 0 );
	
	}
	
	public bool isAddUnit()
	{
		// Unlike the reinforcement event, this one reports that units may be added.
		return true;
	
	}
	
	public void update() {}
}
