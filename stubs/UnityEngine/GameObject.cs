// Part of the Unity engine stand-in (not the engine): a scene object holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformComponent;
		internal readonly bool isTemplate;
		internal bool kept;
		internal bool activeFlag = true;
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isTemplate = Engine.BuildingTemplate;
			Engine.RegisterObject(this);
			Engine.CreateComponent(this, typeof(Transform));
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformComponent; t != null; t = t.parentTransform)
					if (!t.gameObject.activeFlag) return false;
				return true;
			}
		}

		public void SetActive(bool value) { Engine.SetActive(this, value); }

		public bool CompareTag(string tag) { return tagName == tag; }

		// ---- components ----

		public Component AddComponent(Type componentType) { return Engine.CreateComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)Engine.CreateComponent(this, typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			foreach (GameObject go in Engine.Subtree(this, false))
			{
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.Subtree(this, includeInactive))
				list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}

		// ---- shortcuts of the old API ----

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// ---- search ----

		public static GameObject Find(string name) { return Engine.FindByPath(name); }

		/// <summary>
		/// Any tag string is simply compared, so a tag that is not defined gives null here, where
		/// Unity throws a UnityException.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.ActiveObjects())
				if (go.tagName == tag) return go;
			return null;
		}

		/// <summary>
		/// An undefined tag gives an empty array here, where Unity throws a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.ActiveObjects())
				if (go.tagName == tag) list.Add(go);
			return list.ToArray();
		}
	}
}
