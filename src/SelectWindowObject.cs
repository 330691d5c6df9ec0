/*
 * Runs a pop-up list of text choices that slides in from below. The player moves the highlighted
 * row by dragging over the rows or by tapping the upper and lower areas, and confirms with the
 * select bar. createCheckBoxObject builds the rows, frame, touch areas and starting scroll; the
 * caller then calls main and draw every frame until isEnd. main moves through three phases driven
 * by m_base and m_endProcess: slide in, take input, then slide out. The slide-out starts after
 * either the confirm animation finishes, which fires the callback, or a release outside the
 * window, which does not. frame_main and frame_draw are handed to the scrolling frame as callbacks
 * and share m_index and m_change_flag with main.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ValteRio.Math;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// 文字の選択肢を並べたポップアップ（SortMenuObjectの文字版）。main()を毎フレーム呼ぶ。
/// m_baseは描画のy方向のずれで、200で画面外、0で定位置
/// </summary>
public class SelectWindowObject {
	public delegate void Callback();

	// タッチしたときのアニメーション
	public SpriteAnimeObject m_touch_button_anim = null;
	/// <summary>
	/// Background panel animation; createCheckBoxObject picks its sequence and draw moves it by
	/// m_base every frame.
	/// </summary>
	public SpriteAnimeObject m_frame_anim = new SpriteAnimeObject();

	/// <summary>
	/// A release outside this area starts closing the window without calling m_callback.
	/// </summary>
	public ValteRioTouchButton m_touch_area = new ValteRioTouchButton();
	/// <summary>
	/// Confirm bar; draw re-places it every frame so it slides together with m_base.
	/// </summary>
	public ValteRioTouchButton m_select_area = new ValteRioTouchButton();
	/// <summary>
	/// Releasing on this upper area moves m_index up one row, stopping at row 0; m_down_area does
	/// the same downward, stopping at the last row.
	/// </summary>
	public ValteRioTouchButton m_up_area = new ValteRioTouchButton();
	public ValteRioTouchButton m_down_area = new ValteRioTouchButton();

	public List<ValteRioTouchButton> m_buttons = new List<ValteRioTouchButton>();
	public int m_index = 0;
	public Callback m_callback = null;

	private float m_base = 0;

	/// <summary>
	/// Set once the slide-out reaches 200; isEnd reports it to the caller.
	/// </summary>
	protected bool m_end = false;
	/// <summary>
	/// Once true, input is no longer read and main only slides the window out.
	/// </summary>
	private bool m_endProcess = false;

	private ValteRioWindowFrame m_frame = new ValteRioWindowFrame();
	/// <summary>
	/// Set by frame_main when a drag moves the highlight to another row, and cleared on frames with
	/// no touch; while it is set, main ignores the up and down areas.
	/// </summary>
	private bool m_change_flag = false;

	public SelectWindowObject()
	{
	}

	public void main( ValteRioInput input )
	{
		if(m_touch_button_anim != null)
		{
			// 決定のアニメが終わってからコールバックを呼んで閉じる。外を押して閉じた時は呼ばない
			if(m_touch_button_anim.isEnd())
			{
				m_touch_button_anim = null;
				if(m_callback != null) m_callback();
				m_endProcess = true;
			}
		}
		else if( ! m_endProcess )
		{
			// 200から40ずつ5フレームで出てくる
			if(m_base > 0)
			{
				// The open sound plays only on the first slide-in frame, while m_base is still
				// exactly 200: 200, 160, 120, 80, 40, 0.
				if(m_base == 200 && ValteRioSceneManager.m_soundManager != null)
				{
					ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
				}
				m_base -= 40;
				if(m_base < 0) m_base = 0;
			}
			else if( input.getState(0) == ValteRioInput.InputTouchState.INPUT_STATE_UP && ! m_touch_area.isTouch(input.getTouchPos()))
			{
				m_endProcess = true;
			}
			else
			{
				m_frame.main(input);

				if(m_select_area.isTouchUp(input))
				{
					// While this animation exists, main only waits for it to end, so further taps
					// are ignored.
					m_touch_button_anim = new SpriteAnimeObject();
					m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					m_touch_button_anim.ChangeSeq(62);
					m_touch_button_anim.m_pos.Set(m_select_area.Pos.x, m_select_area.Pos.y, 0);
				}
				else if(m_up_area.isTouchUp(input) && ! m_change_flag)
				{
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
		else if(m_base < 200)
		{
			// The slide-out mirrors the slide-in: 40 per frame up to 200, then m_end is set.
			m_base += 40;
			if(m_base >= 200)
			{
				m_base = 200;
				m_end = true;
			}
		}
	}

	public bool isEnd()
	{
		return m_end;
	}

	public void draw()
	{
		// Full-screen layer drawn first, shifted by the camera's y offset, so the window parts are
		// drawn over it.
		ValteRio2DManager.drawSprite(String.Empty, 0, 0, 720, 480, 0, Matrix44.createTranslate(0, ValteRioSceneManager.getCameraOffset().y, 0), 0, 0, 0, 0.5f, 0, 0, 0, 0, false, false);
		m_frame_anim.m_pos = new Vector3(0.0f, m_base);
		m_frame_anim.Update();
		m_frame_anim.Draw();

		// The frame and the select bar are re-placed from m_base each draw, so every part slides
		// together.
		m_frame.m_pos = new ValteRio.Math.Vector3(150, 90 + m_base, 0);
		m_frame.draw();

		m_select_area.Pos = new Vector3(149f, 220f + m_base);
		m_select_area.draw();

		if(m_touch_button_anim != null)
		{
			// Drawn last, over the select bar.
			m_touch_button_anim.Update();
			m_touch_button_anim.Draw();
		}
	}

	private int frame_main( ValteRioInput input )
	{
		if( ! input.isTouch(0) )
		{
			// 離している間は選択中の行へ寄せる（1フレーム最大10）
			float target_offset = Common.CLAMP(m_frame.HeightMax - m_frame.Height, 0, m_buttons[m_index].Pos.y - 132);
			m_frame.m_scroll.set(0, m_frame.m_scroll.y + Common.CLAMP(10, -10, target_offset - m_frame.m_scroll.y), 0);
			m_change_flag = false;
		}
		else
		{
			for( int i = 0; i < m_buttons.Count; ++ i )
			{
				// Only a row other than the highlighted one counts, so holding on the current row
				// leaves m_change_flag alone.
				if( m_buttons[i].isTouch(input.m_touchOffset.x + 360, input.m_touchOffset.y + 233) && i != m_index )
				{
					m_index = i;
					m_change_flag = true;
				}
			}
		}
		return 0;
	}

	private void frame_draw( ValteRio.Math.Vector3 scroll )
	{
		for( int i = 0; i < m_buttons.Count; ++ i )
		{
			// Colours are reassigned on every draw, so changing m_index needs no other step to
			// update the highlight.
			m_buttons[i].TextColor = (i == m_index) ? Color.yellow : Color.white;
			m_buttons[i].draw();
		}
	}

	/// <summary>
	/// start_indexは最初に選んでおく行。labelsの1つが1行になる
	/// </summary>
	public static SelectWindowObject createCheckBoxObject( int start_index, Callback call, string[] labels )
	{
		SelectWindowObject result = new SelectWindowObject();

		// start_index is used below to index m_buttons, so an out-of-range value or an empty
		// labels array throws there.
		result.m_index = start_index;
		result.m_callback = call;
		// Starting off screen makes the first main calls slide the window in and play the open
		// sound.
		result.m_base = 200;

		for(int i=0; i<labels.Length; i++)
		{
			ValteRioTouchButton _button = new ValteRioTouchButton();
			_button.Text = labels[i];
			_button.m_textScale = new ValteRio.Math.Vector2(1.4f, 1.4f);
			_button.isTextClamp = true;
			_button.m_touchSe = 4;
			_button.Width = 280;
			_button.Height = 30;
			// 行は132から30ずつ（スクロールで132を引くのと対）
			_button.Pos.Set (210.0f, 132 + 30* i, 0);
			result.m_buttons.Add(_button);
		}

		result.m_frame_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		result.m_frame_anim.ChangeSeq(4);
		result.m_frame_anim.m_pos = new Vector3(0.0f, 137 + result.m_base);

		// The last size argument grows by 30 per label from 260, matching the row pitch; for
		// example, 5 labels give 410.
		result.m_frame.setWindowSize(420, 280, 420, 260 + result.m_buttons.Count*30);
		result.m_frame.m_frameColor = new Color(1, 1, 1, 0);
		result.m_frame.m_pos = new ValteRio.Math.Vector3(150, 90 + result.m_base, 0);
		result.m_frame.drawScrollBerHeight = result.m_frame.drawScrollBerWidth = false;
		// frame_main and frame_draw become the frame's main and draw callbacks.
		result.m_frame.addObject(new ValteRioCallBackObject( new ValteRioCallBackObject.MainCallBack(result.frame_main), new ValteRioCallBackObject.DrawCallBack(result.frame_draw)));

		result.m_touch_area.Width = 460;
		result.m_touch_area.Height = 385;
		result.m_touch_area.Pos = new Vector3(result.m_touch_area.Width/2 + 130, result.m_touch_area.Height/2 + 35);
		result.m_touch_area.m_touchSe = 3;

		result.m_up_area.Width = 420;
		result.m_up_area.Height = 130;
		result.m_up_area.Pos = new Vector3(result.m_up_area.Width/2 + 150, result.m_up_area.Height/2 + 90);

		result.m_down_area.Width = 420;
		result.m_down_area.Height = 130;
		result.m_down_area.Pos = new Vector3(result.m_down_area.Width/2 + 150, result.m_down_area.Height/2 + 250);

		SpriteAnimeObject _mod2 = new SpriteAnimeObject();
		_mod2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		_mod2.ChangeSeq(5);
		result.m_select_area.setSpriteAnime(_mod2, 0, 0, false, false);
		// The same index for untouched and touched, so the bar looks the same while pressed.
		result.m_select_area.noTouchIndex = 5;
		result.m_select_area.onTouchIndex = 5;
		result.m_select_area.Width = 420;
		result.m_select_area.Height = 30;
		result.m_select_area.Pos = new Vector3(149f, 220f + result.m_base);
		result.m_select_area.m_touchSe = 4;

		// 開いた時から選択中の行が見えるようにしておく
		float target_offset = Common.CLAMP(result.m_frame.HeightMax - result.m_frame.Height, 0, result.m_buttons[result.m_index].Pos.y - 132);
		result.m_frame.m_scroll.set(0, target_offset, 0);

		return result;
	}
}
