// Part of the Unity engine stand-in (not the engine): the base of every engine object; a destroyed one compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId;

		string objectName = "";
		int instanceId = ++nextInstanceId;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

		internal Object CopyAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = ++nextInstanceId;
			return copy;
		}

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static implicit operator bool(Object exists) { return Alive(exists); }

		public static bool operator ==(Object x, Object y)
		{
			bool xAlive = Alive(x);
			bool yAlive = Alive(y);
			if (!xAlive || !yAlive) return xAlive == yAlive;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return instanceId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- copies ----

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, null); }

		// ---- destruction ----

		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		/// <summary>
		/// A child object's root is marked kept here, where Unity only logs a warning for objects
		/// that are not roots.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		// ---- search ----

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.SceneObjectsOfType(type)) return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Engine.SceneObjectsOfType(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
	}
}
