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

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isLoadingLevel { get { return false; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get { return loadedLevelNameValue; } }
		public static string unityVersion { get { return "4.6.0f1"; } }
		public static string version { get { return "1.0"; } }
		public static string bundleIdentifier { get { return AppId; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(Host.PersistentRoot, "Android", "data", AppId, "files");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string temporaryCachePath
		{
			get
			{
				string path = Path.Combine(Host.PersistentRoot, "Android", "data", AppId, "cache");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string dataPath { get { return System.AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets"); } }

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void Quit()
		{
			Host.quitRequested = true;
			Engine.Log("Quit");
		}

		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }

		// The picture is written at the end of the frame, as the renderer would.
		public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 0); }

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
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		PS3 = 9,
		XBOX360 = 10,
		Android = 11,
		LinuxPlayer = 13,
		WebGLPlayer = 17,
		MetroPlayerX86 = 18,
		WP8Player = 20
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Japanese = 22,
		Korean = 23,
		Spanish = 34,
		Unknown = 42
	}
}
