/*
 * Shows a one-entry stage-select list for the tutorial, built from local data instead of a server
 * reply. The constructor makes a single stage record and a matching save record, both with id
 * "01001", then builds the list object from them. In main, input is emptied while the navigator
 * runs, the list is advanced, and once it ends the scene moves to TutorialStageCheck using the
 * first entries. The nested list class runs a state machine for the entry animations and the
 * list-change animations, and it hides input while they play.
 */
using ValteRio;
using ValteRio.Math;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;

class TutorialStageSelect : MenuScene.MenuSubScene {

	private TutorialStageSelect.T_QuestSelect quest;
	private FingerAnimObject m_finger = new FingerAnimObject( 460 , 93 , -45 );
	private TutorialNaviObject m_navi;

	/// <summary>
	/// These lists hold exactly one entry each. main passes index 0 of both to TutorialStageCheck,
	/// so they must not be left empty.
	/// </summary>
	private List<PrilaLio.GameConnectProt.stage_info_base_param> m_stageMasterList = new List<PrilaLio.GameConnectProt.stage_info_base_param>();
	private List<PrilaLio.GameConnectProt.stage_save_data> m_stageState = new List<PrilaLio.GameConnectProt.stage_save_data>();


	public TutorialStageSelect( MenuScene manager ) {

		//マスタデータを用意。
		stage_info_base_param param = new stage_info_base_param();
		param.id = "01001";
		param.name = "新手任務關卡";
		param.capital = 0;
		param.exp = 0;
		param.en = 1;
		param.free_stage_id1 = "0";
		param.free_stage_id2 = "0";
		param.location = 2;
		param.level = 1;
		m_stageMasterList.Add( param );

		//状態データを用意。
		stage_save_data save = new stage_save_data();
		save.stage_id = "01001";
		save.stage_free_flag = 0;
		m_stageState.Add( save );




		m_navi = new TutorialNaviObject( TutorialTextDataBase.createTutorialText(26,27) , true );
		// The list object is handed array copies of the two lists, and init is called before the
		// first main or draw.
		quest = T_QuestSelect.createObject( m_stageMasterList.ToArray() , m_stageState.ToArray() , string.Empty );;
		quest.init();
		MenuScene.m_instance.on_menu = false;
	}

  public override NetworkThreadObject[] startConnect()
	{
		NetworkThreadObject[] thread = new NetworkThreadObject[2];
		thread[0] = LocalSaveData.createGetTicketThread( MenuScene.m_instance , NetworkSetting.IS_DUMMY_CONNECT_TITLE , null , false , string.Empty );
		// Same two-request pattern, here with the value 10.
		thread[1] = TutorialMenuScene.createNextTutorialThread( MenuScene.m_instance , 10 , NetworkSetting.IS_DUMMY_CONNECT_TITLE );
			return thread;
	}
	public override NetworkThreadObject[] returnConnect(){
		// Returns null instead of any requests.
		return null;
	}

	public override void main( ValteRioInput input ){

		if( m_navi.getEndCheck() == false ){
			m_navi.main( input );
			// An empty input keeps the list from reacting to taps while the navigator is on
			// screen.
			input = new ValteRioInput();
		}
	

		quest.main( input );
		if ( quest.isEnd() ) {
			// Runs on every frame in which quest.isEnd() is true.
			MenuScene.m_instance.clearAddScene( new MenuScene.MenuSubScene[]{  new TutorialStageCheck( m_stageMasterList[0] , m_stageState[0] , MenuScene.m_instance) } );
		}

		m_finger.main();
	}

	public override void draw() {
		

		ValteRio2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png" ,
			0f , 0f , 360.0f , 240.0f , 0f ,
			Matrix44.createScale( 2f , 2f , 1.0f )
			* Matrix44.createTranslate( 0f , 0f , 0f ) ,
			0.5f , 0.5f , 0.5f , 1.0f ,
			0f , 0f , 1f , 1f , false , false );
		quest.draw(); 


		if( m_navi.getEndCheck() == true ){
			m_finger.draw();
		}
		else{
			ValteRio2DManager.sendBuffer();
			m_navi.draw();
		}
	}
	// QuestSelect
	private class T_QuestSelect:QuestSelectObject
	{
		private bool skip = false;
		/// <summary>
		/// Besides storing the arrays, it builds the player-count reply locally: one quest,
		/// "01001", with a single count slot left at 0.
		/// </summary>
		public static T_QuestSelect createObject( PrilaLio.GameConnectProt.stage_info_base_param[] _param , PrilaLio.GameConnectProt.stage_save_data[] _save , string stage ) {
				T_QuestSelect ans = new T_QuestSelect();
				ans.m_param = _param;
				ans.m_save = _save;
				ans.m_stage = stage;
			
				ans.player_data = new PrilaLio.GameConnectProt.get_quest_player_num_R();
				ans.player_data.player_num = new int[ 1 ];
				ans.player_data.num = 1;
				ans.player_data.quest = new string[]{ "01001" };

				return ans;
		}

		public override void main(ValteRioInput input)
		{
			//ロゴとリストの出現アニメ
			
			ValteRioInput inp = input;
			// While waitAnime is set, the three animations are updated and input is blocked. When
			// all three have ended, they share one new mode taken from the image mode: 1 becomes
			// 0, and any other value becomes 1. Their end flags are also cleared.
			if ( waitAnime )
			{
				if ( logo_Anime.isEnd() && list_Anime.isEnd() && image_Anime.isEnd() )
				{
					waitAnime = false;
					logo_Anime.mode = list_Anime.mode = image_Anime.mode = image_Anime.mode == 1 ? 0 : 1;
					logo_Anime.end = list_Anime.end = image_Anime.end = false;
				}
				else
				{
					logo_Anime.update();
					list_Anime.update();
					image_Anime.update();
					inp = new ValteRioInput();
				}
			}

			//リスト変更アニメーション
			if( listAnimetion != 0 )
			{
				if( list_AnimeHigh.isEnd() )
				{
					list_AnimeHigh.mode = ( list_AnimeHigh.mode == 1 ? 0 : 1 );
					list_AnimeHigh.end = false;
					
					listAnimetion++;
					
					if( listAnimetion == 2 )
					{
						setupList( select_index );
					}
					else
					if( listAnimetion >= 3 )
					{
						listAnimetion = 0;
					}
				}
				else
				{
					list_AnimeHigh.update();
				}
			}
			
			//アニメノードの情報をほかのノードに転記
			logo.pos.set( logo_Node.pos.x , logo_Node.pos.y , logo_Node.pos.z );
			
			list.pos.set( list_Node.pos.x , list_Node.pos.y , list_Node.pos.z );
			
			image.pos.set( image_Node.pos.x , image_Node.pos.y , image_Node.pos.z );
			
			// skip becomes true once the next scene is reached, so this block runs only up to that
			// point and setEndMode is called just once.
			if( skip == false ) {
				// The list gets no input while the image scrolls, during a list-change animation,
				// or while the list is waiting for input or moving to the next scene.
				if( image.isScroll() || listAnimetion != 0 || list.isWaitInput() || list.isNextScene() ) {
					inp = new ValteRioInput();
				}
			
				if( list.isNextScene() ) {
					waitAnime = true;
					if( list.isNextScene() ) {
						setEndMode();
						skip = true;
					}
				}
				
				//リスト変更アニメーショントリガ
				if( select_index != logo.getSellectIndex() )
				{
					image.setIndex( logo.getSellectIndex() );
					select_index = logo.getSellectIndex();
					listAnimetion = 1;
				}
			}
			// Only the list gets real input; the logo and the image always get an empty one.
			logo.main( new ValteRioInput() );
			list.main( inp );
			image.main( new ValteRioInput() );
		}



	}

}
