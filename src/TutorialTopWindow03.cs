/*
 * Shows the tutorial home menu: a navigator explains it, then the player must tap the quest button
 * to go on. init builds the menu and the main window and runs each once with an empty input before
 * the first frame. main passes input on only after the navigator has ended. The window's quest tap
 * plays an effect and then ends the window, which replaces the scene with TutorialStageSelect.
 * Both nested classes take the place of the normal versions so that only the quest button
 * responds.
 */
using ValteRio;
using ValteRio.Math;
using static PrilaLio.GameConnectProt;

class TutorialTopWindow03 : MenuScene.MenuSubScene {

	private TutorialTopWindow03.GMenu_T menu;
	private TutorialTopWindow03.GMenu_MainWindow_T window;
	private FingerAnimObject m_finger;
	private TutorialNaviObject m_navi;

	/// <summary>
	/// The constructor only turns off on_menu; all objects are created later, in init, so main and
	/// draw must not run before init.
	/// </summary>
	public TutorialTopWindow03( MenuScene manager , int unit_id ) {
		MenuScene.m_instance.on_menu = false;
	}

	public override void init()
	{
		//新規にMenu情報を作成
		menu = new TutorialTopWindow03.GMenu_T();
		
		//作成したMenuを初期化
		menu.init();
		
		//新規にMenuWindow情報を作成
		window = new TutorialTopWindow03.GMenu_MainWindow_T();
		
		//作成したMenuWindowを初期化
		window.init();
		
		//作成したMenuでアニメーションを更新
		menu.main( new ValteRioInput() );
		
		//作成したウインドウでアニメーションを更新
		window.main( new ValteRioInput() );
		
		MenuScene.m_instance.on_menu = false;

		m_finger = new FingerAnimObject( 650 , 360 , -45 );
		m_navi = new TutorialNaviObject( TutorialTextDataBase.createTutorialText(22,23,24,25) , false );
	}
	
	//メインWindow処理を実行
	public override void main( ValteRioInput input )
	{

		if( m_navi.getEndCheck() == false ){
			m_navi.main( input );
		}

		// This is checked again after navi.main, so on the frame the navigator finishes, that
		// frame's input goes on to the menu and the window.
		if( m_navi.getEndCheck() == false ){
			input = new ValteRioInput();
		}
		//メニュー処理を実行
		menu.main( input );

		//メインウインドウ処理を実行
		window.main( input );

		m_finger.main();

		// Runs on every frame in which window.isEnd() is true.
		if ( window.isEnd() ) {
			MenuScene.m_instance.clearAddScene( new MenuScene.MenuSubScene[]{ new TutorialStageSelect( MenuScene.m_instance ) } );
		}
	}

	public override bool isDrawGuide() {
		return false;
	}

	public override void draw()
	{
		//メニューの背景
		ValteRio2DManager.drawSprite( GameParameter.createHomeBasePath(LocalSaveData.getHomebase()) ,
			0f + 0f , 0f + 0f , 360.0f , 240.0f , 0f ,
			Matrix44.createScale( 2f , 2f , 1.0f )
			* Matrix44.createTranslate( 0f , 0f , 0f ) ,
			0.5f , 0.5f , 0.5f , 1.0f ,
			0f , 0f , 1f , 1f , false , false );
		
		//メインウィンドウのアニメーション情報を描画
		window.draw();
		
		//メニューのアニメーション情報を描画
		menu.draw();
		if( m_navi.getEndCheck() == true ){
			// The finger is hidden once the window has entered end mode, that is, after the quest
			// effect has finished.
			if( window.isEndMode() == false ){
				m_finger.draw();
			}
		}
		else{
			ValteRio2DManager.sendBuffer();
			m_navi.draw();
		}
	}

	public override NetworkThreadObject[] startConnect() {
		NetworkThreadObject[] thread = new NetworkThreadObject[2];
		thread[0] = LocalSaveData.createGetTicketThread( MenuScene.m_instance , NetworkSetting.IS_DUMMY_CONNECT_TITLE , null , false , string.Empty );
		// Same two-request pattern, here with the value 9.
		thread[1] = TutorialMenuScene.createNextTutorialThread( MenuScene.m_instance , 9 , NetworkSetting.IS_DUMMY_CONNECT_TITLE );
		return thread;
	}
	
	public override NetworkThreadObject[] returnConnect() {
		return null;
	}



	private class GMenu_T:G_Menu
	{
		public override void main( ValteRioInput input )
		{
			//メニューのアニメ情報を更新
			base.main( new ValteRioInput() );
		}
	}
		
	private class GMenu_MainWindow_T:GMenu_MainWindow
	{
		/// <summary>
		/// Passes false to the base window constructor.
		/// </summary>
		public GMenu_MainWindow_T() : base(false)
		{}
		
		public override void main( ValteRioInput input )
		{
			
			//描画文字列の用意
			mw_lvtext.text = GlobalDatas.m_userdata.m_colonyLevel.ToString();
			mw_gp.text = GlobalDatas.m_userdata.m_money.ToString();
			mw_capital.text = GlobalDatas.m_userdata.m_capital.ToString();
			mw_gcoloNum.text = GlobalDatas.m_userdata.m_coliseum.ToString();
			mw_FreeTiket.text = GlobalDatas.m_userdata.m_free_ticket.ToString();
			mw_GoldTiket.text = GlobalDatas.m_userdata.m_gold_ticket.ToString();
			mw_PraTiket.text = GlobalDatas.m_userdata.platinum_ticket.ToString();
			mw_questENText.text = ( (int)GlobalDatas.m_userdata.LoaclPoint ).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN.ToString();
			mw_questENText_BG.text = mw_questENText.text;
			
			//メインウィンドウを登場させるアニメーションを実行中
			if( inoutWait == true )
			{
				mw_gpAnime.update();
				mw_baseAnime.update();
				mw_lowerAnime.update();
				
				//登場情報をどこの画面でも共通の物にします
				if( mw_gpAnime.isEnd() && mw_baseAnime.isEnd() && mw_lowerAnime.isEnd() )
				{
					inoutWait = false;
				}
			}
			
			//Menuを表示させるアニメーション情報を実行
			if( mw_MenuOpenFlag )
			{
				mw_MenuOpen.main( null );
			}
			
			//Menuを非表示にさせるアニメーション情報を実行
			if( mw_MenuCloseFlag )
			{
				mw_MenuClose.main( null );
			}
			
			//以下のアニメーション情報を処理

			mainWindow_Tiket.main( null );
			mw_Gasha.main( null );
			mw_Gcolo.main( null );
			mw_Force.main( null );
			mw_Develop.main( null );
			mw_CommentBer.main( null );
			mw_Quest.main( null );
			mw_BaseLv01.main( null );
			mw_GP_CAP.main( null );
			mainWindow_Gauge.main( null );
			mainWindow_BaseLv02.main( null );
			mw_EN.main( null );
			//ENゲージの長さ技量はGlobalDatasのEN情報を基礎に処理
			mw_EN.scale.x = GlobalDatas.m_backupdata.LoaclPoint / GlobalDatas.m_backupdata.m_maxEN;
			
			mw_CommentBase.main( null );
			mw_SpeedInfo.main( null );
			
			//クエストボタンを押したときの処理
			if( mw_questTouchFlag ){
				mw_questTouchEffect.main( null );
				// When the tap effect finishes, it is reset, waitAnime is cleared and setEndMode
				// starts the window's exit.
				if( mw_questTouchEffect.isEnd() ){
					mw_questTouchFlag = false;
					mw_questTouchEffect.reset();
					waitAnime = false;
					setEndMode();
				}
			}
			// A tap is accepted only when no effect is waiting and the entrance has finished.
			// Setting waitAnime then blocks further taps until the effect ends.
			if ( !waitAnime && !inoutWait && mw_questTouch.isTouchUp( input ) ){
				mw_questTouchFlag = true;
				waitAnime = true;
				ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ) , 0 );
			}
		}
	}


}
