/*
 * Holds a 4x4 float matrix as 16 row-major floats in m, using the row-vector convention: points
 * multiply on the left and translation sits at indices 12 to 14. Factories build identity, scale,
 * Z-rotation and translation matrices. multiplay and operator* combine them so that A*B applies A
 * first, and inverse uses Gauss-Jordan elimination. vec3_Transform applies a matrix to a point
 * with w=1. Every factory and operation returns a new instance, while both indexers write directly
 * into m.
 */
using System;

namespace ValteRio.Math {
	/// <summary>
	/// Matrix44型（行ベクトル、平行移動は最下行。A*BはAが先に掛かる）
	/// </summary>
	public class Matrix44{
		
		/// <summary>
		/// インスタンスの初期化
		/// </summary>
		public Matrix44(float fx1, float fy1, float fz1, float fw1, float fx2, float fy2, float fz2, float fw2, float fx3, float fy3, float fz3, float fw3, float fx4, float fy4, float fz4, float fw4){
			// Arguments are given row by row, so the last four form the translation row.
			m[0] = fx1;
			m[1] = fy1;
			m[2] = fz1;
			m[3] = fw1;
			m[4] = fx2;
			m[5] = fy2;
			m[6] = fz2;
			m[7] = fw2;
			m[8] = fx3;
			m[9] = fy3;
			m[10] = fz3;
			m[11] = fw3;
			m[12] = fx4;
			m[13] = fy4;
			m[14] = fz4;
			m[15] = fw4;
		}
		
		public Matrix44(Matrix44 mat){
			// Copies values into this instance's own array, so later changes to either matrix
			// don't affect the other.
			for(int i=0; i<16; i++){
				m[i] = mat[i];
			}
		}
		
		/// <summary>
		/// Row-major storage: [y,x] is m[y*4+x].
		/// </summary>
		public float this[int y, int x]{
			get{
				return m[y*4+x];
			}
			set{
				m[y*4+x] = value;
			}
		}
		public float this[int index]{
			get{
				return m[index];
			}
			set{
				m[index] = value;
			}
		}
		
		public static Matrix44 identity(){
			Matrix44 re = new Matrix44(1,0,0,0, 0,1,0,0, 0,0,1,0, 0,0,0,1);
			return re;
		}
		
		//(逆行列) 引数は変更しない。特異行列は途中までの結果を返す
		public static Matrix44 inverse(Matrix44 mat){
			
			// Every row operation on the copy mat2 is mirrored on newmat, so once mat2 is reduced
			// to identity, newmat holds the inverse.
			Matrix44 newmat = identity();
			Matrix44 mat2 = new Matrix44(mat);
			int i, j, k;
			int n = 4;
			
			for (i = 0; i < n; i++){
				//ピボットは絶対値最大の行
				int p = i;
				for (j = i + 1; j < n; j++){
					if (Common.ABS(mat2[j, i]) > Common.ABS(mat2[p, i])){
						p = j;
					}
				}
				if (p != i){
					for (k = 0; k < n; k++){
						float t = mat2[i, k];
						mat2[i, k] = mat2[p, k];
						mat2[p, k] = t;
						t = newmat[i, k];
						newmat[i, k] = newmat[p, k];
						newmat[p, k] = t;
					}
				}
				// A zero pivot after the swap means the column has nothing to eliminate; the
				// column is skipped and the result stays partial.
				if (mat2[i, i] == 0){
					continue;
				}
				// Scales the row so that its pivot becomes 1; for diag(2, 4, 1, 1), rows 0 and 1
				// are scaled by 0.5 and 0.25, giving an inverse of diag(0.5, 0.25, 1, 1).
				float pivot = 1 / mat2[i, i];
				for (j = 0; j < n; j++){
					mat2[i, j] = mat2[i, j] * pivot;
					newmat[i, j] = newmat[i, j] * pivot;
				}
				// Removes column i from every other row, leaving only the pivot in that column.
				for (j = 0; j < n; j++){
					if (i != j){
						pivot = mat2[j, i];
						for (k = 0; k < n; k++){
							mat2[j, k] = mat2[j, k] - mat2[i, k] * pivot;
							newmat[j, k] = newmat[j, k] - newmat[i, k] * pivot;
						}
					}
				}
			}
			return newmat;
		}
		
		//数式の掛け算
		public static Matrix44 multiplay(Matrix44 mat1, Matrix44 mat2){
			
			Matrix44 re = identity();
			
			int j;
			for (int i = 0; i < 4; i++){
				for (j = 0; j < 4; j++){
					// Row i of mat1 dotted with column j of mat2; every element of the identity
					// start is overwritten.
					re[i,j] = mat1[i, 0] * mat2[0, j]
						+ mat1[i, 1] * mat2[1, j]
						+ mat1[i, 2] * mat2[2, j]
						+ mat1[i, 3] * mat2[3, j];
				}
			}
			return re;
		}
		
		//Vec3にMatrixを適用させて出力する（w=1の点として）
		public static Vector3 vec3_Transform(Vector3 vec, Matrix44 mat){
			
			float x, y, z;
			Vector3 retvec = new Vector3(0,0,0);
			
			x = vec.x;
			y = vec.y;
			z = vec.z;
			
			// Treats the vector as the row [x y z 1], so row 3 adds translation;
			// createTranslate(5,0,0) maps (1,2,3) to (6,2,3).
			retvec.x = x * mat[0, 0] + y * mat[1, 0] + z * mat[2, 0] + mat[3, 0];
			retvec.y = x * mat[0, 1] + y * mat[1, 1] + z * mat[2, 1] + mat[3, 1];
			retvec.z = x * mat[0, 2] + y * mat[1, 2] + z * mat[2, 2] + mat[3, 2];
			return retvec;
		}
		
		public static Matrix44 createScale(float x, float y, float z){
			Matrix44 sca = new Matrix44(x,0,0,0, 0,y,0,0, 0,0,z,0, 0,0,0,1);
			return sca;
		}
		public static Matrix44 createScale(Vector3 scale){
			return createScale(scale.x, scale.y, scale.z);
		}
		
		//Z軸回転（Matrix33.createRotationと同じ向き、ラジアン）
		public static Matrix44 createRotationZ(float val){
			// With val = π/2, the point (1,0,0) maps to (0,1,0) in the row-vector form.
			Matrix44 rot = new Matrix44(Common.COSF(val), Common.SINF(val), 0, 0, -Common.SINF(val), Common.COSF(val), 0, 0, 0,0,1,0, 0,0,0,1);
			return rot;
		}
		public static Matrix44 createRotationZDeg(float val){
			return createRotationZ(Common.GET_RADIAN(val));
		}
		
		public static Matrix44 createTranslate(float x, float y, float z){
			// Translation goes in the bottom row to match vec3_Transform.
			Matrix44 tra = new Matrix44(1,0,0,0, 0,1,0,0, 0,0,1,0, x,y,z,1);
			return tra;
		}
		public static Matrix44 createTranslate(Vector3 pos){
			return createTranslate(pos.x, pos.y, pos.z);
		}
		public static Matrix44 createTranslate(Vector2 pos){
			return createTranslate(pos.x, pos.y, 0);
		}
		
		//Matrix44を前中置の掛け算をする
		public static Matrix44 operator*(Matrix44 mat1, Matrix44 mat2){
			return multiplay(mat1, mat2);
		}
		
		/// <summary>
		/// Public backing store of 16 floats in row-major order; the indexers read and write it
		/// directly.
		/// </summary>
		public float[] m = new float[16];
		
	};
}
