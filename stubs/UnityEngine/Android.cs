// Stand-in for the Unity engine: the Android JNI bridge, as a device on which the Java side does nothing.
// Calls return default values (null/false/0/""), so nothing is created, bought or shown; static and
// instance fields of object type (currentActivity) are there but are themselves do-nothing objects.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Default<T>(); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Default<T>(); }
		public T Get<T>(string fieldName) { return Field<T>(fieldName); }
		public T GetStatic<T>(string fieldName) { return Field<T>(fieldName); }
		public void Set<T>(string fieldName, T val) { }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }

		static T Default<T>()
		{
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}
		T Field<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
			return Default<T>();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
