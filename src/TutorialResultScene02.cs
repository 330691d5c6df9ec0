/*
 * Runs the tutorial's battle result screen on a fixed, locally built result instead of server
 * data. The constructor fills the result parameters with tutorial items, a win and the tutorial
 * stage info. Each frame, main first plays the result animation to its end, then an effect
 * sequence driven by m_effect_index and m_effect_end. After that the navigator text is shown, then
 * the finger hint, and tapping the next button moves to TutorialTopWindow04. draw follows the same
 * navigator state, so the finger appears only after the navigator has finished.
 */
using ValteRio;
using ValteRio.Math;
using static PrilaLio.GameConnectProt;

class TutorialResultScene02 : CompensationScene {
	private FingerAnimObject m_finger;
	private TutorialNaviObject m_navi;

	public TutorialResultScene02( MenuScene manager ) :
	base( manager, null )
	{
		// m_win is set to 1 so that main takes the win branch once the result animation has ended;
		// m_param must be assigned before the first main call reads it.
		ResultScene.NextParam newParam = new ResultScene.NextParam();
		m_finger = new FingerAnimObject( 670f, 420f, 315 );
		m_navi = new TutorialNaviObject( 5 , TutorialTextDataBase.createTutorialText(58,59) , false );


		newParam.m_presentsList = TutorialMenuScene.getTutorialResultItem();
		newParam.m_win = 1;
		newParam.m_info = TutorialMenuScene.getTutorialStageInfo();
		m_param = newParam;
	}



	public override NetworkThreadObject[] startConnect() {
		// Returns the two requests as an array in this order: a ticket fetch, then the
		// next-tutorial request with the value 14.
		NetworkThreadObject[] thread = new NetworkThreadObject[2];
		thread[0] = LocalSaveData.createGetTicketThread( m_manager , NetworkSetting.IS_DUMMY_CONNECT_TITLE , null , false , string.Empty );
		thread[1] =	TutorialMenuScene.createNextTutorialThread( m_manager , 14 , NetworkSetting.IS_DUMMY_CONNECT_TITLE );
		return thread;
	}

	public override bool isDrawGuide() {
		return false;
	}
	
	public override void main( ValteRioInput input )
	{
		// While a result animation exists it takes every frame and all input, and it is dropped
		// once it reports its end.
		if ( m_resultAnimObj != null ) {
			m_resultAnimObj.main( input );
			if ( m_resultAnimObj.isEnd() ) {
				m_resultAnimObj = null;
			}
			return;
		}

		if ( m_effect_end == false )
		{
			// A next-button tap ends all effects at once and gives the button the same halo
			// sequence used at the normal end. The return stops this frame from reaching the
			// effect steps or m_frame.main.
			if ( m_nextButton.isTouchUp( input ) ){
				this.effect_all_end();
				m_effect_end = true;
				SpriteAnimeObject m_numbu_button_anim = new SpriteAnimeObject();
				m_numbu_button_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes" );
				m_numbu_button_anim.ChangeSeq( 2 );
				m_nextButton.setSpriteAnime( m_numbu_button_anim , 0f , 0f , false , false );
				m_nextButton.noTouchIndex = 2;
				m_nextButton.onTouchIndex = 3;
				return;

			}

			if ( m_skip_push.isTouchUp( input ) )
			{
				// Skipping advances the index but clamps it to 1: 0 becomes 1, and 1 stays 1. It
				// also clears m_effect_lock so the frame-scroll step can run.
				m_effect_index++;
				if ( m_effect_index >= 1 )
				{
					m_effect_index = 1;
					if ( m_effect_lock )
					{
						m_effect_lock = false;
					}
				}
				return;
			}
		}

		if ( m_effect_end == false )
		{
			if ( m_effect_index == 0 )
			{// effectIndex == 0 結成アニメーション後処理
				if ( m_result_anim.isEnd() )
				{
					if ( m_param.m_win == 1 )
					{
						m_result_anim.m_speed = 1.0f;
						// On a win, the animation switches to sequence 52 when m_gbreak is set and
						// to 44 otherwise.
						m_result_anim.ChangeSeq( m_param.m_gbreak == true ? (short)52 : (short)44 );
					}
					m_effect_index = 1;
				}
				return;
			}
			else if ( m_effect_index == 1 )
			{// effectIndex == 1 フレームスクロール
				if ( m_effect_lock )
				{
					return;
				}
				// スコア基礎情報の移動
				if ( frame_scroll_move() )
				{
					return;
				}

				if ( specialCord_move() == false )
				{
					return;
				}

				if ( itemCord_move() == false )
				{
					return;
				}

				// Reaching this point leaves the same state as the next-button shortcut above.
				m_effect_index = 2;
				m_effect_end = true;
				this.effect_all_end();

				SpriteAnimeObject m_numbu_button_anim = new SpriteAnimeObject();
				m_numbu_button_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes" );
				m_numbu_button_anim.ChangeSeq( 2 );
				m_nextButton.setSpriteAnime( m_numbu_button_anim , 0f , 0f , false , false );
				m_nextButton.noTouchIndex = 2;
				m_nextButton.onTouchIndex = 3;
			}
		}
		else {
			// The navigator takes the input until it ends; only then are the finger and the next
			// button handled.
			if( m_navi.getEndCheck() == false ){
				m_navi.main( input );
				return;
			}

			m_finger.main();
			if( m_nextButton.isTouchUp( input ) ){
				// Replaces the scene stack with TutorialTopWindow04 and then starts BGM 2.
				m_manager.clearAddScene( new MenuScene.MenuSubScene[]{  new TutorialTopWindow04( m_manager , 0 ) } );
				ValteRioSceneManager.m_soundManager.playBGM( GameParameter.createBGMPath( 2 ) );
				return;
			}
		}

		m_frame.main( input );
	}

	public override void draw()
	{
		base.draw();
		if( m_navi.getEndCheck() == true ){
			m_finger.draw();
		}
		else{
			ValteRio2DManager.sendBuffer();
			m_navi.draw();
		}
	}

}
