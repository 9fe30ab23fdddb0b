// Part of the Unity engine stand-in (not the engine): mouse, keys and touches, fed by the Host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		static Vector3 mouse;
		static bool held;
		static bool pendingDown;
		static bool pendingUp;
		static bool frameDown;
		static bool frameUp;
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static bool touchSupported { get { return false; } }
		public static bool mousePresent { get { return true; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static string inputString { get { return ""; } }
		public static bool anyKey { get { return held || frameKeys.Count > 0; } }
		public static bool anyKeyDown { get { return frameDown || frameKeys.Count > 0; } }

		public static Touch GetTouch(int index)
		{
			throw new ArgumentOutOfRangeException("index", "Index out of bounds.");
		}

		public static bool GetMouseButton(int button) { return button == 0 && (held || frameDown); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && frameDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && frameUp; }

		public static bool GetKey(KeyCode key) { return frameKeys.Contains(key) || (key == KeyCode.Mouse0 && GetMouseButton(0)); }
		public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key) || (key == KeyCode.Mouse0 && frameDown); }
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Mouse0 && frameUp; }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }

		static KeyCode KeyFromName(string name)
		{
			KeyCode key;
			string n = (name ?? "").Replace(" ", "");
			return Enum.TryParse(n, true, out key) ? key : KeyCode.None;
		}

		// ---- fed by the Host ----

		internal static void MouseDown(Vector2 screen)
		{
			mouse = new Vector3(screen.x, screen.y, 0f);
			held = true;
			pendingDown = true;
		}

		internal static void MouseMove(Vector2 screen) { mouse = new Vector3(screen.x, screen.y, 0f); }

		internal static void MouseUp(Vector2 screen)
		{
			mouse = new Vector3(screen.x, screen.y, 0f);
			held = false;
			pendingUp = true;
		}

		internal static void PressKey(KeyCode key) { pendingKeys.Add(key); }

		internal static void BeginFrame()
		{
			frameDown = pendingDown;
			frameUp = pendingUp;
			pendingDown = false;
			pendingUp = false;
			frameKeys.Clear();
			frameKeys.UnionWith(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void EndFrame()
		{
			frameDown = false;
			frameUp = false;
			frameKeys.Clear();
		}

		internal static void Reset()
		{
			mouse = Vector3.zero;
			held = pendingDown = pendingUp = frameDown = frameUp = false;
			pendingKeys.Clear();
			frameKeys.Clear();
			multiTouchEnabled = true;
		}
	}
}
