/*
 * 2D intersection and interpolation helpers. Segment crossing uses a 0.00001 tolerance on both
 * segment fractions; there are also point-on-segment, circle and L1-weighted ellipse overlap
 * tests, plus linear and Bézier interpolation. Every method is static and keeps no state, so the
 * constructor does nothing.
 */
using System;

namespace ValteRio.Math {
	public class Geometry2D
	{
		public Geometry2D ()
		{
		}

		/// <summary>
		/// cp is where the crossing falls along a1→a2, and cp2 along b1→b2, both as fractions of
		/// their segment. Example: a from (0,0) to (2,0) and b from (1,-1) to (1,1) give cp = cp2 =
		/// 0.5, so the hit is at (1,0).
		/// </summary>
		public static Retval.Simple isCrose(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2){
			Retval.Simple retval = new Retval.Simple();
			
			Vector2 ab1 = b1 - a1;
			Vector2 ab2 = a2 - a1;
			Vector2 ab3 = b2 - b1;
			
			float crose = Vector2.crossProduct(ab2, ab3);
			float crose1 = Vector2.crossProduct(ab1, ab2);
			float crose2 = Vector2.crossProduct(ab1, ab3);
			
			// When the segments lie on one line (crose, crose1 and crose2 all 0), both positions
			// become 0 and the crossing is reported at a1. Parallel segments on separate lines, or a
			// zero-length a1-a2 off b's line, never cross.
			float cp = (crose2 == 0 || crose == 0)? 0: (float)(crose2 / crose);
			float cp2 = (crose1 == 0 || crose == 0)? 0: (float)(crose1 / crose);
			if(crose == 0 && (crose1 != 0 || crose2 != 0)){
				return retval;
			}
			
			if(cp + 0.00001f < 0 || cp - 0.00001f > 1){
				return retval;
			}
			if(cp2 + 0.00001f < 0 || cp2 - 0.00001f > 1){
				return retval;
			}
			
			ab2 = a1 + ab2 * new Vector2(cp, cp);
			
			retval.pos.set(ab2.x, ab2.y, 0);
			
			retval.hit = true;
			return retval;
		}
		/// <summary>
		/// Same test as isCrose, but it also returns the fractions as t1 and t2 and the point as a
		/// Vector2. The parallel check runs after the range checks; the outcome is the same,
		/// because a rejected parallel pair has both fractions 0.
		/// </summary>
		public static Retval.Vec2CroseResult isCrose_result(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2){
			Retval.Vec2CroseResult retval = new Retval.Vec2CroseResult();
		
			Vector2 ab1 = b1 - a1;
			Vector2 ab2 = a2 - a1;
			Vector2 ab3 = b2 - b1;
			
			float crose = Vector2.crossProduct(ab2, ab3);
			float crose1 = Vector2.crossProduct(ab1, ab2);
			float crose2 = Vector2.crossProduct(ab1, ab3);
			
			float cp = (crose2 == 0 || crose == 0)? 0: (float)(crose2 / crose);
			float cp2 = (crose1 == 0 || crose == 0)? 0: (float)(crose1 / crose);
			
			if(cp + 0.00001f < 0 || cp - 0.00001f > 1){
				return retval;
			}
			if(cp2 + 0.00001f < 0 || cp2 - 0.00001f > 1){
				return retval;
			}
			if(crose == 0 && (crose1 != 0 || crose2 != 0)){
				return retval;
			}
			retval.hit = true;
			retval.point = a1 + ab2 * new Vector2(cp, cp);
			retval.t1 = cp;
			retval.t2 = cp2;
			return retval;
		}
		
		public static bool isHitRay_Point(Vector2 point, Vector2 v1, Vector2 v2){
			Vector2 ab1 = v2 - v1;
			Vector2 ab2 = point - v1;
			
			//Vector2.lenght・・・・ベクトルの大きさを出します。
			float lenAb1 = Vector2.lenght(ab1);
			float lenAb2 = Vector2.lenght(ab2);
			
			//ベクトルABとベクトルAPが同じ方向じゃない場合は処理しない。
		    if(ab1.x * ab2.x + ab1.y * ab2.y != lenAb1 * lenAb2){
				return false;
			} else if(lenAb1 < lenAb2){
			//ベクトルAPの方がベクトルABより大きい場合はfalseを戻し、
			//そうでない場合はtrueを戻し、処理を終了します。
				return false;
			}
			return true;
		}
		
		public static bool isHitSphere(Vector2 pos1, Vector2 pos2, float r1, float r2){
			float length = Vector2.lenght(pos2 - pos1);
			if(length <= r1 + r2){
				return true;
			}
			return false;
		}
		
		public static bool isHitPoint_Sphere(Vector2 pos, float r, Vector2 point){
			float length = Vector2.lenght(point - pos);
			if(length <= r){
				return true;
			}
			return false;
		}

		/// <summary>
		/// a is the signed distance from pos to the infinite line through v1 and v2; if it exceeds
		/// r, the test misses. A zero-length segment never hits.
		/// </summary>
		public static bool isHitRay_Sphere(Vector2 v1, Vector2 v2, Vector2 pos, float r){
			
			Vector2 vv1 = v2 - v1;
			Vector2 vv2 = v1 - pos;
			Vector2 vv3 = v2 - pos;
			
			float cross = Vector2.crossProduct(vv1, vv2);
			float len = Vector2.lenght(vv1);
			if(len == 0){
				return false;
			}
			float a = cross / len;
			if(Common.ABS(a) > r){
				return false;
			}
			
			// Dot products of opposite sign, or a zero, mean pos projects between v1 and v2.
			// Otherwise only an endpoint strictly inside the circle counts.
			if(Vector2.dotProduct(vv2, vv1) * Vector2.dotProduct(vv3, vv1) <= 0.0f){
				return true;
			}
			if(r > Vector2.lenght(vv2) || r > Vector2.lenght(vv3)){
				return true;
			}
			
			
			return false;
		}


		/// <summary>
		/// Dividing p1→p2 by its L1 length gives weights whose absolute values sum to 1; these
		/// blend the extents x and y into len, and the reach is (r1+r2)·len. Example: p1 (0,0), p2
		/// (3,0), r1 = r2 = 1, x 2, y 1 give len 2, reach 4 and overlap 1.
		/// </summary>
		public static Vector2 isHitEllipse(Vector2 p1, Vector2 p2, float r1, float r2, float x, float y){
			Vector2 v1 = p2 - p1;
			Vector2 v2 = new Vector2(0,0);
			
			float s1 = Vector2.lenght(v1);
			
			// Coinciding points use weights of 0.5 each and push p2 along normal(1,1) by the full
			// reach.
			if(s1 == 0){
				v2.x = 0.5f;
				v2.y = 0.5f;
				float len = Common.ABS(v2.x * x) + Common.ABS(v2.y * y);
				
				float len2 = r1 * len + r2 * len;
				v2 = Vector2.normal(new Vector2(1,1));
			
				v2.x = v2.x * len2;
				v2.y = v2.y * len2;
			}else{
				
				double b = Common.ABS(v1.x) + Common.ABS(v1.y) ;
				v2.x = (v1.x == 0)? 0: (float)(v1.x/b);
				v2.y = (v1.y == 0)? 0: (float)(v1.y/b);
				float len = Common.ABS(v2.x * x) + Common.ABS(v2.y * y);
				
				if(s1 > r1 * len + r2 * len){
					return null;
				}else{
					float len2 = r1 * len + r2 * len - s1;
					v1 = p2 - p1;
					v2 = Vector2.normal(v1);
					v2.x = v2.x * len2;
					v2.y = v2.y * len2;
					
				}
			}
			return p2 + v2;
		}
		/// <summary>
		/// Uses the same weighting: p (0,0), point (0,3), x 2, y 1, r 2 give len 1 and distance 3
		/// &gt; 2, so the result is false.
		/// </summary>
		public static bool isHitEllipse_Point(Vector2 p, float r, float x, float y, float px, float py){
			Vector2 v2 = new Vector2(px, py);
			Vector2 v1 = p - v2;
				
			
			double b = Common.ABS(v1.x) + Common.ABS(v1.y) ;
			v2.x = (v1.x == 0)? 0: v1.x/(float)b;
			v2.y = (v1.y == 0)? 0: v1.y/(float)b;
			float len = Common.ABS(v2.x * x) + Common.ABS(v2.y * y);
			
			if(Vector2.lenght(v1) > r * len){
				return false;
			}
			return true;
		}

		/// <summary>
		/// p1からp2についてた点の内分点 => 内分点 = [(m2×xn+m1×xm) / (m1+m2) , (m2×yn+m1×ym) / (m1+m2)] ... (m1,m2:重さ)
		/// </summary>
		/// <returns></returns>
		/// <param name="p1">P1.</param>
		/// <param name="p2">P2.</param>
		/// <param name="p">P.</param>
		public static UnityEngine.Vector2 getPointToPoint_Point(UnityEngine.Vector2 p1, UnityEngine.Vector2 p2, float p) {
			// Unclamped blend: p of 0 gives p1, 1 gives p2, and values outside 0 to 1 extrapolate.
			UnityEngine.Vector2 v = p2 - p1;
			return p1 + (v * p);
		}

		public static UnityEngine.Vector2 bezierCurve_3Point(float p, UnityEngine.Vector2 s, UnityEngine.Vector2 v, UnityEngine.Vector2 t) {

			return getPointToPoint_Point(getPointToPoint_Point(s, v, p), getPointToPoint_Point(v, t, p), p);

		}

		/// <summary>
		/// ベジエ曲線
		/// </summary>
		/// <returns>The curve.</returns>
		/// <param name="p">P.</param>
		/// <param name="ps">Ps.</param>
		public static UnityEngine.Vector2 bezierCurve(float p, params UnityEngine.Vector2[] ps) {
			// Each round replaces n points by n−2 quadratic blends until two (blended linearly) or
			// one (returned as is) remain; four points become two, then one blend. No points gives
			// (0,0).
			if(ps.Length < 3) {
				if(ps.Length == 2) {
					return getPointToPoint_Point(ps[0], ps[1], p);
				} else
				if(ps.Length == 1) {
					return (ps[0]);
				} else
				if(ps.Length == 0) {
					return (new UnityEngine.Vector2(0,0));
				}
			}
			
			UnityEngine.Vector2[] pts = new UnityEngine.Vector2[ps.Length - 2];

			for(int i=0; i<ps.Length - 2; ++i) {
				pts[i] = bezierCurve_3Point(p, ps[i+0], ps[i+1], ps[i+2]);
			}
			
			return bezierCurve(p, pts);

		}
	}
}
