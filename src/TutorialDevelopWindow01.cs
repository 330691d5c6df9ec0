/*
 * Shows the tutorial version of the develop menu. init builds the background, six menu buttons
 * from TOP.bytes sequences, a return button and three side buttons, and starts the navigation text
 * when m_active_no is 2, which the constructor sets. main gives all input to the navigation text
 * until it ends, then shows a finger, and only the button at m_active_no responds. Touching it
 * plays a selection animation at that button, and when the animation ends the scene is replaced
 * with TutorialStrengthenListMS. draw runs the base drawing, flushes it, then draws the navigation
 * text or the finger.
 */
using UnityEngine;

using ValteRio;

/// <summary>
/// 開発トップ画面
/// </summary> 
class TutorialDevelopWindow01 : DevelopWindow
{
	TutorialNaviObject m_navi = null;
	FingerAnimObject m_finger = null;

	/// <summary>
	/// False until the active button is touched; after that main only waits for m_touch_select_anim
	/// to finish.
	/// </summary>
	bool	m_anim_end = false;
	/// <summary>
	/// Index into m_buttonObjects and m_poss of the only button that responds to touch.
	/// </summary>
	byte	m_active_no;

	public TutorialDevelopWindow01( MenuScene manager )
		: base( manager )
	{

		// デフォルト処理                          
		m_active_no = 2;
	}

	/// <summary>
	/// Returns two threads: a ticket fetch and the tutorial-advance request for the value 16.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] 
        {
            LocalSaveData.createGetTicketThread( m_manager , NetworkSetting.IS_DUMMY_CONNECT_TITLE , null , false , string.Empty )
            , TutorialMenuScene.createNextTutorialThread( m_manager , 16 , NetworkSetting.IS_DUMMY_CONNECT_TITLE )
        };
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override void init()
	{
		{
			// Called before any objects are built for this screen.
			restart( );

			// 背景
			m_back_obj = new SpriteAnimeObject( );
			m_back_obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes" );
			m_back_obj.ChangeSeq( 1 );
			m_back_obj.m_pos = new Vector3( 0.0f , 0.0f , 0f );

			SpriteAnimeObject bgObj = new SpriteAnimeObject( );
			bgObj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes" );
			bgObj.ChangeSeq( 3 );


			// ボタン
			for( int i = 0; i < 6; i++ )
			{
				// こいつはアニメ
				SpriteAnimeObject obj = new SpriteAnimeObject( );
				// Holds the sequence loaded for this button so it can also be used as the touch
				// index; i 0 to 4 map to 8 to 12, and i 5 maps to 17.
				int st = 0;
				if( i == 0 )
				{
					obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes" );
					obj.ChangeSeq( 8 );
					st = 8;
				}
				else if( i == 1 )
				{
					obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes" );
					obj.ChangeSeq( 9 );
					st = 9;
				}
				else if( i == 2 )
				{
					obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes" );
					obj.ChangeSeq( 10 );
					st = 10;
				}
				else if( i == 3 )
				{
					obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes" );
					obj.ChangeSeq( 11 );
					st = 11;
				}
				else if( i == 4 )
				{
					obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes" );
					obj.ChangeSeq( 12 );
					st = 12;
				}
				else if( i == 5 )
				{
					obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes" );
					obj.ChangeSeq( 17 );
					st = 17;
				}

				m_buttonObjects[i] = new ValteRioTouchButton( );
				m_buttonObjects[i].setSpriteAnime( obj , 0f , 0f );
				m_buttonObjects[i].Width = 250f;
				m_buttonObjects[i].Height = 57f;
				// The same frame is used for both states, so these buttons show no visual change
				// when touched.
				m_buttonObjects[i].noTouchIndex = m_buttonObjects[i].onTouchIndex = (short)st;
				m_buttonObjects[i].Pos = m_poss[i];
				m_buttonObjects[i].m_touchSe = 4;
			}

			// 戻るボタン
			{
				SpriteAnimeObject ret_btn = new SpriteAnimeObject( );
				ret_btn.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes" );
				ret_btn.ChangeSeq( 4 );

				// Slot 6 follows the six menu buttons, so m_buttonObjects and m_poss need at least
				// seven entries.
				m_buttonObjects[6] = new ValteRioTouchButton( );
				m_buttonObjects[6].setSpriteAnime( ret_btn , 0f , 0f );
				m_buttonObjects[6].Text = Texts[6];
				m_buttonObjects[6].Width = 80f;
				m_buttonObjects[6].Height = 80f;
				m_buttonObjects[6].noTouchIndex = 4;
				m_buttonObjects[6].onTouchIndex = 5;
				m_buttonObjects[6].Pos = m_poss[6];
				m_buttonObjects[6].m_touchSe = (int)SE_ID_JINGLE.GIJIN.CANCEL;
			}

			// ソートボタン
			SpriteAnimeObject obj1 = new SpriteAnimeObject( );
			m_devleop.Width = 80f;
			m_devleop.Height = 80f;
			// The three side buttons are stacked at x 625, at y 260, 155 and 55.
			m_devleop.Pos.Set( 625f , 260f , 0f );
			obj1.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/main.bytes" );
			obj1.ChangeSeq( 10 );
			m_devleop.setSpriteAnime( obj1 , 0f , 0f );
			m_devleop.onTouchIndex = 10;
			m_devleop.noTouchIndex = 11;
			m_devleop.m_touchSe = 4;

			SpriteAnimeObject obj2 = new SpriteAnimeObject( );
			m_box.Width = 80f;
			m_box.Height = 80f;
			m_box.Pos.Set( 625f , 155f , 0f );
			obj2.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes" );
			obj2.ChangeSeq( 30 );
			m_box.setSpriteAnime( obj2 , 0f , 0f );
			m_box.onTouchIndex = 31;
			m_box.noTouchIndex = 30;
			m_box.m_touchSe = 4;

			SpriteAnimeObject obj3 = new SpriteAnimeObject( );
			m_list.Width = 80f;
			m_list.Height = 80f;
			m_list.Pos.Set( 625f , 55f , 0f );
			obj3.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes" );
			obj3.ChangeSeq( 58 );
			m_list.setSpriteAnime( obj3 , 0f , 0f );
			m_list.onTouchIndex = 59;
			m_list.noTouchIndex = 58;
			m_list.m_touchSe = 4;
		}


		// Resets step, although this class's main does not read it.
		step = 0;

		// チュートリアル部分
		if( m_active_no == 2 )
		{
			// The text and the later finger are created only when the active button is 2.
			m_navi = new TutorialNaviObject( TutorialTextDataBase.createTutorialText( new int[] { 62 , 63 , 64 , 65 , 66 } ) , false );
		}
	}

	public override void main( ValteRioInput input )
	{
		// While the navigation text exists, only it receives input, and the return keeps the
		// buttons from being touched.
		if( m_navi != null )
		{
			m_navi.main( input );
			if( m_navi.getEndCheck() )
			{
				m_navi = null;
				if( m_active_no == 2 )
				{
					m_finger = new FingerAnimObject( 470f , 130f , 225f );
				}
			}
			return;
		}
		else
		{
			if( m_finger != null )
			{
				m_finger.main( );
			}
		}

		if( !m_anim_end )
		{
			// Only the button at m_active_no is checked, so touching any other button does
			// nothing.
			if( m_buttonObjects[m_active_no].isTouchUp( input ) )
			{
				m_anim_end = true;
				m_touch_select_anim = new SpriteAnimeObject( );
				m_touch_select_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes" );
				m_touch_select_anim.ChangeSeq( 14 );
				// The selection animation is placed at the touched button's position.
				m_touch_select_anim.m_pos.Set( m_poss[m_active_no].x , m_poss[m_active_no].y , 0f );
			}
		}
		else
		{
			// After the touch, main waits each frame for the animation to end before changing the
			// scene.
			if( m_touch_select_anim.isEnd() )
			{
				// クリアして始める
				m_manager.clearAddScene( new TutorialStrengthenListMS( m_manager ) );
			}
		}
	}

	public override void draw()
	{
		base.draw( );
		// Flushes the base drawing before the overlays are issued.
		ValteRio2DManager.sendBuffer( );
		if( m_navi != null )
		{
			// The navigation text is drawn only while it has not ended; the finger is drawn only
			// once the text object is gone.
			if( m_navi.getEndCheck() == false )
			{
				ValteRio2DManager.sendBuffer( );
				// バックの方にある ナビは表示していいよ
				m_navi.draw( );
			}
		}
		else if( m_finger != null )
		{
			m_finger.draw( );
		}
	}
}
