/*
 * Implements a 2D float vector as a class, so assignment shares one object; only the copy methods
 * mutate in place. Length, normalization, dot and cross products, rotation and every operator
 * return new instances.
 */
using System;

namespace ValteRio.Math {
	/// <summary>
	/// Vector2型（クラスなので代入は参照のコピー）
	/// </summary>
	public class Vector2{
		
		public float x;
		public float y;
		
		public Vector2(){
			x = 0;
			y = 0;
		}
		public Vector2(float fx, float fy){
			x = fx;
			y = fy;
		}
		public Vector2(Vector2 vec){
			x = vec.x;
			y = vec.y;
		}
		
		public void copy(float fx, float fy){
			x = fx;
			y = fy;
		}
		public void copy(Vector2 vec){
			x = vec.x;
			y = vec.y;
		}
		
		//長さ
		public static float lenght(Vector2 vec){
			// Example: (3, 4) gives 5.
			return Common.SQRT(vec.x * vec.x + vec.y * vec.y);
		}
		//正規化（長さ0はそのまま0を返す）
		public static Vector2 normal(Vector2 vec){
			float len = lenght(vec);
			// A zero-length vector would divide by zero, so a new zero vector is returned instead.
			if(len == 0){
				return new Vector2(0,0);
			}
			return new Vector2(vec.x / len, vec.y / len);
		}
		//内積
		public static float dotProduct(Vector2 vec1, Vector2 vec2){
			return vec1.x * vec2.x + vec1.y * vec2.y;
		}
		//外積（zの値）
		public static float crossProduct(Vector2 vec1, Vector2 vec2){
			// Example: (1,0) crossed with (0,1) gives 1 and the reverse gives -1, so the sign
			// tells which side vec2 lies on.
			return vec1.x * vec2.y - vec1.y * vec2.x;
		}
		//度数で回転（Matrix33.createRotationと同じ向き）
		public static Vector2 RotationDeg(Vector2 vec, float deg){
			float rad = Common.GET_RADIAN(deg);
			float c = Common.COSF(rad);
			float s = Common.SINF(rad);
			// Standard rotation formula; 90 degrees maps (1,0) to about (0,1), with float rounding
			// leaving a tiny x.
			return new Vector2(vec.x * c - vec.y * s, vec.x * s + vec.y * c);
		}
		
		public static Vector2 operator+(Vector2 vec1, Vector2 vec2){
			return new Vector2(vec1.x + vec2.x, vec1.y + vec2.y);
		}
		public static Vector2 operator-(Vector2 vec1, Vector2 vec2){
			return new Vector2(vec1.x - vec2.x, vec1.y - vec2.y);
		}
		public static Vector2 operator-(Vector2 vec){
			return new Vector2(-vec.x, -vec.y);
		}
		public static Vector2 operator*(Vector2 vec1, Vector2 vec2){
			// Multiplies component by component; this is not the dot product.
			return new Vector2(vec1.x * vec2.x, vec1.y * vec2.y);
		}
		public static Vector2 operator*(Vector2 vec, float val){
			return new Vector2(vec.x * val, vec.y * val);
		}
		public static Vector2 operator*(float val, Vector2 vec){
			return new Vector2(vec.x * val, vec.y * val);
		}
		public static Vector2 operator/(Vector2 vec, float val){
			return new Vector2(vec.x / val, vec.y / val);
		}
		
		public override string ToString(){
			return "(" + x + ", " + y + ")";
		}
	};
}
