/*
 * Runtime keyframe animation for a ValteRio_Object: update() moves now_time by speed in the
 * direction held in mode, and setParamater() finds the two keyframes around now_time and
 * interpolates the position between them. Subclasses override only setParamater() to animate
 * another property. frame holds keyframe times, which getIndex expects in ascending order, and
 * list holds one vector per keyframe.
 */
using UnityEngine;
using System.Collections.Generic;

public class ValteRio_TransAnimeObject : ValteRio_AnimeBaseObject
{
	float maxtime;
	public int mode;
	private int index;

	public List<Vector3> list = new List<Vector3>();
	public List<float> frame = new List<float>();	

	public ValteRio_TransAnimeObject( ValteRio_Animetion.PlayType _type, float _speed,ValteRio_Object _target,int _mode,float[] _frame,Vector3[] _data ) : base( _type,_speed,_target)
	{
		mode = _mode;
		frame = new List<float>( _frame );
		list = new List<Vector3>( _data );	

		// A null target is only logged; update() then returns early on each call.
		if( target == null )
			ValteRioDebugLogSystem.debugLog( "null target ValteRio_TransAnimeObject()");
	}
	
	protected float getParam( float sf,float ef,float t,float s,float e )
	{
		float x = ef - sf;
		float v = t - sf;
		// Linear interpolation: with sf=0, ef=10, t=5, s=2, e=6 the rate is 0.5 and the result 4.
		// Equal keyframe times, or t exactly at sf, give s.
		float rate = (x == 0 || v == 0) ? 0 : v / x;
		
		return s + (rate * (e - s));
	}
	
	public int getIndex( float t,List<float> frame )
	{
		// Returns the index before the first time not below t: for frames {0,10,20}, t=15 gives 1
		// and t=10 gives 0; t at or before frame[0] gives -1 and t past the end gives frame.Count,
		// which setParamater clamps.
		for( int i = 0;i < frame.Count;i++ )
		{
			if( frame[i] >= t )
			{
				return i-1;
			}
		}

		return frame.Count;
	}
	
	public virtual void setParamater()
	{
		// s and e are kept within 0..frame.Count-1, so at the last keyframe both point to it and
		// getParam returns that keyframe's value.
		int s = ValteRio.Math.Common.CLAMP( frame.Count-1,0,getIndex( now_time,frame ) );
		int e = ValteRio.Math.Common.CLAMP( frame.Count-1,0,s+1 );
		
		target.pos.set( getParam( frame[s],frame[e],now_time,list[s].x,list[e].x ),
						getParam( frame[s],frame[e],now_time,list[s].y,list[e].y ),
						getParam( frame[s],frame[e],now_time,list[s].z,list[e].z ));
	}
	public override void update()
	{
		if( frame.Count == 0 || list.Count == 0 ){
			ValteRioDebugLogSystem.debugLog( "frame || list couunt = 0");
			return;
		}

		if( target == null ){
			ValteRioDebugLogSystem.debugLog( "target = null");
			return;
		}

		if( end )
			return;

		// The last keyframe time marks the end of the track.
		maxtime = frame[frame.Count-1];

		if( mode == (int)ValteRio.Math.Common.MOVE_STATE.PLUS )
		{
			now_time = ValteRio.Math.Common.CLAMP( maxtime,0,now_time+speed );
			setParamater();

			// The pose is applied before this end check, so the last keyframe is shown before a
			// Loop jumps back to 0.
			if( now_time >= maxtime )
			{
				now_time = maxtime;
				if( type == PlayType.Once )
				{
					end = true;	
				}
				else if( type == PlayType.Loop )
				{
					now_time = 0;
				}
				else if( type == PlayType.RoundTrip )
				{
					// Inside the PLUS branch this test is always true, so RoundTrip turns to
					// MINUS.
					if( mode == (int)ValteRio.Math.Common.MOVE_STATE.PLUS )
					{
						mode = (int)ValteRio.Math.Common.MOVE_STATE.MINUS;
					}
					else
					{
						mode = (int)ValteRio.Math.Common.MOVE_STATE.PLUS;
					}
				}
			}
		}
		else if( mode == (int)ValteRio.Math.Common.MOVE_STATE.MINUS )
		{
			now_time = ValteRio.Math.Common.CLAMP( maxtime,0,now_time-speed );
			setParamater();

			if( now_time <= 0 )
			{
				now_time = 0;
				// At 0, judged by playtype, Once ends, Loop restarts from maxtime and RoundTrip
				// turns back to PLUS.
				if( playtype == ValteRio_Animetion.PlayType.Once )
				{
					end = true;	
				}
				else if( playtype == ValteRio_Animetion.PlayType.Loop )
				{
					now_time = maxtime;
				}
				else if( playtype == ValteRio_Animetion.PlayType.RoundTrip )
				{
					if( mode == (int)ValteRio.Math.Common.MOVE_STATE.PLUS )
					{
						mode = (int)ValteRio.Math.Common.MOVE_STATE.MINUS;
					}
					else
					{
						mode = (int)ValteRio.Math.Common.MOVE_STATE.PLUS;
					}
				}
			}
		}
	}
}
