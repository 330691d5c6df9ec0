/*
 * Shows the tutorial version of the develop list screen. init collects the owned units and ships
 * that have at least one develop slot with a nonzero ID and level, sorts them, and sets up the
 * tabs, return button, sort buttons and a list frame that calls back into listMain_tutorial and
 * listDraw_tutorial. main gives all input to the navigation text until it ends, then creates a
 * finger animation and advances step from 0 to 2. From step 2 on, touching the return button
 * replaces the scene with TutorialDevelopWindow03. draw paints the background, the list and the
 * return button, then the navigation text or finger on top.
 */
using System;
using System.Linq;
using UnityEngine;
using ValteRio;
using ValteRio.Math;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// 開発トップ画面
/// </summary> 
class TutorialDelelopDevelopListTop02 : DevelopListTop
{
	/// <summary>
	/// Non-null only while the tutorial text runs; main returns early while it exists, and clearing
	/// it is what creates the finger.
	/// </summary>
	TutorialNaviObject m_naviObj = null;
	/// <summary>
	/// Stays null until the navigation text ends; after that main updates it and draw paints it
	/// every frame.
	/// </summary>
	FingerAnimObject m_finger = null;

	// コンストラクタ
	public TutorialDelelopDevelopListTop02( MenuScene manager )
		: base(manager, START.FADE)
	{
	}

	/// <summary>
	/// Returns two threads: a ticket fetch and the tutorial-advance request for the value 21.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] 
        {
            LocalSaveData.createGetTicketThread( m_manager , NetworkSetting.IS_DUMMY_CONNECT_TITLE , null , false , string.Empty )
            , TutorialMenuScene.createNextTutorialThread( m_manager , 21 , NetworkSetting.IS_DUMMY_CONNECT_TITLE )
        };
	}
  
	/// <summary>
	/// ガイド表示をするかどうか
	/// </summary>
	/// <returns></returns>
	public override bool isDrawGuide()
	{
		// Turns the guide display off for this tutorial screen.
		return false;
	}

	/// <summary>
	/// 初期化関数
	/// </summary>
	public override void init()
	{
		// チュートリアル
		m_naviObj = new TutorialNaviObject( TutorialTextDataBase.createTutorialText( 
			new int[]{ 103, 104, 105, 106, 107} ) , false );
		m_manager.test = "開發畫面TOP";


		// Resets the step machine so main starts from case 0.
		step = 0;
		// 所持MSのリスト作成 可能開発があるものだけに絞る
		for( int i = 0; i < GlobalDatas.m_userdata.m_units.Count( ); i++ )
		{
			// Entries with id 0 are skipped and never reach the list.
			if( GlobalDatas.m_userdata.m_units[i].id != 0 )
			{
				MSObject ms = MSObject.createObject( GlobalDatas.m_userdata.m_units[i].item_id );
				// A unit qualifies if any of its slots 0 to 2 has both a nonzero develop ID and a
				// nonzero develop level; for example, slot 0 empty but slot 1 with ID 5 and level
				// 3 still adds it.
				if( ( ms.getDevelopID(0) != 0 && ms.getDevelopLevel(0) != 0 ) ||
					( ms.getDevelopID(1) != 0 && ms.getDevelopLevel(1) != 0 ) ||
					( ms.getDevelopID(2) != 0 && ms.getDevelopLevel(2) != 0 ) )
					m_unitList.Add( ms );
			}
		}
		// 所持WSのリスト作成
		for( int i = 0; i < GlobalDatas.m_userdata.m_ships.Count( ); i++ )
		{
			if( GlobalDatas.m_userdata.m_ships[i].id != 0 )
			{
				WSObject ws = WSObject.createObject( GlobalDatas.m_userdata.m_ships[i].item_id );
				if( ( ws.getDevelopID(0) != 0 && ws.getDevelopLevel(0) != 0 ) ||
					( ws.getDevelopID(1) != 0 && ws.getDevelopLevel(1) != 0 ) ||
					( ws.getDevelopID(2) != 0 && ws.getDevelopLevel(2) != 0 ) )
					m_shipList.Add( ws );
			}
		}

		// Runs only after both lists are fully built, so the unit list and the ship list are each
		// sorted complete.
		SortManager( );	// ソートしてから表示する
		// チュートリアル部分
		{
			// 開発ボタンのアニメ作成
			m_main_anim = new SpriteAnimeObject( );
			m_main_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes" );
			m_main_anim.ChangeSeq( 10 );
			m_main_anim.m_scale = new Vector3( 1f , 1f , 1f );
			m_main_anim.m_pos = new Vector3( 0f , 0f , 0f );
			// Called once here so the animation has been updated before the first draw; main and
			// listDraw_tutorial update it every frame afterwards.
			m_main_anim.Update( );

			// 横タブ
			SpriteAnimeObject tab_select_obj = new SpriteAnimeObject( );
			tab_select_obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes" );
			tab_select_obj.ChangeSeq( 1 );
			tab_select_obj.m_scale = new Vector3( 1f , 1f , 1f );
			tab_select_obj.Update( );
			m_msbutton.setSpriteAnime( tab_select_obj , 0f , 0f );
			// Both indices are the same, so the tab shows the same frame whether touched or not.
			m_msbutton.noTouchIndex = m_msbutton.onTouchIndex = 1;
			m_msbutton.Width = 160f;
			m_msbutton.Height = 50f;
			m_msbutton.Pos = new Vector3( 0f , 0f , 0f );
			m_msbutton.m_touchSe = (int)SE_ID_JINGLE.GIJIN.DECISION;

			SpriteAnimeObject tab_select_obj2 = new SpriteAnimeObject( );
			tab_select_obj2.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/kaihatsu.bytes" );
			tab_select_obj2.ChangeSeq( 2 );
			tab_select_obj2.m_scale = new Vector3( 1f , 1f , 1f );
			tab_select_obj2.Update( );
			m_wsbutton.setSpriteAnime( tab_select_obj2 , -1.02f , 0f );
			m_wsbutton.noTouchIndex = m_wsbutton.onTouchIndex = 2;
			m_wsbutton.Width = 160f;
			m_wsbutton.Height = 50f;
			m_wsbutton.Pos = new Vector3( 0f , 0f , 0f );
			m_wsbutton.m_touchSe = (int)SE_ID_JINGLE.GIJIN.DECISION;

			// 戻る
			{
				SpriteAnimeObject ret_btn = new SpriteAnimeObject( );
				ret_btn.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes" );
				ret_btn.ChangeSeq( 4 );
				ret_btn.m_scale = new Vector3( 1f , 1f , 1f );
				ret_btn.m_pos = ButtonPos[0];
				ret_btn.Update( );
				m_returnbutton.Height = 80f;
				m_returnbutton.Width = 80f;
				m_returnbutton.setSpriteAnime( ret_btn , 0f , 0f );
				// The return button swaps from frame 4 to frame 5 while touched.
				m_returnbutton.noTouchIndex = 4;
				m_returnbutton.onTouchIndex = 5;
				m_returnbutton.Pos = ButtonPos[0];
				m_returnbutton.m_touchSe = (int)SE_ID_JINGLE.GIJIN.CANCEL;
			}

			// リスト
			int max = Mathf.CeilToInt( ( GlobalDatas.m_userdata.m_unit_storage / 5.0f ) );
			// max is the storage divided into rows of 5, rounded up and capped at 10; storage 23
			// gives ceil(4.6) = 5. It is used only to place the lower sort button.
			if( max > 10 )
				max = 10;
			// The list frame gets no entries of its own; its per-frame work and drawing come from
			// these two callbacks.
			m_listFrame.addObject( new ValteRioCallBackObject(
				listMain_tutorial ,
				listDraw_tutorial )
			);
			m_listFrame.m_pos = new ValteRio.Math.Vector3( 0f , 0f , 0f );
			m_listFrame.WidthMax = 720f;
			m_listFrame.HeightMax = 480f;
			m_listFrame.Width = 720f;
			m_listFrame.Height = 480f;
			m_listFrame.drawScrollBerWidth = false;
			m_listFrame.drawScrollBerHeight = false;
			// Alpha 0, so the frame outline is not visible.
			m_listFrame.m_frameColor = new Color( 0.5f , 0.5f , 0.5f , 0f );

			// ソートボタン
			//		上
			SpriteAnimeObject sortbtn_dev = new SpriteAnimeObject( );
			sortbtn_dev.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes" );
			sortbtn_dev.ChangeSeq( 4 );
			m_sortbutton1.setSpriteAnime( sortbtn_dev , 0f , 0f );
			m_sortbutton1.noTouchIndex = m_sortbutton1.onTouchIndex = 4;
			// Alpha 0 here too, so the button image is tinted fully transparent.
			m_sortbutton1.ImageColor = new Color( 0.5f , 0.5f , 0.5f , 0f );
			m_sortbutton1.Width = 310f;
			m_sortbutton1.Height = 45f;
			m_sortbutton1.Pos = new Vector3( 160f , 100f , 0f );
			m_sortbutton1.m_type = ValteRioTouchButton.Type.Solid;
			m_sortbutton1.m_touchSe = 4;

			//		下
			SpriteAnimeObject sortbtn_dev2 = new SpriteAnimeObject( );
			sortbtn_dev2.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes" );
			sortbtn_dev2.ChangeSeq( 4 );
			m_sortbutton2.setSpriteAnime( sortbtn_dev2 , 0f , 0f );
			m_sortbutton2.noTouchIndex = m_sortbutton2.onTouchIndex = 4;
			m_sortbutton2.ImageColor = new Color( 0.5f , 0.5f , 0.5f , 0f );
			m_sortbutton2.Width = 310f;
			m_sortbutton2.Height = 45f;
			// y = 110 * max + 170; with max 5 that is 720, and at the cap of 10 it is 1270.
			m_sortbutton2.Pos = new Vector3( 160f , 110 * max + 110 + 50 + 10 , 0f );
			m_sortbutton2.m_type = ValteRioTouchButton.Type.Solid;
			m_sortbutton2.m_touchSe = 4;

			// Index into m_sortname that listDraw_tutorial uses for the label on both sort
			// buttons.
			m_sortNo = 0;

			// ソート説明
			m_guideObj = GuideObject.createObject( "顯示能夠開發武裝的MS清單。" , 620f );
			m_guideObj.m_pos.set( 0 , 50 , 1 );
		}
	}

	public override void main( ValteRioInput input )
	{
		// While the navigation text exists, only it receives input, and the return skips the step
		// machine and the m_main_anim update.
		if( m_naviObj != null )
		{
			m_naviObj.main( input );
			if( m_naviObj.getEndCheck() )
			{
				m_naviObj = null;
				// The finger is created once, with the position and angle values passed here, on
				// the frame the text reports it has ended.
				m_finger = new FingerAnimObject( 670f , 420f , 315f );
			}
			return;
		}
		else if( m_finger != null )
		{
			m_finger.main( );
		}

		switch( step )
		{
			// Cases 0 and 1 each use up one frame, so the return button is first checked on the
			// third frame after the text ends.
			case 0:
				step = 1;
				break;
			case 1:
				step = 2;
				break;
			case 2:
				if( m_returnbutton.isTouchUp( input ) )
				{
					// Replaces this scene with the next tutorial window.
					m_manager.clearAddScene( new TutorialDevelopWindow03( m_manager ) );
				}
				break;
		}
		m_main_anim.Update( );
	}

	public override void draw()
	{
		// 背景
		ValteRio2DManager.drawSprite( GameResourcesRoot.TEXTURE_PATH + "bg/bg_kaihatsu_sekkei.png" ,
			0 , 0 , 720 , 480 ,
			10.0f , ValteRio.Math.Matrix44.createTranslate( 0f , 0f , 0f ) , 0.5f , 0.5f , 0.5f , 1f );

		// リスト
		m_listFrame.draw( );
		// Drawn after the list so the return button sits above it; the navigation text or finger
		// is drawn last, on top of everything.
		m_returnbutton.draw( );

		if( m_naviObj != null )
		{
			m_naviObj.draw( );
		}
		if( m_finger != null )
		{
			m_finger.draw( );
		}
	}

	/// <summary>
	/// リストのメイン処理
	/// </summary>
	public int listMain_tutorial( ValteRioInput m_input )
	{
		// Always returns 0, so this screen's list does no per-frame input handling.
		return 0;
	}

	/// <summary>
	/// リストの描画処理
	/// </summary>
	public void listDraw_tutorial( ValteRio.Math.Vector3 scroll )
	{
		// 各機体の開発可能数を表示する
		ValteRio2DManager.drawText( "開發可能數:" , 520 - scroll.x + 2 , 26f , 10f , new Color( 0f , 0f , 0f ) , 12 , 12 , TextAnchor.MiddleLeft );
		// The black copy just before this one is offset 2 pixels right and down, which makes it a
		// shadow under this white text.
		ValteRio2DManager.drawText( "開發可能數:" , 520 - scroll.x , 24f , 10f , new Color( 1f , 1f , 1f ) , 12 , 12 , TextAnchor.MiddleLeft );
		// m_tag 0 counts units and any other value counts ships.
		if( m_tag == 0 )
		{
			int devNum = 0;
			for( int i = 0; i < m_unitList.Count; i++ )
			{
				for( int j = 0; j < 3; j++ )
				{
					// An entry counts when a slot has a nonzero develop ID and the entry's level
					// reaches that slot's required level. The break keeps each entry to one count;
					// for example, at level 4 with slots needing 3 and 5, it adds 1. Entries are
					// read offset by m_listStartNum.
					if( m_unitList[i + m_listStartNum].getDevelopID( j ) != 0 &&
						m_unitList[i + m_listStartNum].getLevel() >= m_unitList[i + m_listStartNum].getDevelopLevel( j ) )
					{
						++devNum;
						break;
					}
				}
			}
			ValteRio2DManager.drawText( devNum.ToString( ) , 685 - scroll.x + 2 , 26f , 10f , new Color( 0f , 0f , 0f ) , 12 , 12 , TextAnchor.MiddleCenter );
			ValteRio2DManager.drawText( devNum.ToString( ) , 685 - scroll.x , 24f , 10f , new Color( 1f , 1f , 1f ) , 12 , 12 , TextAnchor.MiddleCenter );
		}
		else
		{
			int devNum = 0;
			for( int i = 0; i < m_shipList.Count; i++ )
			{
				for( int j = 0; j < 3; j++ )
				{
					// Same count as for units, applied to the ship list.
					if( m_shipList[i + m_listStartNum].getDevelopID( j ) != 0 &&
						m_shipList[i + m_listStartNum].getLevel() >= m_shipList[i + m_listStartNum].getDevelopLevel( j ) )
					{
						++devNum;
						break;
					}
				}
			}
			ValteRio2DManager.drawText( devNum.ToString( ) , 685 - scroll.x + 2 , 26f , 10f , new Color( 0f , 0f , 0f ) , 12 , 12 , TextAnchor.MiddleCenter );
			ValteRio2DManager.drawText( devNum.ToString( ) , 685 - scroll.x , 24f , 10f , new Color( 1f , 1f , 1f ) , 12 , 12 , TextAnchor.MiddleCenter );
		}

		// ここから通常の描画に
		m_main_anim.m_pos = new Vector3( 0f - scroll.x , 0f , 0f );
		// Subtracting scroll.x from the x positions makes the animation, tabs and guide move with
		// the list's horizontal scroll.
		m_main_anim.Update( );
		m_main_anim.Draw( );
		// タブ　上
		m_msbutton.Pos = new Vector3( 0f - scroll.x , 0f , 0f );
		// The selected tab is drawn at grey 128 and the other tab at the darker 64.
		m_msbutton.m_object.color = ( m_tag == 0 )? new SpriteAnimetion.Color( 128 , 128 , 128 , 255 ) : new SpriteAnimetion.Color( 64 , 64 , 64 , 255 );
		m_msbutton.draw( );
		// タブ　下
		m_wsbutton.Pos = new Vector3( 0f - scroll.x , 0f , 0f );
		m_wsbutton.m_object.color = ( m_tag == 1 )? new SpriteAnimetion.Color( 128 , 128 , 128 , 255 ) : new SpriteAnimetion.Color( 64 , 64 , 64 , 255 );
		m_wsbutton.draw( );
		// ソート説明
		m_guideObj.draw( scroll.x );
		// ソートボタン
		m_sortbutton1.draw( );
		m_sortbutton2.draw( );

		// The width is measured once at font size 14 with a 270 limit and is reused for both
		// button labels.
		float len = ValteRio2DManager.getStringSafeSize_Width( m_sortname[(int)m_sortNo] , 14 , 320 - 50 );
		// The label is centred 135 pixels right of each sort button's x and 10 pixels below its y.
		ValteRio2DManager.drawText( m_sortname[(int)m_sortNo] , m_sortbutton1.Pos.x + 135 , m_sortbutton1.Pos.y + 10 , 0f , new Color( 0f , 0f , 0f ) , len , 14 , TextAnchor.UpperCenter );
		ValteRio2DManager.drawText( m_sortname[(int)m_sortNo] , m_sortbutton2.Pos.x + 135 , m_sortbutton2.Pos.y + 10 , 0f , new Color( 0f , 0f , 0f ) , len , 14 , TextAnchor.UpperCenter );

		// 各機体の描画
		ThumbnailObject.updateAnimetion( );
		// Each thumbnail is drawn before its icon, so the icon sits on top.
		for( int i = 0; i < m_thumbnailObj.Count; i++ )
		{
			m_thumbnailObj[i].draw( );
			m_thumbnailObj[i].drawIcon( );
		}
	}
}
