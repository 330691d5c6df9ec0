/*
 * Sets up a tutorial version of the development list screen. The constructor adds a tutorial unit
 * to the player's units and replaces the development master data with a fixed ten-entry table.
 * init collects owned units and ships that have a development slot, lays out the buttons and the
 * list frame, and opens a tutorial text window. main feeds input only to that window until it
 * ends. It then shows a finger pointer and, two frames later, passes input to the list frame,
 * whose callbacks listMain_tutorial and listDraw_tutorial handle touches and drawing. Touching the
 * first thumbnail opens the tutorial development list for the first unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//開発リスト画面
class TutorialDelelopDevelopListTop01 : DevelopListTop
{
	/// <summary>
	/// Tutorial text window. While it is non-null, main feeds it input and skips everything else;
	/// it is set to null once it reports its end.
	/// </summary>
	TutorialNaviObject m_naviObj = null;
	/// <summary>
	/// Stays null until the text window ends, so the pointer only appears after the text is read.
	/// </summary>
	FingerAnimObject m_finger = null;
	/// <summary>
	/// Step counter for main. Values 0 and 1 each advance after one frame, and 2 is where the list
	/// frame gets input, so list touches start two frames after the text closes.
	/// </summary>
	int m_year = 0;
	/// <summary>
	/// Runs before init, so the unit added here is already in m_units when init builds m_unitList.
	/// </summary>
	public TutorialDelelopDevelopListTop01(MenuScene manager):base(manager,START.FADE)
	{
		//チュートリアルなのでデータを追加する
		GlobalDatas.m_userdata.m_units.Add(UnitData.createObject(30016601, 10, 0, "1", 0, 0, 0));

		//開発マスターを追加する
		List<PrilaLio.GameConnectProt.develop_data> master = new List<PrilaLio.GameConnectProt.develop_data>();

		// Each entry pairs a unit_id with a target_id and a level threshold lv. Unit 30016601,
		// added just above, is the source of entries 3 (lv 10) and 4 (lv 25).
		PrilaLio.GameConnectProt.develop_data develop = null;
		
		develop = new PrilaLio.GameConnectProt.develop_data();
		develop.id = 1;
		develop.unit_id = 30000102;
		develop.lv = 10; //Lvを越えた時に開発可能
		develop.target_id = 30000104;
		master.Add(develop);

		develop = new PrilaLio.GameConnectProt.develop_data();
		develop.id = 2;
		develop.unit_id = 30009301;
		develop.lv = 10; //Lvを越えた時に開発可能
		develop.target_id = 30009304;
		master.Add(develop);

		develop = new PrilaLio.GameConnectProt.develop_data();
		develop.id = 3;
		develop.unit_id = 30016601;
		develop.lv = 10; //Lvを越えた時に開発可能
		develop.target_id = 30016603;
		master.Add(develop);

		develop = new PrilaLio.GameConnectProt.develop_data();
		develop.id = 4;
		develop.unit_id = 30016601;
		develop.lv = 25; //Lvを越えた時に開発可能
		develop.target_id = 30016604;
		master.Add(develop);

		develop = new PrilaLio.GameConnectProt.develop_data();
		develop.id = 5;
		develop.unit_id = 30016602;
		develop.lv = 20; //Lvを越えた時に開発可能
		develop.target_id = 30016601;
		master.Add(develop);

		develop = new PrilaLio.GameConnectProt.develop_data();
		develop.id = 6;
		develop.unit_id = 30016602;
		develop.lv = 20; //Lvを越えた時に開発可能
		develop.target_id = 30016603;
		master.Add(develop);

		develop = new PrilaLio.GameConnectProt.develop_data();
		develop.id = 7;
		develop.unit_id = 30016603;
		develop.lv = 10; //Lvを越えた時に開発可能
		develop.target_id = 30016601;
		master.Add(develop);

		develop = new PrilaLio.GameConnectProt.develop_data();
		develop.id = 8;
		develop.unit_id = 30016603;
		develop.lv = 25; //Lvを越えた時に開発可能
		develop.target_id = 30016604;
		master.Add(develop);

		develop = new PrilaLio.GameConnectProt.develop_data();
		develop.id = 9;
		develop.unit_id = 30016703;
		develop.lv = 10; //Lvを越えた時に開発可能
		develop.target_id = 30016701;
		master.Add(develop);

		develop = new PrilaLio.GameConnectProt.develop_data();
		develop.id = 10;
		develop.unit_id = 30016703;
		develop.lv = 25; //Lvを越えた時に開発可能
		develop.target_id = 30016704;
		master.Add(develop);

		// Existing development data is reset (argument -1) before the table is loaded, so only
		// these ten entries are registered, in id order.
		DataBaseUnit.developdata_reset(-1);
		for (int i = 0; i < master.Count; i++)
		{
			DataBaseUnit.developdata_set(master[i]);
		}
		// Logs the number of entries loaded, which is 10 here.
		ValteRioDebugLogSystem.debugLog("tutorial_develop_masterdata :"+master.Count);

	}

//通信スレッドを返す
	public override NetworkThreadObject[] startConnect()
	{
		// Two threads run for this screen: one fetches a ticket and one advances the tutorial with
		// step number 19. Both use the dummy-connect setting.
		return new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE,null,false,""),
			TutorialMenuScene.createNextTutorialThread(m_manager,19,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
		};
	}

	/// <summary>
	/// Returning false keeps the base class guide hidden during the tutorial.
	/// </summary>
	public override bool isDrawGuide()
	{
		return false;
	}

	public override void init()
	{
		// The window shows the single tutorial text with id 99.
		m_naviObj = new TutorialNaviObject(
		TutorialTextDataBase.createTutorialText(new int[]{
			99,
		}), false);

		m_manager.test = "開發畫面TOP";
		
		m_year = 0;
		//MS
		int count = GlobalDatas.m_userdata.m_units.Count();
		// Entries whose id is 0 are skipped, and an MSObject is built from the item_id of every
		// other unit.
		for (int i = 0; i < count; i++)
		{
			if(GlobalDatas.m_userdata.m_units[i].id != 0)
			{
				MSObject temp_obj = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
				
				//開発済みは除く
				if( temp_obj.getDevelopID(0) != 0 && temp_obj.getDevelopLevel(0) != 0
						||temp_obj.getDevelopID(1) != 0 && temp_obj.getDevelopLevel(1) != 0 
						||temp_obj.getDevelopID(2) != 0 && temp_obj.getDevelopLevel(2) != 0)
				{
					// A unit is kept when at least one of its three slots has both a non-zero
					// develop ID and a non-zero develop level.
					m_unitList.Add( temp_obj );
				}
			}
		}
		
		//WS
		int count2 = GlobalDatas.m_userdata.m_ships.Count();
		for (int i = 0; i < count2; i++)
		{
			if(GlobalDatas.m_userdata.m_ships[i].id != 0)
			{
				WSObject temp_obj = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
				
				//開発済みは除く
				if( temp_obj.getDevelopID(0) != 0 && temp_obj.getDevelopLevel(0) != 0
						||temp_obj.getDevelopID(1) != 0 && temp_obj.getDevelopLevel(1) != 0 
						||temp_obj.getDevelopID(2) != 0 && temp_obj.getDevelopLevel(2) != 0)
				{
					m_shipList.Add( temp_obj );
				}
			}
		}
		
		// Runs after both lists are filled, so units and ships are sorted together in one pass.
		SortManager();

		//バック
		m_main_anim = new SpriteAnimeObject();
		// The background and both tab buttons load the same kaihatsu.bytes file, using sequences
		// 10, 1 and 2.
		m_main_anim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kaihatsu.bytes");
		m_main_anim.ChangeSeq( 10 );
		m_main_anim.m_scale = new Vector3(1f,1f,1f);
		m_main_anim.m_pos = new Vector3(0,0,0);
		m_main_anim.Update();
		
		//MSselectボタン
		SpriteAnimeObject msbutton_anime= new SpriteAnimeObject();
		msbutton_anime.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kaihatsu.bytes");
		msbutton_anime.ChangeSeq( 1 );
		msbutton_anime.m_scale = new Vector3(1f,1f,1f);
		msbutton_anime.Update();
		m_msbutton.setSpriteAnime (msbutton_anime, 0 ,0, false, false);
		m_msbutton.onTouchIndex = m_msbutton.noTouchIndex = (short)1;
		m_msbutton.Width = 160;
		m_msbutton.Height = 50;
		m_msbutton.Pos = new Vector3(0, 0, 0);
		m_msbutton.m_touchSe = 1;
		
		//WSselectボタン
		SpriteAnimeObject wsbutton_anime= new SpriteAnimeObject();
		wsbutton_anime.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/kaihatsu.bytes");
		wsbutton_anime.ChangeSeq( 2 );
		wsbutton_anime.m_scale = new Vector3(1f,1f,1f);
		wsbutton_anime.Update();
		// Same setup as the MS button, except the sprite offset is -1.02 on x.
		m_wsbutton.setSpriteAnime(wsbutton_anime, -1.02f, 0, false, false);
		m_wsbutton.onTouchIndex = m_wsbutton.noTouchIndex = (short)2;
		m_wsbutton.Width = 160;
		m_wsbutton.Height = 50;
		m_wsbutton.Pos = new Vector3(0, 0, 0);
		m_wsbutton.m_touchSe = 1;
		
		SpriteAnimeObject anim_return = new SpriteAnimeObject();
		anim_return.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo2.bytes");
		anim_return.ChangeSeq( 4 );
		anim_return.m_scale = new Vector3(1f,1f,1f);
		// The return button sits at ButtonPos[0] and shows frame 4 at rest and frame 5 while
		// touched.
		anim_return.m_pos = ButtonPos[ 0 ];
		anim_return.Update();
		m_returnbutton.Height = 80;
		m_returnbutton.Width = 80;
		m_returnbutton.setSpriteAnime(anim_return, 0, 0, false, false);
		m_returnbutton.noTouchIndex = 4;
		m_returnbutton.onTouchIndex = 5;
		m_returnbutton.Pos = ButtonPos[ 0 ];
		m_returnbutton.m_touchSe = 3;
		
		// One list row is counted per five storage slots, rounded up and capped at 10. For
		// example, a storage of 23 gives ceil(4.6) = 5, and a storage of 60 gives 12, which is
		// capped to 10.
		int addNum = (int)Mathf.CeilToInt(GlobalDatas.m_userdata.m_unit_storage/5.0f);
		if( addNum > 10 ) addNum = 10;
		
		// The frame calls listMain_tutorial for input and listDraw_tutorial for drawing. At
		// 720x480 with the maximum equal to the size and scroll bars off, it does not scroll here,
		// and its frame colour has alpha 0.
		m_listFrame.addObject(new ValteRioCallBackObject(listMain_tutorial, listDraw_tutorial));
		m_listFrame.m_pos = new ValteRio.Math.Vector3(0f,0f,0f);
		m_listFrame.WidthMax = 720f;
		m_listFrame.HeightMax = 480f;
		m_listFrame.Width = 720f;
		m_listFrame.Height = 480f;
		m_listFrame.drawScrollBerWidth = false;
		m_listFrame.drawScrollBerHeight = false;
		m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		
		SpriteAnimeObject temp_anime = new SpriteAnimeObject();
		temp_anime.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/kyouka.bytes" );
		temp_anime.ChangeSeq(4);
		m_sortbutton1.setSpriteAnime (temp_anime, 0, 0, false, false);
		m_sortbutton1.noTouchIndex = 4;
		m_sortbutton1.onTouchIndex = 4;
		// Tinted with alpha 0, so the button mainly serves as a solid 310x45 touch area under the
		// sort label text.
		m_sortbutton1.ImageColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		m_sortbutton1.Width = 310;
		m_sortbutton1.Height = 45;
		m_sortbutton1.Pos = new Vector3(160, 100, 0);
		m_sortbutton1.m_type = ValteRioTouchButton.Type.Solid;
		m_sortbutton1.m_touchSe = 4;
		
		SpriteAnimeObject temp_anime2 = new SpriteAnimeObject();
		temp_anime2.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/kyouka.bytes" );
		temp_anime2.ChangeSeq(4);
		m_sortbutton2.setSpriteAnime (temp_anime2, 0, 0, false, false);
		m_sortbutton2.noTouchIndex = 4;
		m_sortbutton2.onTouchIndex = 4;
		m_sortbutton2.ImageColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		m_sortbutton2.Width = 310;
		m_sortbutton2.Height = 45;
		// Placed below the rows sized by addNum. With addNum 5 this gives y = 100 + 10 + 50 + 550
		// + 10 = 720.
		m_sortbutton2.Pos = new Vector3(160, 100+10+50+(110*(addNum)) + 10, 0);
		m_sortbutton2.m_type = ValteRioTouchButton.Type.Solid;
		m_sortbutton2.m_touchSe = 4;
		
		// Index 0 selects the first entry of m_sortname for both sort labels.
		m_sortNo = 0;
		
		
		m_guideObj = GuideObject.createObject("顯示能夠開發武裝的MS清單。", 620);
		m_guideObj.m_pos.set(0,50,1f);
	}
	
	public override void main(ValteRioInput input)
	{
		if(m_naviObj != null)
		{
			m_naviObj.main( input );
			if(m_naviObj.getEndCheck())
			{
				m_naviObj = null;
				// Points at the first item in the list.
				m_finger = new FingerAnimObject(95, 205, 135 ); //分類の初めのやつ
			}
			// No other step runs while the text window is open, including the background animation
			// update below.
			return;
		}

		if( m_finger != null )
		{
			m_finger.main();
		}

		// The list frame only receives input from step 2 onward.
		switch(m_year )
		{
		case 0://キャラクター表示
			m_year++;
			break;
			
		case 1://ボタン・ウィンドウ表示
			m_year++;
			break;
			
		case 2:////メイン
			m_listFrame.main(input);
			break;
		}
		
		m_main_anim.Update();
	}
	
	public override void draw()
	{
//背景
		ValteRio2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH +"bg/bg_kaihatsu_sekkei.png",
			 0, 0, 720, 480, 	10,	 
			 ValteRio.Math.Matrix44.createTranslate(0,0,0), 
			 0.5f, 0.5f, 0.5f, 1f,	0, 0, 1f, 1f, false,false);
		
		// Drawn after the background and before the return button, text window and finger, so the
		// tutorial overlays stay on top.
		m_listFrame.draw ();
//戻るボタン
		m_returnbutton.draw();

		if( m_naviObj != null ) m_naviObj.draw();

		if( m_finger != null ) m_finger.draw();
	}
	
	
	
	/// <summary>
	/// Only a touch-up on the first thumbnail is handled. It replaces the current scenes with the
	/// tutorial development list for m_unitList[0], the first unit after sorting. The method
	/// returns 0 in every case.
	/// </summary>
	public int listMain_tutorial(ValteRioInput m_input)
	{
		if( m_thumbnailObj[0].isTouchUp(m_input) )
		{
			m_manager.clearAddScene( new MenuScene.MenuSubScene[]{ new TutorialDelelopDevelopList( m_manager, DevelopList.START.FADE, 0, m_unitList[0], null) } );
		}
		return 0;
	}
	
	public void listDraw_tutorial(ValteRio.Math.Vector3 scroll)
	{
		// Each label is drawn twice: first in black, 2 px right and down, as a shadow, then in
		// white on top.
		ValteRio2DManager.drawText( "開發可能數:", 520 - scroll.x + 2, 26, 10f,
			new Color(0,0,0), 12.0f, 12.0f, TextAnchor.MiddleLeft);
		ValteRio2DManager.drawText( "開發可能數:", 520 - scroll.x, 24, 10f,
			new Color(1,1,1), 12.0f, 12.0f, TextAnchor.MiddleLeft);
		if( m_tag == 0 )
		{
			// Counts units that have at least one slot whose non-zero develop ID is reached by the
			// unit's level. The break stops a unit from being counted more than once.
			int cnt = 0;
			for( int i = 0; i < m_unitList.Count; i++ )
			{
				for(int j = 0; j < 3; j++)
				{
					if( m_unitList[i + m_listStartNum].getDevelopID(j) != 0 &&
						m_unitList[i + m_listStartNum].getLevel() >= m_unitList[i + m_listStartNum].getDevelopLevel(j)) { cnt++; break; }
					
				}
			}
			ValteRio2DManager.drawText( cnt.ToString(), 685 - scroll.x + 2, 26, 10f,
				new Color(0,0,0), 12.0f, 12.0f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText( cnt.ToString(), 685 - scroll.x, 24, 10f,
				new Color(1,1,1), 12.0f, 12.0f, TextAnchor.MiddleCenter);
		}
		else
		{
			// Same count over the ship list when the ship tab (m_tag other than 0) is selected.
			int cnt = 0;
			for( int i = 0; i < m_shipList.Count; i++ )
			{
				for(int j = 0; j < 3; j++)
				{
					if( m_shipList[i + m_listStartNum].getDevelopID(j) != 0 &&
						m_shipList[i + m_listStartNum].getLevel() >= m_shipList[i + m_listStartNum].getDevelopLevel(j)) { cnt++; break; }
					
				}
			}
			ValteRio2DManager.drawText( cnt.ToString(), 685 - scroll.x + 2, 26, 10f,
				new Color(0,0,0), 12.0f, 12.0f, TextAnchor.MiddleCenter);
			ValteRio2DManager.drawText( cnt.ToString(), 685 - scroll.x, 24, 10f,
				new Color(1,1,1), 12.0f, 12.0f, TextAnchor.MiddleCenter);
		}
		
		// Everything drawn in the list follows the horizontal scroll by subtracting scroll.x.
		m_main_anim.m_pos = new Vector3(-scroll.x,0,0);
		m_main_anim.Update();
		m_main_anim.Draw();
		
		//MSbutton
		m_msbutton.Pos = new Vector3(-scroll.x,0,0);
		// The selected tab is drawn in lighter grey (128) and the other tab in darker grey (64).
		m_msbutton.m_object.color = (m_tag==0)? new SpriteAnimetion.Color(128,128,128,255):new SpriteAnimetion.Color(64,64,64,255);
		m_msbutton.draw();
		
		//WSbutton
		m_wsbutton.Pos = new Vector3(-scroll.x,0,0);
		m_wsbutton.m_object.color = (m_tag==1)? new SpriteAnimetion.Color(128,128,128,255):new SpriteAnimetion.Color(64,64,64,255);
		m_wsbutton.draw();
		
		//ボタンその他
		m_guideObj.draw(scroll.x);
		
		m_sortbutton1.draw();
		m_sortbutton2.draw ();
		// The text width is shrunk to fit within 270, and both sort buttons share this width,
		// centred 135 px from each button's x.
		float m_size = ValteRio2DManager.getStringSafeSize_Width(m_sortname[m_sortNo], 14.0f, 270);
		ValteRio2DManager.drawText(m_sortname[m_sortNo] ,m_sortbutton1.Pos.x+135, m_sortbutton1.Pos.y+10, 0f,
			new Color(0f,0f,0f), m_size, 14.0f, TextAnchor.UpperCenter);
		ValteRio2DManager.drawText(m_sortname[m_sortNo] ,m_sortbutton2.Pos.x+135, m_sortbutton2.Pos.y+10, 0f,
			new Color(0f,0f,0f), m_size, 14.0f, TextAnchor.UpperCenter);
		
		//武器・防具を描画
		ThumbnailObject.updateAnimetion();
		for (int i = 0; i < m_thumbnailObj.Count; i++) {
			m_thumbnailObj [i].draw ();
			m_thumbnailObj [i].drawIcon ();
		}
	}
}
