// Stand-in for the Android native plug-in's SA_Singleton: the plug-in's managers are components made when first asked for.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	// Made on first use on an object kept across scenes; made again once that object is destroyed.
	public static T instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}
}
