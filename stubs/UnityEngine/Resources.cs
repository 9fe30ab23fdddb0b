// Part of the Unity engine stand-in (not the engine): text files from Resources/, host-registered prefabs, blank art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".bytes", ".xml", ".json", ".csv" };
		// A sprite sheet listing: one sprite name a line.
		const string SheetExtension = ".sheet";

		static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
		static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
		static readonly Dictionary<string, Sprite[]> sheets = new Dictionary<string, Sprite[]>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void RegisterPrefab(string path, Action<GameObject> build)
		{
			prefabs[path] = build;
			templates.Remove(path);
		}

		internal static void Reset()
		{
			templates.Clear();
			placeholders.Clear();
			sheets.Clear();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject prefab = Prefab(path);
				if (prefab != null) return prefab;
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = TextFile(path);
				// Each call reads the file again and gives a new TextAsset, where Unity answers
				// the same loaded asset on repeated loads.
				if (file != null) return new TextAsset(LastPart(path), File.ReadAllBytes(file));
			}
			// These three types always give a blank placeholder, even when no such asset exists,
			// where Unity gives null for a missing path.
			if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Texture2D))
				return Placeholder(path, type);
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] all = LoadAll(path, typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			List<Object> list = new List<Object>();
			if (type == typeof(Sprite))
			{
				list.AddRange(Sheet(path));
				return list.ToArray();
			}
			if (type == typeof(AudioClip) || type == typeof(Texture2D))
			{
				list.Add(Placeholder(path, type));
				return list.ToArray();
			}
			Object single = Load(path, type);
			if (single != null) list.Add(single);
			if (type.IsAssignableFrom(typeof(GameObject)))
				foreach (string p in new List<string>(prefabs.Keys))
					if (p.StartsWith(path.TrimEnd('/') + "/")) list.Add(Prefab(p));
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string dir = Path.Combine(Root, path);
				if (Directory.Exists(dir))
				{
					foreach (string file in Directory.GetFiles(dir))
						if (Array.IndexOf(textExtensions, Path.GetExtension(file)) >= 0)
							list.Add(new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file)));
				}
			}
			return list.ToArray();
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		/// <summary>
		/// The asset is loaded at once and the request is done immediately, where Unity finishes
		/// loading over later frames.
		/// </summary>
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(Load(path, type)); }

		/// <summary>
		/// Nothing is freed here, and the operation is done at once.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.isDone = true;
			return op;
		}

		// ---- helpers ----

		static string LastPart(string path)
		{
			string p = path.TrimEnd('/');
			int slash = p.LastIndexOf('/');
			return slash < 0 ? p : p.Substring(slash + 1);
		}

		static string TextFile(string path)
		{
			foreach (string ext in textExtensions)
			{
				string file = Path.Combine(Root, path + ext);
				if (File.Exists(file)) return file;
			}
			return null;
		}

		static GameObject Prefab(string path)
		{
			GameObject template;
			if (templates.TryGetValue(path, out template) && template != null) return template;
			Action<GameObject> build;
			if (!prefabs.TryGetValue(path, out build)) return null;
			template = Engine.BuildTemplate(LastPart(path), build);
			templates[path] = template;
			return template;
		}

		static Object Placeholder(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object asset;
			if (placeholders.TryGetValue(key, out asset)) return asset;
			string name = LastPart(path);
			if (type == typeof(AudioClip)) asset = new AudioClip(name, AudioClip.PlaceholderSeconds);
			else if (type == typeof(Sprite)) asset = new Sprite(name);
			else asset = new Texture2D(name);
			placeholders[key] = asset;
			return asset;
		}

		// A listed sheet gives one blank sprite per listed name; any other path gives one placeholder.
		static Sprite[] Sheet(string path)
		{
			Sprite[] sprites;
			if (sheets.TryGetValue(path, out sprites)) return sprites;
			string file = Path.Combine(Root, path + SheetExtension);
			if (File.Exists(file))
			{
				List<Sprite> list = new List<Sprite>();
				foreach (string line in File.ReadAllLines(file))
				{
					string n = line.Trim();
					if (n.Length > 0 && !n.StartsWith("#")) list.Add(new Sprite(n));
				}
				sprites = list.ToArray();
			}
			else sprites = new Sprite[] { (Sprite)Placeholder(path, typeof(Sprite)) };
			sheets[path] = sprites;
			return sprites;
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		readonly Object loaded;

		internal ResourceRequest(Object asset)
		{
			loaded = asset;
			isDone = true;
		}

		public Object asset { get { return loaded; } }
	}
}
