/*
 * Implements a class-based 4-component float vector with an in-place set and a subtraction that
 * returns a new instance; assignment shares one object.
 */
using System;

namespace ValteRio.Math {
	/// <summary>
	/// Vector4型（アニメーションのキー値）
	/// </summary>
	public class Vector4{
		
		public float x;
		public float y;
		public float z;
		public float w;
		
		public Vector4(){
			x = 0;
			y = 0;
			z = 0;
			w = 0;
		}
		public Vector4(float fx, float fy, float fz, float fw){
			x = fx;
			y = fy;
			z = fz;
			w = fw;
		}
		
		public void set(float fx, float fy, float fz, float fw){
			x = fx;
			y = fy;
			z = fz;
			w = fw;
		}
		
		//差分 vec1 - vec2
		public static Vector4 subtraction(Vector4 vec1, Vector4 vec2){
			return new Vector4(vec1.x - vec2.x, vec1.y - vec2.y, vec1.z - vec2.z, vec1.w - vec2.w);
		}
	};
}
