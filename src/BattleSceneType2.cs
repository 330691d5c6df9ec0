/*
 * Sets up and settles a battle against another user's force, which is passed in as a
 * ColiseumObject.UserInfo. loadFunc loads the HUD animations and links the event manager with the
 * unit manager. It then picks a random background and places the player's units from
 * MachineParameter slots 0–6 and the opponent's units from m_info, then starts the BGM and
 * refreshes sub-skills for each side. When the battle ends, nextScene builds the result with
 * createColiseumResultData and replaces this scene with a ColisenumResult. That result rolls the
 * loss of equipped option parts on player units and turns bvy and unit losses into a win code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class BattleSceneType2 : BattleScene {

	/// <summary>
	/// Opponent data from the constructor: loadFunc reads its force for the enemy units, and
	/// createColiseumResultData passes it on to the result.
	/// </summary>
	protected ColiseumObject.UserInfo	m_info;
	
	/// <summary>
	/// Only stores the opponent info; all loading happens in loadFunc.
	/// </summary>
	public BattleSceneType2( MenuScene manager, ColiseumObject.UserInfo info ) : base( manager, null ) {
		m_info	= info;
	}

	public override void					loadFunc(		) {
		BattleScene.m_clearFlag			= false;
		FriendSelect.m_useFriendID		= 0;
		// アニメ
		m_timeWindow.LoadFromFile		( GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes" );
		// The copy calls below take m_timeWindow as their source, so it has to be loaded before
		// them.
		m_timeWindow.ChangeSeq( 1 );
		m_unitIconAnim		= new SpriteAnimeObject();
		m_unitIconAnim.LoadFromFile		( GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes" );
		m_timeUpAnim.copy				( m_timeWindow );
		m_gaugeWindow.copy				( m_timeWindow );
		m_gaugeWindow.ChangeSeq( 3 );
		m_gaugeBer.copy					( m_timeWindow );
		m_gaugeBer.ChangeSeq( 2 );
		m_gaugeMax.copy					( m_timeWindow );
		m_gaugeMax.m_pos.Set( 680.0f , 440.0f , 0.0f );
		m_gaugeMax.ChangeSeq( 6 );

		m_timeNumber1.LoadFromFile(  GameResourcesRoot.MENU_PATH + "data/anim/btnum2.bytes" );
		// The three time digits sit 15 units apart, from x 520 to 550.
		m_timeNumber1.m_pos.Set( 520.0f, 462.0f, -10.0f );
		m_timeNumber1.ChangeSeq( 1 );
		m_timeNumber2.copy(  m_timeNumber1 );
		m_timeNumber2.m_pos.Set( 520.0f + 15.0f, 462.0f, -10.0f );
		m_timeNumber2.ChangeSeq( 8 );
		m_timeNumber3.copy(  m_timeNumber1 );
		m_timeNumber3.m_pos.Set( 520.0f + 15.0f + 15.0f, 462.0f, -10.0f );
		m_timeNumber3.ChangeSeq( 0 );
		// コントロールアニメ
		m_controlAnime.LoadFromFile	( GameResourcesRoot.MENU_PATH + "data/anim/control.bytes" );
		// The camera offset is read here, before setCameraOffset changes it further down.
		m_controlAnime.m_pos.Set( 15.0f, 440.0f + ValteRioSceneManager.getCameraOffset().y, -10.0f );
		m_controlAnime.ChangeSeq( 0 );
		m_controlAnime2.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/control.bytes" );
		m_controlAnime2.m_pos.Set( 15.0f, 440.0f + ValteRioSceneManager.getCameraOffset().y, -10.0f );
		m_controlAnime2.ChangeSeq( 6 );
		m_controlAnime3.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/control.bytes" );
		m_controlAnime3.m_pos.Set( 15.0f, 440.0f + ValteRioSceneManager.getCameraOffset().y, -10.0f );
		m_controlAnime3.ChangeSeq( 5 );
		// A speed of 0 holds this sequence still.
		m_controlAnime3.m_speed	= 0.0f;
		// メッシュの更新
		m_timeWindow.Update();
		m_gaugeBer.Update();
		m_gaugeMax.Update();
		m_gaugeWindow.Update();
		m_timeNumber1.Update();
		m_timeNumber2.Update();
		m_timeNumber3.Update();
		// Each digit of time picks its own sequence: for 125 the digits become 1, 2 and 5, and a
		// time of 0 gives 0 for all three.
		m_timeNumber1.ChangeSeq( (short)( ( time == 0 ) ? 0 : ( time / 100 ) ) );
		m_timeNumber2.ChangeSeq( (short)( ( time == 0 ) ? 0 : ( ( time % 100 ) / 10 ) ) );
		m_timeNumber3.ChangeSeq( (short)( ( time == 0 ) ? 0 : ( ( ( time % 100 ) % 10 ) ) ) );
				
		
		// The unit manager is initialized before it is linked to the event manager and before any
		// addUnit call.
		m_unitManager.initialize( m_objManager );
		// イベント管理の読み込み
		m_eventManager.init();
		// シーンを保持しておく
		m_unitManager.m_eventManager			= m_eventManager;
		// The link goes both ways: the unit manager holds the event manager and the event manager
		// holds the unit manager.
		m_eventManager.setUnitManager( m_unitManager );
		
		// オペレーションスクリプトの設定
		m_scriptManager							= new ScriptManager( string.Empty, false );
		
		// 勝敗表示の追加
		m_tempInformation		= BattleInformation2.createObject( "敵人全滅", "母艦被擊沉", "無");
		
		m_eventManager.setEventObject( m_tempInformation );
		
		// データの読み込み
		BattleGameParam.loadDatas( BattleGameParam.LOAD_TYPE.Gcolo );
		// 地面の設定
		m_ground					= 0;
		// 背景の設定
		string[]	normalgrounds	= new string[] { "029","015","021","003","034","002","004","017","031","014" };
		// The random value is used directly as an index into the ten background names.
		int index = GameParameter.getRandum( normalgrounds.Length );
		bg_name						= GameResourcesRoot.MAP_PATH + normalgrounds[ index ] + ".png";
		//unitレア度
		BattleMath.loadUnitRarityDataBase();
		//パッシブスキル
		BlowObject.loadDatabase( GameResourcesRoot.DATA_BASE_PATH + "raid_boss_blow.bytes"  );

		// Seven player positions: index 6 is used by the slot 6 unit added after the loop.
		Vector2[]	posDataPlay	= new Vector2[ 7 ] { new Vector2( 240.0f, 660.0f ), new Vector2( 390.0f, 660.0f ), new Vector2( 60.0f ,660.0f ), new Vector2( 570.0f, 660.0f ), new Vector2( 120.0f, 810.0f ), new Vector2( 480.0f, 810.0f ), new Vector2( 300.0f, 810.0f )  };
		// 軌道エレベーターデータ取得
		MachineParameter	wsData = MachineParameter.createObject( 6, m_forceOffset );
		// 出撃数
		unit_num = wsData.getDeployment();
		// Slots 0–5 with a unit ID of 0 or less are skipped, and a kept slot idx is added with
		// number idx + 2. Slot 6 is always added, with number 1.
		for( int idx = 0; idx < 6; idx++ ) {
			if( MachineParameter.createObject( idx, m_forceOffset ).m_unit.getID() <= 0 ) continue;
			m_unitManager.addUnit( MachineParameter.createObject( idx, m_forceOffset ), ( idx + 2 ), UnitManager.ARMY_TYPE_PLAYER, posDataPlay[ idx ].x, posDataPlay[ idx ].y, false, 0, 0 ,0 , -1, 0 );
		}
		// WSデータ
		m_unitManager.addUnit( MachineParameter.createObject( 6, m_forceOffset ), 1, UnitManager.ARMY_TYPE_PLAYER, posDataPlay[ 6 ].x, posDataPlay[ 6 ].y, false, 0, 0 ,0 , -1, 0 );
		// Enemy positions use the same layout as the player's, placed in the upper rows (y 180 and
		// 30).
		Vector2[]	posDataEnem	= new Vector2[ 7 ] { new Vector2( 360.0f, 180.0f ), new Vector2( 210.0f, 180.0f ), new Vector2( 540.0f, 180.0f ), new Vector2( 30.0f ,180.0f ), new Vector2( 450.0f, 30.0f ), new Vector2( 90.0f, 30.0f ), new Vector2( 270.0f, 30.0f )  };
		// 軌道エレベーターデータ取得・素体設定
		for( int idx = 0; idx < 6; idx++ ) {
			// An enemy slot is skipped if its ID is 0 or if the unit database lookup gives ID 0.
			// Each added slot also pushes its index as a string to timeEnemyFlag_Push.
			if( m_info.m_force.m_unit[idx] != 0 ) {
				if( DataBaseUnit.searchIDInfo( m_info.m_force.m_unit[ idx ] ).ID != 0 ) {
					m_unitManager.addUnit( MachineParameter.createObjectNormal( m_info.m_force.m_unit[ idx ], m_info.m_force.m_unit_level[ idx ] , false, 0 ,  1 ,0 ,0 ,0 ,m_info.m_force.m_op[ idx ],  GameParameter.UNIT_TYPE.NORMAL_UNIT, 0 ,0 ) , idx , UnitManager.ARMY_TYPE_ENEMY, posDataEnem[ idx ].x, posDataEnem[ idx ].y, false, 6, 0, 0 , -1, 0 );
					
					m_unitManager.timeEnemyFlag_Push(""+idx);
				}
			}
		}
		// Slot 6 is looked up in DataBaseWarShip and created with true as the third argument. Its
		// flag push at 119 runs whenever the ID is nonzero, even if the lookup gives 0.
		if( m_info.m_force.m_unit[ 6 ] != 0 ) {
			if( DataBaseWarShip.searchIDInfo( m_info.m_force.m_unit[ 6 ] ).ID != 0 ) {
				m_unitManager.addUnit( MachineParameter.createObjectNormal( m_info.m_force.m_unit[ 6 ],m_info.m_force.m_unit_level[ 6 ] , true, 0 ,  1 ,0 ,0 ,0 ,m_info.m_force.m_op[ 6 ],  GameParameter.UNIT_TYPE.NORMAL_UNIT, 0 , 0), 6, UnitManager.ARMY_TYPE_ENEMY, posDataEnem[ 6 ].x, posDataEnem[ 6 ].y, false, 6, 0 ,0 , -1, 0 );
			}
			m_unitManager.timeEnemyFlag_Push(""+6);
		}
		// The battle start event is registered only after all units have been added.
		m_eventManager.setEventObject( BattleStartEvent.createObject( EventTrigger.createObject( null, m_eventManager )) );
		// 戦闘開始時間の記録
		m_startTime						= System.DateTime.Now;
		// カメラの設定
		ValteRioSceneManager.setCameraOffset( 0.0f, 480.0f, -100.0f );
		
		// フェーズの設定
		bvy								= 0;
		// ロード画面を消す
		ValteRioSceneManager.m_loadingEnable		= false;
		// From here on the scene runs main_func as its main step.
		m_main									= new CallMain( main_func );
		
		// One unit update and animation pass runs before the speed button and skill setup.
		m_unitManager.update();
		m_unitManager.updateUnitAnimetion();
		
		
		// If building the speed button throws, the exception is logged and loading continues.
		try{
			ValteRioDebugLogSystem.debugLog("init speed");
			m_gameSpeedButton				= new ValteRioTouchButton();
			m_gameSpeedButton.Width			= 80.0f;
			m_gameSpeedButton.Height		= 60.0f;
			m_gameSpeedButton.Pos.x			= 600.0f;
			m_gameSpeedButton.Pos.y			=   0.0f;
			m_gameSpeedButton.Text			= "等倍";
			SpriteAnimeObject	speedSprite	= new SpriteAnimeObject();
			speedSprite.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
			speedSprite.ChangeSeq( 27 );
			m_gameSpeedButton.setSpriteAnime( speedSprite , 0.0f, 0.0f, false, false);
			// Both indices are 27, so the button shows the same sequence whether it is touched or
			// not.
			m_gameSpeedButton.noTouchIndex	= 27;
			m_gameSpeedButton.onTouchIndex	= 27;
		}catch( System.Exception e ) { ValteRioDebugLogSystem.debugLog( e ); }
		// BGMの再生
		ValteRioSceneManager.m_soundManager.playBGM( GameParameter.createBGMPath( 8 ) );


		// パッシブスキル
		m_unitManager.subSkillCheck();
		// サブスキル更新
		List<BattleUnit>	arrayUs = new List<BattleUnit>( m_unitManager.getArrys(UnitManager.ARMY_TYPE_PLAYER) );
		// Each side's list is filled in full before any updateSubSkill call, and each machine
		// receives every machine on its own side, itself included.
		List< MachineParameter > arrayPlayerSubSkill = new List< MachineParameter >();
		for( int idx = 0; idx < arrayUs.Count; idx++ ) arrayPlayerSubSkill.Add( arrayUs[ idx ].m_machine );
		for( int idx = 0; idx < arrayUs.Count; idx++ ) arrayUs[ idx ].m_machine.updateSubSkill( arrayPlayerSubSkill.ToArray() );
		// サブスキル更新
		List<BattleUnit>	arrayEs	= new List<BattleUnit>( m_unitManager.getArrys(UnitManager.ARMY_TYPE_ENEMY) );
		List< MachineParameter > arrayEnemSubSkill = new List< MachineParameter >();
		for( int idx = 0; idx < arrayEs.Count; idx++ ) arrayEnemSubSkill.Add( arrayEs[ idx ].m_machine );
		for( int idx = 0; idx < arrayEs.Count; idx++ ) arrayEs[ idx ].m_machine.updateSubSkill( arrayEnemSubSkill.ToArray() );

		// サブスキル更新
		checkSkillCombiActive();		
	}

	/// <summary>
	/// The result data is built inside the clearAddScene argument, after the mass manager exits and
	/// the add level is reset.
	/// </summary>
	public override void					nextScene(		) {
		BattleScene.UnitMassManager.exit( );
		m_unitManager.setAddLevel( 0 , 0 );
		m_manager.clearAddScene( new MenuScene.MenuSubScene[] {  new ColisenumResult( m_manager, createColiseumResultData() ) } );
	}
		
	public override void loadLoseAnim() {
		m_loseAnim.LoadFromFile(  GameResourcesRoot.MENU_PATH + "data/anim/youlose.bytes" );
	}
	/// <summary>
	/// Returns true without loading any animation.
	/// </summary>
	public override bool createWinAnim() {
		return true;
	}
	
	public ColisenumResult.NextParam createColiseumResultData() {
		ColisenumResult.NextParam				result	= new ColisenumResult.NextParam();
		result.m_info									= m_info;
		// ユニットの破壊
		bool				flag				= false;
		List< BattleUnit >	arrays			= m_unitManager.getArrys( UnitManager.ARMY_TYPE_PLAYER );
		for( int idx = 0; idx < arrays.Count; idx++ ) {
			BattleUnit		us = arrays[ idx ];
			if( us == null ) continue;
			// 生き残りのHPと戦闘不能状態を保管
			if( us.m_state == BattleUnit.BattleParameterUtil.UNIT_STATE_DED || us.m_nowHP <= 0 ) {
				us.m_machine.subLasting();
				flag				= true;
			}
			// Only units with an option part take the loss roll. ratio is a percentage: with ratio
			// 30, a roll below 30 loses the part.
			if( ( us.m_machine.m_part.getID() > 0 ) ) {
				byte	ratio		= us.m_machine.m_part.getDestruction();
	            if (us.m_useAbilityNum4 == -1)
	            {
	                // When m_useAbilityNum4 is -1, these three part IDs have ratio forced to 100.
	                if ((us.m_machine.m_part.getID() == 10000001) || (us.m_machine.m_part.getID() == 10000002) || (us.m_machine.m_part.getID() == 10000003))
	                {
	                    ratio = 100;
	                }
	            }
				if( GameParameter.getRandum( 100 ) < ratio ) {
					result.lost_op.Add( us.m_machine.m_part.getSeverItemID() );
					ResultObject.ResultOptionPartObject		obj
						= new ResultObject.ResultOptionPartObject( us.m_machine.m_part.getID(), false, true, false, 0 );
					// Lost entries stack downward 100 units apart: the first at y 510, the second
					// at 610.
					obj.setPos( 50.0f, ( 510 + ( 100 * result.m_lost.Count ) ) );
					result.m_lost.Add( obj );
					// 保管データが存在した場合
					GlobalDatas.m_userdata.m_ops.Remove( us.m_machine.m_part.getSaveData() );
					us.m_machine.unSetOptionPart();
				}
			}
		}
		// With bvy equal to 2, m_win is 1 if any player unit fell and 3 if none did. Any other bvy
		// gives 0.
		if( bvy == 2 ) {
            if (flag)
            {
                result.m_win = 1;
            }
			else
				result.m_win		= 3;
		}
		else
			result.m_win			= 0;
		return result;
	}
	/// <summary>
	/// Returns null, so this battle gives no continue object.
	/// </summary>
	public override BattleContinue createContinue( BattleContinue.continue_callback call ) {
		return null;
	}
}
