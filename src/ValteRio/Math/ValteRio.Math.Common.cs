/*
 * Provides static helpers shared by the math types: clamping, min, max and abs; float wrappers
 * around System.Math; degree and radian conversion; and the maximum of an array. It also converts
 * vectors and matrices between ValteRio and Unity types. The matrix conversions transpose the
 * values, because ValteRio matrices use row vectors with translation in the bottom row.
 */
using System;

namespace ValteRio.Math {
	/// <summary>
	/// 数学関係の共通処理
	/// </summary>
	public static class Common{
		
		//移動方向
		public enum MOVE_STATE{
			PLUS = 0,
			MINUS = 1,
		}
		
		//引数の順番は(最大, 最小, 値)
		public static int CLAMP(int max, int min, int val){
			if(val > max) return max;
			if(val < min) return min;
			return val;
		}
		public static float CLAMP(float max, float min, float val){
			if(val > max) return max;
			if(val < min) return min;
			return val;
		}
		public static long CLAMP(long max, long min, long val){
			if(val > max) return max;
			if(val < min) return min;
			return val;
		}
		public static double CLAMP(double max, double min, double val){
			if(val > max) return max;
			if(val < min) return min;
			return val;
		}
		
		public static int MAX(int a, int b){
			return (a > b)? a: b;
		}
		public static float MAX(float a, float b){
			return (a > b)? a: b;
		}
		public static int MIN(int a, int b){
			return (a < b)? a: b;
		}
		public static float MIN(float a, float b){
			return (a < b)? a: b;
		}
		public static int ABS(int a){
			return (a < 0)? -a: a;
		}
		public static float ABS(float a){
			return (a < 0)? -a: a;
		}
		public static float SQRT(float a){
			return (float)System.Math.Sqrt(a);
		}
		public static float SINF(float a){
			return (float)System.Math.Sin(a);
		}
		public static float COSF(float a){
			return (float)System.Math.Cos(a);
		}
		public static float FLOOR(float a){
			return (float)System.Math.Floor(a);
		}
		public static float CEILING(float a){
			return (float)System.Math.Ceiling(a);
		}
		//度→ラジアン
		public static float GET_RADIAN(float deg){
			// Example: 90 degrees gives π/2, about 1.5708.
			return deg * (float)System.Math.PI / 180.0f;
		}
		//ラジアン→度
		public static float GET_DEGREE(float rad){
			return rad * 180.0f / (float)System.Math.PI;
		}
		
		//配列の最大値（空なら既定値）
		public static T getParam_Max<T>(T[] param) where T : IComparable<T>{
			T re = default(T);
			for(int i = 0; i < param.Length; i++){
				// The element at index 0 always replaces the default, so for {-5, -2, -9} the
				// result is -2 rather than 0.
				if(i == 0 || param[i].CompareTo(re) > 0){
					re = param[i];
				}
			}
			return re;
		}
		
		//Unityの値からValteRioの値へ
		public static Vector3 UnityToValteRioVal(UnityEngine.Vector3 vec){
			return new Vector3(vec.x, vec.y, vec.z);
		}
		public static Vector2 UnityToValteRioVal(UnityEngine.Vector2 vec){
			return new Vector2(vec.x, vec.y);
		}
		//Unityは列ベクトルなので転置する
		public static Matrix44 UnityToValteRioVal(UnityEngine.Matrix4x4 mat){
			// Unity element m10 (row 1, column 0) lands at ValteRio [0,1], so Unity's translation
			// column m03, m13, m23 ends up at indices 12 to 14.
			return new Matrix44(mat.m00, mat.m10, mat.m20, mat.m30, mat.m01, mat.m11, mat.m21, mat.m31, mat.m02, mat.m12, mat.m22, mat.m32, mat.m03, mat.m13, mat.m23, mat.m33);
		}
		
		//ValteRioの値からUnityの値へ
		public static UnityEngine.Vector3 ValteRioToUnityVal(Vector3 vec){
			return new UnityEngine.Vector3(vec.x, vec.y, vec.z);
		}
		public static UnityEngine.Vector2 ValteRioToUnityVal(Vector2 vec){
			return new UnityEngine.Vector2(vec.x, vec.y);
		}
		//ValteRioは行ベクトルなので転置する
		public static UnityEngine.Matrix4x4 ValteRioToUnityVal(Matrix44 mat){
			UnityEngine.Matrix4x4 re = new UnityEngine.Matrix4x4();
			for(int y = 0; y < 4; y++){
				for(int x = 0; x < 4; x++){
					// Unity's indexer takes [row, column], so each element is written to its
					// transposed position.
					re[x, y] = mat[y, x];
				}
			}
			return re;
		}
	}
}
