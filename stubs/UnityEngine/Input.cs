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
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index)
		{
			throw new ArgumentOutOfRangeException("index", "Index out of bounds.");
		}

		/// <summary>
		/// Only button 0 exists here, so buttons 1 and 2 always answer false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && (held || frameDown); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && frameDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && frameUp; }

		/// <summary>
		/// A pressed key counts for one frame only because there is no key release, while Unity's
		/// GetKey stays true as long as the key is down.
		/// </summary>
		public static bool GetKey(KeyCode key) { return frameKeys.Contains(key) || (key == KeyCode.Mouse0 && GetMouseButton(0)); }
		public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key) || (key == KeyCode.Mouse0 && frameDown); }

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
