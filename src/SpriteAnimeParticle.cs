/*
 * A fixed-size particle emitter: main spawns at most one particle per call into the first free
 * slot of m_objects once m_rateTime exceeds rate, then advances every live particle, and draw
 * renders them. Each particle moves along its direction with changing speed, shifts colour and
 * scale by per-frame deltas, and on expiry runs a callback that empties its slot for reuse. In the
 * set*State triples, x is the start (for speed, its random upper bound); y to z is the range of
 * the per-frame change for speed and scale, while colours use z as the change. Setting stop halts
 * spawning while existing particles run out.
 */
using System;
using UnityEngine;
using ValteRio.Math; 
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class SpriteAnimeParticle
{
	/// <summary>
	/// A single particle; a_time counts its remaining frames, and the particle is dead once it
	/// falls below zero.
	/// </summary>
	public	class ParticleObject {
	    public delegate	void	EndCallBack();

		public	void	main()
		{
			if( a_time < 0 )
			{
				return;
			}

			p += n*speed;
			a_time--;

			speed += addspeed;

			time++;
			// Animation time wraps only for looping animations; a non-looping one keeps counting
			// past its last frame.
			if( anime.getframeTime() <= time && anime.isLoopAnime() )
			{
				time -= anime.getframeTime();
			}

			c.a = ValteRio.Math.Common.CLAMP( 1, 0, c.a + cv.a );
			c.r = ValteRio.Math.Common.CLAMP( 1, 0, c.r + cv.r );
			c.g = ValteRio.Math.Common.CLAMP( 1, 0, c.g + cv.g );
			c.b = ValteRio.Math.Common.CLAMP( 1, 0, c.b + cv.b );

			scale	+= scale_v;
			scale.x	= ValteRio.Math.Common.MAX( scale.x, 0 );
			scale.y	= ValteRio.Math.Common.MAX( scale.y, 0 );

			// The end callback fires once, on the frame a_time first drops below zero; with a_time
			// 60 that is the 61st update.
			if( a_time < 0 && end != null )
			{
				end(); end = null;
			}
		}

		public	void	draw()
		{
			// Draw stops one frame earlier than update, at a_time 0.
			if( a_time <= 0 )
			{
				return;
			}
	
			anime.color.A	= c.a;
			anime.color.R	= c.r;
			anime.color.G	= c.g;
			anime.color.B	= c.b;

			anime.drawSetSequenceAndTime( index, time, ValteRio.Math.Matrix44.createScale( scale.x, scale.y, 1 ) * ValteRio.Math.Matrix44.createTranslate( p.x, p.y, 0 ) );
		}

		public bool	isEnd()
		{
			return	a_time < 0;
		}

		static	public	ParticleObject	createObject( SpriteAnimeObject a, short index, float at, Vector2 sp, Vector2 v, float speed, float add, Color sc, Color ac, Vector2 scale, Vector2 scalev, EndCallBack e)
	    {
	        ParticleObject obj = new ParticleObject();

	        obj.anime	= a;
	        obj.a_time	= at;
	        obj.p		= sp;
	        obj.n		= v;
	        obj.speed	= speed;
	        obj.time	= 0;
			obj.c		= sc;
			obj.cv		= ac;
			obj.end		= e;
			obj.addspeed= add;
			obj.index	= index;
			obj.scale	= scale;
			obj.scale_v	= scalev;
	
	        return obj;
	    }

		SpriteAnimeObject	anime;

		float	time;
		float	speed, addspeed;

		Vector2	n;
		Vector2	p;

		Color	c;
		Color	cv;
		Vector2	scale;
		Vector2	scale_v;

		float	a_time;

		short	index;

		EndCallBack	end;

	}

    SpriteAnimeObject	m_anim;

	public	float angle = 360;
	public	Vector3	speed = new Vector3(0,0,0);
	public	Vector3	size = new Vector3(0,0,0);
	int num = 100;

	public	Vector3	r_v = new Vector3(1,0,0);
	public	Vector3	g_v = new Vector3(1,0,0);
	public	Vector3	b_v = new Vector3(1,0,0);
	public	Vector3	a_v = new Vector3(1,0,0);
	public	float rate = 60;

	public	Vector2	base_angle;
	public	Vector2	p;
	ParticleObject[]	m_objects;
	float	m_rateTime;
	short	index;
	float	active;

	public	bool	stop;

    
	public	void	setSpeedState( float bSpeed, float sSpeed, float aSpeed  )
	{
		speed.Set( bSpeed, sSpeed, aSpeed );
	}
	
	public	void	setScaleState( float bScale, float sScale, float aScale  )
	{
		size.Set( bScale, sScale, aScale );
	}

	public	void	setColorAState( float b, float s, float a )
	{
		a_v.Set( b, s, a );
	}
	
	public	void	setColorRtate( float b, float s, float a )
	{
		r_v.Set( b, s, a );
	}
	
	public	void	setColorGtate( float b, float s, float a )
	{
		g_v.Set( b, s, a );
	}

	public	void	setColorBtate( float b, float s, float a )
	{
		b_v.Set( b, s, a );
	}
	
	public	void	main()
	{
		m_rateTime++;

		// Only one particle spawns per call even when m_rateTime exceeds rate several times over;
		// the subtraction keeps the remainder, and a full array just skips the spawn.
		if( m_rateTime > rate && !stop )
		{
			for( int n = 0; n < m_objects.Length; n++ )
			{
			    if( m_objects[n] == null )
			    {
			        // Copies n so each removal callback clears its own slot rather than reading
			        // the shared loop variable later.
			        int	t = n;

			        // s becomes the per-frame acceleration and sa the starting speed, matching
			        // createObject's argument order; each random draw takes the span times 1000
			        // and is scaled back by 0.001.
			        float s = speed.y + (GameParameter.getRandum((int)((speed.z-speed.y)*1000)))*0.001f;
			        float sc = size.y + (GameParameter.getRandum((int)((size.z-size.y)*1000)))*0.001f;

			        float sa = (GameParameter.getRandum((int)((speed.x*1000))))*0.001f;
			        // The spread is centred on base_angle: with angle 60 the offset spans about
			        // -30 to +30 degrees.
			        float ang = (GameParameter.getRandum((int)(angle))) - angle*0.5f;
	
					ValteRio.Math.Vector2	c = ValteRio.Math.Vector2.RotationDeg( new ValteRio.Math.Vector2(base_angle.x,base_angle.y), ang );
			        Vector2 a = new Vector2( c.x, -c.y );

			        m_objects[n] = ParticleObject.createObject( m_anim, index, active, p, a, sa, s, new Color( r_v.x, g_v.x, b_v.x, a_v.x ), new Color( r_v.z, g_v.z, b_v.z, a_v.z ),
			        										new Vector2( size.x, size.x ), new Vector2( sc, sc ), ()=>{ m_objects[t] = null; } );

			        break;
				}
			}

			m_rateTime = m_rateTime - rate;
		}

		for( int n = 0; n < m_objects.Length; n++ )
		{
			if( m_objects[n] == null )
			{
				continue;
			}

			m_objects[n].main();
		}
	}

	public	void	draw()
	{
		for( int n = 0; n < m_objects.Length; n++ )
		{
			if( m_objects[n] == null )
			{
				continue;
			}

			m_objects[n].draw();
		}
	}

	static public	SpriteAnimeParticle	createObject( SpriteAnimeObject anim, short index, int num, float rate, float angle, Vector2 bangle, Vector2 pos, float active ){
		SpriteAnimeParticle	obj = new	SpriteAnimeParticle();

		obj.m_anim	  = new SpriteAnimeObject();
		obj.m_anim.copy( anim );
		obj.rate = rate;
        obj.index = index;
        obj.num = num;
        // num fixes the maximum number of particles alive at once.
        obj.m_objects = new ParticleObject[num];
        obj.angle = angle;
       	obj.base_angle = bangle;
       	obj.p = pos;
        obj.active = active;

		return	obj;
	}
}
