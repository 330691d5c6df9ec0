/*
 * Editor-side translate animation and the base of the scale variant. main() advances now_time and
 * moves the Unity target's position by interpolating between keyframes, keeping the last value in
 * dumpdata. getSaveString and loadXml store the keyframes in XML as delimited strings, and
 * getProgramCode_define, getProgramCode_init and _getProgramCode_main emit the field, its
 * construction and the per-frame update() call for the matching runtime animation object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class ValteRio_TranslateAnimetion : ValteRio_Animetion
{
	float maxtime;
	/// <summary>
	/// Play direction as an int from MOVE_STATE, PLUS forwards and MINUS backwards; RoundTrip flips
	/// it at each end.
	/// </summary>
	public int play_mode;
	private int index;

	public List<Vector3> list = new List<Vector3>();
	public List<float> frame = new List<float>();	

	/// <summary>
	/// Last interpolated vector, the same value written to the target.
	/// </summary>
	public Vector3 dumpdata = new Vector3();

	public ValteRio_TranslateAnimetion()
	{
	}
	
	protected float getParam( float sf,float ef,float t,float s,float e )
	{
		float x = ef - sf;
		float v = t - sf;
		// Between keyframes at times 0 and 30 with values 0 and 90, t=10 gives a rate of 1/3 and a
		// result of 30.
		float rate = (x == 0 || v == 0) ? 0 : v / x;
		
		return s + (rate * (e - s));
	}
	
	public int getIndex( float t,List<float> frame )
	{
		// Returns i-1 for the first frame time at or above t; callers clamp -1 and frame.Count
		// into range.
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
		int s = ValteRio.Math.Common.CLAMP( frame.Count-1,0,getIndex( now_time,frame ) );
		int e = ValteRio.Math.Common.CLAMP( frame.Count-1,0,s+1 );

		target.transform.position = new Vector3( getParam( frame[s],frame[e],now_time,list[s].x,list[e].x ),
										getParam( frame[s],frame[e],now_time,list[s].y,list[e].y ),
										getParam( frame[s],frame[e],now_time,list[s].z,list[e].z ));
		
		dumpdata.Set( getParam( frame[s],frame[e],now_time,list[s].x,list[e].x ),
						getParam( frame[s],frame[e],now_time,list[s].y,list[e].y ),
						getParam( frame[s],frame[e],now_time,list[s].z,list[e].z ));
	}
	
	public override void main()
	{
		if( frame.Count == 0 || list.Count == 0 )
			return;

		if( target == null )
			return;

		// Playback also waits while active is false, and stops for good once end is set.
		if( !active || end )
			return;
		
		maxtime = frame[frame.Count-1];

		if( play_mode == (int)ValteRio.Math.Common.MOVE_STATE.PLUS )
		{
			now_time = ValteRio.Math.Common.CLAMP( maxtime,0,now_time+speed );
			setParamater();

			// On reaching maxtime, Once sets end, Loop goes back to 0 and RoundTrip reverses to
			// MINUS; the pose for maxtime has already been applied.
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
					if( play_mode == (int)ValteRio.Math.Common.MOVE_STATE.PLUS )
					{
						play_mode = (int)ValteRio.Math.Common.MOVE_STATE.MINUS;
					}
					else
					{
						play_mode = (int)ValteRio.Math.Common.MOVE_STATE.PLUS;
					}
				}
			}
		}
		else if( play_mode == (int)ValteRio.Math.Common.MOVE_STATE.MINUS )
		{
			now_time = ValteRio.Math.Common.CLAMP( maxtime,0,now_time-speed );
			setParamater();

			// At 0, Once ends, Loop jumps to maxtime and RoundTrip turns back to PLUS.
			if( now_time <= 0 )
			{
				now_time = 0;
				if( type == PlayType.Once )
				{
					end = true;	
				}
				else if( type == PlayType.Loop )
				{
					now_time = maxtime;
				}
				else if( type == PlayType.RoundTrip )
				{
					if( play_mode == (int)ValteRio.Math.Common.MOVE_STATE.PLUS )
					{
						play_mode = (int)ValteRio.Math.Common.MOVE_STATE.MINUS;
					}
					else
					{
						play_mode = (int)ValteRio.Math.Common.MOVE_STATE.PLUS;
					}
				}
			}
		}
	}
	
	public override void getSaveString( XmlTextWriter w )
	{
		w.WriteStartElement(GetType().Name+"_Setting_"+name);
		
		saveXml( w );
		// count and playmode are saved next to the delimited lists.
		w.WriteElementString("count",frame.Count.ToString());
		w.WriteElementString("playmode",play_mode.ToString());

		//配列
		string l = string.Empty;
		// Frames are written comma separated and points slash separated with comma separated
		// components. Values use the invariant culture's number format, as the parse in loadXml
		// does.
		l = l + frame[0].ToString(CultureInfo.InvariantCulture);
		// frame[0] is read first, so at least one keyframe is needed; frames {0,30} give "0,30".
		for(int i = 1;i < frame.Count;i++)
		{
			l = l + "," + frame[i].ToString(CultureInfo.InvariantCulture);
		}
		w.WriteElementString("frames",l);
		//配列

		l = string.Empty;
		// The loop runs to frame.Count, so list needs one point per frame; points (0,0,0) and
		// (1,2,0) give "0,0,0/1,2,0".
		l = l + list[0].x.ToString(CultureInfo.InvariantCulture) + "," + list[0].y.ToString(CultureInfo.InvariantCulture) + "," + list[0].z.ToString(CultureInfo.InvariantCulture);
		for(int i = 1;i < frame.Count;i++)
		{
			l = l + "/" + list[i].x.ToString(CultureInfo.InvariantCulture) + "," + list[i].y.ToString(CultureInfo.InvariantCulture) + "," + list[i].z.ToString(CultureInfo.InvariantCulture);
		}

		w.WriteElementString("data",l);

		w.WriteEndElement();
	}

	public override void loadXml( ValteRioXmlReader.ReadData data,string offset )
	{
		base.loadXml(data,offset);
		
		// The lists are replaced rather than appended to, so loading twice does not duplicate
		// keyframes.
		this.list = new List<Vector3>();
		this.frame = new List<float>();

		int c = int.Parse( data.getData(offset+"count") );
		play_mode = int.Parse( data.getData(offset+"playmode") );
		
		string l = data.getData(offset+"frames");
		// Each comma-separated piece becomes a frame time, and each slash-separated piece below
		// must hold three comma-separated numbers; both are parsed in the invariant culture to
		// match getSaveString.
		string[] w = l.Split(new char[]{','});
		for( int i = 0;i < w.Length;i++ )
		{
			frame.Add( float.Parse(w[i], CultureInfo.InvariantCulture) );
		}

		l = data.getData(offset+"data");
		w = l.Split(new char[]{'/'});
		for( int i = 0;i < w.Length;i++ )
		{
			string[] t = w[i].Split(new char[]{','});

			list.Add( new Vector3( 
			                      float.Parse(t[0], CultureInfo.InvariantCulture),
			                      float.Parse(t[1], CultureInfo.InvariantCulture),
			                      float.Parse(t[2], CultureInfo.InvariantCulture)
								  ));
		}
	}
	
	/// <summary>
	/// The runtime object the generated code builds: the rotation and scale animations inherit these
	/// generators and build their own.
	/// </summary>
	string animeObjectName()
	{
		return (this is ValteRio_RotationAnimetion) ? "ValteRio_RotationAnimeObject" : (this is ValteRio_ScaleAnimetion) ? "ValteRio_ScaleAnimeObject" : "ValteRio_TransAnimeObject";
	}

	public override	string getProgramCode_define()
	{
		return "// 平行移動アニメーションデータ " + name + "変数定義\n" + "public " + animeObjectName() + " " + name + ";\n";
	}
	
	public override string getProgramCode_init()
	{
		string code = "// 平行移動アニメーションデータ " + name + "の初期化\n";
		
		// target must be set, since its name is emitted as the variable the runtime object
		// animates. A Loop track with speed 1 and frames {0,30} starts as: name = new
		// ValteRio_TransAnimeObject(ValteRio_Animetion.PlayType.Loop,1f,targetName,play_mode
		// value,new float[]{0f,30f},
		code += name + " = new " + animeObjectName() + "(ValteRio_Animetion.PlayType." + type.ToString() +
						"," + speed.ToString(CultureInfo.InvariantCulture) + "f," + target.name + "," + play_mode + ",new float[]{";
		
		//配列の数だけ初期化
		for( int i = 0;i < frame.Count;i++ )
		{
			code += frame[i].ToString(CultureInfo.InvariantCulture) + "f";
			
			// The last element closes the array and adds the comma before the vector array.
			if( frame.Count-1 != i )
				code += ",";
			else
				code += "},";
		}
		
		code += "new UnityEngine.Vector3[]{";
		//配列の数だけ初期化
		for( int i = 0;i < list.Count;i++ )
		{
			code += "new UnityEngine.Vector3(" + list[i].x.ToString(CultureInfo.InvariantCulture) + "f," + list[i].y.ToString(CultureInfo.InvariantCulture) + "f," + list[i].z.ToString(CultureInfo.InvariantCulture) + "f)";
			
			if( list.Count-1 != i )
				code += ",";
			else
				code += "}";
		}
		
		code += ");\n\n";
	
		return code;
	}
	

	
	public override string _getProgramCode_main()
	{
		// The runtime object's per-frame call is update(), not main().
		return "// 平行移動アニメーションデータ " + name + "の動作\n" + name + ".update();\n";
	}
}
