// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour, Camera, GUIText.
// GameObjects are kept in a registry (Find); the player sends Awake/Start/Update through SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { DontRequireReceiver = 1 }

	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xn = (object)x == null || x.m_destroyed;
			bool yn = (object)y == null || y.m_destroyed;
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && this == null); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>
		/// Destruction takes effect at once in this stub, unlike Unity, which delays it until after
		/// the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if ((object)obj == null) return;
			obj.OnDestroyed();
		}
		public static void DestroyObject(Object obj) { Destroy(obj); }

		internal virtual void OnDestroyed() { m_destroyed = true; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return go.Clone();
			if (original is Component c) return c.gameObject.Clone().GetComponent(c.GetType());
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> s_registry = new List<GameObject>();
		internal readonly List<Component> m_components = new List<Component>();
		bool m_active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Transform t = new Transform();
			t.m_gameObject = this;
			m_components.Add(t);
			s_registry.Add(this);
			foreach (Type c in components) AddComponent(c);
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only an exact name is matched here, unlike Unity, which also takes a path such as
		/// "parent/child".
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in s_registry)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			// No Awake or OnEnable is called here on the new component, unlike Unity, which calls
			// Awake at once when the object is active.
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			return c;
		}
		// The old by-name form: looks the class up in every loaded assembly.
		public Component AddComponent(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return AddComponent(t);
			}
			Debug.LogError("AddComponent: class '" + className + "' not found");
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
				if (c is T t && !c.m_destroyed) list.Add(t);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.m_active) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.m_children) Collect(child.gameObject, list, includeInactive);
		}

		// Calls the named method (any access level) on every MonoBehaviour of this object.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (Component c in m_components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_destroyed) continue;
				for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo m = FindMethod(t, methodName, value);
					if (m == null) continue;
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
					break;
				}
			}
		}
		static MethodInfo FindMethod(Type t, string name, object value)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name != name) continue;
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 0 || (p.Length == 1 && (value == null || p[0].ParameterType.IsInstanceOfType(value)))) return m;
			}
			return null;
		}

		internal GameObject Clone()
		{
			// In Unity only the root gets "(Clone)" and references between objects in the copied
			// hierarchy are remapped to the copies. Here every copied child also gets "(Clone)",
			// and component fields are shallow copies that still point at the original objects.
			GameObject copy = new GameObject(name + "(Clone)");
			copy.m_active = m_active;
			Transform t = copy.transform;
			t.localPosition = transform.localPosition;
			t.localRotation = transform.localRotation;
			t.localScale = transform.localScale;
			for (int i = 1; i < m_components.Count; i++)
			{
				Component c = (Component)m_components[i].MemberwiseCloneComponent();
				c.m_gameObject = copy;
				copy.m_components.Add(c);
			}
			foreach (Transform child in transform.m_children.ToArray())
				child.gameObject.Clone().transform.parent = t;
			return copy;
		}

		internal override void OnDestroyed()
		{
			base.OnDestroyed();
			s_registry.Remove(this);
			foreach (Component c in m_components) c.m_destroyed = true;
			foreach (Transform child in transform.m_children.ToArray()) child.gameObject.OnDestroyed();
			if (transform.parent != null) transform.parent.m_children.Remove(transform);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject != null ? m_gameObject.transform : null; } }
		public override string name
		{
			get { return m_gameObject != null ? m_gameObject.name : base.name; }
			set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; }
		}

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }

		internal object MemberwiseCloneComponent() { return MemberwiseClone(); }

		internal override void OnDestroyed()
		{
			base.OnDestroyed();
			if (m_gameObject != null) m_gameObject.m_components.Remove(this);
		}
	}

	// Parent chain with translation, rotation and scale; world values compose through the parents.
	public class Transform : Component
	{
		internal readonly List<Transform> m_children = new List<Transform>();
		Transform m_parent;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			// The local position, rotation and scale are kept here, so the world pose moves.
			// Unity's parent setter instead adjusts the local values so that the world pose stays
			// the same.
			set
			{
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
			}
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return m_parent == null ? local : m_parent.localToWorldMatrix * local;
			}
		}
		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.localToWorldMatrix.inverse.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Inverse(m_parent.rotation) * value; }
		}
		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public Matrix4x4 projectionMatrix = Matrix4x4.identity;
	}

	// Legacy text component: the scene's font holders.
	public class GUIText : Behaviour
	{
		public Font font;
		public int fontSize;
	}
}
