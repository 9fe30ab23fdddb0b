// Part of the Unity engine stand-in (not the engine): the running app, its scenes, storage and screenshots.
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public sealed class Application
	{
		internal const string AppId = "com.example.game";

		internal static string loadedLevelNameValue = "";
		static string pendingScreenshot;

		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get { return loadedLevelNameValue; } }
		/// <summary>
		/// Always NotReachable, unlike Unity, which reports the device's real connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(Host.PersistentRoot, "Android", "data", AppId, "files");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void Quit()
		{
			Host.quitRequested = true;
			Engine.Log("Quit");
		}

		/// <summary>
		/// Only logs the address, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }

		// The picture is written at the end of the frame, as the renderer would.
		public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 0); }

		/// <summary>
		/// Writes a blank image and ignores superSize, unlike Unity, which saves the rendered
		/// frame.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			pendingScreenshot = filename;
			if (!Engine.inFrame) WritePendingScreenshot();
		}

		internal static void WritePendingScreenshot()
		{
			if (pendingScreenshot == null) return;
			string path = Path.Combine(persistentDataPath, pendingScreenshot);
			pendingScreenshot = null;
			File.WriteAllBytes(path, BlankPng.Make(Screen.width, Screen.height));
		}

		internal static void Reset()
		{
			loadedLevelNameValue = "";
			pendingScreenshot = null;
			targetFrameRate = -1;
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable = 0
	}
}
