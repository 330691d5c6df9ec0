//====================================================================================================
//
//	指定オブジェクトに対するタッチ判定ユーティリティ.
//
//====================================================================================================
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using ValteRio;
using ValteRio.Math;
using Vector2 = UnityEngine.Vector2;

namespace ValteRioUnityObjects
{
	/// <summary>
	/// Editor-side touch region: a polygon of vertices around center, in the object's local space.
	/// It is tested against world touches, drawn as a debug outline, saved as XML, and exported as
	/// generated C# for ValteRio_UnityTouchState.
	/// </summary>
	class ValteRioUnityTouchState : ValteRioUnityObjectBase
	{
		//	デバッグ表示を有効にするかどうか.
		public bool debugDrawMode;

		//	登録ポイント
		public List<Vector2> vertex = new List<Vector2>();

		//	SE.
		public int seNumber = -1;

		//	中心位置
		public Vector2 center = new Vector2( 0f, 0f );

		//	デバッグカラー
		public Color debugColor = Color.white;


		//	コンストラクタ
		public ValteRioUnityTouchState( )
		{
		}


		//	タッチ判定
		public bool isTouch( float x, float y )
		{
            // The touch starts in world space; the inverse transform below moves it into the same
            // local space as center and vertex.
            ValteRio.Math.Vector3 	pos = new ValteRio.Math.Vector3( x, y, 0f );
			
			{
				// Bounding box of center plus every vertex, recomputed on each call so edits to
				// vertex or center apply at once. With an empty list the box collapses to the
				// center, so almost every point is rejected.
				float mx = this.center.x;
				float my = this.center.y;
				float nx = this.center.x;
				float ny = this.center.y;

				for ( int i = 0; i < vertex.Count; i++ )
				{
					if ( mx < vertex[i].x ) { mx = vertex[i].x; }
					if ( my < vertex[i].y ) { my = vertex[i].y; }
					if ( nx > vertex[i].x ) { nx = vertex[i].x; }
					if ( ny > vertex[i].y ) { ny = vertex[i].y; }
				}
						
				// Inverse of scale, Z rotation in degrees and translation, built from the world
				// lossyScale, eulerAngles.z and position, so parent transforms are followed too.
				pos *= Matrix44.inverse( 
					Matrix44.createScale( Common.UnityToValteRioVal( transform.lossyScale ) ) *
					Matrix44.createRotationZDeg( transform.eulerAngles.z ) *
					Matrix44.createTranslate( Common.UnityToValteRioVal( transform.position ) )
				);
						
				// Quick rejection against the box edges before the per-edge test.
				if ( mx < pos.x ) return false;
				if ( my < pos.y ) return false;
				if ( nx > pos.x ) return false;
				if ( nx > pos.x ) return false;
			}

			ValteRio.Math.Vector2 cp = Common.UnityToValteRioVal( center );
			ValteRio.Math.Vector2 p = new ValteRio.Math.Vector2( pos.x, pos.y );

			// A local point counts as inside when the segment from center to it crosses no edge,
			// which is exact only for shapes whose whole interior is visible from center. Example:
			// square (-50,-50),(50,-50),(50,50),(-50,50) with center (0,0); point (10,10) crosses
			// nothing, so it returns true.
			for ( int i = 0; i < vertex.Count; i++ )
			{
				ValteRio.Math.Vector2 p0 = Common.UnityToValteRioVal( vertex[i] );
				// The last edge joins the final vertex back to vertex 0, closing the polygon.
				ValteRio.Math.Vector2 p1 = Common.UnityToValteRioVal( i == vertex.Count - 1 ? vertex[0] : vertex[i + 1] );

				if ( Geometry2D.isCrose( cp, p, p0, p1 ).hit )
				{
					return false;
				}
			}

			return true;
		}


		//	Unity parameter. 必須ではない
		public override void main()
		{
			//	タッチできる状態にあるかどうか、ここでは特には判定しないがこのクラスを実装する際に処理するのが悪くない

			if ( ValteRioSceneManager.m_input.isTouch( 0 ) )
			{
				// Only touch index 0 is checked, and a hit is just logged under the object name.
				if(  this.isTouch(  ValteRioSceneManager.m_input.getTouchPos().x,  ValteRioSceneManager.m_input.getTouchPos().y ))
				{
					ValteRioDebugLogSystem.debugLog( this.name + " touch" );
				}
			}

		}

		
		//	Unity parameter.必須ではない 
		public override void draw()
		{
			//	あくまでデバッグ用.
			if ( debugDrawMode == false ) return;

			//	BGの変形
            Matrix44 matSRT = Matrix44.createScale(Common.UnityToValteRioVal(transform.lossyScale)) *
					    Matrix44.createRotationZDeg( transform.eulerAngles.z ) *
         				Matrix44.createTranslate( Common.UnityToValteRioVal( transform.position ) );

			// One extra slot holds vertex 0 again so the loop below draws the closing edge.
			// vertex[0] is read unconditionally, so at least one vertex is required here.
			ValteRio.Math.Vector3[] v = new ValteRio.Math.Vector3[vertex.Count + 1];
			for ( int i = 0; i < vertex.Count; i++ )
			{
				v[i] = new ValteRio.Math.Vector3( vertex[i].x, vertex[i].y, 0f ) * matSRT;
			}

			v[v.Length - 1] = new ValteRio.Math.Vector3( this.vertex[0].x, this.vertex[0].y, 0f ) * matSRT;

			for ( int i = 0; i < v.Length - 1; i++ )
			{
				// Lines use the object's world z as depth, a width of 2 and the debug color
				// channels.
				ValteRio2DManager.drawLine( v[i].x, v[i].y, v[i + 1].x, v[i + 1].y, transform.position.z, 2f, debugColor.r, debugColor.g, debugColor.b, debugColor.a );
			}
		}


		////	初期化コードを作成
		private string init_code()
		{
			// Produces the argument list for the ValteRio_UnityTouchState constructor: position,
			// scale, Z angle, center, SE, then each vertex as a params entry.
			string ret =
				"new ValteRio.Math.Vector3(" +
				transform.localPosition.x.ToString(CultureInfo.InvariantCulture) + "f," +
				transform.localPosition.y.ToString(CultureInfo.InvariantCulture) + "f," +
				transform.localPosition.z.ToString(CultureInfo.InvariantCulture) + "f)," +
				"new ValteRio.Math.Vector3(" +
				transform.localScale.x.ToString(CultureInfo.InvariantCulture) + "f," +
				transform.localScale.y.ToString(CultureInfo.InvariantCulture) + "f," +
				transform.localScale.z.ToString(CultureInfo.InvariantCulture) + "f)," +
				transform.localRotation.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + "f," + 
				"new UnityEngine.Vector2(" +
				this.center.x.ToString(CultureInfo.InvariantCulture) + "f," +
				this.center.y.ToString(CultureInfo.InvariantCulture) + "f),"+
				this.seNumber	;

			// Each vertex is appended as one more params argument. Invariant culture keeps the
			// decimal point a dot under any locale, and the f suffix makes a float literal; for
			// example, 1.5 becomes 1.5f. These values come from the local transform, while isTouch
			// uses world values.
			for ( int i = 0; i < vertex.Count; i++ )
			{
				ret += ",new UnityEngine.Vector2(" + vertex[i].x.ToString(CultureInfo.InvariantCulture) + "f," + vertex[i].y.ToString(CultureInfo.InvariantCulture) + "f)";
			}

			return ret;
		}


		////	プログラムコードを出力.
		public override string getProgramCode_define()
		{
			string retData = "// 詳細設定ボタン " + this.gameObject.name + " の変数定義\n";
 
			// The gameObject name becomes the generated field name, so it must be a valid C#
			// identifier for the output to compile; for example, btnA yields public
			// ValteRio_UnityTouchState btnA = new ValteRio_UnityTouchState(...);
			retData += "public ValteRio_UnityTouchState " + this.gameObject.name +
 			" = new ValteRio_UnityTouchState(" 
			+ init_code()	+ 
			");" + "\n\n";

			return retData;
		}


		////	プログラムコードを出力.
		public override string getProgramCode_main()
		{
			string retData = "// 詳細設定ボタン " + this.gameObject.name + " の動作定義\n";

			// The generated block calls isTouchUp on that field. The SE line is emitted only when
			// seNumber is not -1; otherwise the block holds an empty line.
			retData += "// ボタンが押されたかどうか" + "\n" +
			"if( " + gameObject.name + ".isTouchUp(input) == true )" + "\n" +
			"{" + "\n" +
			"\t" + (this.seNumber == -1 ? string.Empty : "ValteRioSceneManager.m_soundManager.playSe(GameParameter.createSePath(" + this.seNumber+ "));" ) + "\n" +
			"}" + "\n" + "\n";
				
			return retData;
		}

		
		////	保存文字列取得
		public override void getSaveString(System.Xml.XmlTextWriter w)
		{
			// The element name joins the type name, _Setting_ and the object name. Its children
			// are the base data, center as x,y, se, count and vertex0 to vertexN-1, which loadXml
			// reads back under the same keys.
			w.WriteStartElement(this.GetType().Name + "_Setting_" + this.name);
			addBaseXml(w);
			w.WriteElementString("center", center.x.ToString(CultureInfo.InvariantCulture) + "," + center.y.ToString(CultureInfo.InvariantCulture));
			w.WriteElementString("se", seNumber.ToString());

			w.WriteElementString("count", vertex.Count.ToString());
			for (int i = 0; i < vertex.Count; i++)
			{
				w.WriteElementString("vertex" + i, vertex[i].x.ToString(CultureInfo.InvariantCulture) + "," + vertex[i].y.ToString(CultureInfo.InvariantCulture));
			}
			w.WriteEndElement();
		}

		public override void loadXml(ValteRioXmlReader.ReadData data, string offset)
		{
			// Base data is read first, and the same offset prefix is used for every key.
			base.loadXml(data, offset);

			// Center and vertices are stored as "x,y"; parsing uses the invariant culture, as
			// writing did.
			string[] pos = data.getData(offset + "center").Split(',');
			this.center = new Vector2(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture));

			this.seNumber = int.Parse(data.getData(offset + "se"));

			// count decides how many vertexN keys are read, so it must match what getSaveString
			// wrote.
			int num = int.Parse(data.getData(offset + "count"));

			// Clearing first makes a load replace the list instead of appending to it.
			vertex.Clear();

			for (int i = 0; i < num; i++)
			{
				pos = data.getData(offset + "vertex" + i).Split(',');
				vertex.Add(new Vector2(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture)));
			}
		}


	}	//	public class ValteRioUnityTouchState
}
