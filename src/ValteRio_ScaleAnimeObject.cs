/*
 * Runtime scale track: with the keyframe timing of ValteRio_TransAnimeObject, it interpolates all
 * three components between the bracketing keyframes and writes them into the target's scale
 * instead of its position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ValteRio_ScaleAnimeObject : ValteRio_TransAnimeObject
{
	public ValteRio_ScaleAnimeObject( ValteRio_Animetion.PlayType _type, float _speed,ValteRio_Object _target,int _mode,float[] _frame,Vector3[] _data ) : base( _type,_speed,_target,_mode,_frame,_data )
	{
		mode = _mode;
		frame = new List<float>( _frame );
		list = new List<Vector3>( _data );
	}
	
	public override void setParamater()
	{
		int s = ValteRio.Math.Common.CLAMP( frame.Count-1,0,getIndex( now_time,frame ) );
		int e = ValteRio.Math.Common.CLAMP( frame.Count-1,0,s+1 );

		// The same s and e pair serves all three axes, so each component moves at the same rate.
		target.scale.set(getParam( frame[s],frame[e],now_time,list[s].x,list[e].x ),
			getParam( frame[s],frame[e],now_time,list[s].y,list[e].y ),
			getParam( frame[s],frame[e],now_time,list[s].z,list[e].z ));
	}
}
