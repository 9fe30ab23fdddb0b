// Part of the Unity engine stand-in (not the engine): Instantiate's copy of an object hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	// Copies a hierarchy: engine components copy their own state; scripts get their serialized fields
	// (public or [SerializeField], not [NonSerialized]), and references into the copied hierarchy point into the copy.
	internal sealed class Cloner
	{
		const int MaxDepth = 7;
		static readonly Assembly engineAssembly = typeof(Object).Assembly;

		readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
		readonly List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			if (go == null && original is Component) go = ((Component)original).gameObject;
			if (go == null)
			{
				Object asset = original is Material ? new Material((Material)original) : original.CopyAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}

			Cloner cloner = new Cloner();
			GameObject copy;
			Engine.BeginBatch();
			try
			{
				copy = cloner.CopyHierarchy(go.transformComponent, null);
				copy.name = go.name + "(Clone)";
				copy.transformComponent.position = position ?? go.transformComponent.position;
				copy.transformComponent.rotation = rotation ?? go.transformComponent.rotation;
				cloner.CopyComponents();
			}
			finally
			{
				Engine.EndBatch();
			}
			return original is GameObject ? copy : cloner.Map(original);
		}

		internal Object Map(Object o)
		{
			if (ReferenceEquals(o, null)) return null;
			Object copy;
			return map.TryGetValue(o, out copy) ? copy : o;
		}

		GameObject CopyHierarchy(Transform source, Transform parent)
		{
			GameObject from = source.gameObject;
			GameObject to = new GameObject(from.name);
			to.tag = from.tag;
			to.layer = from.layer;
			to.activeFlag = from.activeFlag;
			map[from] = to;
			if (source is RectTransform) Engine.UseRectTransform(to);
			map[source] = to.transformComponent;
			to.transformComponent.CopyLocal(source);
			if (parent != null)
			{
				to.transformComponent.parentTransform = parent;
				parent.children.Add(to.transformComponent);
			}
			foreach (Component c in from.components.ToArray())
			{
				if (c is Transform) continue;
				Component made = Unmapped(to, c.GetType()) ?? Engine.CreateComponent(to, c.GetType());
				map[c] = made;
				pairs.Add(new KeyValuePair<Component, Component>(c, made));
			}
			foreach (Transform child in source.children.ToArray()) CopyHierarchy(child, to.transformComponent);
			return to;
		}

		// A component that RequireComponent already added to the copy.
		Component Unmapped(GameObject go, Type type)
		{
			foreach (Component c in go.components)
				if (c.GetType() == type && !map.ContainsValue(c)) return c;
			return null;
		}

		void CopyComponents()
		{
			foreach (KeyValuePair<Component, Component> p in pairs)
			{
				p.Key.CopyStateTo(p.Value, this);
				for (Type t = p.Key.GetType(); t != null && t.Assembly != engineAssembly; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (IsSerialized(f)) f.SetValue(p.Value, CopyValue(f.GetValue(p.Key), 0));
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return IsSerializable(f.FieldType);
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && t.Assembly == engineAssembly) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsAbstract || t.IsInterface || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		object CopyValue(object value, int depth)
		{
			// A null field is copied as null here, whereas Unity's serializer turns a null string,
			// array, list or serializable class into an empty value or a new instance.
			if (value == null) return null;
			Type t = value.GetType();
			if (value is Object) return Map((Object)value);
			if (t.IsPrimitive || t.IsEnum || value is string) return value;
			if (t.IsValueType && t.Assembly == engineAssembly) return value;
			if (depth >= MaxDepth) return null;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(CopyValue(item, depth + 1));
				return list;
			}
			object made = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
			{
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) f.SetValue(made, CopyValue(f.GetValue(value), depth + 1));
			}
			return made;
		}
	}
}
