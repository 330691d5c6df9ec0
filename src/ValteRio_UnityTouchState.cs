//========================================================================
//
//	UnityのGameObjectを指定し、指定オブジェクトに対するタッチ判定ユーティリティ.
//
//========================================================================

using UnityEngine;
using System.Collections.Generic;
using ValteRio.Math;
using Vector2 = UnityEngine.Vector2;


/// <summary>
/// Runtime touch region built from the arguments that the editor-side init_code emits: position,
/// scale, Z angle, center, SE and vertices. On top of the polygon hit test it adds tap, long-press
/// and flick tests, each meant to be called once per frame with the current input.
/// </summary>
public class ValteRio_UnityTouchState : ValteRio_Object
{
	/// <summary>
	/// Limit on touchTime, which counts isFlick calls, so a flick must end within 40 of them.
	/// </summary>
	private const float FLICK_TIME = 40 	;
	/// <summary>
	/// Compared with the squared length of the move when normal is zero, and with the plain dot
	/// product otherwise. Example: a move of (5,5) has squared length 50 and is not a flick; (6,5)
	/// gives 61 and is.
	/// </summary>
	private const float FLICK_LEN  = 50f;

	//	登録ポイント
    public List<Vector2> vertex;

	//	中心位置
	public Vector2 center;

	//	is hit
	bool m_isHit = false;

	//	SE.
	public int seNumber = -1;

	//	最大位置
	float mx;
	float my;

	//	最小位置
	float nx;
	float ny;

	//	コンストラクタ
	public ValteRio_UnityTouchState( ValteRio.Math.Vector3 _pos, ValteRio.Math.Vector3 _scale, float _dir, Vector2 _center, int _se, params Vector2[] param )
		:base( _pos, _scale, _dir )
	{
		vertex = new List<Vector2>( param );
		center = _center;
		seNumber = _se;

		// The box is computed once here, so later changes to vertex or center leave mx, my, nx and
		// ny stale.
		mx = center.x;
		my = center.y;
		nx = center.x;
		ny = center.y;

		for ( int i = 0; i < vertex.Count; i++ )
		{
			if ( mx < vertex[i].x ) { mx = vertex[i].x; }
			if ( my < vertex[i].y ) { my = vertex[i].y; }
			if ( nx > vertex[i].x ) { nx = vertex[i].x; }
			if ( ny > vertex[i].y ) { ny = vertex[i].y; }
		}
	}
	
	
	
	//	タッチ判定
	public bool isTouch( ValteRioInput input )
	{
		ValteRio.Math.Vector3 pos = new ValteRio.Math.Vector3( input.getTouchPos().x, input.getTouchPos().y, 0f );
					
		// getMatrix places the object; its inverse brings the touch into the space of center and
		// vertex.
		pos *= Matrix44.inverse( getMatrix() );

		if (mx < pos.x) return false;
		if (my < pos.y) return false;
		if (nx > pos.x) return false;
		if (nx > pos.x) return false;
		
		ValteRio.Math.Vector2 cp = Common.UnityToValteRioVal( center );
		ValteRio.Math.Vector2 p = new ValteRio.Math.Vector2( pos.x, pos.y );

		// A point is inside when the segment from center to it crosses no edge; the last edge
		// wraps to vertex 0.
		for ( int i = 0; i < vertex.Count; i++ )
		{
			ValteRio.Math.Vector2 p0 = Common.UnityToValteRioVal( vertex[i] );
			ValteRio.Math.Vector2 p1 = Common.UnityToValteRioVal( i == vertex.Count - 1 ? vertex[0] : vertex[i + 1] );

            if (Geometry2D.isCrose(cp, p, p0, p1).hit)
			{
				return false;
			}
		}

		return true;
	}

	//	押し上げモードを返す
    public bool isTouchUp(ValteRioInput input)
    {
        // Tap state machine: a press inside arms m_isHit, a release inside while armed returns
        // true once and disarms it, and no input disarms it.
        if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_NULL)
        {
            m_isHit = false;
            return false;
        }
        if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH)
        {
            if (isTouch(input))
            {
                m_isHit = true;
				return false;
            }
        }
        else if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_MOVE)
        {
            if (m_isHit)
            {
                if (isTouch(input) == false || input.isTouchOn() == false)
                {
					return false;
                }
            }
        }
        else if (input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_UP)
        {
			// isFlick sets flickMode and clears it on release, so this check only acts if
			// isTouchUp runs before isFlick in the release frame. A qualifying flick then cancels
			// the tap.
			if ( flickMode ) 
			{
				if ( this.normal.x == 0f && this.normal.y == 0f )
				{
					if( touchTime <= FLICK_TIME )
					{
						if ((input.getTouchPos() - this.touchPos).sqrMagnitude > FLICK_LEN )
						{
							this.m_isHit = false;
							return false;
						}
					}
				}
				else
				{
					if( touchTime <= FLICK_TIME )
					{
						if ( Vector2.Dot( input.getTouchPos() - this.touchPos, normal ) > FLICK_LEN )
						{
							this.m_isHit = false;
							return false;
						}
					}
				}
			}
             
            // A release outside returns false but leaves m_isHit set until the next no-input
            // state.
            if ( m_isHit && isTouch( input ) )
            {
                m_isHit = false;
                return true;
            }
        }
        return false;

    }
	public bool isHitMode()
	{
		return m_isHit ;
	}

	/// <summary>
	/// Shared by isLongTouch and isLongTouchUp, so calling both in one frame advances the counter
	/// twice.
	/// </summary>
	float long_touch_time;
	bool long_touch;
	//	長押し状態かどうか 20 Fremrm
	public bool isLongTouch( ValteRioInput input , float time = 20 )
	{
		// A press arms the hold, moves keep it, and any other state resets it.
		if ( input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH )
		{
			this.long_touch = true;
		}
		else
		{
			if ( input.m_state != ValteRioInput.InputTouchState.INPUT_STATE_MOVE )
			{
				this.long_touch = false;
				this.long_touch_time = 0f;
			}
		}

		// The count rises once per call while the touch stays inside; sliding out resets it.
		if ( this.long_touch )
		{
			if ( this.isTouch( input ) )
			{
				this.long_touch_time++;
			}
			else
			{
				this.long_touch_time = 0;
				this.long_touch = false;
			}

			ValteRioDebugLogSystem.debugLog( "LONG TOUCH TIME " + this.long_touch_time );

			// Once past time, every later call while the touch is still held returns true. m_isHit
			// is cleared so the following release is not also taken as a tap.
			if ( this.long_touch_time > time )
			{
				this.m_isHit = false;	//	HIT判定をクリア
				return true;
			}
		}

		return false;
	}

	//	長押し状態かどうか 60 Fremrm
	public bool isLongTouchUp( ValteRioInput input , float time = 60 )
	{
		if ( input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH )
		{
			this.long_touch = true;
		}
		else
		{
			if ( input.m_state != ValteRioInput.InputTouchState.INPUT_STATE_MOVE )
			{
				// Whether the hold lasted long enough is captured before the reset. Example with
				// the default 60: after 61 calls held inside, the release is passed to isTouchUp.
				bool held = this.long_touch && this.long_touch_time > time;
				this.long_touch = false;
				this.long_touch_time = 0f;
				if ( held && input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_UP )
				{
					// isTouchUp gives true only if m_isHit was armed and the release is inside.
					return isTouchUp( input );
				}
			}
		}

		if ( this.long_touch )
		{
			if ( this.isTouch( input ) )
			{
				this.long_touch_time++;
			}
			else
			{
				this.long_touch_time = 0;
				this.long_touch = false;
			}

			ValteRioDebugLogSystem.debugLog( "LONG TOUCH TIME " + this.long_touch_time );

			if ( this.long_touch_time > time )
			{
				return isTouchUp( input );
			}
		}

		return false;
	}
	/// <summary>
	/// touchTime counts calls since the press, touchPos is where the press began, and a nonzero
	/// normal limits the test to movement along it.
	/// </summary>
	float touchTime;
	Vector2 touchPos;
	bool flickMode = false;
	Vector2 normal = new Vector2( 0, 0 );

	//	フリック判定
	public bool isFlick(ValteRioInput input)
	{
		
		if ( input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_NULL )
		{
			this.flickMode = false ;
		}
		else if ( input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_TOUCH )
		{
			// A flick can only start with a press inside the region.
			if ( this.isTouch( input ) )
			{
				this.flickMode = true;
				this.touchPos = input.getTouchPos();
				touchTime = 0;
			}
		}
		else if ( input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_MOVE )
		{
		}
		else if ( input.m_state == ValteRioInput.InputTouchState.INPUT_STATE_UP )
		{
			if ( flickMode ) 
			{
				// Cleared before the checks, so the increment below skips this frame and each
				// release is judged once.
				flickMode = false;

				// touchTime holds the number of calls since the press began.
	
				if ( this.normal.x == 0f && this.normal.y == 0f )
				{
					if( touchTime <= FLICK_TIME )
					{
						// Example: pressed at (100,100) and released at (110,100) after 30 calls;
						// the squared length 100 exceeds 50 and 30 is within 40, so the result is
						// true.
						if ((input.getTouchPos() - this.touchPos).sqrMagnitude > FLICK_LEN )
						{
							return true;
						}
					}
				}
				else
				{
					if( touchTime <= FLICK_TIME )
					{
						if ( Vector2.Dot( input.getTouchPos() - this.touchPos, normal ) > FLICK_LEN )
						{
							return true;
						}
					}
				}
			}
		}

		if ( this.flickMode )
		{
			// This also runs on the press frame, so touchTime is already 1 after it.
			touchTime++;
		}
		
		return false;
	}
}
