/*
 * Edits a sprite in the Unity scene and turns it into code for the ValteRio runtime. draw()
 * renders it each frame through ValteRio2DManager from the object's world transform, while
 * init_code() writes the same settings from the local transform as constructor arguments for the
 * runtime sprite type that matches mode. getProgramCode_define, getProgramCode_init and
 * getProgramCode_draw give the field declaration, its construction and its per-frame call, and
 * dump_code_mode decides whether construction sits in the declaration or in the init code.
 * getSaveString and loadXml store and restore the fields under the same element keys.
 */
using UnityEngine;
using ValteRioUnityObjects;
using ValteRio.Math;
using Vector2 = UnityEngine.Vector2;
using System.Xml;

public class ValteRioEditSprit :  ValteRioUnityObjectBase
{
	/// <summary>
	/// Texture path, appended to the getPath() result when drawing and written as is into the
	/// generated code.
	/// </summary>
	public string path = "nopath";
	/// <summary>
	/// Sprite size; together with point it gives the drawn rectangle.
	/// </summary>
	public Vector2 rect = new Vector2(64,64);
	/// <summary>
	/// Pivot inside the sprite: the rectangle runs from (-point.x, -point.y) to (rect.x - point.x,
	/// rect.y - point.y), so rect 64x64 with point (32,32) spans -32..32 on each axis around the
	/// transform origin.
	/// </summary>
	public Vector2 point = new Vector2(0,0);
	
	public Color color = Color.white;
	/// <summary>
	/// uv1 and uv2 are the texture coordinates passed to drawSprite for the two corners; the
	/// defaults (0,0) and (1,1) cover the whole texture.
	/// </summary>
	public Vector2 uv1 = new Vector2(0,0);
	public Vector2 uv2 = new Vector2(1,1);
	
	public ValteRioEditSprit()
	{
	}
	
	public override void draw()
	{
		// The matrix is built from world values (lossyScale, eulerAngles.z, position) converted by
		// UnityToValteRioVal, multiplied as scale, then Z rotation, then translation.
		Matrix44 mat = Matrix44.createScale( ValteRio.Math.Common.UnityToValteRioVal( transform.lossyScale ) ) *
				Matrix44.createRotationZDeg( transform.eulerAngles.z) *
				Matrix44.createTranslate( ValteRio.Math.Common.UnityToValteRioVal( transform.position ) );

		// Every mode draws the same rectangle; the other modes only change one ValteRio2DManager
		// switch around the call and put its previous value back so later draws are unaffected. A
		// mode outside these four draws nothing here but still reaches base.draw().
		if( mode == DrawMode.Normal )
		{
			ValteRio2DManager.drawSprite( getPath() + path,-point.x ,-point.y,
						rect.x-point.x,rect.y-point.y,0,
						mat,
						color,
						uv1.x,uv1.y,uv2.x,uv2.y,false,false );
		}
		else if( mode == DrawMode.DepthReverse )
		{
			// The current depth-reverse setting is saved so it can be restored right after this
			// sprite.
			bool ret = ValteRio2DManager.getDepthReverse();
			ValteRio2DManager.setDepthReverse( true );
			
			ValteRio2DManager.drawSprite( getPath() + path,-point.x ,-point.y,
						rect.x-point.x,rect.y-point.y,0,
						mat,
						color,
						uv1.x,uv1.y,uv2.x,uv2.y,false,false );
			
			ValteRio2DManager.setDepthReverse( ret );
		}
		else if( mode == DrawMode.NoDepth )
		{
			bool ret = ValteRio2DManager.getDepthEnable();
			ValteRio2DManager.setDepthEnable(false);

			ValteRio2DManager.drawSprite( getPath() + path,-point.x ,-point.y,
						rect.x-point.x,rect.y-point.y,0,
						mat,
						color,
						uv1.x,uv1.y,uv2.x,uv2.y,false,false );
			
			ValteRio2DManager.setDepthEnable( ret );
		}
		else if( mode == DrawMode.ColorAdd )
		{
			// Additive blending is on only for this sprite and is put back to its earlier state
			// afterward.
			bool ret = ValteRio2DManager.getAddEnable();
			ValteRio2DManager.setAddEnable(true);

			ValteRio2DManager.drawSprite( getPath() + path,-point.x ,-point.y,
						rect.x-point.x,rect.y-point.y,0,
						mat,
						color,
						uv1.x,uv1.y,uv2.x,uv2.y,false,false );
			
			ValteRio2DManager.setAddEnable( ret );
		}

		base.draw();
	}
	
	public override void setColor( float r,float g,float b,float a )
	{
		// Color is a struct stored in a field, so setting its components changes this object's
		// color in place.
		color.r = r;
		color.g = g;
		color.b = b;
		color.a = a;
	}
	
	private string init_code()
	{
		string code = "";

		
		// The argument order must match the ValteRio_Sprite constructor: position, scale, Z angle,
		// path, width, height, color, point, uv1, uv2 and resource flag. Numbers are written as
		// invariant-culture float literals.
		System.IFormatProvider inv = System.Globalization.CultureInfo.InvariantCulture;
		// Local position, scale and rotation are written here, while draw() uses world values. The
		// resource flag is true only when load_type is LoadType.UnityResources.
		code = "new ValteRio.Math.Vector3(" + transform.localPosition.x.ToString(inv) + "f," + transform.localPosition.y.ToString(inv) + "f," + transform.localPosition.z.ToString(inv) +
			"f),new ValteRio.Math.Vector3(" + transform.localScale.x.ToString(inv) + "f," + transform.localScale.y.ToString(inv) + "f," + transform.localScale.z.ToString(inv) +
			"f)," + transform.localRotation.eulerAngles.z.ToString(inv) + "f,\"" + path + "\"," + rect.x.ToString(inv) + "f," + rect.y.ToString(inv) + "f,new UnityEngine.Color(" +
			color.r.ToString(inv) + "f," + color.g.ToString(inv) + "f," + color.b.ToString(inv) + "f," + color.a.ToString(inv) + "f),new UnityEngine.Vector2(" + point.x.ToString(inv) + "f," + point.y.ToString(inv) + "f),new UnityEngine.Vector2(" +
			uv1.x.ToString(inv) + "f," + uv1.y.ToString(inv) + "f),new UnityEngine.Vector2(" + uv2.x.ToString(inv) + "f," + uv2.y.ToString(inv) + "f)," + ((load_type == LoadType.UnityResources)?"true":"false");
		
		return code;
	}
	
	public override string getProgramCode_define()
	{
		string code = string.Empty;

		// With dump level None the field is declared and constructed in one statement and
		// getProgramCode_init adds nothing; with Details only the declaration is written here and
		// construction moves to getProgramCode_init. Any other level yields an empty string.
		if( dump_code_mode == ProgramCodeDumpLevel.None )
		{
			if( mode == DrawMode.Normal )
			{
				// The generated field takes gameObject.name as its identifier, so the name has to
				// be a valid C# identifier.
				code += "// Sprite描画 " + gameObject.name + " の変数定義\n";
				code += "public ValteRio_Sprite " + gameObject.name + 
					" = new ValteRio_Sprite( " + init_code() + ");\n\n";
			}
			else if( mode == DrawMode.DepthReverse )
			{
				code += "// デプス反転Sprite描画 " + gameObject.name + " の変数定義\n";
				code += "public ValteRio_ReSprite " + gameObject.name + 
					" = new ValteRio_ReSprite( " + init_code() + ");\n\n";	
			}
			else if( mode == DrawMode.NoDepth )
			{
				code += "// デプス無視Sprite描画 " + gameObject.name + " の変数定義\n";
				code += "public ValteRio_NoDepthSprite " + gameObject.name + 
					" = new ValteRio_NoDepthSprite( " + init_code() + ");\n\n";	
			}
			else if( mode == DrawMode.ColorAdd )
			{
				code += "// 加算合成Sprite描画 " + gameObject.name + " の変数定義\n";
				code += "public ValteRio_AddSprite " + gameObject.name + 
					" = new ValteRio_AddSprite( " + init_code() + ");\n\n";	
			}
		}
		else if( dump_code_mode == ProgramCodeDumpLevel.Details )
		{
			if( mode == DrawMode.Normal )
			{
				code += "// Sprite描画 " + gameObject.name + " の変数定義\n";
				code += "public ValteRio_Sprite " + gameObject.name + ";\n\n";
			}
			else if( mode == DrawMode.DepthReverse )
			{
				code += "// デプス反転Sprite描画 " + gameObject.name + " の変数定義\n";
				code += "public ValteRio_ReSprite " + gameObject.name + ";\n\n";	
			}
			else if( mode == DrawMode.NoDepth )
			{
				code += "// デプス無視Sprite描画 " + gameObject.name + " の変数定義\n";
				code += "public ValteRio_NoDepthSprite " + gameObject.name + ";\n\n";	
			}
			else if( mode == DrawMode.ColorAdd )
			{
				code += "// 加算合成Sprite描画 " + gameObject.name + " の変数定義\n";
				code += "public ValteRio_AddSprite " + gameObject.name + ";\n\n";	
			}
		}
		
		return code;
	}
	
	public override string getProgramCode_init()
	{
		// Construction code is produced only for Details, pairing with the bare declaration from
		// getProgramCode_define.
		if( dump_code_mode == ProgramCodeDumpLevel.None )
			return string.Empty;

		if( dump_code_mode == ProgramCodeDumpLevel.Details )
		{
			string code = string.Empty;
			
			if( mode == DrawMode.Normal )
			{
				code += "// Sprite描画 " + gameObject.name + " の初期化\n";
				
				code += gameObject.name + " = new ValteRio_Sprite(" + init_code() + ");\n\n";
			}
			else if( mode == DrawMode.DepthReverse )
			{
				code += "// デプス反転Sprite描画 " + gameObject.name + " の初期化\n";
				
				code += gameObject.name + " = new ValteRio_ReSprite(" + init_code() + ");\n\n";
			}
			else if( mode == DrawMode.NoDepth )
			{
				code += "// デプス無視Sprite描画 " + gameObject.name + " の初期化\n";
				
				code += gameObject.name + " = new ValteRio_NoDepthSprite(" + init_code() + ");\n\n";
			}
			else if( mode == DrawMode.ColorAdd )
			{
				code += "// 加算合成Sprite描画 " + gameObject.name + " の初期化\n";
				
				// ColorAdd is constructed here as ValteRio_AddSprite, the same type the define code
				// declares for the field.
				code += gameObject.name + " = new ValteRio_AddSprite(" + init_code() + ");\n\n";
			}
			return code;
		}
		return string.Empty;
	}
	
	public override string getProgramCode_draw()
	{
		string code = string.Empty;
		
		// Only the comment line depends on mode; the draw call is the same for every mode and dump
		// level, because the runtime type chosen in the definition does the mode-specific work.
		if( mode == DrawMode.Normal )
		{
			code += "// Sprite描画 " + gameObject.name + " の描画\n";
		}
		else if( mode == DrawMode.DepthReverse )
		{
			code += "// デプス反転Sprite描画 " + gameObject.name + " の描画\n";
		}
		else if( mode == DrawMode.NoDepth )
		{
			code += "// デプス無視Sprite描画 " + gameObject.name + " の描画\n";
		}
		else if( mode == DrawMode.ColorAdd )
		{
			code += "// 加算合成Sprite描画 " + gameObject.name + " の描画\n";
		}
		
		code += gameObject.name + ".draw();\n";
		return code;
	}
	
	public override void getSaveString( XmlTextWriter w )
	{
		// The element name joins the type name and this object's name, and addBaseXml writes the
		// base class settings inside it first.
		w.WriteStartElement(GetType().Name+"_Setting_"+name);

		addBaseXml( w );
		
		w.WriteElementString("path",path);
		
		// Floats are written with the current culture's ToString and loadXml reads them with
		// float.Parse in the current culture, so both sides need the same number format.
		w.WriteElementString("rect.x",rect.x.ToString());
		w.WriteElementString("rect.y",rect.y.ToString());
		
		w.WriteElementString("point.x",point.x.ToString());
		w.WriteElementString("point.y",point.y.ToString());
		

		w.WriteElementString("color.r",color.r.ToString());
		w.WriteElementString("color.g",color.g.ToString());
		w.WriteElementString("color.b",color.b.ToString());
		w.WriteElementString("color.a",color.a.ToString());
		
		w.WriteElementString("uv1.x",uv1.x.ToString());
		w.WriteElementString("uv1.y",uv1.y.ToString());

		w.WriteElementString("uv2.x",uv2.x.ToString());
		w.WriteElementString("uv2.y",uv2.y.ToString());
		
		w.WriteEndElement();
	}
	
	public override void loadXml( ValteRioXmlReader.ReadData data,string offset )
	{
		// Each value is looked up by key with offset prefixed, so the read order need not match
		// the write order in getSaveString.
		base.loadXml( data,offset );
		
		path = data.getData(offset+"path");
		
		color.r = float.Parse( data.getData(offset+"color.r") );
		color.g = float.Parse( data.getData(offset+"color.g") );
		color.b = float.Parse( data.getData(offset+"color.b") );
		color.a = float.Parse( data.getData(offset+"color.a") );
		
		rect.x = float.Parse( data.getData(offset+"rect.x") );
		rect.y = float.Parse( data.getData(offset+"rect.y") );
		point.x = float.Parse( data.getData(offset+"point.x") );
		point.y = float.Parse( data.getData(offset+"point.y") );
		
		uv1.x = float.Parse( data.getData(offset+"uv1.x") );
		uv1.y = float.Parse( data.getData(offset+"uv1.y") );
		uv2.x = float.Parse( data.getData(offset+"uv2.x") );
		uv2.y = float.Parse( data.getData(offset+"uv2.y") );
	}
}
