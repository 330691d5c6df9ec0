/*
 * Animates a container sprite in phases: a parabolic hop in place, an 18-frame pause, a flight
 * along a Bezier curve through p1, p2 and p3 with spin, fade and a particle trail, then a flash
 * animation. Callers set setpos and setposy before the hop ends and call main and draw each frame
 * until isEnd is true; p, the curve parameter, drives the flight, the fade and the spin.
 */
using UnityEngine;
using ValteRio.Math; 
using Vector2 = UnityEngine.Vector2;

public class ContainerAnimeObject
{
	public delegate void callback();

	SpriteAnimeParticle	m_particle;

	float	time = 40;
	/// <summary>
	/// Hop counter: it rises by 0.4 per frame from -8 to 8, so the offset add*add - 64 goes 0, -64,
	/// 0 over about 40 frames.
	/// </summary>
	float	add = -8;

	public	void	main()
	{
		if( end )
		{ return;}
		
		if( wait > 0 ){ wait--; if( wait <= 0 ) { waitCall(); waitCall = null; }; return; }

		// m_callback runs on the first end-phase frame, not when the flash finishes; the particle
		// system keeps updating so the trail already spawned can expire.
		if( endAnim )
		{
			m_particle.main();
			if( m_anim.isEnd() ){ end = true; }
			m_anim.m_scale.Set( 0.3f, 0.3f, 1 );
			m_anim.Update();

			if( m_callback != null ){ m_callback(); m_callback = null; }

			return;
		}

		if( mode )
		{
			if( p >= 1 )
			{
				m_anim.color.R	= m_anim.color.G = m_anim.color.B = 0.5f;
				alpha	= m_anim.color.A;
				endAnim = true;	
				m_particle.stop = true;

				m_anim.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/res_fl.bytes" );
				m_anim.ChangeSeq(0);
				return;
			}

			// addSpeed grows 5% per frame so the flight accelerates; the clamp lands p exactly on
			// 1, which ends the flight on the next frame.
			p = Common.CLAMP( 1, 0, p + addSpeed );

			addSpeed *= 1.05f;

			Vector2	np = Geometry2D.bezierCurve( p, p1, p2, p3 );

			Vector2		n = new Vector2( m_anim.m_pos.x-np.x, m_anim.m_pos.y-np.y );
			m_anim.m_pos.Set( np.x, np.y, 0 );

			m_particle.base_angle = (n).normalized;

			m_particle.main();

			m_anim.m_dir.Set( 0,0, Common.GET_RADIAN( 360 * p ) );
		}
		else
		{
			// Hop done: the curve starts at the current height and ends at setpos/setposy, and its
			// middle point sits at x 720 when the sprite is right of 360, else at 0.
			if( add >= 8 )
			{
				p1.y	= p2.y	= m_anim.m_pos.y;

				p3.x	= setpos;
				p3.y	= setposy;

				if( m_anim.m_pos.x > 360 ){ p2.x = 360 + 360; }
				else						{ p2.x = 0; }

				// mode is set now, but the wait check above runs first, so the flight begins only
				// after the pause and the animation swap.
				wait	= 18;
				waitCall	= ()=>{
					m_anim.LoadFromFile( GameResourcesRoot.UNIT_PATH+"anim/container05_a.bytes" );
					m_anim.ChangeSeq( 0 );
				};

				mode	= true;

				return;
			}

			add		+= (add >0) ? 0.4f : 0.4f;

			m_anim.m_pos.y = p1.y + (add*add) - 64;
		}

		m_flash.Update();

		// Alpha goes from 1 to 0.5 over the flight; during the hop p is 0, so it stays 1.
		m_anim.color.A = (1-(p*0.5f));

		m_anim.Update();

		m_particle.p.x = m_anim.m_pos.x;
		m_particle.p.y = m_anim.m_pos.y;
	}

	public	void	draw()
	{
		if( endAnim )
		{
			ValteRio2DManager.setAddEnable( true );
		}
		m_anim.Draw();

		m_particle.draw();

		m_flash.Draw();

		if( endAnim )
		{
			ValteRio2DManager.setAddEnable( false );
		}
	}

	public bool	isEnd()
	{
		return end;
	}

	static public	ContainerAnimeObject	createObject( SpriteAnimeObject anim, Vector2 pos, ContainerObject.TYPE type ){
		ContainerAnimeObject	obj = new	ContainerAnimeObject();

		obj.m_anim	  = anim;

		obj.m_anim.m_pos.Set( pos.x, pos.y, 0 );

		obj.p1.Set( pos.x, pos.y );
		obj.p2.Set( 360, pos.y );
		obj.p3.Set( 360, 450 );

		obj.m_anim.Update();

		obj.m_flash = new SpriteAnimeObject();
		obj.m_flash.LoadFromFile( GameResourcesRoot.MENU_PATH+"data/anim/res_fl.bytes" );
		obj.m_flash.ChangeSeq( 0 );
		obj.m_flash.m_pos.Set( pos.x, pos.y, 0 );
		obj.m_flash.m_scale.Set( 0.5f, 0.5f, 1 );

		switch( type )
		{
			case ContainerObject.TYPE.SILVER		: obj.m_anim.LoadFromFile( GameResourcesRoot.UNIT_PATH+"anim/container01_a.bytes" );	break;
			case ContainerObject.TYPE.GOLD			: obj.m_anim.LoadFromFile( GameResourcesRoot.UNIT_PATH+"anim/container02_a.bytes" );	break;
			case ContainerObject.TYPE.HARO			: obj.m_anim.LoadFromFile( GameResourcesRoot.UNIT_PATH+"anim/container03_a.bytes" );	break;
			case ContainerObject.TYPE.HARORAINBOW	: obj.m_anim.LoadFromFile( GameResourcesRoot.UNIT_PATH+"anim/container04_a.bytes" );	break;
		}

		SpriteAnimeObject anime = new SpriteAnimeObject();
		anime.LoadFromFile( GameResourcesRoot.UNIT_PATH+"anim/container05_a.bytes" );
		obj.m_particle = SpriteAnimeParticle.createObject( anime,0,100, 0.59999996f,	60, new Vector2( 1, 0 ), new Vector2( obj.m_anim.m_pos.x, obj.m_anim.m_pos.y ), 60 );

		obj.m_particle.setSpeedState( 5, -0.01f, 0 );
		obj.m_particle.setScaleState( 0.5f, -0.01f, 0 );
		obj.m_particle.setColorAState( 1-0, 0,-0.01f );

		return	obj;
	}

	float	p;
	int wait;
	bool	mode, end, endAnim;

	float	addSpeed = 0.008f;
	float	scale = 1;
	float	alpha = 0.8f;

	bool	anime_mode;

	Vector2	p1;
	Vector2	p2;
	Vector2	p3;

	SpriteAnimeObject	m_anim;
	SpriteAnimeObject	m_flash;

	public			float setpos, setposy;

	public callback	m_callback;
	callback	waitCall;
}
