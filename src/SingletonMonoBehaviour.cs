using UnityEngine;

/// <summary>
/// A MonoBehaviour with one shared instance. Instance answers the T already in the scene, or makes a
/// new object holding T that is kept across scene loads. A destroyed instance compares equal to null,
/// so it is looked up again.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null) {
					GameObject obj = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(obj);
					instance = obj.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
