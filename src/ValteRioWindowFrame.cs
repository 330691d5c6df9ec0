/*
 * A scrollable, clipped window area that owns child objects sorted by priority and optional sub
 * frames. main runs once per input frame: it advances animations, hides touches outside the frame,
 * runs the objects' main and touchMain with a touch offset, then the sub frames. Only if none of
 * them claimed the input does the frame drag-scroll or carry on a decaying fling. draw clips to
 * the frame, fills the background, draws the objects shifted by the scroll through
 * ValteRio2DManager's global draw offset, then draws scrollbars whose thumbs show the visible
 * share of the content.
 */
using System;
using System.Collections.Generic;
using ValteRio;
using ValteRio.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class ValteRioWindowFrame
{
	public string 			m_tag = string.Empty;

	public int				m_frameID;								// このフレームは〜?
	/// <summary>
	/// Parent frame, set by addSubFrame; getRect clips against it, walking up the chain.
	/// </summary>
	private ValteRioWindowFrame m_manager = null;						// 管理者

	public ValteRioAnimObjManager m_animManager = new ValteRioAnimObjManager();	// アニメーションの管理
	public List<ValteRioWindowObjectBase>   m_objects = new List<ValteRioWindowObjectBase>();		// 表示するオブジェクトたち

	// 画面系
	private float			m_width = 100f;							// 表示領域 横
	/// <summary>
	/// Visible size against content size. The setters keep 0 ≤ visible ≤ max, and the scroll range
	/// on each axis is max minus visible.
	/// </summary>
	private float			m_widthMax = 200f;							// 表示領域 横
	private float			m_height = 100f;							// 表示領域 縦
	private float			m_heightMax = 200f;						// 表示領域 縦

	public ValteRio.Math.Vector3         m_pos = new ValteRio.Math.Vector3();							// ポジション
	public ValteRio.Math.Vector3         m_scroll = new ValteRio.Math.Vector3();					// 表示物をスクロールさせるパラメータ
	public Color				m_frameColor = new Color(0.4f,0.4f,0.4f,1.0f);			// 枠の色

	/// <summary>
	/// Touch position from the previous drag frame, used to turn finger motion into scroll deltas.
	/// </summary>
	private Vector2				m_befor = new Vector2(0,0);
	public bool					m_touchLock = false;				// タッチをロック

	public bool					drawScrollBerWidth = true;
	public bool					drawScrollBerHeight = true;

	private ValteRio.Math.Vector3	m_drawPos = new ValteRio.Math.Vector3();

	// 入力されたスクロールの処理
	public static float			SCROLL_PARAM_X = 0.75f;
	public static float			SCROLL_PARAM_Y = 0.75f;
	/// <summary>
	/// Fling speed added to m_scroll each frame after release, shrinking by SCROLL_PARAM until it
	/// stops.
	/// </summary>
	private float				m_scrollX = 0;
	private float				m_scrollY = 0;
	public static float			SCROLL_STOP_PARAM = 1.0f;			// この値で停止
	public static float			SCROLL_START_PARAM = 2.0f;			// この値以下では反応しない
	private float				addSpeedX = 0;
	private float				addSpeedY = 0;
	private bool				m_scroll_lock_y = false;

	// 以下は表などのフレーム内の子用
	// ウィンドウ対象
	// ウィンドウサイズ
	public float Width
	{
		get { return m_width; }
		set
		{
			// Clamps to the range 0 to WidthMax, so setting 250 with a max of 200 stores 200 and
			// setting -5 stores 0.
			m_width = ValteRio.Math.Common.CLAMP( m_widthMax, 0, value );
		}
	}
	public float WidthMax
	{
		get { return m_widthMax; }
		set
		{
			// Can be raised freely, but lowering stops at the current width, so the max never
			// drops below the visible size.
			m_widthMax = ValteRio.Math.Common.MAX( m_width, value );
		}
	}
	public float Height
	{
		get { return m_height; }
		set
		{
			m_height = ValteRio.Math.Common.CLAMP( m_heightMax, 0, value );
		}
	}
	public float HeightMax
	{
		get { return m_heightMax; }
		set
		{
			m_heightMax = ValteRio.Math.Common.MAX( m_height, value );
		}
	}

	private class Rect
	{
		public float l;
		public float r;
		public float t;
		public float b;
	}
	/// <summary>
	/// Builds the frame's rectangle and, for a sub frame, clamps every edge into the parent's
	/// clipped rectangle, recursing upward. With a parent spanning x 0 to 100 and a child at x 80
	/// with width 50, l is 80 and r is clamped to 100.
	/// </summary>
	private static Rect getRect( ValteRioWindowFrame f )
	{
		Rect rect = new Rect();
		ValteRio.Math.Vector3 p = f.m_pos;

		if( f.m_manager != null )
		{
			Rect r = getRect( f.m_manager );
			rect.l = ValteRio.Math.Common.CLAMP( r.r, r.l, ( p.x ) );
			rect.t = ValteRio.Math.Common.CLAMP( r.b, r.t, ( p.y ) );
			rect.r = ValteRio.Math.Common.CLAMP( r.r, r.l, ( p.x + f.m_width ) );
			rect.b = ValteRio.Math.Common.CLAMP( r.b, r.t, ( p.y + f.m_height ) );
		}else{
			rect.l = p.x;
			rect.t = p.y;
			rect.r = p.x + f.m_width;
			rect.b = p.y + f.m_height;
		}

		return rect;
	}

	private static int m_idOffset;
	private static int getNextID()
	{
		// Hands out 0, 1, 2 and so on in creation order. When the counter reaches int.MaxValue it
		// restarts at 0 before incrementing, so the next id is 0 again and the int never
		// overflows.
		if( int.MaxValue <= m_idOffset )	m_idOffset = 0;
		m_idOffset++;
		return m_idOffset - 1;
	}

	public ValteRioWindowFrame()
	{
		m_frameID = getNextID();
		m_tag = "Frame" + m_frameID;
	}

	//		領域をサイズを設定
	public void setWindowSize( float drawwidth, float drawheight, float maxwidth, float maxheight )
	{
		// The max is set first so the draw size is never clamped below itself: drawwidth 300 with
		// maxwidth 200 gives widthMax 300 and width 300.
		m_widthMax = ValteRio.Math.Common.MAX( drawwidth, maxwidth );
		m_heightMax = ValteRio.Math.Common.MAX( drawheight, maxheight );
		m_width = ValteRio.Math.Common.CLAMP( m_widthMax, 0, drawwidth );
		m_height = ValteRio.Math.Common.CLAMP( m_heightMax, 0, drawheight );
	}

	// フレームを追加 when メインサブ構造の場合
	private List<ValteRioWindowFrame>     m_subFrame = new List<ValteRioWindowFrame>();
	public void addSubFrame( ValteRioWindowFrame f )
	{
		// Sub frames get input in main after this frame's own objects, in the order they were
		// added.
		m_subFrame.Add( f );
		f.m_manager = this;
	}
	public void removeFrame( ValteRioWindowFrame f )
	{
		m_subFrame.Remove( f );
	}

	//	追加順に依存せず優先順位でソートされます
	public void sort()
	{
		// Higher getPriority comes first. List.Sort is not stable, so objects of equal priority
		// may change order.
		m_objects.Sort( ( ValteRioWindowObjectBase p1, ValteRioWindowObjectBase p2 ) =>
		{
			if( p1.getPriority() > p2.getPriority() ) return -1;
			if( p1.getPriority() < p2.getPriority() ) return 1;
			return 0;
		} );
	}

	public int main( ValteRioInput input )
	{
		ValteRioInput in2 = input;
		// Returns 1 when this frame or anything in it took the input this frame, and 0 otherwise.
		m_animManager.update();

		// A touch-down outside the frame is swapped for an empty ValteRioInput so the objects see
		// no touch; any touch-down also cancels a running fling.
		if( input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH )
		{
			//	  領域外タッチは無効
			if( input.m_touchPos.x > m_pos.x + m_width || input.m_touchPos.x < m_pos.x )
				in2 = new ValteRioInput();
			else if( input.m_touchPos.y > m_pos.y + m_height || input.m_touchPos.y < m_pos.y )
				in2 = new ValteRioInput();
			//	スクロールもここでストップ
			m_scrollX = 0f;
			m_scrollY = 0f;
		}

		// in2 is the caller's input unless it was replaced, so this offset (scroll minus frame
		// origin) lands on the shared input and is set back to zero before returning.
		in2.m_touchOffset.Set( -m_pos.x + m_scroll.x, -m_pos.y + m_scroll.y );

		// Each drawn object runs main first, stopping at the first one that returns 1; touchMain
		// runs as a separate pass.
		foreach( ValteRioWindowObjectBase obj in m_objects )
		{
			if( !obj.isDraw ) continue;

			if( obj.main() == 1 ) break;	// 処理が途中でｍなくなっても
		}
		foreach( ValteRioWindowObjectBase obj in m_objects )
		{
			if( !obj.isDraw ) continue;

			// The first object that claims the touch ends the frame's work, so sub frames and
			// scrolling get nothing this frame.
			if( obj.touchMain( in2 ) == 1 ) //処理が途中で押された
			{
				input.m_touchOffset.Set( 0, 0 );
				return 1;
			}
		}
		in2.m_touchOffset.Set( 0, 0 );

		//			サブフレムの処理
		foreach( ValteRioWindowFrame f in m_subFrame )
		{
			// Sub frames get the input with a zero offset and can consume it before this frame
			// scrolls.
			if( f.main( in2 ) != 0 ) return 1;
		}
		//			ここから自分の処理ここではサブはタッチを奪えない

		//		 移動ができる処理
		if( in2.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH )
		{
			// A touch-down that reaches this point landed on the frame itself, so it starts a
			// drag.
			m_touchLock = true;
			m_befor = input.getTouchPos();

			//スクロールもここでストップ
			m_scrollX = 0f;
			m_scrollY = 0f;
			return 1;
		}
		else if( in2.m_state == ValteRioInput.InputTouchState.INPUT_STATE_MOVE )
		{
			if( m_touchLock )
			{
				// Scrolls against the finger at twice its motion, clamped to the range 0 to
				// widthMax minus width; a finger moving 10 right lowers m_scroll.x by 20.
				m_scroll.x = ValteRio.Math.Common.CLAMP(
					m_widthMax - m_width
					, 0
					, m_scroll.x - 2f * ( input.getTouchPos().x - m_befor.x ) );
				if( !m_scroll_lock_y )
				{
					m_scroll.y = ValteRio.Math.Common.CLAMP(
						m_heightMax - m_height
						, 0
						, m_scroll.y - 2f * ( input.getTouchPos().y - m_befor.y ) );
				}

				m_befor = input.getTouchPos();
				return 1;
			}
		}
		else if( in2.m_state == ValteRioInput.InputTouchState.INPUT_STATE_UP )
		{
			if( m_touchLock )
			{
				m_touchLock = false;

				// Release turns the last move delta, negated, into a fling speed. Speeds up to
				// SCROLL_START_PARAM are dropped, and 0 is returned so the release does not count
				// as a press.
				m_scrollX = -input.m_beeforMoveParam.x;
				if( !m_scroll_lock_y )
				{
					m_scrollY = -input.m_beeforMoveParam.y;
				}

				if( ValteRio.Math.Common.ABS( m_scrollX ) <= SCROLL_START_PARAM ) m_scrollX = 0f;
				if( ValteRio.Math.Common.ABS( m_scrollY ) <= SCROLL_START_PARAM ) m_scrollY = 0f;

				//			指離したとき返却するモード
				return 0;	// 押したことにしないのである
			}
		}

		//			スクロール
		if( m_scrollX != 0 )
		{
			// Fling: add the speed, then multiply it by SCROLL_PARAM_X, stopping once it is at or
			// below SCROLL_STOP_PARAM. With the defaults a speed of 4 moves 4, 3, 2.25, 1.69 and
			// 1.27, then stops, about 12.2 in total.
			m_scroll.x = ValteRio.Math.Common.CLAMP(
					m_widthMax - m_width
					, 0
					, m_scroll.x + m_scrollX );

			m_scrollX *= SCROLL_PARAM_X;
			if( ValteRio.Math.Common.ABS( m_scrollX ) <= SCROLL_STOP_PARAM ) m_scrollX = 0f;
		}

		// With Y locked, neither drag nor fling changes m_scroll.y.
		if( !m_scroll_lock_y )
		{
			if( m_scrollY != 0 )
			{
				m_scroll.y = ValteRio.Math.Common.CLAMP(
						m_heightMax - m_height
						, 0
						, m_scroll.y + m_scrollY );

				m_scrollY *= SCROLL_PARAM_Y;
				if( ValteRio.Math.Common.ABS( m_scrollY ) <= SCROLL_STOP_PARAM ) m_scrollY = 0f;
			}
		}

		return 0;
	}

	// 管理オブジェクトの追加

	//		ウィンドウは描画順が大事なので気をつけて追加のこと
	public void addObject( ValteRioWindowObjectBase obj )
	{
		// Sets the object's back reference and re-sorts, so drawing and input follow priority
		// rather than the order objects were added.
		obj.m_fream = this;
		m_objects.Add( obj );
		sort();
	}
	public void removeObject( ValteRioWindowObjectBase obj )
	{
		m_objects.Remove( obj );
	}

	public ValteRioWindowObjectBase findObjectName( string name )
	{
		return m_objects.Find( delegate( ValteRioWindowObjectBase obj )
		{
			return obj.m_name == name;
		} );
	}

	public void clear()
	{
		// Stops the animations and drops all objects; sub frames stay attached.
		m_animManager.exit();
		m_objects.Clear();
	}

	public void draw()
	{
		ValteRio2DManager.textBufferDraw();

		ValteRio2DManager.setDrawRect( m_pos.x, m_pos.x + m_width, m_pos.y, m_pos.y + m_height );

		if( drawBackSprite )
		{
			// The background reaches 11 units further right and down for each shown scrollbar so
			// it sits under the bars.
			ValteRio2DManager.drawSprite( "no",
				m_pos.x,
				m_pos.y,
				m_pos.x + m_width + (drawScrollBerWidth ? 11 : 0), m_pos.y + m_height + (drawScrollBerHeight ? 11 : 0),
				0f,
				ValteRio.Math.Matrix44.identity(),
				m_frameColor.r,
				m_frameColor.g,
				m_frameColor.b,
				m_frameColor.a,
				0f, 0f, 0f, 0f,
				false, false );
		}

		// Depth is cleared over the whole window, then a fully transparent sprite is drawn at
		// depth -100 over the frame area before depth reversal is turned on for the contents.
		ValteRio2DManager.clearDepth(
				0f,
				0f,
				ValteRioSceneManager.WINDOW_WIDTH,
				ValteRioSceneManager.WINDOW_HEIGHT,
				500f );
		ValteRio2DManager.drawSprite( "no",
				m_pos.x,
				m_pos.y,
				m_pos.x + m_width, m_pos.y + m_height,
				-100f,
				ValteRio.Math.Matrix44.identity(),
				1f, 1f, 1f, 0f,
				0f, 0f, 0f, 0f,
				false, false );	// ブラックアウト
		ValteRio2DManager.setDepthReverse( true );

		m_drawPos.copy( m_pos.x - m_scroll.x, m_pos.y - m_scroll.y, m_pos.z - m_scroll.z );
		// The global draw offset becomes the frame origin minus the scroll while objects draw, and
		// the saved value is assigned back afterwards; objects also receive the same value as
		// m_drawPos.
		ValteRio.Math.Vector3 befoffset = ValteRio2DManager.m_drawOffset;
		ValteRio2DManager.m_drawOffset.copy( m_pos.x - m_scroll.x, m_pos.y - m_scroll.y, m_pos.z - m_scroll.z );
		if( m_objects != null )
		{
			foreach( ValteRioWindowObjectBase obj in m_objects )
			{
				if( obj == null ) continue;
				
				if( !obj.isDraw )
					continue;
				
				obj.draw( m_drawPos );
				
				// Text buffered by each object is drawn before the next object draws.
				ValteRio2DManager.textBufferDraw();
			}
		}
		ValteRio2DManager.m_drawOffset = befoffset;

		ValteRio2DManager.setDepthReverse( false );

		ValteRio2DManager.clearDepth(
				0f,
				0f,
				ValteRioSceneManager.WINDOW_WIDTH,
				ValteRioSceneManager.WINDOW_HEIGHT,
				500f );

		// The clip widens by 10 for each shown bar, because the bars are drawn outside the content
		// area.
		ValteRio2DManager.setDrawRect( m_pos.x, m_pos.x + m_width + ( drawScrollBerHeight ? 10 : 0 ), m_pos.y, m_pos.y + m_height + ( drawScrollBerWidth ? 10 : 0 ) );

		if( drawScrollBerWidth )
		{
			ValteRio2DManager.drawSprite( "no",
				0,
				m_height,
				m_width + ( drawScrollBerHeight ? 10 : 0 ), m_height + 10f,
				0f,
				ValteRio.Math.Matrix44.createTranslate( m_pos ),
				0.1f, 0.1f, 0.1f, 1f,
				0f, 0f, 0f, 0f,
				false, false );

			ValteRio2DManager.drawSprite( "no",
				0,
				m_height,
				m_width + ( drawScrollBerHeight ? 10 : 0 ), m_height + 10f,
				0f,
				ValteRio.Math.Matrix44.createTranslate( m_pos ),
				0.1f, 0.1f, 0.1f, 1f,
				0f, 0f, 0f, 0f,
				false, false );
			ValteRio.Math.Vector3 BerPos = new ValteRio.Math.Vector3();
			// The thumb's position and length scale by width / widthMax: width 100, widthMax 400
			// and scroll 300 put the thumb at offset 75 with length 25, so it ends at 100.
			BerPos.copy( m_pos.x + m_scroll.x * ( m_width / m_widthMax ), m_pos.y, m_pos.z );

			ValteRio2DManager.drawSprite( "no",
				0,
				m_height + 1f,
				m_width * ( m_width / m_widthMax ), m_height + 9f,
				0f,
				ValteRio.Math.Matrix44.createTranslate( BerPos ),
				0.45f, 0.45f, 0.45f, 1f,
				0f, 0f, 0f, 0f,
				false, false );
		}

		if( drawScrollBerHeight )
		{
			ValteRio2DManager.drawSprite( "no",
				m_width,
				0,
				m_width + 10f, m_height + ( drawScrollBerWidth ? 10 : 0 ),
				0f,
				ValteRio.Math.Matrix44.createTranslate( m_pos ),
				0.1f, 0.1f, 0.1f, 1f,
				0f, 0f, 0f, 0f,
				false, false );
			ValteRio2DManager.drawSprite( "no",
				m_width,
				0,
				m_width + 10f, m_height + ( drawScrollBerWidth ? 10 : 0 ),
				0f,
				ValteRio.Math.Matrix44.createTranslate( m_pos ),
				0.1f, 0.1f, 0.1f, 1f,
				0f, 0f, 0f, 0f,
				false, false );
			ValteRio.Math.Vector3 BerPos = new ValteRio.Math.Vector3();
			// Same proportional thumb on the vertical axis, using height / heightMax.
			BerPos.copy( m_pos.x, m_pos.y + m_scroll.y * ( m_height / m_heightMax ), m_pos.z );
			ValteRio2DManager.drawSprite( "no",
				m_width + 1f,
				0f,
				m_width + 9f, m_height * ( m_height / m_heightMax ),
				0f,
				ValteRio.Math.Matrix44.createTranslate( BerPos ),
				0.45f, 0.45f, 0.45f, 1f,
				0f, 0f, 0f, 0f,
				false, false );
		}

		// Resets the clip to the full window so later drawing is not cut to this frame.
		ValteRio2DManager.setDrawRect( 0, ValteRioSceneManager.WINDOW_WIDTH, 0, ValteRioSceneManager.WINDOW_HEIGHT );

	}

	public bool drawScope( float sy, float ey )
	{
		// True when sy or ey falls inside the visible band from m_scroll.y to m_scroll.y + Height;
		// only the two endpoints are tested. With scroll.y 100 and Height 200, sy 250 returns
		// true.
		if( ( m_scroll.y <= sy && m_scroll.y + Height >= sy ) ||
			( m_scroll.y <= ey && m_scroll.y + Height >= ey ) ) return true;
		return false;
	}

	public bool isArea( ValteRioInput input )
	{
		if( input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH ||
			input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_MOVE )
		{
			// Strict comparisons, so a touch exactly on an edge counts as outside; only touch and
			// move states are checked.
			if( input.m_touchPos.x > m_pos.x &&
				input.m_touchPos.x < m_pos.x + m_width &&
				input.m_touchPos.y > m_pos.y &&
				input.m_touchPos.y < m_pos.y + m_height )
			{
				return true;
			}
		}
		return false;
	}

	//	スクロール値を補正する
	public void setScrollAdjust()
	{
		// Call after changing sizes to pull the scroll back into the range 0 to max minus visible.
		m_scroll.x = ValteRio.Math.Common.CLAMP(
						m_widthMax - m_width
						, 0
						, m_scroll.x );
		m_scroll.y = ValteRio.Math.Common.CLAMP(
						m_heightMax - m_height
						, 0
						, m_scroll.y );
	}

	public void setScrollInit( ValteRioInput input )
	{
		// m_befor is set to the current position first, so both deltas are zero and this only
		// records the drag start and re-clamps the scroll.
		m_befor = input.getTouchPos();
		m_scroll.x = ValteRio.Math.Common.CLAMP(
				m_widthMax - m_width
				, 0
				, m_scroll.x - 2f * ( input.getTouchPos().x - m_befor.x ) );
		m_scroll.y = ValteRio.Math.Common.CLAMP(
				m_heightMax - m_height
				, 0
				, m_scroll.y - 2f * ( input.getTouchPos().y - m_befor.y ) );
	}

	public void scroll_lock_y( bool bl )
	{
		// While true, vertical drag and fling are disabled; horizontal scrolling and the clamping
		// in setScrollAdjust are not affected.
		m_scroll_lock_y = bl;
	}

	/// <summary>
	/// When false, the background fill is skipped; the transparent depth sprite and the scrollbars
	/// still draw.
	/// </summary>
	public bool drawBackSprite = true;
}
