/*
 * Shows the tutorial stage-detail screen for one stage and waits for its start button before
 * entering the tutorial battle. The constructor builds the navigator, turns off on_menu and
 * creates a detail panel marked new and not cleared. While the navigator runs, main feeds the
 * panel an empty input so taps reach only the navigator. Once the navigator ends, the finger is
 * moved once to a new spot. When the panel reports its end, the scene stack is replaced with
 * TutorialBattleScene.
 */
using ValteRio;
using ValteRio.Math;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;

class TutorialStageCheck : MenuScene.MenuSubScene {

	private TutorialStageCheck.T_QuestDetailsObject details;
	private FingerAnimObject m_finger = new FingerAnimObject( 360 , 350 , -45 );
	private TutorialNaviObject m_navi;
	private bool oneflag = true;

	public TutorialStageCheck( PrilaLio.GameConnectProt.stage_info_base_param info , stage_save_data save , MenuScene manager ) {
		// Three text entries are paired with a list of flags. m_noAlpha is set right after
		// construction.
		m_navi = new TutorialNaviObject( TutorialTextDataBase.createTutorialText(28,29,30) , new List<bool>{ false , true , false , false } , true );
		MenuScene.m_instance.on_menu = false;
		details = 	T_QuestDetailsObject.createObjectNormal( info , false , 0 , true );
		m_navi.m_noAlpha = true;
	}

  public override NetworkThreadObject[] startConnect()
	{
		NetworkThreadObject[] thread = new NetworkThreadObject[2];
		thread[0] = LocalSaveData.createGetTicketThread( MenuScene.m_instance , NetworkSetting.IS_DUMMY_CONNECT_TITLE , null , false , string.Empty );
		// Same two-request pattern as the other tutorial scenes, here with the value 11.
		thread[1] = TutorialMenuScene.createNextTutorialThread( MenuScene.m_instance , 11 , NetworkSetting.IS_DUMMY_CONNECT_TITLE );

		return thread;
	}

	public override void draw() {
		

		// The 360 by 240 background texture is drawn at scale 2, with all color channels at 0.5.
		ValteRio2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png" ,
			0f , 0f , 360.0f , 240.0f , 0f ,
			Matrix44.createScale( 2f , 2f , 1.0f )
			* Matrix44.createTranslate( 0f , 0f , 0f ) ,
			0.5f , 0.5f , 0.5f , 1.0f ,
			0f , 0f , 1f , 1f , false , false );
		details.draw(); 


		// Depth testing is switched off only around the finger draw, so the finger is drawn over
		// the details panel.
		if( m_navi.getEndCheck() == true ){
			ValteRio2DManager.setDepthEnable( false );
			m_finger.draw();
			ValteRio2DManager.setDepthEnable( true );
		}
		else{
			ValteRio2DManager.sendBuffer();
			m_navi.draw();
			ValteRioDebugLogSystem.debugLogWarning( "navi = " + m_navi.getTextNoNow()  );
			// During the navigator, the finger is also shown while text entry 1 is current, so it
			// can point at something while that text is on screen.
			if ( m_navi.getTextNoNow() == 1 ) {
				ValteRio2DManager.setDepthEnable( false );
				m_finger.draw();
				ValteRio2DManager.setDepthEnable( true );
			}
		}
	}
	
	public override void main( ValteRioInput input )
	{
		if( m_navi.getEndCheck() == false ){
			m_navi.main( input );
			// Replacing input with an empty one means neither the finger nor details see this
			// frame's taps.
			input = new ValteRioInput();
		}
		else if(oneflag == true){
			// oneflag makes sure the finger is recreated at (360, 200) only once, on the first
			// frame after the navigator ends.
			oneflag = false;
			m_finger = new FingerAnimObject( 360 , 200 , -45 );
		}
		m_finger.main();

		//ステージデーター表示スプライトを動かす
		details.main(input);
		// This check repeats every frame while isEnd stays true.
		if(details.isEnd()){
			MenuScene.m_instance.clearAddScene( new MenuScene.MenuSubScene[]{ new TutorialBattleScene( MenuScene.m_instance ) } );
		}

	}


	public override bool isDrawGuide(){
		return false;
	}

	// 各パーツ毎共通情報
	private class T_QuestDetailsObject:QuestDetailsObject{
		/// <summary>
		/// Sets up the quest from the stage info, applies LocalSaveData.m_selectForceOffset, and
		/// turns off the time and record displays before init.
		/// </summary>
		public static T_QuestDetailsObject createObjectNormal( PrilaLio.GameConnectProt.stage_info_base_param p , bool clear , int play , bool newf )
		{
			T_QuestDetailsObject ans = new T_QuestDetailsObject();
			ans.setupQuest( p , clear , play , newf , false );
			ans.setupStatus( LocalSaveData.m_selectForceOffset );
			ans.qd_time_flag = false;
			ans.qd_record_flag = false;
			ans.init();
			return ans;
		}


		public override bool isEnd()
		{
			// Ending needs two conditions. All seven animations must be finished, and none of them
			// may be in mode 0. This way, the finish of an entry pass in mode 0 does not count;
			// only a finished pass in another mode does.
			if ( qd_infoAnime.isEnd()
			&& qd_leftAnime.isEnd()
			&& qd_rightAnime.isEnd()
			&& qd_upperAnime.isEnd()
			&& qd_lowerAnime.isEnd()
			&& qd_startAnime.isEnd()
			&& qd_logoAnime.isEnd() )
			{
				if ( qd_infoAnime.mode == 0
				|| qd_leftAnime.mode  == 0
				|| qd_rightAnime.mode  == 0
				|| qd_upperAnime.mode  == 0
				|| qd_lowerAnime.mode  == 0
				|| qd_startAnime.mode  == 0
				|| qd_logoAnime.mode  == 0 )
				{
					return false;
				}
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// これより以降のアニメのセットを実行していきます。
		/// </summary>
		public override void _main( ValteRioInput input )
		{
			//先頭キャラを処理
			qd_UnitLeader.main( null );
		
			//クエスト詳細を処理
			qd_questdata.main( null );
		
			//下部敵ボタンを処理
			qd_lower.main( null );
		
			//背景エフェクト
			bg_Anime.update();
			// Each time the background animation ends, its mode flips between 0 and 1 and its end
			// flag is cleared, so it loops back and forth without stopping.
			if( bg_Anime.isEnd() )
			{
				bg_Anime.end = false;
				if( bg_Anime.mode == 1 )
				{
					bg_Anime.mode = 0;
				}
				else
				{
					bg_Anime.mode = 1;
				}
			}
			// The stage part always gets an empty input, so it never reacts to taps.
			stage.main( new ValteRioInput() );

			//時間表示
			if( qd_time_flag )
			{
				// The time digits run only when qd_time_flag is set, and createObjectNormal clears
				// that flag.
				qd_time.main( null );
				qd_time010000.main( null );

				qd_time000100.main( null );
				qd_time001000.main( null );
				qd_timebar2.main( null );

				qd_time000001.main( null );
				qd_time000010.main( null );
				qd_timebar1.main( null );

				qd_time100000.main( null );
			}

			//ステータスを処理

			qd_status.main( null );

			//アイテムを処理
			qd_item.main( null );
		
			//開始ボタンを処理
			qd_start.main( null );
		
			//ボタン裏のエフェクトを処理
			qd_right_effect.main( null );
			qd_left_effect.main( null );

			//タクティカルセットの名前を処理
			qd_infomation.main( null );
		
			m_enDrawer.main( null );
			
			//進捗を処理
			if ( qd_record_flag ) 
			{
				// The record display is gated by qd_record_flag, which createObjectNormal also
				// clears.
				qd_record.main( null );
			}
		
			qd_group.main( null );
		
			/// robot en 数表示
			if ( qd_playnum_8 ) {	qd_playnum_010000000.main( null ); }
		
			if ( qd_en_010_flag ) {	qd_en_010.main( null ); }
		
			if ( qd_playnum_3 ) {	qd_playnum_000000100.main( null ); }
		
			if ( qd_playnum_6 ) {	qd_playnum_000100000.main( null ); }
			if ( qd_playnum_5 ) {	qd_playnum_000010000.main( null ); }

			if ( qd_playnum_9 ) {	qd_playnum_100000000.main( null ); }

			if ( qd_playnum_1 ) {	qd_playnum_000000001.main( null ); }
			if ( qd_playnum_4 ) {	qd_playnum_000001000.main( null ); }
			if ( qd_playnum_2 ) {	qd_playnum_000000010.main( null ); }
			if ( qd_playnum_7 ) {	qd_playnum_001000000.main( null ); }

			if ( qd_en_001_flag ) {	qd_en_001.main( null ); }
		
			if ( qd_water_flag )
			{
				qd_water.main( null );
			}
			if ( qd_level_left_flag ){
				qd_level_left.main( null );
			}
			if ( qd_space_flag ) {
				qd_space.main( null );
			}
			if ( qd_ground_flag ) {
				qd_gound.main( null );
			}
			if ( qd_level_right_flag ){
				qd_level_right.main( null );
			}
		
			if ( qd_en_100_flag ) {	qd_en_100.main( null ); }
		
			if ( qd_start_effect_flag )
			{
				qd_start_effect.main( null );
				// When the start effect finishes, it is reset and _returnAnimeStartFunc is called.
				// The early return then skips the leader, unit parts and start-touch check for
				// that frame.
				if ( qd_start_effect.isEnd() )
				{
					qd_start_effect_flag = false;
					qd_start_effect.reset();
					_returnAnimeStartFunc();
					return ;
				}
			}
		
			//先頭キャラを処理
			qd_leader.main( null );
		
			qd_UnitInfo.main( null );
		
			//艦隊情報スプライトを処理
			qd_UnitOp.main( null );
			//開始ボタンを押すとき
			if ( qd_start_touch.isTouchUp( input ))
			{
				// Tapping start only sets the effect flag and plays sound 4. The transition itself
				// waits for the effect to end on a later frame.
				qd_start_effect_flag = true;;
				ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ) , 0 );
				return ;
			}
			
		}
	}
}
