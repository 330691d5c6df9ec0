/*
 * A menu sub-scene that shows the player's operators as a horizontally scrolling row of cards and
 * commits a new choice over the network. init builds the fixed buttons and animations, hooks
 * listMain and listDraw into a scroll frame, and calls pageReset. pageReset fills m_operatorList
 * and m_dataListButton in lockstep, so index i in one always matches index i in the other, and
 * m_index points into both. main runs a step machine in m_step. Dialog callbacks and network
 * success or error callbacks write m_step to move the flow: confirm → 20 → 40 (lock request, then
 * 50) or 50 → 21 (save locally) → 23 (pop two scenes), with 22 returning to the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValteRio.Math;
using Vector3 = UnityEngine.Vector3;

public class OperatorList : MenuScene.MenuSubScene
{
	/// <summary>
	/// Scene host used here to push and pop sub-scenes and to start network thread batches.
	/// </summary>
	private MenuScene m_manager;

	//-------------------------------//
//*	上下のボタン					 *//
//-------------------------------//
	private SpriteAnimeObject[]		m_animObj = new SpriteAnimeObject[] {new SpriteAnimeObject() , new SpriteAnimeObject()};
	/// <summary>
	/// Index 0 places the confirm button and index 1 the return button; init reads these once.
	/// </summary>
	public Vector3[]				ButtonPos = new Vector3[] {new Vector3(630 , 80 , 0) , new Vector3(630 , 380 , 0)};

	private ValteRioTouchButton			m_fixedbutton = new ValteRioTouchButton();
	private ValteRioTouchButton			m_returnbutton = new ValteRioTouchButton();

	
	/// <summary>
	/// Non-null only while the reveal animation started by listMain plays; step 2 of main waits on
	/// it and ignores all other input meanwhile.
	/// </summary>
	private SpriteAnimeObject		m_listanim;

	/// <summary>
	/// Extra hit area used only when m_secret is set and entry 0 is selected; it overlaps the lower
	/// part of the first card.
	/// </summary>
	private ValteRioTouchButton			m_listbutton = new ValteRioTouchButton();
	private List<OperatorListData>	m_operatorList = new List<OperatorListData>();
	/// <summary>
	/// Shared index into m_operatorList and m_dataListButton; pageReset does not reset it, so it
	/// keeps its value across rebuilds.
	/// </summary>
	private int						m_index = 0;
	// 0:開始 2:選択中 10/20:通信 99:終了
	private int						m_step = 0;
	private List<ValteRioTouchButton>	m_dataListButton = new List<ValteRioTouchButton>();

	/// <summary>
	/// List position of the operator currently saved; listDraw puts the decision icon on it, and -1
	/// draws no icon.
	/// </summary>
	private int						m_configureIndex = -1;
	private SpriteAnimeObject		m_name_anim = new SpriteAnimeObject();
	private SpriteAnimeObject		m_select_anim = new SpriteAnimeObject();
	private SpriteAnimeObject		m_decision_icon_anim = new SpriteAnimeObject();

	/// <summary>
	/// Set by pageReset when the player owns a card listed for any operator; entry 0 then becomes
	/// the special leading slot.
	/// </summary>
	private bool					m_secret = false;

	/// <summary>
	/// Active dialog; draw shows it while non-null, and step 20 forwards input to it. The yes/no
	/// callbacks clear it, the single-button callback does not.
	/// </summary>
	private CautionObject			m_caution = null;
	private GuideObject				m_guideObj = null;

	/// <summary>
	/// Scroll frame that clips the card row; it calls listMain for input and listDraw for drawing.
	/// </summary>
	private ValteRioWindowFrame			m_frame = new ValteRioWindowFrame();

	
	/// <summary>
	/// Only stores the host; resources are created in init.
	/// </summary>
	public OperatorList( MenuScene scene )
	{
		m_manager = scene;
	}
	
	/// <summary>
	/// One list entry; m_id is compared with the saved operator id, m_cardId is always 0 as built
	/// here.
	/// </summary>
	private struct OperatorListData
	{
		public short	m_id;
		public string	m_name;
		public int		m_cardId;

		public OperatorListData( short id , string name , int cardId = 0   )
		{
			m_id = id;
			m_name = name;
			m_cardId = cardId;
		}
	}
	
	/// <summary>
	/// Rebuilds every animation and button from scratch and restarts the step machine at 0.
	/// </summary>
	public override void init()
	{
		m_step = 0;


		m_animObj[ 0 ] = new SpriteAnimeObject();
		m_animObj[ 0 ].LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");		//	アニメーションデータの読み込み
		m_animObj[ 0 ].ChangeSeq( 0 );
		m_animObj[ 0 ].m_scale			= new Vector3(1.0f , 1.0f , 1.0f);
		m_animObj[ 0 ].m_pos			= new Vector3(0.0f , 0.0f , 0.0f);
		m_animObj[ 0 ].Update();

		m_animObj[ 1 ] = new SpriteAnimeObject();
		m_animObj[ 1 ].LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/page_title.bytes");		//	アニメーションデータの読み込み
		m_animObj[ 1 ].ChangeSeq( 41 );
		m_animObj[ 1 ].m_scale			= new Vector3(1.0f , 1.0f , 1.0f);
		m_animObj[ 1 ].m_pos			= new Vector3(0.0f , 0.0f , 0.0f);
		m_animObj[ 1 ].Update();

		SpriteAnimeObject btn1Anim = new SpriteAnimeObject();
		btn1Anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo.bytes");					//	アニメーションデータの読み込み
		btn1Anim.ChangeSeq( 80 );
		// The button switches between sequence noTouchIndex when idle and onTouchIndex while
		// pressed.
		m_fixedbutton.setSpriteAnime( btn1Anim , 0.0f , 0.0f , false , false );
		m_fixedbutton.Height				= 80.0f;
		m_fixedbutton.Width					= 80.0f;
		m_fixedbutton.noTouchIndex			= 80;
		m_fixedbutton.onTouchIndex			= 81;
		m_fixedbutton.Pos					= ButtonPos[ 0 ];
		m_fixedbutton.m_touchSe				= AssetBundleSe.BtnEnter;

		SpriteAnimeObject btn2Anim = new SpriteAnimeObject();
		btn2Anim.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/halo2.bytes" );				//	アニメーションデータの読み込み
		btn2Anim.ChangeSeq( 4 );
		m_returnbutton.setSpriteAnime( btn2Anim , 0.0f , 0.0f , false , false );
		m_returnbutton.Text					= "回去";
		m_returnbutton.Height				= 80.0f;
		m_returnbutton.Width				= 80.0f;
		m_returnbutton.noTouchIndex			= 4;
		m_returnbutton.onTouchIndex			= 5;
		m_returnbutton.Pos					= ButtonPos[ 1 ];
		m_returnbutton.m_touchSe			= AssetBundleSe.Cancel;

		m_listbutton.EnableTexture			= true;
		m_listbutton.Height					= 70;
		m_listbutton.Width					= 120;
		// Pos is the top-left corner (35,325) plus half the size, so with 120x70 it becomes
		// (95,360).
		m_listbutton.Pos					= new Vector3(35 + m_listbutton.Width/2 , 325 + m_listbutton.Height/2 , 0);
		m_listbutton.m_touchSe				= AssetBundleSe.BtnEnter;

		m_name_anim = new SpriteAnimeObject();
		m_name_anim.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/charasel.bytes" );			//	アニメーションデータの読み込み
		m_name_anim.ChangeSeq(4);

		m_select_anim = new SpriteAnimeObject();
		m_select_anim.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/charasel.bytes" );		//	アニメーションデータの読み込み
		m_select_anim.ChangeSeq( 0 );

		m_decision_icon_anim = new SpriteAnimeObject();
		m_decision_icon_anim.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/charasel.bytes" );//	アニメーションデータの読み込み
		m_decision_icon_anim.ChangeSeq( 3 );

		m_guideObj					= GuideObject.createObject( "變更首頁選單的通訊員。" , 620 );
		m_guideObj.m_pos.set( 0 , 50 , 0 );

		// Each call adds one callback object to the frame; pageReset later widens WidthMax to fit
		// the cards.
		m_frame.addObject( new ValteRioCallBackObject( listMain , listDraw ) );
		m_frame.m_pos				= new ValteRio.Math.Vector3(0 , 80 , 0);
		m_frame.WidthMax			= 620;
		m_frame.HeightMax			= 405;
		m_frame.Width				= 620;
		m_frame.Height				= 405;
		m_frame.drawScrollBerWidth	= false;
		m_frame.drawScrollBerHeight	= false;
		m_frame.m_frameColor		= new Color( 0.5f,0.5f,0.5f,0.0f );

		// Must run after the frame is configured, because pageReset overwrites m_frame.WidthMax.
		pageReset();

		ValteRioDebugLogSystem.debugLog("m_operator_id:"+GlobalDatas.m_userdata.m_operator_id);
		ValteRioDebugLogSystem.debugLog("m_operator_item_id:"+GlobalDatas.m_userdata.m_operator_item_id);
	}

	/// <summary>
	/// Clears both lists and rebuilds them: an optional leading slot, then one card per unlocked
	/// operator, each button 130 px right of the previous one.
	/// </summary>
	public void pageReset()
	{
		m_operatorList.Clear();
		m_dataListButton.Clear();

		if( getLoacalCharactorData() )
		{
			short listPos = 0;
			// If the saved operator item is not among the player's characters, the leading slot
			// gets sentinel id 999 and sequence 5; otherwise it shows the saved operator with
			// sequence 5 + operator_id, e.g. operator_id 3 gives 8.
			if( GlobalDatas.m_userdata.searchItemIDCharaSaveData( LocalSaveData.operator_itemid ) == null )
			{
				OperatorListData data = new OperatorListData(999 , "角色清單へ" , 0);
				m_operatorList.Add( data );
				listPos = 5;
			}
			else
			{
				DataBaseOperator.OperatorInfo info = DataBaseOperator.getInfo( LocalSaveData.operator_id );
				OperatorListData data = new OperatorListData(info.ID , info.Name , 0);
				m_operatorList.Add( data );
				listPos = (short)( 5 + LocalSaveData.operator_id );
			}

			SpriteAnimeObject anim = new SpriteAnimeObject();
			anim.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/charasel.bytes" );				//	アニメーションデータの読み込み
			anim.ChangeSeq( listPos );

			ValteRioTouchButton button = new ValteRioTouchButton();
			button.setSpriteAnime( anim , 0.0f , 0.0f , false , false );
			button.onTouchIndex					= button.noTouchIndex = listPos;
			button.Width						= 120;
			button.Height						= 320;
			// Same x as the loop's formula gives for an empty list, so later cards line up after
			// it.
			button.Pos							= new Vector3(35 , 88 , 0);
			button.m_touchSe					= 1;
			m_dataListButton.Add( button );

			// Only ever set to true here; a rebuild never clears it.
			m_secret = true;
		}

		// Walks infos 1 to InfoNum()-1, skipping info 0; an operator is listed when the colony
		// level reaches its Lv and SearchCardID(0) succeeds, and it gets sequence 6 + i.
		for( int i = 0; i < DataBaseOperator.InfoNum()-1; i++ )
		{
			if( GlobalDatas.m_userdata.m_colonyLevel >= DataBaseOperator.getInfo(i+1).Lv )
			{
				if( DataBaseOperator.getInfo(i+1).SearchCardID( 0 ) == true )
				{
					DataBaseOperator.OperatorInfo info = DataBaseOperator.getInfo(i+1);
					OperatorListData data = new OperatorListData(info.ID , info.Name , 0);
					m_operatorList.Add( data );


					SpriteAnimeObject anim = new SpriteAnimeObject();
					anim.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/charasel.bytes" );			//	アニメーションデータの読み込み
					short listPos = (short)(6+i);
					anim.ChangeSeq( listPos );

					ValteRioTouchButton button = new ValteRioTouchButton();
					button.setSpriteAnime( anim , 0.0f , 0.0f , false , false );
					button.onTouchIndex					= button.noTouchIndex = listPos;
					button.Width						= 120;
					button.Height						= 320;
					// 130 px per slot with 120 px buttons leaves a 10 px gap; the third button
					// (Count 2) lands at x 295.
					button.Pos							= new Vector3((35 + (130 * m_dataListButton.Count)), 88 , 0);
					button.m_touchSe					= 1;
					m_dataListButton.Add( button );

				}
			}
		}

		// Content width grows by one slot per card, e.g. 4 cards give 620 + 520 = 1140.
		m_frame.WidthMax = 620 + m_dataListButton.Count*130;

		// First entry whose id matches the saved operator gets the decision icon; with no match
		// m_configureIndex keeps its old value.
		for( int i = 0; i < m_operatorList.Count; i++ )
		{
			if( m_operatorList[ i ].m_id == LocalSaveData.getOperator() )
			{
				m_configureIndex = i;
				break;
			}
		}

		// Sequence 1 marks the special leading slot, 0 any normal card.
		if( m_secret == true && m_index == 0 )
		{
			//黑人問號角色
			m_select_anim.ChangeSeq( 1 );
		}
		else
		{
			m_select_anim.ChangeSeq( 0 );
		}



	}
	
	/// <summary>
	/// The guide animates every frame regardless of step.
	/// </summary>
	public override void main( ValteRioInput input )
	{
		m_guideObj.main();

		switch( m_step )
		{
		// Steps 0 and 1 each take one frame, so input is first read on the third call.
		case 0:
			m_step = 1;
			break;
		case 1:
			m_step = 2;
			break;
		case 2:
			// When the reveal animation finishes it is dropped and the secret list is pushed on
			// top of this scene.
			if( m_listanim != null )
			{

				if( m_listanim.isEnd() == true)
				{
					m_listanim = null;
					// リストの秘密をひらく
					m_manager.addSubScene( new SecretOperatorList(m_manager) );
				}
				break;
			}


			// The guards run before m_operatorList[m_index] is read, so an empty list or index -1
			// ignores the press.
			if( m_fixedbutton.isTouchUp( input ) == true )
			{
				if( m_index == -1 )
				{
					break;
				}
				if( m_operatorList.Count == 0 )
				{
					break;
				}
				// The sentinel slot skips the dialog and opens the secret list directly.
				if( m_operatorList[ m_index ].m_id == 999 && m_secret == true )
				{
					// リストの秘密をひらく
					m_manager.addSubScene( new SecretOperatorList(m_manager) );
					break;
				}
				// Re-selecting the saved operator shows a notice that leads back to step 2 through
				// 22; any other choice asks yes/no. Either way step 20 waits for the dialog.
				if( m_operatorList[ m_index ].m_id == LocalSaveData.operator_id )
				{
					setCautionSingle("通訊員已經設定完成。" , 22);
				}
				else
				{
					setCaution("通訊員將進行設定，沒有問題嗎");
				}
				m_step = 20;
				break;
			}

			// Leaving takes two hand-off frames (3, 4) before the scene pops itself.
			if( m_returnbutton.isTouchUp( input ) == true || input.isBackKey() )
			{
				m_step = 3;
				break;
			}
			// The frame, and through it listMain, only runs on frames where neither button acted.
			if( m_frame != null )
			{
				m_frame.main( input );
			}
			break;

		case 3:

			m_step = 4;
			break;

		case 4:
			m_manager.popScene( 1 );

			break;


		// Nothing advances here; the dialog's callbacks write the next step.
		case 20:
			if( m_caution != null )
			{
				m_caution.main( input );
			}
			break;
		// Reached after the operator request succeeds: unlocks the previous operator character if
		// it exists, stores the new id locally and in user data, clears the item id, then waits in
		// 20 for the notice that jumps to 23.
		case 21:
			setCautionSingle("通訊員設定完成。" , 23);
			if( GlobalDatas.m_userdata.searchItemIDCharaSaveData( LocalSaveData.operator_itemid )!=null )
			{
				CharaObject charaObj = CharaObject.createObject( LocalSaveData.operator_itemid );
				charaObj.setLock( 0 );
			}

			// setOperator takes a byte, so the id is narrowed; ids from 0 to 255 pass unchanged.
			LocalSaveData.setOperator((byte)m_operatorList[ m_index ].m_id);
			LocalSaveData.operator_itemid = "0";
			LocalSaveData.save_file();
			GlobalDatas.m_userdata.m_operator_id = m_operatorList[ m_index ].m_id;

			GlobalDatas.m_userdata.m_operator_item_id = "0";

			m_step = 20;
			//通訊員設定
			break;
		// Common return point for cancel, notices and every network failure.
		case 22:
			m_step = 2;
			break;
		// Pops two scenes.
		case 23:

			m_manager.popScene( 2 );
			break;
		// Moving to 99 first keeps the request from starting again next frame; callbacks later
		// write 22 or 50.
		case 40:
			m_step = 99;
			//連線取得票券
			lock_Communicate();
			break;
		// Same parking at 99; success writes 21, failure 22.
		case 50:
			m_step = 99;
			//連線通訊員
			OperatorSetting();

			break;
		}
	}
	
	public override void fiexdMain()
	{
	}
	
	/// <summary>
	/// Draw order puts the list inside the frame above the background and titles, the buttons above
	/// the list, and the dialog last so it covers everything.
	/// </summary>
	public override void draw()
	{
		// Full 720x480 background at z 10, tinted to half brightness.
		ValteRio2DManager.drawSprite(	GameResourcesRoot.TEXTURE_PATH+"bg/bg_kyoten_op_change.png"
									, 0 					//x
									, 0 					//y
									, 720 					//幅
									, 480 					//高さ
									, 10 					//Z
									, Matrix44.createTranslate( 0 , 0 , 0 )						//回転
									, 0.5f, 0.5f, 0.5f, 1.0f 		//カラー
									, 0.0f , 0.0f 			//UV座標
									, 1.0f , 1.0f 			//UVサイズ
									, false  				//アルファブレンドを有効化する
									, false					//加算合成を有効にする
									);

		m_animObj[ 0 ].Draw();
		m_animObj[ 1 ].Draw();

		m_guideObj.draw();
		m_frame.draw();
		
		m_fixedbutton.draw();
		m_returnbutton.draw();
		if( m_caution != null )
		{
			m_caution.draw();
		}
	}
	
	public override void restart()
	{
	}
	
	public override void exit()
	{
	}
	
	public override bool isDrawEN()
	{
		return false;		//英語版の表示がいる場合はtrueにしてください
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// Called by the frame each update; the return value is always 0.
	/// </summary>
	public int listMain( ValteRioInput input )
	{
		// With the special slot selected, tapping the lower hit area starts the reveal animation
		// at that area's corner; main's step 2 then takes over.
		if( m_secret == true )
		{
			if( m_index == 0 )
			{
				if( m_listbutton.isTouchUp( input ) == true )
				{

					m_listanim= new SpriteAnimeObject();
					m_listanim.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/charasel.bytes" );				//	アニメーションデータの読み込み
					m_listanim.ChangeSeq(2);
					
					m_listanim.m_pos.Set( 35 , 325 , 0);

					return 0;
				}

			}
		}

		// While touching, each card is hit-tested with the touch offset shifted by (150,240); the
		// last card hit wins, and no hit keeps the current index.
		if( input.isTouch( 0 )==true )
		{
			int pos = m_index;
			for( int i = 0; i < m_dataListButton.Count; i++ )
			{
				if( m_dataListButton[ i ].isTouch( (input.m_touchOffset.x+150) , (input.m_touchOffset.y+240) ) == true )
				{
					pos = i;
				}
			}
			m_index = pos;		//このOFF座標には移動しない
			if( m_secret == true && m_index == 0 )
			{
				//黑人問號角色
				m_select_anim.ChangeSeq( 1 );
			}
			else
			{
				m_select_anim.ChangeSeq( 0 );
			}


		}
		else
		{
			// When not touching, the scroll eases toward the selected card by at most 20 px a
			// frame. Example: WidthMax 1140 and Width 620 allow 0 to 520; a card at x 425 targets
			// 285, reached as 0, 20, …, 280, 285.
			if( m_index != -1 && m_dataListButton.Count>0)
			{
				float max = Common.CLAMP( m_frame.WidthMax-m_frame.Width , 0 , m_dataListButton[ m_index ].Pos.x-140 );
				
				float move = Common.CLAMP( 20 , -20 , max - m_frame.m_scroll.x );
				m_frame.m_scroll.set( m_frame.m_scroll.x + move , 0 , 0 );
			}

		}

		// A release on a card selects it; the first matching card ends the loop.
		for( int i = 0; i < m_dataListButton.Count; i++ )
		{
			if( m_dataListButton[ i ].isTouchUp( input ) == true )
			{
				m_index = i;
				if( m_secret == true && m_index == 0 )
				{
					//黑人問號角色
					m_select_anim.ChangeSeq( 1 );
				}
				else
				{
					m_select_anim.ChangeSeq( 0 );
				}
				break;
			}
		}
		return 0;
	}

	/// <summary>
	/// Cards, icon and highlight are drawn in content coordinates; the name label subtracts
	/// scroll.x so it stays in place while the row scrolls.
	/// </summary>
	public void listDraw( ValteRio.Math.Vector3 scroll )
	{
		for( int i = 0; i < m_dataListButton.Count; i++ )
		{
			m_dataListButton[ i ].draw();
			if( m_configureIndex == i )
			{
				// The icon sits 60 px right of the card's left edge, matching the 130 px slot
				// spacing.
				m_decision_icon_anim.m_pos.Set( 95+( i*130 ) , 83 , 0);
				m_decision_icon_anim.Update();
				m_decision_icon_anim.Draw();
			}
		}



		// The highlight uses the same x formula as the cards, so it covers the selected card.
		m_select_anim.m_pos.Set( 35+(130 * m_index) , 88 , 0);
		m_select_anim.Update();
		m_select_anim.Draw();

		m_name_anim.m_pos.Set(150-scroll.x, 10 , 0);
		m_name_anim.Update();
		m_name_anim.Draw();

		if( m_listanim != null )
		{
			m_listanim.Update();
			m_listanim.Draw();
		}

		// These guards keep the name lookup from indexing an empty list.
		if( m_operatorList.Count == 0)
		{
			return;
		}
		if( m_operatorList[ m_index ].m_name == null )
		{
			return;
		}

		// The name is measured once and drawn twice: black shifted 2 px right as a shadow, then
		// white on top.
		float NameSize = 0;

		NameSize =  ValteRio2DManager.getStringSafeSize_Width(m_operatorList[ m_index ].m_name, 10 , 300);
		
		ValteRio2DManager.drawText( m_index != -1? m_operatorList[ m_index ].m_name : "???"
								, 312-scroll.x
		                        , 30 , 0 , new Color(0        , 0       , 0)
		                        , NameSize , 10 , TextAnchor.MiddleCenter );
		ValteRio2DManager.drawText( m_index != -1? m_operatorList[ m_index ].m_name : "???"
								, 310-scroll.x
		                        , 30 , 0 , new Color(1        , 1       , 1)
		                        , NameSize , 10 , TextAnchor.MiddleCenter );


	}

	/// <summary>
	/// Yes goes to 40 when the previous operator's character exists, so it is unlocked before the
	/// operator is set, otherwise straight to 50; no returns through 22. Both clear the dialog.
	/// </summary>
	public void setCaution( string message )
	{
		m_caution = CautionObject.createYesNoObject( message
													,new CautionObject.Callback( ()=>{
														if( GlobalDatas.m_userdata.searchItemIDCharaSaveData( LocalSaveData.operator_itemid )!=null )
														{
															m_step = 40;
														}
														else
														{
															m_step = 50;
														}
														m_caution = null;
													} )
													,new CautionObject.Callback( ()=>{
														m_step = 22;
														m_caution = null;
													} )
													,string.Empty );
	}
	/// <summary>
	/// OK writes the captured jump value into m_step.
	/// </summary>
	public void setCautionSingle( string message , int jump )
	{
		m_caution = CautionObject.createCheckBoxObject( message
													,"ＯＫ"
													,new CautionObject.Callback( ()=>{
														m_step = jump;
													} )
													,string.Empty );
	}


	/// <summary>
	/// Returns true at the first operator whose card list contains any card the player owns; empty
	/// operator or character lists give false.
	/// </summary>
	public bool getLoacalCharactorData()
	{
		//カードIDの一覧から取得できるか
		for( int i = 0; i < DataBaseOperator.m_operatorInfo.Count; i++ )
		{

			for( int j = 0; j < GlobalDatas.m_userdata.m_chars.Count; j++ )
			{
				if( DataBaseOperator.m_operatorInfo[ i ].SearchCardID( GlobalDatas.m_userdata.m_chars[ j ].id ) == true)
				{
					return true;
				}
			}
		}
		
		return false;
	}


	/// <summary>
	/// Fetches a ticket and then sends the lock request; a ticket failure returns to the list
	/// through 22.
	/// </summary>
	public void lock_Communicate()
	{
		m_manager.connectStart
		(
			new NetworkThreadObject[]
			{
				LocalSaveData.createGetTicketThread( m_manager , NetworkSetting.IS_DUMMY_CONNECT_CHARALIST , new LocalSaveData.Callback( ()=>{
					m_step = 22;
				} ) ),
				createLockThread( NetworkSetting.IS_DUMMY_CONNECT_CHARALIST )
			}
		);
	}
	/// <summary>
	/// The ids and flags are gathered now into one-element lists, so num is 1; the request body is
	/// built inside a lambda, so the ticket id is read when the thread builds it.
	/// </summary>
	private NetworkThreadObject createLockThread( bool dummy = true )
	{
		//basicParamを作ってキューに入れる
		List<string> itemids = new List<string>();
		List<int> appliids = new List<int>();
		List<byte> lock_flags = new List<byte>();
		itemids.Add( LocalSaveData.operator_itemid.ToString() );
		CharaObject charaObj = CharaObject.createObject( LocalSaveData.operator_itemid );
		appliids.Add( charaObj.getID() );
		lock_flags.Add( 0 );
		ValteRioDebugLogSystem.debugLog( "鎖定資訊：item_id = "+itemids[ 0 ]+"   card_id："+appliids[ 0 ]+"   lock_flag："+lock_flags[ 0 ] );


		return new NetworkThreadObject( () => {
			return new PrilaLio.GameConnectProt.save_character_lock_flag_Q()
			{
				user_id			= (int)GlobalDatas.m_userdata.m_userID
				,ticket_id		= LocalSaveData.getTicketID()
				,num			= (byte)itemids.Count
				,user_item_id_array	= itemids.ToArray()
				,appli_item_id_array	= appliids.ToArray()
				,flag_array				= lock_flags.ToArray()
			};
		} , m_manager.createSuccessCall( (PrilaLio.GameConnect.GssProtocolBase r) =>
		{


			// A missing response counts as failure and returns to the list.
			if( r == null )
			{
				m_step = 22;
				return;
			}

			PrilaLio.GameConnectProt.save_character_lock_flag_R data = (PrilaLio.GameConnectProt.save_character_lock_flag_R)r;

			// 成功だったら
			if( data.success == 1 )
			{

				// Only on success is the ticket discarded and the flow continued to the operator
				// setting in step 50. Any other result returns to the list through step 22.
				LocalSaveData.deleteTicketID();

				m_step = 50;
			}
			else
			{
				m_step = 22;
			}
		}) , m_manager.createErrorCall( ()=>
		   {
			// Any connection error also returns to the list.
			m_step = 22;
		}) , dummy );
	}




	/// <summary>
	/// Same ticket-then-request batch as lock_Communicate, here for setting the operator.
	/// </summary>
	public void OperatorSetting()
	{
		m_manager.connectStart
		(
			new NetworkThreadObject[]
			{
				LocalSaveData.createGetTicketThread( m_manager , NetworkSetting.IS_DUMMY_CONNECT_CHARALIST , new LocalSaveData.Callback( ()=>{
					m_step = 22;
				} ) ),
				createLoadOperatorDataThread( NetworkSetting.IS_DUMMY_CONNECT_CHARALIST )
			}
		);

	}

	/// <summary>
	/// The operator id is captured when the thread is created, so later changes to m_index do not
	/// alter the request.
	/// </summary>
	private NetworkThreadObject createLoadOperatorDataThread( bool dummy = true )
	{
		//basicParamを作ってキューに入れる
		int operator_id = m_operatorList[ m_index ].m_id;
	
		string operator_item_id = "0";
		ValteRioDebugLogSystem.debugLog("通訊員設定----------------------------------------------");
		ValteRioDebugLogSystem.debugLog("operator_id："+operator_id );
		ValteRioDebugLogSystem.debugLog("operator_item_id:"+operator_item_id );
		ValteRioDebugLogSystem.debugLog("--------------------------------------------------------------");
		return new NetworkThreadObject( () => {
			return new PrilaLio.GameConnectProt.set_operator_id_Q()
			{
				user_id				= (int)GlobalDatas.m_userdata.m_userID
				,ticket_id			= LocalSaveData.getTicketID()
				,operator_id		= operator_id
				,operator_item_id	= operator_item_id
			};
		} , m_manager.createSuccessCall( (PrilaLio.GameConnect.GssProtocolBase r) =>
		{
			if( r == null )
			{
				m_step = 22;
				return;
			}

			PrilaLio.GameConnectProt.set_operator_id_R data = (PrilaLio.GameConnectProt.set_operator_id_R)r;



			// After any non-null response the ticket is dropped and step 21 applies the choice
			// locally.
			LocalSaveData.deleteTicketID();
			
			m_step = 21;

		}) , m_manager.createErrorCall( ()=> {
			m_step = 22;
		} ) , dummy );
	}



	
}
