using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pool of the prefabs listed in SystemControl.prefab_fileno. GetGameObject hands out a released
/// instance or a new one, active and under the object tagged ReuseBox (the pool's own object carries
/// that tag), where HitCheck looks for the live items and markers. ReleaseGameObject and Clear take
/// instances back, inactive and switched off.
/// </summary>
public class PrefabManager : SingletonMonoBehaviour<PrefabManager>
{
	public struct PoolObject {
		public string path;
		public GameObject obj;
		public bool used;		// 貸し出し中
	}

	public struct PoolWork {
		public Dictionary<string, GameObject> prefabs;		// 読み込んだプレハブ
		public List<PoolObject> objects;			// 作ったインスタンス全て
	}
	public PoolWork work;

	public void Awake() {
		DontDestroyOnLoad(gameObject);
		gameObject.tag = "ReuseBox";
		work.prefabs = new Dictionary<string, GameObject>();
		work.objects = new List<PoolObject>();
	}

	public void Initialize() {
		for (int i = 0; i < SystemControl.prefab_fileno.Length; i++) {
			LoadPrefab(SystemControl.prefab_fileno[i]);
		}
	}

	// A prefab that is not there loads null; it is tried again when it is asked for.
	GameObject LoadPrefab(string path) {
		GameObject prefab;
		if (!work.prefabs.TryGetValue(path, out prefab) || prefab == null) {
			prefab = (GameObject)Resources.Load(path);
			work.prefabs[path] = prefab;
		}
		return prefab;
	}

	public GameObject GetGameObject(string path) {
		// Instances destroyed with their scene compare equal to null and are dropped.
		work.objects.RemoveAll(p => p.obj == null);

		GameObject obj = null;
		int i;
		for (i = 0; i < work.objects.Count; i++) {
			if (!work.objects[i].used && work.objects[i].path == path) break;
		}
		if (i < work.objects.Count) {
			obj = work.objects[i].obj;
			work.objects.RemoveAt(i);
		} else {
			GameObject prefab = LoadPrefab(path);
			if (prefab == null) {
				Debug.LogError("PrefabManager: no prefab " + path);
				return null;
			}
			obj = (GameObject)Instantiate(prefab);
		}

		GameObject box = GameObject.FindGameObjectWithTag("ReuseBox");
		obj.transform.parent = (box != null) ? box.transform : transform;
		obj.SetActive(true);

		PoolObject po = new PoolObject();
		po.path = path;
		po.obj = obj;
		po.used = true;
		work.objects.Add(po);
		return obj;
	}

	public void ReleaseGameObject(GameObject obj) {
		for (int i = 0; i < work.objects.Count; i++) {
			PoolObject po = work.objects[i];
			if (!po.used || !ReferenceEquals(po.obj, obj)) continue;
			po.used = false;
			work.objects[i] = po;
			EnableComponent(obj, false);
			obj.SetActive(false);
			return;
		}
	}

	public void EnableComponent(GameObject obj, bool sw) {
		foreach (Behaviour b in obj.GetComponentsInChildren<Behaviour>(true)) b.enabled = sw;
		foreach (Renderer r in obj.GetComponentsInChildren<Renderer>(true)) r.enabled = sw;
		foreach (Collider2D c in obj.GetComponentsInChildren<Collider2D>(true)) c.enabled = sw;
	}

	public void Clear() {
		work.objects.RemoveAll(p => p.obj == null);
		for (int i = 0; i < work.objects.Count; i++) {
			if (work.objects[i].used) ReleaseGameObject(work.objects[i].obj);
		}
	}
}
