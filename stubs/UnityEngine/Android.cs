// Stand-in for the Unity engine: the Android JNI bridge, as a device on which the Java side does nothing.
// Calls return default values (null/false/0/""), so nothing is created, bought or shown; static and
// instance fields of object type (currentActivity) are there but are themselves do-nothing objects.
// The store calls on currentActivity go to AndroidStore, a store that completes no purchase.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args)
		{
			object r = className == AndroidStore.ACTIVITY ? AndroidStore.Call(methodName, args) : null;
			return r == null ? Default<T>() : (T)r;
		}
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Default<T>(); }
		public T Get<T>(string fieldName) { return Field<T>(fieldName); }
		public T GetStatic<T>(string fieldName) { return Field<T>(fieldName); }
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

	/// <summary>
	/// The store side of the activity (the game's own Java purchase bridge). It answers through
	/// UnitySendMessage on the next frame, as the device does, and completes no purchase: a purchase
	/// is cancelled unless a test has called PayNextPurchase.
	/// </summary>
	public static class AndroidStore
	{
		internal const string ACTIVITY = "com.unity3d.player.UnityPlayer.currentActivity";

		class Purchase : AndroidJavaObject
		{
			public string productId, payload, json, signature;
			public Purchase() : base("Purchase") { }
		}

		static string s_object, s_method;
		static readonly Queue<string> s_messages = new Queue<string>();
		static readonly List<Purchase> s_owned = new List<Purchase>();		// bought, not consumed
		static Purchase s_paid;

		/// <summary>For a test only: the next purchase is paid, with this receipt and signature.</summary>
		public static void PayNextPurchase(string json, string signature)
		{
			s_paid = new Purchase { json = json, signature = signature };
		}

		/// <summary>For a test only: no purchase owned, paid or answered.</summary>
		public static void Clear()
		{
			s_paid = null;
			s_owned.Clear();
			s_messages.Clear();
		}

		/// <summary>Purchases bought and not consumed.</summary>
		public static int OwnedCount { get { return s_owned.Count; } }

		/// <summary>The player's loop, each frame: the store's answers reach their GameObject.</summary>
		public static void SendMessages()
		{
			while (s_messages.Count > 0)
			{
				string message = s_messages.Dequeue();
				GameObject go = s_object != null ? GameObject.Find(s_object) : null;
				if (go != null) go.SendMessage(s_method, message, SendMessageOptions.DontRequireReceiver);
			}
		}

		static void Send(string message)
		{
			s_messages.Enqueue(message);
		}

		static Purchase Find(object o)
		{
			Purchase p = o as Purchase;
			return p ?? s_owned.Find(x => x.json == o as string);
		}

		internal static object Call(string method, object[] args)
		{
			switch (method)
			{
				case "setPurchaseEndCallToUnityMethod": s_object = (string)args[0]; s_method = (string)args[1]; return null;
				case "initPurchaseSystem": Send("WaitEnd:"); return null;
				case "exitSystem": s_messages.Clear(); return null;
				case "onPurchase":
					if (s_paid == null)
					{
						Send("PurchaseCancel:");
						return null;
					}
					s_paid.productId = (string)args[0];
					s_paid.payload = (string)args[1];
					s_owned.Add(s_paid);
					Send("purchaseData:" + s_paid.json);
					Send("signature:" + s_paid.signature);
					Send("PurchaseSuccess:");
					s_paid = null;
					return null;
				case "onConsume": s_owned.Remove(Find(args[0])); Send("WaitEnd:"); return null;
				case "isPurchaseDataEmpty": return s_owned.Count == 0;
				case "getPurchaseData": return s_owned.Count > 0 ? s_owned[0] : null;
				case "getPurchaseJSON": return Find(args[0])?.json;
				case "getPurchaseSignature": return Find(args[0])?.signature;
				case "getPurchasePrice": return Find(args[0])?.productId;
				case "getPurchaseDeveloperPayload":
				case "getPurchaseDeveloperPayloadToString": return Find(args[0])?.payload;
			}
			return null;
		}
	}
}
