/*
 * Shows a sort picker that slides in: a scrolling list of options inside a window frame, a
 * selection bar, tap zones above and below the list that move the selection, and a title.
 * createCheckBoxObject builds and places every part and registers frame_main and frame_draw with
 * m_frame. main is then called once per frame as a state machine: it slides the panel in, handles
 * input, plays the confirm animation and slides the panel out. draw renders each part shifted by
 * the same m_base offset. m_callback runs only after a confirm on the selection bar, while a
 * release outside m_touch_area closes the menu without calling it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValteRio.Math;
using Vector3 = UnityEngine.Vector3;

public class SortMenuObject {
	// タッチしたときのアニメーション
	public SpriteAnimeObject m_touch_button_anim = null;
	public SpriteAnimeObject m_frame_anim = new SpriteAnimeObject();
	
	/// <summary>
	/// Bounds of the whole panel; once the slide-in ends, a touch released outside it starts
	/// closing the menu.
	/// </summary>
	public ValteRioTouchButton m_touch_area = new ValteRioTouchButton();
	public ValteRioTouchButton m_select_area = new ValteRioTouchButton();
	public ValteRioTouchButton m_up_area = new ValteRioTouchButton();
	public ValteRioTouchButton m_down_area = new ValteRioTouchButton();
	
	public SpriteAnimeObject m_title = new SpriteAnimeObject();
	
	public List<ValteRioTouchButton> m_buttons = new List<ValteRioTouchButton>();
	/// <summary>
	/// Selected entry of m_buttons; the up and down taps keep it within 0..Count-1, and frame_main
	/// only sets it to an index from the loop over m_buttons.
	/// </summary>
	public int m_index = 0;
	public delegate void Callback();
	public Callback m_callback = null;
	
	public ValteRio.Math.Vector3 m_pos;
	
	private Matrix44 m_endMat = Matrix44.identity();
	
	/// <summary>
	/// Vertical slide offset in pixels, added to the y of every drawn part: 200 is fully slid out
	/// and 0 is fully in. main moves it by 40 per call, so sliding in or out takes five calls (200,
	/// 160, 120, 80, 40, 0).
	/// </summary>
	private float m_base = 0;
	
	protected bool m_end = false;
	/// <summary>
	/// Set once closing begins; after that main only runs the slide-out.
	/// </summary>
	private bool m_endProcess = false;
	
	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
	private int enter = 0;
	/// <summary>
	/// Set by frame_main when a touch lands on a different row; while it is set, up and down taps
	/// are ignored, and it clears on the first call with no touch.
	/// </summary>
	private bool m_change_flag = false;
	
	
	public SortMenuObject()
	{
	}
	
	public void update()
	{
	}
	
	public void updateAnim(ValteRioAnimetionObject anim)
	{
		update();
	}
	
	public void main( ValteRioInput input )
	{
		// While the confirm animation plays, all input is ignored; when it ends, m_callback fires
		// once and closing begins.
		if(m_touch_button_anim != null)
		{
			if(m_touch_button_anim.isEnd())
			{
				m_touch_button_anim = null;
				m_callback();
				m_endProcess = true;
			}
		}
		else if( ! m_endProcess )
		{
			// Slide-in phase; createCheckBoxObject starts m_base at 200, so the sound plays only
			// on the first call.
			if(m_base > 0)
			{
				if(m_base == 200)
				{
					if(ValteRioSceneManager.m_soundManager != null)
					{
						ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
					}
				}
				
				m_base -= 40;
				if(m_base < 0) m_base = 0;
			}
			else if( input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP && ! m_touch_area.isTouch(input.getTouchPos()))
			{
				// Closing this way skips m_callback, so the caller receives no selection.
				m_endProcess = true;
			}
			else
			{
				m_base = 0;
				// frame_main was registered as the frame's main callback in createCheckBoxObject.
				m_frame.main(input);
				
				// A tap on the bar only starts animation sequence 62 over the bar; the callback
				// waits until that animation ends, in the first branch.
				if(m_select_area.isTouchUp(input))
				{
					// 各オブジェクトの座標ここで指定してみる
					m_touch_button_anim = new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					m_touch_button_anim.ChangeSeq(62);
					m_touch_button_anim.m_pos.Set(m_select_area.Pos.x, m_select_area.Pos.y, 0);
				}
				else if(m_up_area.isTouchUp(input) && ! m_change_flag)
				{
					// Stepping stops at the first entry and does not wrap around.
					m_index --;
					if(m_index < 0) m_index = 0;
				}
				else if(m_down_area.isTouchUp(input) && ! m_change_flag)
				{
					m_index ++;
					if(m_index > m_buttons.Count - 1) m_index = m_buttons.Count - 1;
				}
			}
		}
		else
		{
			// Slide-out phase: isEnd turns true on the call where m_base reaches 200.
			if(m_base < 200)
			{
				m_base += 40;
				if(m_base >= 200) 
				{
					m_base = 200;
					m_end = true;
				}
			}
		}
	}
	
	public bool isEnd()
	{
		return m_end;
	}
	
	public void draw()
	{
		// A fixed 720x480 sprite is drawn first, behind everything else; it follows the camera's
		// vertical offset, not m_base.
		ValteRio2DManager.drawSprite(String.Empty, 0, 0, 720, 480, 0, Matrix44.createTranslate(0, ValteRioSceneManager.getCameraOffset().y, 0), 0, 0, 0, 0.5f, 0, 0, 0, 0, false, false);
		if(m_frame_anim != null) 
		{
			m_frame_anim.m_pos = new Vector3(0.0f, m_base);
			m_frame_anim.Update();
			m_frame_anim.Draw();
		}
		
		// Positions are set again on every draw, so each part follows m_base; they match the
		// values set in createCheckBoxObject.
		m_frame.m_pos = new ValteRio.Math.Vector3(150, 90 + m_base, 0);
		m_frame.draw();
		
		if(m_select_area != null) 
		{
			m_select_area.Pos = new Vector3(149f, 220f + m_base);
			m_select_area.draw();
		}
		
		if(m_title != null) {
			m_title.m_pos = new Vector3(160, 50 + m_base);
			m_title.Update();
			m_title.Draw();
		}
		
		if(m_touch_button_anim != null)
		{
			m_touch_button_anim.Update();
			m_touch_button_anim.Draw();
		}
	}
	
	private int frame_main( ValteRioInput input )
	{
		if( ! input.isTouch(0) )
		{
			// With no touch, the list scrolls toward the selected row. For example, index 3 sits
			// at y 222, so the target is 222-132 = 90, bounded by 0 and HeightMax-Height (560-280
			// = 280 for ten rows). The scroll then moves by at most 10 per call.
			float target_offset = Common.CLAMP(m_frame.HeightMax - m_frame.Height, 0, m_buttons[m_index].Pos.y - 132);
			m_frame.m_scroll.set(0, m_frame.m_scroll.y + Common.CLAMP(10, -10, target_offset - m_frame.m_scroll.y), 0);
			
			m_change_flag = false;
		}
		else
		{
			int index_tmp = m_index;
			for( int i = 0; i < m_buttons.Count; ++ i )
			{
				// The touch offset is shifted by (360, 233) before testing rows; if several rows
				// match, the last one checked wins.
				if( m_buttons[i].isTouch(input.m_touchOffset.x+ 360, input.m_touchOffset.y+233))
				{
					if(i != index_tmp)
					{
						m_index = i;
						m_change_flag = true;
					}
					index_tmp = i;
				}
			}
		}
		
		return 0;
	}
	
	private void frame_draw( ValteRio.Math.Vector3 scroll )
	{
		// Draws every row at the position set by createCheckBoxObject.
		for( int i = 0; i < m_buttons.Count; ++ i )
		{
			m_buttons[i].draw();
		}
	}
	
	
	// 第3引数はbyte list_type, 0はHOME画面でのリスト 1はステータス
	public static SortMenuObject createCheckBoxObject( int start_index, Callback call , byte list_type)
	{
		// list_type 0 builds ten rows using sequences 31 to 40, and 1 builds two rows using 41 and
		// 42. start_index must be a valid row index, because the scroll setup at the end reads
		// m_buttons[m_index].
		SortMenuObject result = new SortMenuObject();
		
		result.m_index = start_index;
		result.m_end = false;
		result.m_callback = call;
		result.m_base = 200;
		
		int sortType_length = 0;
		if(list_type == 0) sortType_length = 10;
		else if(list_type == 1) sortType_length = 2;
		
		
		for(int i=0; i<sortType_length; i++)
		{	
			SpriteAnimeObject _mod = new SpriteAnimeObject();
			_mod.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			_mod.ChangeSeq((short)(list_type == 0 ? 31 + i : 41 + i));
			
			ValteRioTouchButton _button = new ValteRioTouchButton();
			_button.setSpriteAnime(_mod, 0, 0, false, false);
			_button.noTouchIndex = 31;
			_button.onTouchIndex = 31;
			_button.m_touchSe = 4;
			_button.Width = 280;
			_button.Height = 30;
			// Rows are stacked 30 apart from y 132; row 3 sits at 222.
			_button.Pos.Set (10.0f, 132 + 30* i, 0);
			result.m_buttons.Add(_button);
		}
		
		
		result.m_frame_anim = new SpriteAnimeObject();
		result.m_frame_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		result.m_frame_anim.ChangeSeq(4);
		result.m_frame_anim.m_pos = new Vector3(0.0f, 137 + result.m_base);
		
		result.m_title = new SpriteAnimeObject();
		result.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		result.m_title.ChangeSeq(24);
		result.m_title.m_pos = new Vector3(160f, 50 + result.m_base);
		
		// The content height grows by 30 per row: ten rows give 560 inside a visible height of
		// 280.
		result.m_frame.setWindowSize(420, 280, 420, 260 + result.m_buttons.Count*30);
		result.m_frame.m_frameColor = new Color(1, 1, 1, 0);
		result.m_frame.m_pos = new ValteRio.Math.Vector3(150, 90 + result.m_base, 0);
		result.m_frame.drawScrollBerHeight = result.m_frame.drawScrollBerWidth = false;
		result.m_frame.addObject(new ValteRioCallBackObject( new ValteRioCallBackObject.MainCallBack(result.frame_main), new ValteRioCallBackObject.DrawCallBack(result.frame_draw)));
		 
		result.m_touch_area = new ValteRioTouchButton();
		result.m_touch_area.Text = String.Empty;
		result.m_touch_area.Width = 460;
		result.m_touch_area.Height = 385;
		result.m_touch_area.Pos = new Vector3(result.m_touch_area.Width/2 + 130, result.m_touch_area.Height/2 + 35);
		result.m_touch_area.m_type = ValteRioTouchButton.Type.Normal;
		result.m_touch_area.EnableTexture = true;
		result.m_touch_area.ImageColor = new Color(0, 0.5f, 0.5f, 0.5f);
		result.m_touch_area.m_touchSe = 3;
		
		result.m_up_area = new ValteRioTouchButton();
		result.m_up_area.Text = String.Empty;
		result.m_up_area.Width = 420;
		result.m_up_area.Height = 130;
		// The up zone's y range starts at 90 and the down zone's at 250, each 130 high, so
		// together they cover the area above and below the bar.
		result.m_up_area.Pos = new Vector3(result.m_up_area.Width/2 + 150, result.m_up_area.Height/2 + 90);
		result.m_up_area.m_type = ValteRioTouchButton.Type.Normal;
		result.m_up_area.EnableTexture = true;
		result.m_up_area.ImageColor = new Color(0, 0.5f, 0, 0.5f);
		
		result.m_down_area = new ValteRioTouchButton();
		result.m_down_area.Text = String.Empty;
		result.m_down_area.Width = 420;
		result.m_down_area.Height = 130;
		result.m_down_area.Pos = new Vector3(result.m_down_area.Width/2 + 150, result.m_down_area.Height/2 + 250);
		result.m_down_area.m_type = ValteRioTouchButton.Type.Normal;
		result.m_down_area.EnableTexture = true;
		result.m_down_area.ImageColor = new Color(0, 0, 0.5f, 0.5f);
		
		SpriteAnimeObject _mod2 = new SpriteAnimeObject();
		_mod2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		_mod2.ChangeSeq(5);
			
		result.m_select_area = new ValteRioTouchButton();
		result.m_select_area.setSpriteAnime(_mod2, 0, 0, false, false);
		result.m_select_area.noTouchIndex = 1;
		result.m_select_area.onTouchIndex = 1;
		result.m_select_area.Width = 420;
		result.m_select_area.Height = 30;
		result.m_select_area.Pos = new Vector3(149f, 220f + result.m_base);
		result.m_select_area.ImageColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		result.m_select_area.m_touchSe = 4;
		
		// スクロールバーの位置調整
		float target_offset = Common.CLAMP(result.m_frame.HeightMax - result.m_frame.Height, 0, result.m_buttons[result.m_index].Pos.y - 132);
		// The step limit here is ±480, which is larger than any reachable offset, so the list
		// opens already scrolled to start_index instead of easing there.
		result.m_frame.m_scroll.set(0, result.m_frame.m_scroll.y + Common.CLAMP(480, -480, target_offset - result.m_frame.m_scroll.y), 0);
		
		return result;
	}
}
