/*
 * Runtime sprite types built by the generated code. ValteRio_Sprite draws a textured rectangle
 * with its object matrix through ValteRio2DManager, and the three subclasses wrap that same draw
 * in one state switch each (depth reverse, depth off, additive blending) that they set and then
 * restore, so other draws keep the prior state.
 */
using UnityEngine;
using ValteRio.Math;
using Vector2 = UnityEngine.Vector2;

public class ValteRio_Sprite : ValteRio_Object
{		
	public string path;
	public float width;
	public float height;
	public Color color;
	/// <summary>
	/// These defaults are overwritten by the constructor.
	/// </summary>
	public Vector2 point = new Vector2(64,64);
	public Vector2 uv1 = new Vector2(0,0);
	public Vector2 uv2 = new Vector2(0,0);

	public ValteRio_Sprite( ValteRio.Math.Vector3 _pos,ValteRio.Math.Vector3 _scale,float _dir,string _path,float _width,float _height,Color _color,Vector2 _point,Vector2 _uv1,Vector2 _uv2,bool type ) : base( _pos,_scale,_dir )
	{
		// When type is true the path gets the "Resource/" prefix; the generated code passes true
		// for sprites set to load through Unity resources.
		if( type )
			path = "Resource/"+_path;
		else
			path = _path;

		width = _width;
		height = _height;

		color = _color;
		point = _point;
		uv1 = _uv1;
		uv2 = _uv2;
	}
	
	public override void draw()
	{
		// The rectangle runs from (-point.x, -point.y) to (width - point.x, height - point.y)
		// around the pivot, and getMatrix() places it.
		ValteRio2DManager.drawSprite( path,-point.x,-point.y,width-point.x,height-point.y,0,
		                         getMatrix(),
		                         color,
		                         uv1.x,uv1.y,uv2.x,uv2.y,false,false );
	}
	
	public override void setColor( float r,float g,float b,float a )
	{
		color.r = r;
		color.g = g;
		color.b = b;
		color.a = a;
	}
}

public class ValteRio_ReSprite : ValteRio_Sprite
{
	private ValteRio_ReSprite( ValteRio.Math.Vector3 _pos,ValteRio.Math.Vector3 _scale,float _dir,string _path,float width,float height,Color _color,Vector2 _point,Vector2 _uv1,Vector2 _uv2,bool type ) : base( _pos,_scale,_dir,_path,width,height,_color,_point,_uv1,_uv2,type )
	{
	}
	
	public override void draw()
	{
		// Saving first keeps the caller's own depth-reverse setting intact after this sprite.
		bool ret = ValteRio2DManager.getDepthReverse();
		ValteRio2DManager.setDepthReverse( true );
		base.draw();
		ValteRio2DManager.setDepthReverse( ret );
	}
}

public class ValteRio_NoDepthSprite : ValteRio_Sprite
{
	private ValteRio_NoDepthSprite( ValteRio.Math.Vector3 _pos,ValteRio.Math.Vector3 _scale,float _dir,string _path,float width,float height,Color _color,Vector2 _point,Vector2 _uv1,Vector2 _uv2,bool type  ) : base( _pos,_scale,_dir,_path,width,height,_color,_point,_uv1,_uv2,type )
	{
	}
	
	public override void draw()
	{
		bool ret = ValteRio2DManager.getDepthEnable();
		ValteRio2DManager.setDepthEnable(false);
		base.draw();
		ValteRio2DManager.setDepthEnable(ret);
	}
}

public class ValteRio_AddSprite : ValteRio_Sprite
{
	private ValteRio_AddSprite( ValteRio.Math.Vector3 _pos,ValteRio.Math.Vector3 _scale,float _dir,string _path,float width,float height,Color _color,Vector2 _point,Vector2 _uv1,Vector2 _uv2,bool type   ) : base( _pos,_scale,_dir,_path,width,height,_color,_point,_uv1,_uv2,type )
	{
	}
	
	public override void draw()
	{
		// Additive blending is switched on during the draw and the previous value is put back
		// afterward.
		bool ret = ValteRio2DManager.getAddEnable();
		ValteRio2DManager.setAddEnable(true);
		base.draw();
		ValteRio2DManager.setAddEnable(ret);
	}
}
