/*
 * Runs a slide-in sort and filter panel. create builds a sort-direction toggle, eight rarity
 * filter buttons, a sort-type window button and a return button, then queues a slide animation
 * whose offset the animation manager writes into the linked TransObject. Each frame the caller
 * runs main with input and then draw. main hands input first to an open select window, then to a
 * pending direction switch, and otherwise steps m_mode through 0 slide-in, 1 interactive, 2
 * slide-out and 3 finished, which endCheck reports. draw adds m_basePos to m_pos for every part so
 * the slide moves the whole panel, and the getters expose the chosen values.
 */
using UnityEngine;
using System.Collections.Generic;
using ValteRio.Math;
using ValteRio;
using Vector3 = UnityEngine.Vector3;
using Vector4 = ValteRio.Math.Vector4;

public class sort_button_obj
{	
	
	/// <summary>
	/// Non-null only while the sort-type check-box window is open; main sends all input to it and
	/// clears it once isEnd is true, and draw draws it last.
	/// </summary>
	SelectWindowObject m_selectWindowObj = null;
	
	/// <summary>
	/// 45x45 touch area that opens the sort-type window; draw recomputes its position every frame.
	/// </summary>
	private	ValteRioTouchButton m_sortWindow = new ValteRioTouchButton();
	private	ValteRioTouchButton m_button_sort = new ValteRioTouchButton();
	/// <summary>
	/// Eight filter buttons: index 0 sets m_rare to 127, and indices 1 to 7 each toggle one bit,
	/// 0x01 up to 0x40.
	/// </summary>
	private List<ValteRioTouchButton> m_button_rare = new List<ValteRioTouchButton>();
	private ValteRioTouchButton m_return = new ValteRioTouchButton();
	private	SpriteAnimeObject	m_anim = new SpriteAnimeObject();
	
	/// <summary>
	/// Labels indexed by m_sort_type; create may replace this with a shorter array, so m_sort_type
	/// must stay below its length for draw.
	/// </summary>
	private string[]	m_sortname = new string[5]{"期限","標準","COST","稀有度","武裝距離"};
	
	/// <summary>
	/// Sort direction, 0 or 1; it selects sprite sequence 1 or 3 for the sort button.
	/// </summary>
	private	int m_sort_ud = 0;
	/// <summary>
	/// 1 while the sort button plays its switch sequence (2 or 4); main blocks everything else
	/// until that ends, then flips m_sort_ud.
	/// </summary>
	private	byte m_sort_change = 0;
	private	int m_sort_type = 0;
	private	int m_rare = 0;
	
	/// <summary>
	/// Return button look state for setButtonChange: 10 normal, 11 alternate, and 1 or 0 as
	/// one-shot requests to switch to alternate or back.
	/// </summary>
	private	byte m_change = 10;
	
	private	byte m_mode = 0;
	
	private	Vector3	m_pos = new Vector3();
	
	/// <summary>
	/// Holds the slide animations; each setAnimetionObject_pos call adds one object linked to
	/// m_basePos.
	/// </summary>
	private	ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();
	
	private	TransObject	m_basePos = new TransObject();
	
	public	sort_button_obj()
	{}
	
	/// <summary>
	/// Adds a non-looping translation starting at (px,py,pz) with a key at the given frame holding
	/// (ex,ey,ez). Linking to m_basePos makes each update write the offset there, and modes 0 and 2
	/// of main wait until the manager reports every object ended.
	/// </summary>
	public	void	setAnimetionObject_pos( float px , float py , float pz , int frame , float ex , float ey , float ez )
	{
		ValteRioAnimetionObject	obj_pos = new ValteRioAnimetionObject(
										 new Vector4(px,py,pz,1.0f) , new Vector4(0.0f,0.0f,0.0f,0.0f) ,
										 new Vector4(1.0f,1.0f,1.0f,1.0f) , new Vector4(0.5f,0.5f,0.5f,1.0f) );
		obj_pos.addTransAnim( new ValteRioAnimetionObject.KeyState( frame ,  new Vector4(ex,ey,ez,0.0f)) );
		obj_pos.m_linkObject = m_basePos;
		obj_pos.isLoop = false;
		m_animManager.addObject( new ValteRioAnimObjManager.ListObject(obj_pos,true) );
		m_animManager.linkUpdate();
	}	
	
	//	生成
	static public sort_button_obj create( Vector3 pos , int category ,
		int sort_ud , int sort_tyep , int sort_rare)
	{
		sort_button_obj	ret = new sort_button_obj();
		ret.m_pos = pos;
		
		ret.m_sortWindow = new ValteRioTouchButton();
		ret.m_sortWindow.Width = 45.0f;
		ret.m_sortWindow.Height = 45.0f;
		ret.m_sortWindow.Pos.Set(492,135,0);
		ret.m_sortWindow.m_touchSe = 1;
		
		{
			SpriteAnimeObject anim = new SpriteAnimeObject();
			anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
			// Direction 0 shows sequence 1 and direction 1 sequence 3; both touch indices use that
			// same sequence, so the button has no separate pressed look.
			anim.ChangeSeq( (short)((sort_ud==0)?1:3) );
	
			ret.m_button_sort = new ValteRioTouchButton();
			ret.m_button_sort.Width = 135;
			ret.m_button_sort.Height = 47;
			ret.m_button_sort.Pos.Set(400,60,0);
			ret.m_button_sort.setSpriteAnime( anim , 0 , 0 ,false,false);
			ret.m_button_sort.noTouchIndex = (short)((sort_ud==0)?1:3);
			ret.m_button_sort.onTouchIndex = (short)((sort_ud==0)?1:3);
			ret.m_button_sort.m_touchSe = 1;
			
			ret.m_sort_change = 0;
		}
		
		// Button i shows sequence 5+i; buttons 0 to 4 are 107 wide and 5 to 7 are 147 wide,
		// matching the wider spacing of their row in draw.
		for( int	i=0;i<8;i++ )
		{
			SpriteAnimeObject	anim = new SpriteAnimeObject();
			anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
			anim.ChangeSeq( (short)(5+i) );
		
			ValteRioTouchButton	p = new ValteRioTouchButton();
			p.setSpriteAnime( anim , 0 , 0 ,false,false);
			p.noTouchIndex = (short)(5+i);
			p.onTouchIndex = (short)(5+i);
			p.Pos.Set(0,0,0);
			p.m_touchSe = 1;
			if( i < 5 ) {
				p.Width = 107;
				p.Height = 47;
			}else{
				p.Width = 147;
				p.Height = 47;
			}
			ret.m_button_rare.Add(p);
		}
		
		//	オブジェクト生成.
		ret.m_anim = new SpriteAnimeObject();
		ret.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
		ret.m_anim.m_scale = new Vector3(1.0f,1.0f,1.0f);
		ret.m_anim.ChangeSeq(0);
		ret.m_anim.m_pos.Set(48,40,0);
		ret.m_anim.Update();
		

		// Idle and pressed looks 4 and 5 from halo2.bytes; setButtonChange restores exactly these
		// values.
		SpriteAnimeObject anim2 = new SpriteAnimeObject();
		anim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		anim2.ChangeSeq( 4 );
		
		ret.m_return = new ValteRioTouchButton();
		ret.m_return.Height = 80.0f;
		ret.m_return.Width = 80.0f;
		ret.m_return.setSpriteAnime(anim2 , 0 , 0 , false,false);
		ret.m_return.noTouchIndex = 4;
		ret.m_return.onTouchIndex = 5;
		ret.m_return.Pos = new Vector3(500,300,0);
		ret.m_return.m_touchSe = 3;
		
		ret.m_change = 10;
		{
			// draw keeps inactive buttons dark whatever m_rare holds.
			if( category == 0 || category == 4 || category == 5 || category == 6 ) {
				//	上書き
				for( int i=0;i<ret.m_button_rare.Count;i++ ) {
					ret.m_button_rare[i].m_object.color.set(64.0f,64.0f,64.0f,255.0f);
					ret.m_button_rare[i].m_active = false;
				}
			}
		}
		{
			ret.m_sort_ud = sort_ud;
			ret.m_sort_type = sort_tyep;
			ret.m_rare = sort_rare;
			
			ret.m_mode = 0;
			
			// Slide-in: offset starts at y -500 and is keyed to zero at frame 10.
			ret.setAnimetionObject_pos( 0,-500,0 , 10,0,0,0);
		}

		// Gives 1, 5, 4 or 3 labels; category 4 falls through to the last branch and gets 3.
		if( category == 0 || category == 5 || category == 6 || category == 7 ) {
			//	特殊.
			ret.m_sortname = new string[1]{"期限"};
		}else if( category == 1 || category == 2 ) {
			//	味方・敵.
			ret.m_sortname = new string[5]{"期限","標準","COST","稀有度","武裝距離"};
		}else if( category == 3 ) {
			//	イベント.
			ret.m_sortname = new string[4]{"期限","標準","COST","稀有度"};
		}else {
			//	その他.
			ret.m_sortname = new string[3]{"期限","標準","COST"};
		}
		
		return	ret;
		
	}
	
	/**	ソート.	*/
	public	int	getSortUD()
	{
		return m_sort_ud;
	}
	/**	ソートタイプ*/
	public	int	getSortType()
	{
		return m_sort_type;
	}
	/**	レアリティ　*/
	public	int	getSortRare()
	{
		return	m_rare;
	}


	/// <summary>
	/// Per-frame input handling. The early returns mean only one stage acts per frame: an open
	/// select window, then a pending direction switch, then the current m_mode phase.
	/// </summary>
	public	void	main( ValteRioInput input )
	{
		if (m_selectWindowObj != null) {
			m_selectWindowObj.main (input);
			if (m_selectWindowObj.isEnd() == true) {
				m_selectWindowObj = null;
			}
			return;
		}

		// After the switch animation ends, the direction flips and the button goes back to a
		// static sequence and is reactivated. Example: direction 0, tap shows sequence 2; when it
		// ends m_sort_ud becomes 1 and sequence 3 is shown.
		if( m_button_sort != null && m_sort_change == 1 ) {
			if( m_button_sort.m_object.isEnd() == true ) {
				m_sort_change = 0;
				
				//	初期化.
				m_sort_ud = (m_sort_ud==0)?(1):(0);

				int	anim_i = 0;
				anim_i =  ( m_sort_ud == 0 )?1:3;
				
				SpriteAnimeObject	anim = new SpriteAnimeObject();
				anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
				anim.ChangeSeq( (short)(anim_i) );
				
				m_button_sort.setSpriteAnime( anim , 0 , 0 ,false,false);
				m_button_sort.noTouchIndex = (short)((anim_i));
				m_button_sort.onTouchIndex = (short)((anim_i));
				m_button_sort.m_touchSe = 1;
				
				m_button_sort.m_object.Update();
				m_button_sort.m_active = true;
			}
			
			return;
		}
		
		switch(m_mode) {
		case 0:	//	アニメーション開始待ち
			{
				m_animManager.update();
				if( m_animManager.isAllEnd() == true )
				{
					//	アニメーション終了!
					m_mode = 1;
				}
			}
			break;
		case 1:	//	待ち
			{
				// Only the first released button is handled per frame. Example: m_rare 0x05,
				// tapping index 3 clears 0x04 giving 0x01; tapping index 2 instead sets 0x02
				// giving 0x07. Index 0 sets 127, all seven bits 0x01 to 0x40.
				for( int	i=0;i<m_button_rare.Count;i++ ) {
					if( m_button_rare[i].isTouchUp(input) == true ) {
						//	処理実行.
						if( i == 0 ) {	//	無し.
							m_rare = 127;
						}
						if( i == 1 ) {	//	ノーマル.
							if( (m_rare&0x01) != 0 ) {
								m_rare ^= 0x01;
							}else{
								m_rare |= 0x01;
							}
						}
						if( i == 2 ) {	//	レア.
							if( (m_rare&0x02) != 0 ) {
								m_rare ^= 0x02;
							}else{
								m_rare |= 0x02;
							}
						}
						if( i == 3 ) {	//	SR.
							if( (m_rare&0x04) != 0 ) {
								m_rare ^= 0x04;
							}else{
								m_rare |= 0x04;
							}
						}
						if( i == 4 ) {	//	SSR.
							if( (m_rare&0x08) != 0 ) {
								m_rare ^= 0x08;
							}else{
								m_rare |= 0x08;
							}
						}
						if( i == 5 ) {	//	UR.
							if( (m_rare&0x10) != 0 ) {
								m_rare ^= 0x10;
							}else{
								m_rare |= 0x10;
							}
						}
						if( i == 6 ) {	//	LR.
							if( (m_rare&0x20) != 0 ) {
								m_rare ^= 0x20;
							}else{
								m_rare |= 0x20;
							}
						}
						if( i == 7 ) {
							if( (m_rare&0x40) != 0 ) {
								m_rare ^= 0x40;
							}else{
								m_rare |= 0x40;
							}
						}
						
						ValteRioDebugLogSystem.debugLog( "m_rare :" + m_rare );
						
						return;		//	一個のみ.
					}
				}
				// Starts the switch: sequence 2 from direction 0, sequence 4 from direction 1. The
				// button stays inactive until the block at the top of main restores it.
				if( m_button_sort.isTouchUp(input) == true )
				{
					if( m_sort_ud == 0 && m_sort_change == 0 )
					{
						m_sort_change = 1;
					
						SpriteAnimeObject	anim = new SpriteAnimeObject();
						anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
						anim.ChangeSeq( (short)(2) );
				
						m_button_sort.setSpriteAnime( anim , 0 , 0 ,false,false);
						m_button_sort.noTouchIndex = (short)(2);
						m_button_sort.onTouchIndex = (short)(2);
						m_button_sort.m_touchSe = 1;
						m_button_sort.m_object.Update();
						m_button_sort.m_active = false;
				
					}else
					if( m_sort_ud == 1 && m_sort_change == 0 )
					{
						m_sort_change = 1;
					
						SpriteAnimeObject	anim = new SpriteAnimeObject();
						anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
						anim.ChangeSeq( (short)(4) );
				
						m_button_sort.setSpriteAnime( anim , 0 , 0 ,false,false);
						m_button_sort.noTouchIndex = (short)(4);
						m_button_sort.onTouchIndex = (short)(4);
						m_button_sort.m_touchSe = 1;
						m_button_sort.m_object.Update();
						m_button_sort.m_active = false;
				
					}
					
					return;
				}
				if( m_sortWindow.isTouchUp(input) == true )
				{
					// The window lists m_sortname with m_sort_type preselected; its callback
					// copies the window's m_index back into m_sort_type.
					m_selectWindowObj = SelectWindowObject.createCheckBoxObject(
						m_sort_type, 
						new SelectWindowObject.Callback(() => {
							m_sort_type = m_selectWindowObj.m_index;
						}),
						m_sortname
					);
				}
				// Starts the slide-out from zero to y -500 over 10 frames and enters mode 2.
				if( m_return.isTouchUp(input) == true )
				{
					//	アニメーション開始.
					setAnimetionObject_pos( 0,0,0 , 10,0,-500,0);
					
					m_mode =2;
					return;
				}
			}
			break;
		case 2:	//	アニメーション終了待ち
			{
				m_animManager.update();
				// Mode 3 is set only after all animations end; endCheck then returns true.
				if( m_animManager.isAllEnd() == false ) return;	//	アニメーションが終了するまで処理させない.
				
				
				m_mode = 3;	//	完全に抜けた.
			}
			break;
		}
	}
	
	//	終了判定.
	public	bool	endCheck()
	{
		if( m_mode == 3 ) return true;
		return false;
	}
	
	//	ボタン状態を更新.
	public	void	setButtonChange( int sort_ud , int sort_type , int sort_rare )
	{
		if( m_change == 10 ) {
			if( m_sort_ud != sort_ud || m_sort_type != sort_type || m_rare != sort_rare ) {
				m_change = 1;	//	クリック.
			}
		}
		if( m_change == 11 ) {
			if( m_sort_ud == sort_ud && m_sort_type == sort_type && m_rare == sort_rare ) {	//	値が戻る.
				m_change = 0;
			}
		}

		//	しばらくボタン状態を変更.
		if( m_return != null ) {
			if( m_change == 1 )
			{
				//	オブジェクトを再生成
				SpriteAnimeObject	ani_obj =new SpriteAnimeObject();
				ani_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
				ani_obj.ChangeSeq( (short)80 );
				
				m_return.setSpriteAnime( ani_obj , 0 , 0 , false,false);
				m_return.noTouchIndex = 80;
				m_return.onTouchIndex = 81;
				m_return.m_touchSe = 4;
				
				m_return.m_object.Update();
				
				m_change = 11;
			}else
			if( m_change == 0 )
			{
				//	元に戻す.
				SpriteAnimeObject	ani_obj =new SpriteAnimeObject();
				ani_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
				ani_obj.ChangeSeq( (short)4 );
				
				m_return.setSpriteAnime( ani_obj , 0 , 0 , false,false);
				m_return.noTouchIndex = 4;
				m_return.onTouchIndex = 5;
				m_return.m_touchSe = 3;
				
				m_return.m_object.Update();
				
				m_change = 10;
			}
		}

	}
	
	/// <summary>
	/// Draws background, panel sprite, buttons, label and return button, each offset by m_pos plus
	/// m_basePos so the slide moves them together. It also recolours the rarity buttons from m_rare
	/// and m_active on every call.
	/// </summary>
	public	void	draw()
	{
			//	背景をおく.
		ValteRio2DManager.drawSprite("" , 0,0,480+240,480 , 0 ,
			Matrix44.createTranslate(0, 0, m_pos.z),
			0,0 , 0 , 0.25f , 0 , 0 , 1,1 , false,false  );
		
		if( m_anim != null )
		{
			m_anim.m_pos.Set(m_pos.x+m_basePos.m_pos.x,m_pos.y+m_basePos.m_pos.y,m_pos.z+m_basePos.m_pos.z);
			m_anim.Update();
			m_anim.Draw();
		}
		
		m_button_sort.Pos.Set( m_pos.x+m_basePos.m_pos.x+400 , m_pos.y + m_basePos.m_pos.y + 60 , m_pos.z + m_basePos.m_pos.z);
		m_button_sort.draw();
		
		// Index 0 is lit whenever active; the others need both m_active and their bit. Example:
		// m_rare 0x05 lights buttons 1 and 3.
		if( m_button_rare[0].m_active == true ) {
			m_button_rare[0].m_object.color.set(255,255,255,255);
		}else{
			m_button_rare[0].m_object.color.set(64,64,64,255);
		}
		if( (m_rare&0x01) != 0 && m_button_rare[1].m_active == true ) {
			m_button_rare[1].m_object.color.set(255,255,255,255);
		}else{
			m_button_rare[1].m_object.color.set(64,64,64,255);
		}
		if( (m_rare&0x02) != 0 && m_button_rare[2].m_active == true ) {
			m_button_rare[2].m_object.color.set(255,255,255,255);
		}else{
			m_button_rare[2].m_object.color.set(64,64,64,255);
		}
		if( (m_rare&0x04) != 0 && m_button_rare[3].m_active == true ) {
			m_button_rare[3].m_object.color.set(255,255,255,255);
		}else{
			m_button_rare[3].m_object.color.set(64,64,64,255);
		}
		if( (m_rare&0x08) != 0 && m_button_rare[4].m_active == true ) {
			m_button_rare[4].m_object.color.set(255,255,255,255);
		}else{
			m_button_rare[4].m_object.color.set(64,64,64,255);
		}
		if( (m_rare&0x10) != 0 && m_button_rare[5].m_active == true ) {
			m_button_rare[5].m_object.color.set(255,255,255,255);
		}else{
			m_button_rare[5].m_object.color.set(64,64,64,255);
		}
		if( (m_rare&0x20) != 0 && m_button_rare[6].m_active == true ) {
			m_button_rare[6].m_object.color.set(255,255,255,255);
		}else{
			m_button_rare[6].m_object.color.set(64,64,64,255);
		}
		if( (m_rare&0x40) != 0 && m_button_rare[7].m_active == true ) {
			m_button_rare[7].m_object.color.set(255,255,255,255);
		}else{
			m_button_rare[7].m_object.color.set(64,64,64,255);
		}
		// Layout: index 0 alone at (430,225); 1 to 4 in a row at y 305, stepping 120 from x 70; 5
		// to 7 at y 365, stepping 158. Example: index 6 gives x 70+158 = 228.
		for( int	i=0;i<m_button_rare.Count;i++ ) {
			if( i == 0 ) {	//	無し.
				m_button_rare[i].Pos.Set( m_pos.x+m_basePos.m_pos.x+430 , m_pos.y + m_basePos.m_pos.y +225 , m_pos.z + m_basePos.m_pos.z);
			}else if( i < 5 ) {
				m_button_rare[i].Pos.Set( m_pos.x+m_basePos.m_pos.x+70+(i-1)*120 , m_pos.y + m_basePos.m_pos.y +305 , m_pos.z + m_basePos.m_pos.z);
			}else{
				m_button_rare[i].Pos.Set( m_pos.x+m_basePos.m_pos.x+70+(i-5)*158 , m_pos.y + m_basePos.m_pos.y +365 , m_pos.z + m_basePos.m_pos.z);
			}
			m_button_rare[i].draw();
		}
		
		ValteRio2DManager.drawText( m_sortname[m_sort_type]
			, m_pos.x+m_basePos.m_pos.x+287 , m_pos.y + m_basePos.m_pos.y + 158 , -10 , new Color(0,0,0) , 13 , 13 , TextAnchor.MiddleCenter );
			
		// Unlike the other parts, z uses m_pos.z alone, without the animated offset.
		m_return.Pos.Set( m_pos.x+m_basePos.m_pos.x+560 , m_pos.y + m_basePos.m_pos.y +330 , m_pos.z );
		m_return.m_object.Update();
		m_return.draw();
		
		if( m_sortWindow != null ) {
			// Placed half its size (22.5) further than (492,135) on each axis, plus the panel
			// offset.
			m_sortWindow.Pos.Set( m_pos.x + m_basePos.m_pos.x + m_sortWindow.Width/2 +492 , m_pos.y + m_basePos.m_pos.y + m_sortWindow.Height/2 + 135 , 0 );
			m_sortWindow.draw();
		}	
		
		if (m_selectWindowObj != null) {
			m_selectWindowObj.draw();
		}
	}
	
	/// <summary>
	/// Link target for the slide: updateAnim stores the animation's vector 0 in m_pos, which draw
	/// adds to every position.
	/// </summary>
	private class TransObject : ValteRioAnimetionObject.ValteRioAnimObjLinkInterface {
		public ValteRio.Math.Vector3 m_pos = new ValteRio.Math.Vector3 ();
		
		public void updateAnim( ValteRioAnimetionObject	obj ) {
			m_pos = obj.getValteRioVector3(0);
		}
	}
	
	/// <summary>
	/// Values 0 to 4 follow the order of the full five-label m_sortname list; MAX equals that
	/// count.
	/// </summary>
	private enum SORT {
		TIME = 0 ,		//	時間
		ID , 			//	ID
		COST , 			//	コスト
		RARITY , 		//	稀有度
		RANGE ,			//	武装距離.
		MAX ,
	};
}
