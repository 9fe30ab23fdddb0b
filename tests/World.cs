using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests' side of the engine stand-in's host: the boot object, object paths, taps and keys.
/// The engine is one shared world, so every test starts with Boot.
/// </summary>
static class World
{
	public static GameObject SystemObject;

	public static void Boot(int language = 4)
	{
		Host.Reset();
		Host.PersistentRoot = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		SystemObject = global::Boot.CreateSystemObject();
		if (language >= 0)
		{
			SystemObject.GetComponent<BackupControl>().gamedata.song_unlock[BackupControl.LANGUAGE] = language;
		}
		Step();
		if (language >= 0) Until(() => SystemControl.sys.IsEnd());
	}

	// The save as the next start reads it.
	public static GameData Saved()
	{
		GameObject reader = new GameObject("Reader");
		GameData saved = reader.AddComponent<BackupControl>().gamedata;
		UnityEngine.Object.DestroyImmediate(reader);
		return saved;
	}

	// The id that Resources/Datas/<file> gives to key (an achievement or a leaderboard).
	public static string Id(string file, string key)
	{
		return Array.Find(SubRoutine.GetTextResource("Datas/" + file), l => l.StartsWith(key + ",")).Split(',')[1].Replace("\"", "");
	}

	public static GameObject Obj(string path, params Type[] components)
	{
		return Obj(null, path, components);
	}

	public static GameObject Obj(GameObject parent, string path, params Type[] components)
	{
		GameObject go = parent;
		foreach (string name in path.Split('/'))
		{
			Transform child;
			if (go == null)
			{
				GameObject root = GameObject.Find("/" + name);
				child = root == null ? null : root.transform;
			}
			else child = go.transform.Find(name);
			if (child == null)
			{
				GameObject made = new GameObject(name);
				if (go != null) made.transform.parent = go.transform;
				child = made.transform;
			}
			go = child.gameObject;
		}
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	// A touchable sprite (a SpriteRenderer and a BoxCollider2D) at its own place (x, y) in the camera view.
	public static GameObject Button(GameObject parent, string path, float x, float y)
	{
		GameObject go = Obj(parent, path, typeof(SpriteRenderer), typeof(BoxCollider2D));
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	public static GameObject Camera()
	{
		GameObject cam = Obj("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.GetComponent<Camera>().orthographicSize = 5;
		return cam;
	}

	public static void Step(int n = 1)
	{
		Host.Step(n);
	}

	public static bool Until(Func<bool> done, int maxFrames = 600)
	{
		return Host.StepUntil(done, maxFrames);
	}

	public static void Tap(GameObject go)
	{
		Vector3 p = UnityEngine.Camera.main.WorldToScreenPoint(go.transform.position);
		Host.MouseDown(new Vector2(p.x, p.y));
		Step();
		Host.MouseUp(new Vector2(p.x, p.y));
		Step();
	}

	public static void Tap(string findPath)
	{
		GameObject go = GameObject.Find(findPath);
		Assert.True(go != null, findPath + " is not in the scene");
		Tap(go);
	}

	public static void Key(KeyCode key)
	{
		Host.PressKey(key);
		Step();
	}

	public static void Load(string scene)
	{
		SceneManager.Instance.ChangeScene(scene, 0);
		Assert.True(Until(() => Application.loadedLevelName == scene && SceneManager.Instance.IsChanging()), scene + " did not load");
	}
}
