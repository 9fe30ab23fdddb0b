using UnityEngine;

/// <summary>
/// Fixed scenery piece of stage 01 (Stg01_02a). It stays where the prefab puts it; Initialize only
/// switches it on.
/// </summary>
public class Stage01Item2a : MonoBehaviour {

	public void Initialize() {
		enabled = true;
		SingletonMonoBehaviour<PrefabManager>.Instance.EnableComponent(this.gameObject, true);
	}
}
