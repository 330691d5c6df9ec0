/*
 * A 3×3 float matrix stored row-major in m, used for 2D affine transforms in row-vector form. A
 * point is multiplied on the left, translation lives in the third row, and a product A*B applies A
 * first, then B. The builders make scale, rotation and translation matrices. The about-a-point
 * variants translate the point to the origin, transform, then translate back.
 */
using UnityEngine;
using System;

namespace ValteRio.Math {
	/// <summary>
	/// Matrix33型
	/// </summary>
	public class Matrix33{
		
		public Matrix33 (float dummey){
			initialize(1,dummey,0, 0,1,0, 0,0,1);
		}
		/// <summary>
		/// インスタンスの初期化
		/// </summary>
		public Matrix33(float fx1, float fy1, float fz1, float fx2, float fy2, float fz2, float fx3, float fy3, float fz3){
			m[0] = fx1;
			m[1] = fy1;
			m[2] = fz1;
			m[3] = fx2;
			m[4] = fy2;
			m[5] = fz2;
			m[6] = fx3;
			m[7] = fy3;
			m[8] = fz3;
		}
		
		public Matrix33(Matrix33 mat){
			for(int i=0; i<9; i++){
				m[i] = mat[i];
			}
		}
		
		/// <summary>
		/// [y, x] reads m[y*3 + x], so [2, 0] is m[6].
		/// </summary>
		public float this[int y, int x]{
			get{
				return m[y*3+x];
			}
			set{
				m[y*3+x] = value;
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
		
		
		public void initialize(float fx1, float fy1, float fz1, float fx2, float fy2, float fz2, float fx3, float fy3, float fz3){
			m[0] = fx1;
			m[1] = fy1;
			m[2] = fz1;
			m[3] = fx2;
			m[4] = fy2;
			m[5] = fz2;
			m[6] = fx3;
			m[7] = fy3;
			m[8] = fz3;
		}
		public static Matrix33 identity(){
			Matrix33 re = new Matrix33(1,0,0,0,1,0,0,0,1);
			return re;
		}
		
		//(逆行列)
		public static Matrix33 inverse(Matrix33 mat){
			
			Matrix33 newmat;
			
			Matrix33 mat2;
			// mat2 is the same object as mat, so the swaps and row operations below change the
			// caller's matrix.
			mat2 = mat;
			double pivot;
			int i, j, k;
			int n = 3;
			
			//ここは単位行列
			newmat = identity();

			for (i = 0; i < n; i++){
				// This is Gauss-Jordan elimination with partial pivoting. A column with no usable
				// pivot leaves that row unscaled, and the result is then not a true inverse.
				k = i;
				for (j = i + 1; j < n; j++){
					if (Mathf.Abs(mat2[j, i]) > Mathf.Abs(mat2[k, i])) k = j;
				}
				if (k != i){
					for (j = 0; j < n; j++){
						float t = mat2[i, j]; mat2[i, j] = mat2[k, j]; mat2[k, j] = t;
						t = newmat[i, j]; newmat[i, j] = newmat[k, j]; newmat[k, j] = t;
					}
				}
				pivot = (mat2[i, i] == 0)? 0: 1 / mat2[i, i];
				
				for (j = 0; j < n; j++){
				mat2[i, j] = mat2[i, j] * (float)pivot;
				newmat[i, j] = newmat[i, j] * (float)pivot;
				}
			
				// Subtracts multiples of row i from every other row, clearing column i off the
				// diagonal; the same steps are applied to newmat.
				for (j = 0; j < n; j++){
					if (i != j){
						pivot = mat2[j, i];
						for (k = 0; k < n; k++){
							mat2[j, k] = mat2[j, k] - mat2[i, k] * (float)pivot;
						
							newmat[j, k] = newmat[j, k] - newmat[i, k] * (float)pivot;
						}
					}
			
				}
			}
				 
			return newmat;
		}
		
		//数式の掛け算
		public static Matrix33 multiplay(Matrix33 mat1, Matrix33 mat2){
			
			// re starts as identity, but every entry is overwritten: entry [i, j] is row i of mat1
			// dotted with column j of mat2.
			Matrix33 re = identity();
			
			//縦
			int j;
			for (int i = 0; i < 3; i++){
				for (j = 0; j < 3; j++){
					re[i,j] = mat1[i, 0] * mat2[0, j]
						+ mat1[i, 1] * mat2[1, j]
						+ mat1[i, 2] * mat2[2, j];
				}
			}
			return re;
		}

		//Vec2にMatrixを適用させて出力する。
		public static Vector2 vec2_Transform(Vector2 vec, Matrix33 mat){
			
			float x, y;
			Vector2 retvec = new Vector2(0,0);
			
			x = vec.x;
			y = vec.y;
			
			// The point is treated as (x, y, 1), so row 2 adds the translation.
			retvec.x = x * mat[0, 0] + y * mat[1, 0] + mat[2, 0];
			retvec.y = x * mat[0, 1] + y * mat[1, 1] + mat[2, 1];
			return retvec;
		}
		public static Vector3 vec3_Transform(Vector3 vec, Matrix33 mat){
			
			float x, y, z;
			Vector3 retvec = new Vector3(0,0,0);
			
			x = vec.x;
			y = vec.y;
			z = vec.z;

			// z takes the place of the implied 1: z = 1 gives the same x and y as vec2_Transform,
			// and z = 0 drops translation.
			retvec.x = x * mat[0, 0] + y * mat[1, 0] + z * mat[2, 0];
			retvec.y = x * mat[0, 1] + y * mat[1, 1] + z * mat[2, 1];
			retvec.z = x * mat[0, 2] + y * mat[1, 2] + z * mat[2, 2];
			return retvec;
		}


		public static Matrix33 createScale(float x, float y){
			Matrix33 rot = new Matrix33(x,0,0, 0,y,0, 0,0,1);
			return rot;
		}
		public static Matrix33 createScale(Vector2 scale){
			return createScale(scale.x, scale.y);
		}
		
		/// <summary>
		/// Scaling by 2 about (1,1) maps (3,1) to (2,0), then (4,0), then back to (5,1).
		/// </summary>
		public static Matrix33 createScale(float x, float y, Vector2 point){
			return createTranslate(-point) * createScale(x, y) * createTranslate(point);
		}
		public static Matrix33 createScale(Vector2 scale, Vector2 point){
			return createScale(scale.x, scale.y, point);
		}
		
		//注釈: アンチで
		//Antiとかいれようとしたけど、Matrixだからそんな複雑に入れなくていいんだね～
		//あ！そもそもラジアンだから単位一緒じゃんｗｗｗｗｗｗｗｗｗｗｗｗｗ
		public static Matrix33 createRotation(float val){
			// With c and s from COSF and SINF, (x, y) maps to (x·c − y·s, x·s + y·c).
			// createRotationDeg converts its argument with GET_RADIAN first.
			Matrix33 rot = new Matrix33(Common.COSF(val), Common.SINF(val), 0, -Common.SINF(val), Common.COSF(val), 0, 0,0,1);
			return rot;
		}
		
		public static Matrix33 createRotationDeg(float val){
			return createRotation(Common.GET_RADIAN(val));
		}
		
		public static Matrix33 createRotation(float val, Vector2 point){
			return createTranslate(-point) * createRotation(val) * createTranslate(point);
		}
		//Vec2入り
		public static Matrix33 createRotationDeg(float val, Vector2 point){
			return createRotation(Common.GET_RADIAN(val), point);
		}
		
		public static Matrix33 createTranslate(float x, float y){
			// The offset sits in the third row, matching the row-vector convention.
			Matrix33 tra = new Matrix33(1,0,0, 0,1,0, x,y,1);
			return tra;
		}
		public static Matrix33 createTranslate(Vector2 pos){
			return createTranslate(pos.x, pos.y);
		}

		/// <summary>
		/// UnityのMatrix4x4から変換するのに便利
		/// </summary>
		/// <returns>The matrix44.</returns>
		/// <param name="mat">Mat.</param>
		public static Matrix44 convertMatrix44(Matrix33 mat){
			// Copies the 3×3 into the upper-left block and fills the rest as identity, so a
			// translation stays in the third row rather than the fourth.
			return new Matrix44(mat[0,0], mat[0, 1], mat[0, 2], 0, mat[1,0], mat[1, 1], mat[1, 2], 0, mat[2,0], mat[2, 1], mat[2, 2], 0, 0, 0, 0, 1);
		}
		
		//Matrix33を前中置の掛け算をする
		public static Matrix33 operator*(Matrix33 mat1, Matrix33 mat2){
			return multiplay(mat1, mat2);
		}
		
		public float[] m = new float[9];
		
	};
}
