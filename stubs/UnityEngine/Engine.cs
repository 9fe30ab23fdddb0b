// Part of the Unity engine stand-in (not the engine): the object world, messages, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	internal static class Engine
	{
		/// <summary>
		/// Wait paces every frame at this fixed 60 per second, so Application.targetFrameRate does
		/// not change the pace, unlike Unity, which honours it.
		/// </summary>
		const double FrameSeconds = 1.0 / 60.0;

		// Scene objects and components in creation order; templates are kept out of both.
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<GameObject> templates = new List<GameObject>();

		internal static GameObject constructingOwner;
		static int templateDepth;
		static int batchDepth;
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();

		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static string pendingLevel;

		internal static bool inFrame;
		static bool inEndOfFrame;
		internal static readonly List<string> log = new List<string>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		static readonly Stopwatch pace = Stopwatch.StartNew();
		static double nextFrameAt;

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly object[] noArgs = new object[0];

		internal static bool BuildingTemplate { get { return templateDepth > 0; } }

		// ---- registration ----

		internal static void RegisterObject(GameObject go)
		{
			if (go.isTemplate) templates.Add(go);
			else objects.Add(go);
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: " + (type == null ? "null" : type.Name) + " is not a component type");
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(type) && go.transformComponent != null)
			{
				if (type == typeof(RectTransform)) return UseRectTransform(go);
				return go.transformComponent;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type t = req.m_Type0;
				if (t != null && (typeof(Transform).IsAssignableFrom(t) || go.GetComponent(t) == null)) CreateComponent(go, t);
			}

			GameObject previous = constructingOwner;
			constructingOwner = go;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			finally
			{
				constructingOwner = previous;
			}
			c.owner = go;
			if (c is Transform) go.transformComponent = (Transform)c;
			go.components.Add(c);
			if (go.isTemplate) return c;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && go.activeInHierarchy) Awaken(mb);
			return c;
		}

		// UI objects carry a RectTransform in place of the plain Transform.
		internal static RectTransform UseRectTransform(GameObject go)
		{
			Transform old = go.transformComponent;
			RectTransform rt = old as RectTransform;
			if (rt != null) return rt;
			GameObject previous = constructingOwner;
			constructingOwner = go;
			rt = new RectTransform();
			constructingOwner = previous;
			rt.owner = go;
			rt.CopyLocal(old);
			rt.parentTransform = old.parentTransform;
			if (old.parentTransform != null)
				old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
			foreach (Transform child in old.children)
			{
				child.parentTransform = rt;
				rt.children.Add(child);
			}
			old.children.Clear();
			old.parentTransform = null;
			go.components[go.components.IndexOf(old)] = rt;
			int i = components.IndexOf(old);
			if (i >= 0) components[i] = rt;
			go.transformComponent = rt;
			old.destroyed = true;
			return rt;
		}

		// ---- batches: Awake waits until every object of a scene build or a copy exists ----

		internal static void BeginBatch() { batchDepth++; }

		internal static void EndBatch()
		{
			if (--batchDepth > 0) return;
			while (pendingAwake.Count > 0)
			{
				MonoBehaviour[] list = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (MonoBehaviour mb in list)
					if (Object.Alive(mb) && !mb.awoken && mb.gameObject.activeInHierarchy) RunAwake(mb);
			}
		}

		internal static void BeginTemplate() { templateDepth++; }
		internal static void EndTemplate() { templateDepth--; }

		static void Awaken(MonoBehaviour mb)
		{
			if (batchDepth > 0) pendingAwake.Add(mb);
			else RunAwake(mb);
		}

		static void RunAwake(MonoBehaviour mb)
		{
			mb.awoken = true;
			// No OnEnable follows Awake here, unlike Unity, which sends OnEnable to an enabled
			// behaviour right after its Awake.
			Send(mb, "Awake");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeFlag == value) return;
			if (go.isTemplate)
			{
				go.activeFlag = value;
				return;
			}
			// Deactivation only stops the coroutines of the behaviours that were active, unlike
			// Unity, which also sends them OnDisable.
			if (!value)
			{
				List<GameObject> wereActive = go.activeInHierarchy ? Subtree(go, false) : new List<GameObject>();
				go.activeFlag = false;
				foreach (GameObject o in wereActive)
				{
					foreach (Component c in o.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null) KillCoroutines(mb);
					}
				}
				return;
			}
			go.activeFlag = true;
			if (!go.activeInHierarchy) return;
			BeginBatch();
			try
			{
				foreach (GameObject o in Subtree(go, false))
				{
					foreach (Component c in o.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.awoken) pendingAwake.Add(mb);
					}
				}
			}
			finally
			{
				EndBatch();
			}
		}

		// ---- queries ----

		// The object and its descendants, depth first; inactive ones (and what is under them) only when asked.
		internal static List<GameObject> Subtree(GameObject root, bool includeInactive)
		{
			List<GameObject> list = new List<GameObject>();
			if (includeInactive || root.activeInHierarchy) AddSubtree(root.transformComponent, includeInactive, list);
			return list;
		}

		static void AddSubtree(Transform t, bool includeInactive, List<GameObject> list)
		{
			if (!includeInactive && !t.gameObject.activeFlag) return;
			list.Add(t.gameObject);
			foreach (Transform child in t.children) AddSubtree(child, includeInactive, list);
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (Object.Alive(go) && go.activeInHierarchy) yield return go;
		}

		internal static IEnumerable<Component> ActiveComponents()
		{
			foreach (Component c in components.ToArray())
				if (Object.Alive(c) && c.gameObject.activeInHierarchy) yield return c;
		}

		internal static IEnumerable<Object> SceneObjectsOfType(Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object))
				foreach (GameObject go in ActiveObjects()) yield return go;
			if (type == typeof(GameObject)) yield break;
			foreach (Component c in ActiveComponents())
				if (type.IsInstanceOfType(c)) yield return c;
		}

		// A name, or a path "A/B" whose last part is the object and earlier parts its ancestors; "/A" starts at a root.
		internal static GameObject FindByPath(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path.StartsWith("/");
			string[] parts = (rooted ? path.Substring(1) : path).Split('/');
			foreach (GameObject go in ActiveObjects())
			{
				Transform t = go.transformComponent;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i])
				{
					t = t.parentTransform;
					i--;
				}
				if (i < 0 && (!rooted || t == null)) return go;
			}
			return null;
		}

		// ---- messages ----

		// Public or private, declared on the type or inherited; at most one parameter. Cached per type.
		internal static MethodInfo FindMessage(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!messageCache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo>();
				messageCache[type] = byName;
			}
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
					{
						found = m;
						if (m.GetParameters().Length == 0) break;
					}
				}
			}
			byName[name] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour mb, string message)
		{
			return Invoke(mb, message, null, false);
		}

		internal static bool SendWithValue(MonoBehaviour mb, string message, object value)
		{
			return Invoke(mb, message, value, true);
		}

		static bool Invoke(MonoBehaviour mb, string message, object value, bool hasValue)
		{
			MethodInfo m = FindMessage(mb.GetType(), message);
			if (m == null) return false;
			int count = m.GetParameters().Length;
			object[] args = count == 0 ? noArgs : new object[] { hasValue ? value : DefaultOf(m.GetParameters()[0].ParameterType) };
			try
			{
				object result = m.Invoke(mb, args);
				IEnumerator routine = result as IEnumerator;
				// Any message whose method returns an IEnumerator starts a coroutine, Awake and
				// Update included, whereas Unity allows this only for Start and some event
				// messages.
				if (routine != null && Object.Alive(mb)) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
			}
			return true;
		}

		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		// An engine line: kept in Host.Log and printed.
		internal static void Log(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		// An exception in a message or coroutine is logged, and the frame goes on.
		internal static void LogException(Exception e)
		{
			log.Add(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e.ToString());
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!Object.Alive(owner) || owner.gameObject.isTemplate || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			if (c.finished) return;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more || c.finished)
			{
				Finish(c);
				return;
			}
			object y = c.routine.Current;
			c.readyFrame = Time.frameCount + 1;
			// Any other yielded value, a Coroutine or AsyncOperation included, resumes on the next
			// frame, whereas Unity waits for a nested coroutine or operation to finish.
			if (y is WaitForSeconds)
			{
				c.wait = Coroutine.Wait.Seconds;
				c.wakeTime = Time.timeExact + ((WaitForSeconds)y).seconds;
			}
			else if (y is WaitForEndOfFrame)
			{
				c.wait = Coroutine.Wait.EndOfFrame;
				c.readyFrame = inFrame && !inEndOfFrame ? Time.frameCount : Time.frameCount + 1;
			}
			else c.wait = Coroutine.Wait.NextFrame;
		}

		static void Finish(Coroutine c)
		{
			c.finished = true;
			coroutines.Remove(c);
		}

		static void KillCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!ReferenceEquals(c.owner, owner)) continue;
				c.finished = true;
				coroutines.Remove(c);
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.finished) continue;
				if (!Object.Alive(c.owner) || !c.owner.gameObject.activeInHierarchy)
				{
					c.finished = true;
					coroutines.Remove(c);
					continue;
				}
				if (Time.frameCount < c.readyFrame) continue;
				bool ready;
				switch (c.wait)
				{
					case Coroutine.Wait.EndOfFrame: ready = endOfFrame; break;
					case Coroutine.Wait.Seconds: ready = !endOfFrame && Time.timeExact >= c.wakeTime; break;
					default: ready = !endOfFrame; break;
				}
				if (ready) Advance(c);
			}
		}

		// ---- destruction ----

		internal static void DestroyNow(Object obj)
		{
			// Destruction here sends no OnDisable or OnDestroy, unlike Unity, which sends both to
			// the behaviours it destroys.
			if (!Object.Alive(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if (c is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
				return;
			}
			if (c != null)
			{
				DestroyComponent(c);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> all = Subtree(go, true);
			Transform t = go.transformComponent;
			if (t.parentTransform != null) t.parentTransform.children.Remove(t);
			t.parentTransform = null;
			foreach (GameObject o in all)
			{
				foreach (Component c in o.components)
				{
					if (c is MonoBehaviour) KillCoroutines((MonoBehaviour)c);
					c.destroyed = true;
				}
				o.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
			templates.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		/// <summary>
		/// A component that another component's RequireComponent needs is removed all the same,
		/// whereas Unity refuses and logs an error.
		/// </summary>
		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) KillCoroutines(mb);
			c.gameObject.components.Remove(c);
			components.Remove(c);
			c.destroyed = true;
		}

		// ---- scenes ----

		internal static void LoadLevel(string name)
		{
			if (inFrame) pendingLevel = name;
			else DoLoadLevel(name);
		}

		static void DoLoadLevel(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (Object.Alive(go) && go.transformComponent.parentTransform == null && !go.kept) DestroyGameObject(go);
			Application.loadedLevelNameValue = name;
			Log("LoadLevel " + name);
			Action build;
			// An unregistered name has already destroyed the old scene and changed loadedLevelName
			// by this point, whereas Unity logs an error and keeps the current scene.
			if (!scenes.TryGetValue(name, out build)) return;
			BeginBatch();
			try
			{
				build();
			}
			catch (Exception e)
			{
				LogException(e);
			}
			finally
			{
				EndBatch();
			}
		}

		// ---- frames ----

		internal static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) RunFrame();
		}

		static void Wait()
		{
			double now = pace.Elapsed.TotalSeconds;
			if (nextFrameAt < now - FrameSeconds) nextFrameAt = now;
			while ((now = pace.Elapsed.TotalSeconds) < nextFrameAt)
			{
				int ms = (int)((nextFrameAt - now) * 1000.0);
				Thread.Sleep(ms > 1 ? ms - 1 : 0);
			}
			nextFrameAt += FrameSeconds;
		}

		internal static void RunFrame()
		{
			Wait();
			inFrame = true;
			inEndOfFrame = false;
			Time.Advance();
			Input.BeginFrame();
			try
			{
				// No FixedUpdate or physics step runs in the frame, unlike Unity, which runs them
				// before Update.
				RunStarts();
				foreach (MonoBehaviour mb in Behaviours())
					if (Runs(mb) && mb.started) Send(mb, "Update");
				RunCoroutines(false);
				foreach (Component c in ActiveComponents())
					if (c is Animator && ((Animator)c).enabled) ((Animator)c).Advance();
				RunStarts();
				foreach (MonoBehaviour mb in Behaviours())
					if (Runs(mb) && mb.started) Send(mb, "LateUpdate");
				// OnGUI is sent once a frame, unlike Unity, which calls it once per GUI event, at
				// least for layout and repaint.
				foreach (MonoBehaviour mb in Behaviours())
					if (Runs(mb) && mb.started) Send(mb, "OnGUI");
				inEndOfFrame = true;
				RunCoroutines(true);
				Application.WritePendingScreenshot();
			}
			finally
			{
				inFrame = false;
				inEndOfFrame = false;
				Input.EndFrame();
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				DoLoadLevel(level);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in components)
				if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return Object.Alive(mb) && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static void RunStarts()
		{
			for (int i = 0; i < components.Count; i++)
			{
				MonoBehaviour mb = components[i] as MonoBehaviour;
				if (mb == null || mb.started || !Runs(mb)) continue;
				mb.started = true;
				Send(mb, "Start");
			}
		}

		internal static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Object.Alive(mb) && mb.awoken && mb.gameObject.activeInHierarchy) SendWithValue(mb, "OnApplicationPause", paused);
		}

		// ---- templates ----

		internal static GameObject BuildTemplate(string name, Action<GameObject> build)
		{
			BeginTemplate();
			try
			{
				GameObject root = new GameObject(name);
				build(root);
				return root;
			}
			finally
			{
				EndTemplate();
			}
		}

		// ---- reset ----

		internal static void Reset()
		{
			foreach (GameObject go in objects) MarkDestroyed(go);
			foreach (GameObject go in templates) MarkDestroyed(go);
			objects.Clear();
			templates.Clear();
			components.Clear();
			pendingAwake.Clear();
			batchDepth = 0;
			templateDepth = 0;
			foreach (Coroutine c in coroutines) c.finished = true;
			coroutines.Clear();
			pendingLevel = null;
			inFrame = false;
			inEndOfFrame = false;
			log.Clear();
			nextFrameAt = pace.Elapsed.TotalSeconds;
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
		}
	}
}
