/*
 * Shows a sort picker that slides in: a two-column grid of buttons inside a scrolling window
 * frame, plus a title and a close button. Each button carries a label whose sequence and x offset
 * come from sortType1animNo or sortType2animNo. createCheckBoxObject builds one of two layouts
 * chosen by list_type and registers frame_main and frame_draw with the frame. main then runs once
 * per call as a state machine: it slides the panel in through m_base, waits for a grid or close
 * tap, plays that tap's animation, reports m_index through m_callback and slides out.
 * SortMenuObject2_overlap wraps the picker as a GGeneObjectInterface object that creates it in
 * _init, forwards main and draw to it, and finishes when it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValteRio.Math;
using Vector3 = UnityEngine.Vector3;

public class SortMenuObject2 {
	// タッチしたときのアニメーション
	public SpriteAnimeObject m_touch_button_anim = null;
	/// <summary>
	/// Animation started by a tap on a grid button; frame_draw draws it, not draw.
	/// </summary>
	public SpriteAnimeObject m_touch_button_anim2 = null;
	
	public List<ValteRioTouchButton> m_buttons = new List<ValteRioTouchButton>();
	public int m_index = 0;
	public delegate void Callback(int no);
	public Callback m_callback = null;
	
	public ValteRio.Math.Vector3 m_pos;
	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();

	public SpriteAnimeObject m_frame_anim = new SpriteAnimeObject();
	public SpriteAnimeObject m_title = new SpriteAnimeObject();
	public ValteRioTouchButton m_close = new ValteRioTouchButton();
	/// <summary>
	/// One sprite shared by all buttons: frame_draw redraws it once per button with that button's
	/// label sequence.
	/// </summary>
	public SpriteAnimeObject m_button_anim = new SpriteAnimeObject();
	
	private Matrix44 m_endMat = Matrix44.identity();
	
	/// <summary>
	/// Vertical slide offset: 200 is hidden and 0 is fully in, and it moves 40 per call exactly as
	/// in SortMenuObject.
	/// </summary>
	private float m_base = 0;
	/// <summary>
	/// Selects the layout: 0 or 1, as set by createCheckBoxObject.
	/// </summary>
	private byte m_list_type;
	
	protected bool m_end = false;
	/// <summary>
	/// Public so that SortMenuObject2_overlap can force the slide-out.
	/// </summary>
	public bool m_endProcess = false;
	private int enter = 0;
	private bool m_change_flag = false;
	
	
	/// <summary>
	/// One row per button: the label animation sequence, then the label's x offset inside the
	/// button.
	/// </summary>
	public static short[,] sortType1animNo = { 	
		{65, 20},
		{66, 20},
		{31, 20},
		{32, 20},
		{33, 20},
		{34, 20},
		{35, 30},
		{36, 30},
		{37, 10},
		{38, 10},
		{39, 25},
		{40, 25}
	};
		
		
		public static short[,] sortType2animNo = { 	
		{36, 50},
		{37, 50}
	};
	
	
	public SortMenuObject2()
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
		// Both tap animations end the same way, with the callback and then closing. A close tap
		// reports start_index, because only frame_main changes m_index here, and it does so in the
		// same step that starts the grid animation.
		if(m_touch_button_anim != null)
		{
			if(m_touch_button_anim.isEnd())
			{
				m_touch_button_anim = null;
				m_callback(m_index);
				m_endProcess = true;
			}
		}
		else if(m_touch_button_anim2 != null)
		{
			if(m_touch_button_anim2.isEnd())
			{
				m_touch_button_anim2 = null;
				m_callback(m_index);
				m_endProcess = true;
			}
		}
		else if( ! m_endProcess )
		{
			// Slide-in; unlike SortMenuObject, this picker has no outside-tap close, so only a
			// close tap or a grid button ends it.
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
			else
			{
				m_frame.main(input);
				
				if(m_close.isTouchUp(input))
				{
					// 各オブジェクトの座標ここで指定してみる
					m_touch_button_anim = new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
					m_touch_button_anim.ChangeSeq(1);
					m_touch_button_anim.m_scale.Set(0.75f, 0.75f, 0.75f);
					// The animation is placed exactly where draw puts the close button in each
					// layout.
					if(m_list_type == 0) {
						m_touch_button_anim.m_pos.Set(545.0f, 26 + m_base, 0);
					} else {
						m_touch_button_anim.m_pos.Set(547.0f, 133 + m_base, 0);
					}
				}
			}
		}
		else
		{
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
		if(m_frame_anim != null) 
		{
			m_frame_anim.m_pos = new Vector3(0.0f, m_base);
			m_frame_anim.Update();
			m_frame_anim.Draw();
		}
		
		// Layout 1 sits 80 lower than layout 0: the frame is at 170 instead of 90 and the title at
		// 140 instead of 50.
		if(m_list_type == 0) {
			m_frame.m_pos = new ValteRio.Math.Vector3(150, 90 + m_base, 0);
			m_frame.draw();
			
			if(m_title != null) {
				m_title.m_pos = new Vector3(160, 50 + m_base);
				m_title.Update();
				m_title.Draw();
			}
			
			if(m_close != null) {
				m_close.Pos.Set(545.0f, 26 + m_base, 0);
				m_close.draw();
			}
		
		} else {
			m_frame.m_pos = new ValteRio.Math.Vector3(150, 170 + m_base, 0);
			m_frame.draw();
			
			if(m_title != null) {
				m_title.m_pos = new Vector3(162, 140 + m_base);
				m_title.Update();
				m_title.Draw();
			}
			
			if(m_close != null) {
				m_close.Pos.Set(547.0f, 133 + m_base, 0);
				m_close.draw();
			}
		}
		
		// Only the close-tap animation is drawn here; the grid-tap animation is drawn in
		// frame_draw alongside the buttons.
		if(m_touch_button_anim != null)
		{
			m_touch_button_anim.Update();
			m_touch_button_anim.Draw();
		}
	}
	
	private int frame_main( ValteRioInput input )
	{
		for( int i = 0; i < m_buttons.Count; ++ i )
		{
			// The first released button wins: it sets m_index and starts sequence 64 at its
			// position, and the loop stops.
			if( m_buttons[i].isTouchUp(input) )
			{
				// 各オブジェクトの座標ここで指定してみる
				m_touch_button_anim2 = new SpriteAnimeObject();
				m_touch_button_anim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
				m_touch_button_anim2.ChangeSeq(64);
				m_touch_button_anim2.m_pos.Set(m_buttons[i].Pos.x, m_buttons[i].Pos.y, 0);
				m_index = i;
				break;
			}
		}
		
		return 0;
	}
	
	private void frame_draw( ValteRio.Math.Vector3 scroll )
	{
		for( int i = 0; i < m_buttons.Count; ++ i )
		{
			// Grid positions are recomputed on every draw. For example, i = 5 gives column 1, row
			// 2, so the button is at (230, 220); in layout 0 its label is drawn at (250, 235) with
			// sequence 34.
			m_buttons[i].Pos.Set(30 + (200 * (i%2)), 20 + 100 * (i / 2), 0);
			m_buttons[i].draw();
			
			if(m_list_type == 0) {
				// The table is indexed by i, which stays in range because createCheckBoxObject
				// builds exactly GetLength(0) buttons for the layout.
				m_button_anim.drawSetSequenceAndTime(sortType1animNo[i, 0], 0, Matrix44.createTranslate(30 + (200 * (i%2)) + sortType1animNo[i, 1], 20 + 100 * (i/2) + 15, 0));
			} else {
				m_button_anim.drawSetSequenceAndTime(sortType2animNo[i, 0], 0, Matrix44.createTranslate(30 + (200 * (i%2)) + sortType2animNo[i, 1], 20 + 100 * (i/2) + 15, 0));
			}
		}
		
		if(m_touch_button_anim2 != null)
		{
			m_touch_button_anim2.Update();
			m_touch_button_anim2.Draw();
		}
	}
	
	// 第3引数はbyte list_type, 0はHOME画面でのリスト 1はステータス
	public static SortMenuObject2 createCheckBoxObject( int start_index, Callback call, byte list_type )
	{
		// A list_type other than 0 or 1 builds no buttons and registers no frame callbacks.
		SortMenuObject2 result = new SortMenuObject2();
		
		result.m_index = start_index;
		result.m_callback = call;
		result.m_base = 200;
		result.m_list_type = list_type;
		
		int sortType_length = 0;
		
		if(list_type == 0) { // home_main_object
			sortType_length = sortType1animNo.GetLength(0);
			for(int i=0; i<sortType_length; i++)
			{	
				SpriteAnimeObject _mod = new SpriteAnimeObject();
				_mod.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
				_mod.ChangeSeq(63);
				
				ValteRioTouchButton _button = new ValteRioTouchButton();
				_button.setSpriteAnime(_mod, 0, 0, false, false);
				_button.noTouchIndex = 63;
				_button.onTouchIndex = 63;
				_button.m_touchSe = 4;
				_button.Width = 158;
				_button.Height = 50;
				_button.Pos.Set(30 + (200 * (i%2)), 20 + 100 * (i / 2), 0);
				result.m_buttons.Add(_button);
			}
			
			result.m_button_anim = new SpriteAnimeObject();
			result.m_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			result.m_button_anim.ChangeSeq(31);
			result.m_button_anim.m_pos = new Vector3(0.0f, 0 + result.m_base);
			
			result.m_frame_anim = new SpriteAnimeObject();
			result.m_frame_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			result.m_frame_anim.ChangeSeq(4);
			result.m_frame_anim.m_pos = new Vector3(0.0f, 137 + result.m_base);
			
			result.m_title = new SpriteAnimeObject();
			result.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			result.m_title.ChangeSeq(24);
			result.m_title.m_pos = new Vector3(160f, 50 + result.m_base);
			
			// Row count is the button count divided by 2, rounded up. Twelve buttons give six rows
			// and 600 of content in a 280-high window, so the vertical scroll bar is drawn. The
			// status layout's two buttons give one row, 100 high, in a 110-high window.
			int sortType_frame = result.m_buttons.Count % 2 == 0 ? result.m_buttons.Count / 2 : result.m_buttons.Count / 2 + 1;
			
			result.m_frame.setWindowSize(420, 280, 420, sortType_frame * 100);
			result.m_frame.m_frameColor = new Color(1, 1, 1, 0);
			result.m_frame.m_pos = new ValteRio.Math.Vector3(150, 90 + result.m_base, 0);
			result.m_frame.drawScrollBerHeight = true;
			result.m_frame.drawScrollBerWidth = false;
			result.m_frame.addObject(new ValteRioCallBackObject( new ValteRioCallBackObject.MainCallBack(result.frame_main), new ValteRioCallBackObject.DrawCallBack(result.frame_draw)));
			
			SpriteAnimeObject close_ = new SpriteAnimeObject();
			close_.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
			close_.ChangeSeq(0);
			close_.m_scale.Set(0.75f, 0.75f, 0.75f);
			
			result.m_close = new ValteRioTouchButton();
			result.m_close.setSpriteAnime(close_, 0, 0, false, false);
			result.m_close.noTouchIndex = 0;
			result.m_close.onTouchIndex = 0;
			result.m_close.m_touchSe = 4;
			result.m_close.Width = 45;
			result.m_close.Height = 45;
			// The position is set without m_base here; draw replaces it with 26+m_base on every
			// frame.
			result.m_close.Pos.Set (545.0f, 26, 0);
	
		} else if(list_type == 1){ // statusObject
			sortType_length = sortType2animNo.GetLength(0);
			for(int i=0; i<sortType_length; i++)
			{	
				SpriteAnimeObject _mod = new SpriteAnimeObject();
				_mod.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
				_mod.ChangeSeq(38);
				
				ValteRioTouchButton _button = new ValteRioTouchButton();
				_button.setSpriteAnime(_mod, 0, 0, false, false);
				_button.noTouchIndex = 38;
				_button.onTouchIndex = 38;
				_button.m_touchSe = 4;
				_button.Width = 158;
				_button.Height = 50;
				_button.Pos.Set(30 + (200 * (i%2)), 20 + 100 * (i / 2), 0);
				result.m_buttons.Add(_button);
			}
			
			result.m_button_anim = new SpriteAnimeObject();
			result.m_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
			result.m_button_anim.ChangeSeq(36);
			result.m_button_anim.m_pos = new Vector3(0.0f, 0 + result.m_base);
			
			result.m_frame_anim = new SpriteAnimeObject();
			result.m_frame_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
			result.m_frame_anim.ChangeSeq(34);
			result.m_frame_anim.m_pos = new Vector3(0.0f, 137 + result.m_base);
			
			result.m_title = new SpriteAnimeObject();
			result.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
			result.m_title.ChangeSeq(35);
			result.m_title.m_pos = new Vector3(162f, 140 + result.m_base);
			
			int sortType_frame = result.m_buttons.Count % 2 == 0 ? result.m_buttons.Count / 2 : result.m_buttons.Count / 2 + 1;
		
			result.m_frame.setWindowSize(420, 110, 420, sortType_frame * 100);
			result.m_frame.m_frameColor = new Color(1, 1, 1, 0);
			result.m_frame.m_pos = new ValteRio.Math.Vector3(150, 170 + result.m_base, 0);
			result.m_frame.drawScrollBerHeight = result.m_frame.drawScrollBerWidth = false;
			result.m_frame.addObject(new ValteRioCallBackObject( new ValteRioCallBackObject.MainCallBack(result.frame_main), new ValteRioCallBackObject.DrawCallBack(result.frame_draw)));
			
			SpriteAnimeObject close_ = new SpriteAnimeObject();
			close_.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
			close_.ChangeSeq(0);
			close_.m_scale.Set(0.75f, 0.75f, 0.75f);
			
			result.m_close = new ValteRioTouchButton();
			result.m_close.setSpriteAnime(close_, 0, 0, false, false);
			result.m_close.noTouchIndex = 0;
			result.m_close.onTouchIndex = 0;
			result.m_close.m_touchSe = 4;
			result.m_close.Width = 45;
			result.m_close.Height = 45;
			result.m_close.Pos.Set(547.0f, 133, 0);
		}
		
		return result;
	}
}


/// <summary>
/// Scene object that hosts a SortMenuObject2 built from the stored constructor arguments.
/// </summary>
public class SortMenuObject2_overlap : GGeneObjectInterface {
	
	private SortMenuObject2 obj = null;
	private int start_index;
	private SortMenuObject2.Callback call;
	private byte list_type;
	
	public SortMenuObject2_overlap(int _start_index, SortMenuObject2.Callback _call, byte _list_type) {
		start_index = _start_index;
		call = _call;
		list_type = _list_type;
	}
	
	public override bool _isInOutAnimetionEnd()
	{
		bool inOutEnd = true;
		if( m_return_end_mode || m_add_scene_out_mode )
		{
			// In return or scene-out mode, the transition ends only when the picker finishes its
			// slide-out; comparing with true gives the same result as obj.isEnd().
			return obj.isEnd() == inOutEnd;
		}
		return base._isInOutAnimetionEnd();
	}
	
	public override void _init(){
		// The picker is built here, not in the constructor, so obj is null until _init runs.
		obj = SortMenuObject2.createCheckBoxObject(start_index, call, list_type);
	}
	
	public override void _main(ValteRioInput input){
		obj.main(input);
		
		// The wrapper finishes on the call where the picker's slide-out completes.
		if(obj.isEnd()) {
			m_end = true; 
			return;
		}
	}
	
	public override void _draw(){
		obj.draw();
	}
	
	public override void _returnAnimeStartFunc()
	{
		// Forcing m_endProcess makes the following main calls slide the picker out without calling
		// the callback.
		obj.m_endProcess = true;
		base._returnAnimeStartFunc();
	}
	
	public override int getDrawState(){
		return 16;
	}
	
	public override void _restoreAnimeStartFunc() {
		// A fresh picker starts again at m_base 200 with start_index, so it slides back in and any
		// earlier selection is discarded.
		obj = SortMenuObject2.createCheckBoxObject(start_index, call, list_type);
		base._restoreAnimeStartFunc();
	}
	
	public override string getGuidanceText () {
		return "清單的排列順序可以進行變更｡ 請指定分類方法｡";
	}
}
