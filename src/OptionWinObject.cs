/*
 * Shows a two-page settings popup and writes the user's choices to LocalSaveData as they are
 * touched. One page sets sound mute, BGM and SE volume sliders and battle-event skip; the other
 * sets a master push switch and six push categories. resetObj rebuilds the sprite and button lists
 * for whichever page isOptionOn selects. list_callMain and list_drawMain are then registered as
 * the scrolling frame's per-frame input and draw callbacks. endFunc saves the local data and
 * copies the push flags into PushSaveData.
 */
using UnityEngine;
using System.Collections.Generic;

using IStringData = ValteRioFontSystem.ValteRioStringData;

/// <summary>
/// Most of the class addresses sprites and buttons by list position (for example sprites 8 and 12
/// are the volume knobs, 9–11 and 13–15 their digits). Adding, removing or reordering entries in
/// set_Option or set_Push shifts these positions and breaks list_callMain, list_drawMain,
/// set_Volume and set_On_Off_Sprite.
/// </summary>
public class OptionWinObject : GGeneObjectInterface
{
	/// <summary>
	/// Owns the slide animation, the list frame and the sprite and button lists that resetObj hands
	/// to it. Created once in _init and reused across page switches.
	/// </summary>
	private GGenePopObject popup ;
	/// <summary>
	/// Rebuilt from scratch by every resetObj call, then assigned to popup.buttons. Index 0 is
	/// always the page tab, which is not in the form and is skipped by the touch loop.
	/// </summary>
	private List<GGenePopObject.PopupButton> ButtonObj ;
	/// <summary>
	/// Index 0 is always the page-independent sprite added in resetObj; the page builder appends
	/// the rest.
	/// </summary>
	private List<GGenePopObject.PopupSprite> SpriteObj ;
	private List<GGenePopObject.PopTextInf> TextObj ;

	private bool iscreate ;

	/// <summary>
	/// Scratch fields reused while building the lists; each list entry gets its own new instance,
	/// so overwriting these afterwards does not affect built entries.
	/// </summary>
	private SpriteAnimeObject tempsb = new SpriteAnimeObject() ;
	private GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite() ;
	private GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton() ;
	/// <summary>
	/// Selects the page: true builds and handles the sound/skip page, false the push page. Flipped
	/// only by the tab button callbacks, each of which then calls resetObj.
	/// </summary>
	private bool isOptionOn = true ;
	
	/// <summary>
	/// Non-empty only while the push on/off confirmation dialog is open; the dialog's close
	/// callback clears it again.
	/// </summary>
	private string guidancetext = string.Empty ;
	/// <summary>
	/// True when a touch was already held on the previous frame. On/off buttons act only on the
	/// first touched frame, while sliders keep responding during a drag.
	/// </summary>
	private bool isOnTouch = false ;
	
	public OptionWinObject()
	{
		iscreate = false ;
	}
	
	public override void _init ()
	{
		// The popup must exist before resetObj, because resetObj writes its sprite, button and
		// frame fields and calls popup.init.
		popup = GGenePopObject.createObject( GGenePopObject.SLIDETYPE.RtoL , GGenePopObject.SLIDETYPE.LtoR , 1.5f , null , null , null , null ) ;
		resetObj();
	}
	
	/// <summary>
	/// Holds the input most recently passed to _main.
	/// </summary>
	ValteRioInput test ;
	public override void _main(ValteRioInput input)
	{
		test = input ;
		popup.main( input ) ;
	}
	
	public override void draw ()
	{
		popup.draw( ) ;
	}
	
	public override void _startAnimeStartFunc ()
	{
		popup.startPopUP();
		base._startAnimeStartFunc();
	}
	
	public override void _returnAnimeStartFunc ()
	{
		// Passes _returnAnimeEndFunc so the popup calls it once its closing slide finishes.
		popup.setEndMode( _returnAnimeEndFunc );
		base._returnAnimeStartFunc();
	}
	
	public override void _addSceneAnimeStartFunc ()
	{
		// Clears any end callback so a closing slide triggered by adding a scene runs nothing
		// afterwards.
		popup.setEndMode( null ) ;
		base._addSceneAnimeStartFunc();
	}
	
	public override bool _isInOutAnimetionEnd ()
	{
		return popup.isInOutEnd();
	}
	
	/// <summary>
	/// On the push page, a pending dialog prompt takes priority over the page's default guidance
	/// text.
	/// </summary>
	public override string getGuidanceText ()
	{
		if( isOptionOn )
			return "設定聲音及活動跳過。";
		else if( guidancetext != string.Empty )
			return guidancetext ;
		else
			return "設定推播通知。" ;
			
	}
	
	public override void endFunc ()
	{
		// Local data is saved before the push flags are mirrored, so both stores end with the same
		// values.
		LocalSaveData.save_file() ;
		
		// Each push flag is stored as an int and becomes true only when it equals exactly 1.
		PushSaveData.setPush( LocalSaveData.m_push_all == 1 );
		PushSaveData.setFriend( LocalSaveData.m_push_friend == 1 );
		PushSaveData.setQuest( LocalSaveData.m_push_quest == 1 );
		PushSaveData.setShop( LocalSaveData.m_push_gasha_shop == 1 );
		PushSaveData.setStatus( LocalSaveData.m_push_en == 1 );
		PushSaveData.setMarket( LocalSaveData.m_push_flea_market == 1 );
		PushSaveData.setInfo( LocalSaveData.m_push_notice == 1 );
		PushSaveData.save();
		
		base.endFunc();
	}
	
	
	public override int getDrawState ()
	{
		return 0 ;
	}
	
	/// <summary>
	/// Runs each frame as the list frame's input callback and always returns 0. While a touch is
	/// held, it checks every in-form button against the touch position and acts by button index,
	/// depending on the current page. With no touch, it releases the scroll lock and restores the
	/// knob scales.
	/// </summary>
	public int list_callMain( ValteRioInput input )
	{
		if( input.isTouch(0) )
		{
			for( int i = 0 ; i < popup.buttons.Count ; i ++ )
			{
				// Buttons not in the form, such as the page tab, are ignored here.
				if( !popup.buttons[i].isInForm )
					continue ;
				
				ValteRioTouchButton button = popup.buttons[i].button ;
				
				if( isOptionOn )
				{
					switch( i )
					{
						// Sound-on button: acts only on a fresh touch and only if currently muted.
						// It restores the saved volumes, plays a confirmation sound and refreshes
						// the mute button pair.
						case 1:
							if( button.isTouch(input.getTouchPos()) && !isOnTouch && LocalSaveData.mute != 0 )
							{
								LocalSaveData.mute = 0 ;
								if( ValteRioSceneManager.m_soundManager != null )
								{
									ValteRioSceneManager.m_soundManager.BgmVolume = LocalSaveData.bgm_volume;
									ValteRioSceneManager.m_soundManager.SeVolume = LocalSaveData.se_volume;
									ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ) , 0 ) ;
								}
								
								set_On_Off_Sprite( 0 ) ;
							}
							break ;
						case 2:
							// Mute button: sets mute to 1 and zeroes both volumes on the sound
							// manager, while the saved volumes are kept for when sound is turned
							// back on.
							if( button.isTouch(input.getTouchPos()) && !isOnTouch && LocalSaveData.mute != 1 )
							{
								LocalSaveData.mute = 1 ;
								if( ValteRioSceneManager.m_soundManager != null )
								{
									ValteRioSceneManager.m_soundManager.BgmVolume = 0 ;
									ValteRioSceneManager.m_soundManager.SeVolume = 0 ;
								}
								
								set_On_Off_Sprite( 0 ) ;
							}
							break ;
							
						// BGM slider hit area. It updates on every held frame so the knob follows
						// a drag.
						case 3:
							if( button.isTouch(input.getTouchPos()))
							{
								// Locks vertical scrolling so horizontal dragging on the slider
								// does not also scroll the list; the release branch unlocks it.
								popup.m_listFrame.scroll_lock_y( true ) ;
								// The track runs from x 165 to 530, a span of 365 pixels, which
								// maps to 0–100.
								float temppos = Mathf.Clamp( input.getTouchPos().x , 165 , 530);
								popup.sprites[8].sprites.m_pos = new Vector3( temppos , 110 , 0);
								
								if( ValteRioSceneManager.m_soundManager != null )
								{
									// Converts the knob x to a whole percentage text: x 347.5
									// gives (347.5-165)/365 = 0.5, which becomes "50"; x 530 gives
									// "100".
									string strvol = ((System.Math.Round((double)((popup.sprites[8].sprites.m_pos.x - 165) / 365) , 2 , System.MidpointRounding.AwayFromZero) * 100)).ToString() ;
									
									// Longer text (for example if the double prints with a
									// fraction) skips the volume, save and digit updates for this
									// frame; only the knob position has moved.
									if( strvol.Length == 0 || strvol.Length > 3 )
										break ;

									// While muted, only the saved value changes, so the choice
									// takes effect when sound is turned back on.
									if( LocalSaveData.mute == 0 )
										ValteRioSceneManager.m_soundManager.BgmVolume = float.Parse( strvol.ToString() ) * 0.01f;
									
									LocalSaveData.bgm_volume = float.Parse( strvol.ToString() ) * 0.01f ;
									
									// The knob is enlarged only on frames after the first of a
									// drag; the release branch resets it to 1.
									if( isOnTouch )
										popup.sprites[8].sprites.m_scale = new Vector3( 1.2f , 1.2f , 1 );
									
									set_Volume( 0 , strvol ) ;
								}
							}
							break ;
							
						// SE slider, using the same mapping as the BGM slider but with knob sprite
						// 12 at y 185.
						case 4:
							if( button.isTouch(input.getTouchPos()))
							{
								popup.m_listFrame.scroll_lock_y( true ) ;
								
								float temppos = Mathf.Clamp( input.getTouchPos().x , 165 , 530);
								popup.sprites[12].sprites.m_pos = new Vector3( temppos , 185 , 0);
								
								if( ValteRioSceneManager.m_soundManager != null )
								{
									string strvol = ((System.Math.Round((double)((popup.sprites[12].sprites.m_pos.x - 165) / 365) , 2 , System.MidpointRounding.AwayFromZero) * 100)).ToString() ;
									
									if( strvol.Length == 0 || strvol.Length > 3 )
										break ;
									
									if( LocalSaveData.mute == 0 )
										ValteRioSceneManager.m_soundManager.SeVolume = float.Parse( strvol.ToString() ) * 0.01f;
									
									LocalSaveData.se_volume = float.Parse( strvol.ToString() ) * 0.01f ;
									
									// A sample sound plays only on the first touched frame, not
									// repeatedly while dragging.
									if( isOnTouch )
										popup.sprites[12].sprites.m_scale = new Vector3( 1.2f , 1.2f , 1 );
									else
										ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath( 1 ) , 0 ) ;
									
									set_Volume( 1 , strvol ) ;
								}
							}
							break ;
							
						// Battle-event skip on and off buttons: each acts on a fresh touch only if
						// the setting actually changes, then refreshes the pair through type 1.
						case 5:
							if( button.isTouch(input.getTouchPos()) && !isOnTouch && !LocalSaveData.battleEventSkip  )
							{
								LocalSaveData.battleEventSkip = true ;
								ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ) , 0 ) ;
								
								set_On_Off_Sprite( 1 ) ;
							}
							break ;
						case 6:
							if( button.isTouch(input.getTouchPos()) && !isOnTouch && LocalSaveData.battleEventSkip )
							{
								LocalSaveData.battleEventSkip = false ;
								ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ) , 0 ) ;
								
								set_On_Off_Sprite( 1 ) ;
							}
							break ;
						case 7:
							break ;
						case 8:
							break ;
					}
				}
				else
				{
					// Push page: the button only acts on the frame where the touch state is up.
					// Earlier frames return before isOnTouch is set, so holding over a button
					// keeps isOnTouch false until release.
					if( button.isTouch(input.getTouchPos()) && !isOnTouch )
					{
						if( input.getState(0) != ValteRioInput.InputTouchState.INPUT_STATE_UP )
							return 0 ;
						
						ValteRioSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ) , 0 ) ;
						
						switch( i )
						{
							// Master switch: set_All_Push stores the value and refreshes all seven
							// pairs, which also enables or dims the category rows.
							case 1:
								set_All_Push( 1 );
								set_On_Off_Sprite( 0 ) ;
								
								guidancetext = "請選擇[OK]。";
								// The list ignores touches while the confirmation dialog is open;
								// the dialog's callback clears the lock and the prompt.
								popup.m_listFrame.m_touchLock = true ;
								CautionObjectOk.createAddObject(
									delegate(){
										guidancetext = string.Empty ;
										popup.m_listFrame.m_touchLock = false ;
									} ,
									new IStringData[]{
										IStringData.createObject("推播通知的功能已設定為ON。" , 1f , Color.white )
									}
								) ;
								
								break ;
							case 2:
								set_All_Push( 0 );
								set_On_Off_Sprite( 0 ) ;
								
								guidancetext = "請選擇[OK]。";
								popup.m_listFrame.m_touchLock = true ;
								CautionObjectOk.createAddObject(
									delegate(){
										guidancetext = string.Empty ;
										popup.m_listFrame.m_touchLock = false ;
									} ,
									new IStringData[]{
										IStringData.createObject("推播通知的功能已設定為OFF" , 1f , Color.white )
									}
								) ;
								
								break ;
							
							// Buttons come in pairs per category, odd index for on and even for
							// off. Category n (1–6) uses buttons 2n+1 and 2n+2 and is redrawn with
							// set_On_Off_Sprite(n).
							case 3:
								LocalSaveData.m_push_notice = 1 ;
								set_On_Off_Sprite( 1 );
								break ;
							case 4:
								LocalSaveData.m_push_notice = 0 ;
								set_On_Off_Sprite( 1 );
								break ;
							case 5:
								LocalSaveData.m_push_quest = 1 ;
								set_On_Off_Sprite( 2 );
								break ;
							case 6:
								LocalSaveData.m_push_quest = 0 ;
								set_On_Off_Sprite( 2 );
								break ;
							case 7:
								LocalSaveData.m_push_en = 1 ;
								set_On_Off_Sprite( 3 );
								break ;
							case 8:
								LocalSaveData.m_push_en = 0 ;
								set_On_Off_Sprite( 3 );
								break ;
							case 9:
								LocalSaveData.m_push_flea_market = 1 ;
								set_On_Off_Sprite( 4 );
								break ;
							case 10:
								LocalSaveData.m_push_flea_market = 0 ;
								set_On_Off_Sprite( 4 );
								break ;
							case 11:
								LocalSaveData.m_push_friend = 1 ;
								set_On_Off_Sprite( 5 );
								break ;
							case 12:
								LocalSaveData.m_push_friend = 0 ;
								set_On_Off_Sprite( 5 );
								break ;
							case 13:
								LocalSaveData.m_push_gasha_shop = 1 ;
								set_On_Off_Sprite( 6 );
								break ;
							case 14:
								LocalSaveData.m_push_gasha_shop = 0 ;
								set_On_Off_Sprite( 6 );
								break ;
						}
					}
				}
			}
			// Set after handling, so the next held frame is treated as a continuation of this
			// touch.
			isOnTouch = true;
		}
		else
		{
			popup.m_listFrame.scroll_lock_y( false ) ;
			
			if( isOptionOn )
			{
				// The knob sprites exist only on the sound page, so their scale is reset only
				// there.
				popup.sprites[8].sprites.m_scale = new Vector3( 1 , 1 , 1 );
				popup.sprites[8].sprites.Update();
				popup.sprites[12].sprites.m_scale = new Vector3( 1 , 1 , 1 );
				popup.sprites[12].sprites.Update();
			}
			
			isOnTouch = false ;
			
		}
		
		return 0 ;
	}
	
	/// <summary>
	/// Draw callback for the list frame. On the sound page it updates and draws only sprites inside
	/// the frame's visible scope, hiding leading zero digits. On the push page it draws every
	/// in-form sprite. Buttons are drawn when their 45-pixel band is in scope.
	/// </summary>
	public void list_drawMain( ValteRio.Math.Vector3 scroll )
	{
		for( int i = 0 ; i < popup.sprites.Count ; i ++ )
		{
			if( !popup.sprites[i].isInForm )
				continue ;
			
			if( isOptionOn )
			{
				if( popup.m_listFrame.drawScope( popup.sprites[i].sprites.m_pos.y , popup.sprites[i].sprites.m_pos.y + popup.sprites[i].sprites.m_pos.y + 170) )
				{
					popup.sprites[i].sprites.Update();

					// Digit sequence 27 is the zero glyph (set_Volume uses 27 + digit). The
					// hundreds digit is hidden when it is zero.
					if( (i == 9 || i == 13) && popup.sprites[i].sprites.GetSeqIndex() == 27 )
						continue ;
					
					// The tens digit is hidden only when both it and the hundreds digit are zero.
					// So "5" shows one digit, "50" shows two, and "0" shows only the units zero.
					if( (i == 10 || i == 14) && popup.sprites[i].sprites.GetSeqIndex() == 27 && popup.sprites[i-1].sprites.GetSeqIndex() == 27 )
						continue ;
					 
					popup.sprites[i].sprites.Draw() ;
				}
			}
			else
			{
				// Push-page sprites are drawn without Update or a scope check.
				popup.sprites[i].sprites.Draw() ;
			}
		}
		
		foreach( GGenePopObject.PopupButton pb in popup.buttons )
		{
			if( pb.isInForm && popup.m_listFrame.drawScope( pb.button.Pos.y , pb.button.Pos.y + 45) )
				pb.button.draw() ;
		}
	}
	
	
	/// <summary>
	/// Builds the content of the current page from scratch and attaches it to the popup, then
	/// applies the saved settings to the new sprites. Called from _init and from both tab
	/// callbacks.
	/// </summary>
	private void resetObj()
	{
		ButtonObj = new List<GGenePopObject.PopupButton>() ;
		SpriteObj = new List<GGenePopObject.PopupSprite>() ;
		
		ValteRioWindowFrame flist = new ValteRioWindowFrame() ;
		flist.addObject( new ValteRioCallBackObject( list_callMain , list_drawMain ) ) ; 
		flist.m_pos = new ValteRio.Math.Vector3( 40 , 100, 0);
		flist.WidthMax = 640; 
		// The sound page fits in the 310-pixel view, so it gets no vertical scrollbar. The push
		// page content reaches 540 and scrolls.
		flist.HeightMax = (isOptionOn)?310:540;
		
		flist.Width = 640;
		flist.Height = 310;
		flist.drawScrollBerWidth = false ;
		flist.drawScrollBerHeight = (isOptionOn)?false:true;
		flist.m_frameColor = new Color( 0.5f , 0.5f , 0.5f , 0 );
		
		// Index 0 on both pages; it is not in the form, so the list draw skips it.
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  0 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		tempsb.m_pos = new Vector3( 0 , 0 , 0 );
		
		temppopupsprite = new GGenePopObject.PopupSprite() ;
		temppopupsprite.sprites = tempsb ;
		temppopupsprite.isInForm = false ;
		SpriteObj.Add( temppopupsprite ) ;
		
		if( isOptionOn )
			set_Option() ;
		else
			set_Push() ;
		
		popup.sprites = SpriteObj ;
		popup.buttons = ButtonObj ;
		popup.m_listFrame = flist ;
		popup.init() ;

		// The saved state can only be applied after the lists are attached, because
		// set_On_Off_Sprite and set_Volume index popup.buttons and popup.sprites.
		if( isOptionOn )
		{
			for( byte i = 0 ; i < 2 ; i ++ )
				set_On_Off_Sprite( i ) ;
			
			// A volume of 0.5 gives "50". Text whose length is not 1 to 3 characters leaves all
			// three digits at the zero glyph.
			set_Volume( (byte) 0 , ( LocalSaveData.bgm_volume * 100 ).ToString() ) ;
			// The inverse of the slider mapping: 0.5 puts the knob at 0.5 × 365 + 165 = 347.5.
			popup.sprites[8].sprites.m_pos.x = LocalSaveData.bgm_volume * 365 + 165 ;
			set_Volume( (byte) 1 , (LocalSaveData.se_volume * 100).ToString() ) ;
			popup.sprites[12].sprites.m_pos.x = LocalSaveData.se_volume * 365 + 165 ;
		}
		else
		{
			for( byte i = 0 ; i < 7 ; i ++ )
				set_On_Off_Sprite( i ) ;
		}
		
		iscreate = true ;
	}
	
	/// <summary>
	/// Appends the sound page entries in the exact order the index-based code expects. Sprites: 1
	/// and 2 are outside the form; 3–7 are row sprites; 8 is the BGM knob; 9–11 are the BGM digits;
	/// 12 is the SE knob; 13–15 are the SE digits. Buttons: 0 is the tab; 1–2 are sound on/off; 3
	/// and 4 are the slider hit areas; 5–6 are skip on/off.
	/// </summary>
	private void set_Option()
	{
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  23 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		tempsb.m_pos = new Vector3( 15 , 2 , 0 );
		tempsb.Update() ;
		
		temppopupsprite = new GGenePopObject.PopupSprite() ;
		temppopupsprite.sprites = tempsb ;
		temppopupsprite.isInForm = false ;
		SpriteObj.Add( temppopupsprite ) ;
		
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq( 26 ) ;
		
		tempbutton = new GGenePopObject.PopupButton() ;
		tempbutton.button.setSpriteAnime( tempsb , 0 , 0 , false , false ) ;
		tempbutton.button.Width = 100;
		tempbutton.button.Height = 40;
		tempbutton.button.Pos = new Vector3(  115 , 2 , 0 ) ;
		tempbutton.button.noTouchIndex = 26;
		tempbutton.button.onTouchIndex = 26;
		tempbutton.button.m_touchSe = 4 ;
		// The tab switches to the push page by flipping the flag and rebuilding everything.
		tempbutton.button.m_callback = 
			delegate(){
				isOptionOn = false ;
				resetObj() ;
			} ;
		
		tempbutton.isInForm = false ;
		ButtonObj.Add( tempbutton ) ;
		
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  37 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		tempsb.m_pos = new Vector3( 40 , 55 , 0 );
		tempsb.Update() ;
		
		temppopupsprite = new GGenePopObject.PopupSprite() ;
		temppopupsprite.sprites = tempsb ;
		temppopupsprite.isInForm = false ;
		SpriteObj.Add( temppopupsprite ) ;
		
		// Sprites 3, 4 and 5, at y 0, 75 and 150; 4 and 5 are the ones dimmed when muted.
		for( int i = 0 ; i < 3 ; i ++ )
		{
			tempsb = new SpriteAnimeObject() ;
			tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
			tempsb.ChangeSeq(  (short)(i+4) ) ;
			tempsb.m_scale = new Vector3(1 , 1 , 1);
			tempsb.m_pos = new Vector3( 25 , i * 75 , 0 );
			tempsb.Update() ;
			
			temppopupsprite = new GGenePopObject.PopupSprite() ;
			temppopupsprite.sprites = tempsb ;
			temppopupsprite.isInForm = true ;
			SpriteObj.Add( temppopupsprite ) ;
		}
		
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  8 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		tempsb.m_pos = new Vector3( 25 , 240 , 0 );
		tempsb.Update() ;
		
		temppopupsprite = new GGenePopObject.PopupSprite() ;
		temppopupsprite.sprites = tempsb ;
		temppopupsprite.isInForm = true ;
		SpriteObj.Add( temppopupsprite ) ;
		
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  9 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		tempsb.m_pos = new Vector3( 25 , 325 , 0 );
		
		temppopupsprite = new GGenePopObject.PopupSprite() ;
		temppopupsprite.sprites = tempsb ;
		temppopupsprite.isInForm = true ;
		SpriteObj.Add( temppopupsprite ) ;
		
		// Buttons 1 and 2; set_On_Off_Sprite replaces their placeholder sequence 17 with the
		// on/off look.
		ButtonObj.Add( create_Button( new Vector3( 300 , 11 , 0 ) ) ) ;
		ButtonObj.Add( create_Button( new Vector3( 470 , 11 , 0 ) ) ) ;
		
		// Sprite 8, the BGM knob, starting at the left end of the track; resetObj moves it to the
		// saved volume.
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  3 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		tempsb.m_pos = new Vector3( 165 , 110 , 0 );
		tempsb.Update() ;
		
		temppopupsprite = new GGenePopObject.PopupSprite() ;
		temppopupsprite.sprites = tempsb ;
		temppopupsprite.isInForm = true ;
		SpriteObj.Add( temppopupsprite ) ;

		
		
		
		// Sprites 9–11, the hundreds, tens and units digits 12 pixels apart.
		for( int i = 0 ; i < 3 ; i ++ )
		{
			tempsb = new SpriteAnimeObject() ;
			tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
			tempsb.ChangeSeq(  27 ) ;
			tempsb.m_scale = new Vector3(1 , 1 , 1);
			tempsb.m_pos = new Vector3( 555 + i * 12 , 100 , 0 );
			tempsb.Update() ;
			
			temppopupsprite = new GGenePopObject.PopupSprite() ;
			temppopupsprite.sprites = tempsb ;
			temppopupsprite.isInForm = true ;
			SpriteObj.Add( temppopupsprite ) ;
		}
		
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  3 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		tempsb.m_pos = new Vector3( 165 , 185 , 0 );
		tempsb.Update() ;
		
		temppopupsprite = new GGenePopObject.PopupSprite() ;
		temppopupsprite.sprites = tempsb ;
		temppopupsprite.isInForm = true ;
		SpriteObj.Add( temppopupsprite ) ;
		
		
		for( int i = 0 ; i < 3 ; i ++ )
		{
			tempsb = new SpriteAnimeObject() ;
			tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
			tempsb.ChangeSeq(  27 ) ;
			tempsb.m_scale = new Vector3(1 , 1 , 1);
			tempsb.m_pos = new Vector3( 555 + i * 12 , 175 , 0 );
			tempsb.Update() ;
			
			temppopupsprite = new GGenePopObject.PopupSprite() ;
			temppopupsprite.sprites = tempsb ;
			temppopupsprite.isInForm = true ;
			SpriteObj.Add( temppopupsprite ) ;
		}
		
		// Button 3: a 375-wide band centred on the BGM track, with zero-alpha colour and no text,
		// so only the knob and digits show.
		tempbutton = new GGenePopObject.PopupButton() ;
		tempbutton.button.ImageColor = new Color( 0 , 0.3f , 0.3f , 0 ) ;
		tempbutton.button.Width = 375 ;
		tempbutton.button.Height = 45 ;
		tempbutton.button.Text = string.Empty ;
		tempbutton.button.Pos = new Vector3( 345 , 110 , 0 ) ;
		tempbutton.isInForm = true ;
		ButtonObj.Add( tempbutton ) ;
		
		tempbutton = new GGenePopObject.PopupButton() ;
		tempbutton.button.ImageColor = new Color( 0 , 0.3f , 0.3f , 0 ) ;
		tempbutton.button.Width = 375 ;
		tempbutton.button.Height = 45 ;
		tempbutton.button.Text = string.Empty ;
		tempbutton.button.Pos = new Vector3( 345 , 185 , 0 ) ;
		tempbutton.button.m_touchSe = 3 ;
		
		tempbutton.isInForm = true ;
		ButtonObj.Add( tempbutton ) ;
		
		// Buttons 5 and 6, the battle-event skip pair.
		ButtonObj.Add( create_Button( new Vector3( 300 , 251 , 0 ) ) ) ;
		ButtonObj.Add( create_Button( new Vector3( 470 , 251 , 0 ) ) ) ;
	}
	
	/// <summary>
	/// Shows a 0–100 value right-aligned on the three digit sprites (type 0 uses 9–11, type 1 uses
	/// 13–15). For example "7" sets only the units to sequence 34, and "100" sets 28, 27 and 27.
	/// </summary>
	private void set_Volume( byte type , string val )
	{
		int first = ( type == 0 )? 9:13;
		
		// All three digits start at zero, so a shorter value never leaves stale digits from a
		// previous value.
		for( int a = first ; a < first+3 ; a ++ )
			popup.sprites[a].sprites.ChangeSeq( 27 );
		
		
		
		// Values of other lengths leave every digit at zero.
		switch( val.Length )
		{
			case 1:
				popup.sprites[first + 2].sprites.ChangeSeq( (short)(27+short.Parse(val.ToString())) );
				break ;
			case 2:
				popup.sprites[first + 1].sprites.ChangeSeq( (short)(27+short.Parse(val[0].ToString())) );
				popup.sprites[first + 2].sprites.ChangeSeq( (short)(27+short.Parse(val[1].ToString())) );
				break ;
			case 3:
				popup.sprites[first + 0].sprites.ChangeSeq( (short)(27+short.Parse(val[0].ToString())) );
				popup.sprites[first + 1].sprites.ChangeSeq( (short)(27+short.Parse(val[1].ToString())) );
				popup.sprites[first + 2].sprites.ChangeSeq( (short)(27+short.Parse(val[2].ToString())) );
				break ;
		}
	}
	
	/// <summary>
	/// Appends the push page in index order. Buttons: 0 is the tab back to the sound page; 1–2 are
	/// the master pair; 3–14 are six category pairs. Sprites: 4–9 are the category rows that
	/// set_On_Off_Sprite dims through type + 3.
	/// </summary>
	private void set_Push()
	{
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  24 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		
		tempbutton = new GGenePopObject.PopupButton() ;
		tempbutton.button.setSpriteAnime( tempsb , 0 , 0 , false , false ) ;
		tempbutton.button.Width = 100;
		tempbutton.button.Height = 40;
		tempbutton.button.Pos = new Vector3( 15 , 2 , 0 ) ;
		tempbutton.button.noTouchIndex = 24;
		tempbutton.button.onTouchIndex = 24;
		tempbutton.button.m_touchSe = 4 ;
		tempbutton.isInForm = false ;
		// Flips back to the sound page and rebuilds.
		tempbutton.button.m_callback = 
			delegate()
			{
				isOptionOn = true ;
				
				resetObj() ;
			} ;
		
		ButtonObj.Add( tempbutton ) ;
		
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  25 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		tempsb.m_pos = new Vector3( 115 , 2 , 0 );
		tempsb.Update() ;
		
		temppopupsprite = new GGenePopObject.PopupSprite() ;
		temppopupsprite.sprites = tempsb ;
		temppopupsprite.isInForm = false ;
		SpriteObj.Add( temppopupsprite ) ;
		
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  38 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		tempsb.m_pos = new Vector3( 40 , 55 , 0 );
		tempsb.Update() ;
		
		temppopupsprite = new GGenePopObject.PopupSprite() ;
		temppopupsprite.sprites = tempsb ;
		temppopupsprite.isInForm = false ;
		SpriteObj.Add( temppopupsprite ) ;
		
		tempsb = new SpriteAnimeObject() ;
		tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb.ChangeSeq(  10 ) ;
		tempsb.m_scale = new Vector3(1 , 1 , 1);
		tempsb.m_pos = new Vector3( 25 , 0 , 0 );
		tempsb.Update() ;
		
		temppopupsprite = new GGenePopObject.PopupSprite() ;
		temppopupsprite.sprites = tempsb ;
		temppopupsprite.isInForm = true ;
		SpriteObj.Add( temppopupsprite ) ;
		
		// Category rows 75 pixels apart starting at y 90; each row's button pair sits 11 pixels
		// lower.
		for( int i = 0 ; i < 6 ; i ++ )
		{
			tempsb = new SpriteAnimeObject() ;
			tempsb.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
			tempsb.ChangeSeq(  (short)( i + 11 ) ) ;
			tempsb.m_scale = new Vector3(1 , 1 , 1);
			tempsb.m_pos = new Vector3( 25 , i * 75 + 90 , 0 );
			tempsb.Update() ;
			
			temppopupsprite = new GGenePopObject.PopupSprite() ;
			temppopupsprite.sprites = tempsb ;
			temppopupsprite.isInForm = true ;
			SpriteObj.Add( temppopupsprite ) ;
		}
		
		
		ButtonObj.Add( create_Button( new Vector3( 300 , 11 , 0 ) ) ) ;
		ButtonObj.Add( create_Button( new Vector3( 470 , 11 , 0 ) ) ) ;
		
		// Pair i lands at buttons 3 + 2i and 4 + 2i, matching the category cases in list_callMain.
		for( int i=0;i<6;i++ )
		{
			ButtonObj.Add( create_Button( new Vector3( 300 , i * 75 + 101 , 0 ) ) ) ;
			ButtonObj.Add( create_Button( new Vector3( 470 , i * 75 + 101 , 0 ) ) ) ;
		}
	}
	
	/// <summary>
	/// Creates a 100×45 on/off button with placeholder sequence 17; set_On_Off_Sprite sets the real
	/// on/off sequences afterwards.
	/// </summary>
	private GGenePopObject.PopupButton create_Button( Vector3 pos )
	{
		SpriteAnimeObject tempsb_f = new SpriteAnimeObject( ) ;
		tempsb_f.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		tempsb_f.ChangeSeq( 17 ) ;
		
		GGenePopObject.PopupButton tempbutton_f = new GGenePopObject.PopupButton() ;
		tempbutton_f.button.setSpriteAnime( tempsb_f , 0 , 0 , false , false ) ;
		tempbutton_f.button.Width = 100;
		tempbutton_f.button.Height = 45;
		tempbutton_f.button.m_touchSe = 4 ;
		tempbutton_f.button.Pos = pos ;
		tempbutton_f.button.noTouchIndex = tempbutton_f.button.onTouchIndex = 17 ;
		tempbutton_f.isInForm = true ;
		
		return tempbutton_f ;
	}
	
	
	/// <summary>
	/// Redraws the on/off button pair for one setting from LocalSaveData. The set-on state shows
	/// sequences 17 and 22, otherwise 19 and 20. On the sound page type 0 is mute (buttons 1–2) and
	/// type 1 is skip (5–6). On the push page type t uses buttons 2t+1 and 2t+2.
	/// </summary>
	private void set_On_Off_Sprite( byte type )
	{
		SpriteAnimeObject buttonsb1 = new SpriteAnimeObject() ;
		SpriteAnimeObject buttonsb2 = new SpriteAnimeObject() ;
		buttonsb1.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		buttonsb2.LoadFromFile( string.Format( "{0}data/anim/{1}.bytes" , GameResourcesRoot.MENU_PATH , "option2" )) ;
		
		short index1 = -1 ;
		short index2 = -1 ;
		int bi = -1 ;
		bool ischeck = false ;
		
		if( isOptionOn )
		{
			// The first button of each pair means on: sound on when mute is 0, skip on when
			// battleEventSkip is true.
			if( (type == 0 && LocalSaveData.mute == 0) || ( type == 1 && LocalSaveData.battleEventSkip ))
				ischeck = true ;
			else
				ischeck = false ;
				
			if( type == 0 )
				bi = 1 ;
			else if( type == 1 )
				bi = 5 ;
			else
				bi = 7 ;
		}
		else
		{
			switch( type )
			{
				case 0:
					if( LocalSaveData.m_push_all == 1 )
						ischeck = true ;
					else
						ischeck = false ;
					
					break ;
				case 1:
					if( LocalSaveData.m_push_notice == 1 )
						ischeck = true ;
					else
						ischeck = false ;
					break ;
				case 2:
					if( LocalSaveData.m_push_quest == 1 )
						ischeck = true ;
					else
						ischeck = false ;
					break ;
				case 3:
					if( LocalSaveData.m_push_en == 1 )
						ischeck = true ;
					else
						ischeck = false ;
					break ;
				case 4:
					if( LocalSaveData.m_push_flea_market == 1 )
						ischeck = true ;
					else
						ischeck = false ;
					break ;
				case 5:
					if( LocalSaveData.m_push_friend == 1 )
						ischeck = true ;
					else
						ischeck = false ;
					break ;
				case 6:
					if( LocalSaveData.m_push_gasha_shop == 1 )
						ischeck = true ;
					else
						ischeck = false ;
					break ;
			}
			
			// Push types 0–6 map to first buttons 1, 3, 5, …, 13.
			bi = type * 2 + 1 ;
		}
		
		if( ischeck )
		{
			index1 = 17 ;
			index2 = 22 ;
		}
		else
		{
			index1 = 19 ;
			index2 = 20 ;
		}
		
		// The -1 check can only trigger if bi was never assigned; both page branches always set
		// it.
		if( bi == -1 )
			return ;
		
		buttonsb1.ChangeSeq( index1 ) ;
		buttonsb2.ChangeSeq( index2 ) ;
		
		popup.buttons[bi].button.setSpriteAnime( buttonsb1 , 0 , 0 , false , false ) ;
		popup.buttons[bi+1].button.setSpriteAnime( buttonsb2 , 0 , 0 , false , false ) ;
		popup.buttons[bi].button.onTouchIndex = popup.buttons[bi].button.noTouchIndex = index1 ;
		popup.buttons[bi+1].button.onTouchIndex = popup.buttons[bi+1].button.noTouchIndex = index2 ;
		
		if( isOptionOn )
		{
			if( type == 0 )
			{
				// Turning sound on restores full colour and knob animation on the volume rows
				// (sprites 4–5 and 8–15). Muting dims them and stops the knobs.
				if( LocalSaveData.mute == 0 )
				{
					popup.sprites[4].sprites.color = new SpriteAnimetion.Color( 225 , 225 , 225 , 225 ) ;
					popup.sprites[5].sprites.color = new SpriteAnimetion.Color( 225 , 225 , 225 , 225 ) ;
					
					for( int i = 8 ; i < 16 ; i ++ )
					{
						if( i == 8 || i == 12 )
							popup.sprites[i].sprites.m_speed = 1 ;
						popup.sprites[i].sprites.color = new SpriteAnimetion.Color( 225 , 225 , 225 , 225 ) ;
						popup.sprites[i].sprites.color = new SpriteAnimetion.Color( 225 , 225 , 225 , 225 ) ;
					}
					
				}
				else
				{
					popup.sprites[4].sprites.color = new SpriteAnimetion.Color( 60 , 60 , 60 , 160 ) ;
					popup.sprites[5].sprites.color = new SpriteAnimetion.Color( 60 , 60 , 60 , 160 ) ;
					
					for( int i = 8 ; i < 16 ; i ++ )
					{
						if( i == 8 || i == 12 )
							popup.sprites[i].sprites.m_speed = 0 ;
						popup.sprites[i].sprites.color = new SpriteAnimetion.Color( 60 , 60 , 60 , 160 ) ;
						popup.sprites[i].sprites.color = new SpriteAnimetion.Color( 60 , 60 , 60 , 160 ) ;
					}
				}
			}
		}
		else if( type > 0 )
		{
			// With the master switch off, each category pair is made inactive and dimmed together
			// with its row sprite (type 1 → sprite 4, …, type 6 → sprite 9). Turning it on
			// reverses this.
			if( LocalSaveData.m_push_all == 0 )
			{
				popup.buttons[bi].button.m_active = false ;
				popup.buttons[bi].button.m_object.color = new SpriteAnimetion.Color( 60 , 60 , 60 , 160 ) ;
				popup.buttons[bi+1].button.m_active = false ;
				popup.buttons[bi+1].button.m_object.color = new SpriteAnimetion.Color( 60 , 60 , 60 , 160 ) ;
				popup.sprites[ type + 3 ].sprites.color = new SpriteAnimetion.Color( 60 , 60 , 60 , 160 ) ;
			}
			else
			{
				popup.buttons[bi].button.m_active = true ;
				popup.buttons[bi].button.m_object.color = new SpriteAnimetion.Color( 225 , 225 , 225 , 225 ) ;
				popup.buttons[bi+1].button.m_active = true ;
				popup.buttons[bi+1].button.m_object.color = new SpriteAnimetion.Color( 225 , 225 , 225 , 225 ) ;
				popup.sprites[ type + 3 ].sprites.color = new SpriteAnimetion.Color( 225 , 225 , 225 , 225 ) ;
			}
		}
	}
	
	
	/// <summary>
	/// Stores the master switch (1 on, 0 off) and refreshes all seven push pairs, so the categories
	/// pick up the new enabled or dimmed state.
	/// </summary>
	private void set_All_Push( byte s )
	{
		LocalSaveData.m_push_all = s ;
		for( byte i = 0 ; i < 7 ; i ++ )
		{
			set_On_Off_Sprite( i );
		}
	}
}
