// Part of the Unity engine stand-in (not the engine): the host API that the start program and the tests drive it with.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		static string persistentRoot;
		internal static bool quitRequested;

		// Destroys every object (kept ones too) without messages and clears coroutines, input, keyboard and log.
		// Registrations of scenes, prefabs and clips stay.
		public static void Reset()
		{
			Engine.Reset();
			Resources.Reset();
			Input.Reset();
			TouchScreenKeyboard.Reset();
			Time.Reset();
			Application.Reset();
			quitRequested = false;
		}

		// Application.persistentDataPath is PersistentRoot/Android/data/<app id>/files.
		public static string PersistentRoot
		{
			get
			{
				if (persistentRoot == null) persistentRoot = Path.Combine(AppContext.BaseDirectory, "storage");
				return persistentRoot;
			}
			set { persistentRoot = value; }
		}

		// Application.LoadLevel(name) runs build(); the objects it creates belong to the scene.
		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		// Resources.Load(path) answers a template root named after the path's last part, filled by build(root).
		public static void RegisterPrefab(string path, Action<GameObject> build) { Resources.RegisterPrefab(path, build); }

		// An animation clip: a state played or a trigger set under this name on any Animator sends eventMethod to that
		// object's behaviours after seconds of game time at the animator's speed.
		public static void RegisterClip(string name, float seconds, string eventMethod)
		{
			Animator.clips[name] = new Animator.Clip { seconds = seconds, eventMethod = eventMethod };
		}

		// Runs frames, 60 per second of real time.
		public static void Step(int frames = 1) { Engine.Step(frames); }

		// Steps until done() holds (checked after each frame), at most maxFrames frames; answers done().
		public static bool StepUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				Engine.RunFrame();
				if (done()) return true;
			}
			return done();
		}

		public static bool QuitRequested { get { return quitRequested; } }

		// Mouse button 0; a press or release is seen by the next frame only, the held state lasts until MouseUp.
		public static void MouseDown(Vector2 screen) { Input.MouseDown(screen); }
		public static void MouseMove(Vector2 screen) { Input.MouseMove(screen); }
		public static void MouseUp(Vector2 screen) { Input.MouseUp(screen); }

		// GetKeyDown and GetKey answer true during the next frame.
		public static void PressKey(KeyCode key) { Input.PressKey(key); }

		// The open TouchScreenKeyboard gets the text, then is done and no longer active.
		public static void Type(string text) { TouchScreenKeyboard.HostType(text); }

		// OnApplicationPause(true) / (false) to every behaviour on active objects.
		public static void Suspend() { Engine.Pause(true); }
		public static void ResumeApp() { Engine.Pause(false); }

		// Every Debug.Log/LogError line and engine log line.
		public static List<string> Log { get { return Engine.log; } }
	}
}
