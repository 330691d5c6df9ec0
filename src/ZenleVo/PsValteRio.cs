/*
 * Extension helpers for ValteRio.Math.Vector2 give its length, distance and comparisons against a
 * threshold. The comparison helpers square the threshold rather than taking a square root.
 * DrawWithOffset shifts ValteRio2DManager's global draw offset, runs a drawing callback and then
 * puts the saved offset back.
 */
using System;
namespace ZenleVo{
	//名前空間を上書きしてみよう実験
	using ValteRio;
	using ValteRio.Math;
	public static class PsValteRio{
		public static float Length(this ValteRio.Math.Vector2 v)
		{
			return Common.SQRT(v.x*v.x+v.y*v.y);
		}

		public static float LengthSquare(this Vector2 v)
		{
			return v.x*v.x+v.y*v.y;
		}

		public static float Distance(this Vector2 v,Vector2 v2)
		{
			float x=v2.x-v.x;
			float y=v2.y-v.y;
			return Common.SQRT(x*x+y*y);
		}

		public static float DistanceSquare(this Vector2 v,Vector2 v2)
		{
			float x=v2.x-v.x;
			float y=v2.y-v.y;
			return x*x+y*y;
		}

		/// <summary>
		/// Both sides are squared, so a negative len acts like its absolute value.
		/// </summary>
		public static bool IsShorter(this Vector2 v,float len)
		{
			return LengthSquare(v)<(len*len);
		}

		public static bool IsShorterEq(this Vector2 v,float len)
		{
			return LengthSquare(v)<=(len*len);
		}

		public static bool IsLonger(this Vector2 v,float len)
		{
			return LengthSquare(v)>(len*len);
		}

		public static bool IsLongerEq(this Vector2 v,float len)
		{
			return LengthSquare(v)>=(len*len);
		}

		/// <summary>
		/// ドローオフセット＝表示時の要素の座標のズレをオフセット分＋Zだけズラす 
		/// </summary>
		/// <returns>The with offset.</returns>
		/// <param name="offx">Offx.</param>
		/// <param name="offy">Offy.</param>
		/// <param name="offz">Offz.</param>
		/// <param name="draw">Draw.</param>
		public static void DrawWithOffset(float offx,float offy,float offz,Action draw)
		{
			// The new offset is added to the current one, so nested calls stack their shifts.
			Vector3 old_drawOffset=ValteRio2DManager.m_drawOffset;ValteRio2DManager.m_drawOffset.set(old_drawOffset.x+offx,old_drawOffset.y+offy,old_drawOffset.z+offz);
			draw();
			ValteRio2DManager.m_drawOffset=old_drawOffset;
		}

		//Vector3でのオーバーロード
		public static void DrawWithOffset(Vector3 v,Action draw){ DrawWithOffset(v.x,v.y,v.z,draw);}

		public static void DrawWithOffset(float offx,float offy,Action draw){ DrawWithOffset(offx,offy,0f,draw);}

		//Vector2でのオーバーロード
		public static void DrawWithOffset(Vector2 v,Action draw){ DrawWithOffset(v.x,v.y,0f,draw);}

		/// <summary>
		/// Ties return a, and Min below also returns a on a tie.
		/// </summary>
		public static T Max<T>(T a,T b) where T:IComparable
		{
			return (a.CompareTo(b)>=0)?a:b;
		}

		public static T Min<T>(T a,T b) where T:IComparable
		{
			return (a.CompareTo(b)<=0)?a:b;
		}
	}
}
