/*
 * Implements a 3D float vector as a struct, so assignment copies it, while set and copy change the
 * instance in place. Static helpers give length, normalization, dot product and angle, and the
 * operators work component by component. operator* with a Matrix44 calls Matrix44.vec3_Transform,
 * which treats the vector as a point with w=1.
 */
using System;

namespace ValteRio.Math {
	/// <summary>
	/// Vector3型（構造体. default は零ベクトル）
	/// </summary>
	public struct Vector3{
		
		public float x;
		public float y;
		public float z;
		
		public Vector3(){
			x = 0;
			y = 0;
			z = 0;
		}
		public Vector3(float fx, float fy, float fz){
			x = fx;
			y = fy;
			z = fz;
		}
		public Vector3(Vector3 vec){
			x = vec.x;
			y = vec.y;
			z = vec.z;
		}
		
		public void set(float fx, float fy, float fz){
			x = fx;
			y = fy;
			z = fz;
		}
		//zはそのまま
		public void set(float fx, float fy){
			x = fx;
			y = fy;
		}
		public void copy(float fx, float fy, float fz){
			x = fx;
			y = fy;
			z = fz;
		}
		public void copy(Vector3 vec){
			x = vec.x;
			y = vec.y;
			z = vec.z;
		}
		
		//長さ
		public static float lenght(Vector3 vec){
			// Example: (2, 3, 6) gives 7.
			return Common.SQRT(vec.x * vec.x + vec.y * vec.y + vec.z * vec.z);
		}
		//正規化（長さ0はそのまま0を返す）
		public static Vector3 normal(Vector3 vec){
			float len = lenght(vec);
			// A zero-length vector would divide by zero, so the zero vector is returned instead.
			if(len == 0){
				return new Vector3(0,0,0);
			}
			return new Vector3(vec.x / len, vec.y / len, vec.z / len);
		}
		//内積
		public static float dotProduct(Vector3 vec1, Vector3 vec2){
			return vec1.x * vec2.x + vec1.y * vec2.y + vec1.z * vec2.z;
		}
		//正規化済みの2本のなす角（ラジアン）
		public static float CompAngle(Vector3 vec1, Vector3 vec2){
			// The clamp keeps float rounding from pushing the dot product outside [-1, 1], where
			// Acos returns NaN; 1.0000001 becomes 1 and gives 0 radians.
			return (float)System.Math.Acos(Common.CLAMP(1.0f, -1.0f, dotProduct(vec1, vec2)));
		}
		
		public static Vector3 operator+(Vector3 vec1, Vector3 vec2){
			return new Vector3(vec1.x + vec2.x, vec1.y + vec2.y, vec1.z + vec2.z);
		}
		public static Vector3 operator-(Vector3 vec1, Vector3 vec2){
			return new Vector3(vec1.x - vec2.x, vec1.y - vec2.y, vec1.z - vec2.z);
		}
		public static Vector3 operator-(Vector3 vec){
			return new Vector3(-vec.x, -vec.y, -vec.z);
		}
		public static Vector3 operator*(Vector3 vec1, Vector3 vec2){
			return new Vector3(vec1.x * vec2.x, vec1.y * vec2.y, vec1.z * vec2.z);
		}
		public static Vector3 operator*(Vector3 vec, float val){
			return new Vector3(vec.x * val, vec.y * val, vec.z * val);
		}
		public static Vector3 operator*(float val, Vector3 vec){
			return new Vector3(vec.x * val, vec.y * val, vec.z * val);
		}
		public static Vector3 operator/(Vector3 vec, float val){
			return new Vector3(vec.x / val, vec.y / val, vec.z / val);
		}
		//行ベクトル（w=1）として座標変換する
		public static Vector3 operator*(Vector3 vec, Matrix44 mat){
			// Since w is 1, translation applies; multiplying by createTranslate(0,0,2) moves
			// (1,1,1) to (1,1,3).
			return Matrix44.vec3_Transform(vec, mat);
		}
		
		public override string ToString(){
			return "(" + x + ", " + y + ", " + z + ")";
		}
	};
}
