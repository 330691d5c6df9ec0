/*
 * Result holders for the hit and crossing tests. Each starts with hit false and zeroed vectors,
 * which is what a caller gets back on a miss.
 */
using System;

namespace ValteRio.Math.Retval {
	public class Simple{
		public bool hit = false;
		public Vector3 pos = new Vector3(0,0,0);
	}
	public class SimpleLen{
		public float len = 0;
		public bool hit = false;
		public Vector3 pos = new Vector3(0,0,0);
	}
	
	public class HitCheckModel{
		public float len = 0;
		public bool hit = false;
		public Vector3 pos = new Vector3(0,0,0);
		public Vector3 vertex0 = new Vector3(0,0,0);
		public Vector3 vertex1 = new Vector3(0,0,0);
		public Vector3 vertex2 = new Vector3(0,0,0);
		/// <summary>
		/// Starts at -1, unlike the zero defaults of the other fields.
		/// </summary>
		public int mesh_number = -1;
	}

	public class Vec2CroseResult{
		public bool hit = false;
		public Vector2 point = new Vector2(0,0);
		public float t1; 
		public float t2;
	}

	public class SimplePos2{
		public bool hit = false;
		public Vector3 pos = new Vector3(0,0,0);
		public Vector3 pos2 = new Vector3(0,0,0);
	}
}
