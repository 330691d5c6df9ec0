/*
 * Editor-side scale animation: the main() loop of ValteRio_TranslateAnimetion drives it, and this
 * override writes the interpolated vector to the Unity target's localScale instead of its
 * position, also keeping it in dumpdata. The inherited code generators pick
 * ValteRio_ScaleAnimeObject for it.
 */
using UnityEngine;

public class ValteRio_ScaleAnimetion : ValteRio_TranslateAnimetion
{
	public ValteRio_ScaleAnimetion() : base()
	{
	}
	
	public override void setParamater()
	{
		int s = ValteRio.Math.Common.CLAMP( frame.Count-1,0,getIndex( now_time,frame ) );
		int e = ValteRio.Math.Common.CLAMP( frame.Count-1,0,s+1 );

		target.transform.localScale = new Vector3( getParam( frame[s],frame[e],now_time,list[s].x,list[e].x ),
										getParam( frame[s],frame[e],now_time,list[s].y,list[e].y ),
										getParam( frame[s],frame[e],now_time,list[s].z,list[e].z ));
		
		dumpdata.Set( getParam( frame[s],frame[e],now_time,list[s].x,list[e].x ),
						getParam( frame[s],frame[e],now_time,list[s].y,list[e].y ),
						getParam( frame[s],frame[e],now_time,list[s].z,list[e].z ));
	}
}
