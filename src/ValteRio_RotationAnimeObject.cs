/*
 * Runtime rotation track: it keeps the keyframe timing of ValteRio_TransAnimeObject but
 * interpolates only the z component of each keyframe and writes it to the target's dir angle.
 */
using UnityEngine;
using System.Collections.Generic;

public class ValteRio_RotationAnimeObject : ValteRio_TransAnimeObject
{
	public ValteRio_RotationAnimeObject( ValteRio_Animetion.PlayType _type, float _speed,ValteRio_Object _target,int _mode,float[] _frame,Vector3[] _data ) : base( _type,_speed,_target,_mode,_frame,_data )
	{
		mode = _mode;
		frame = new List<float>( _frame );
		list = new List<Vector3>( _data );
	}

	public override void setParamater()
	{
		int s = ValteRio.Math.Common.CLAMP( frame.Count-1,0,getIndex( now_time,frame ) );
		int e = ValteRio.Math.Common.CLAMP( frame.Count-1,0,s+1 );
		
		target.dir = getParam( frame[s],frame[e],now_time,list[s].z,list[e].z );	
	}
}
