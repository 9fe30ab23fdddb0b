/*
 * Puts both aura children on the DeadSpike sorting layer at order 1 once at start; nothing happens
 * per frame.
 */
using UnityEngine;

public class GonSan : MonoBehaviour {
	private GameObject obj01;
	private GameObject obj02;

	private GameObject parent;
	

	void Start () {
		obj01=transform.FindChild("Aura01").gameObject;
		obj02=transform.FindChild("Aura02").gameObject;

		obj01.renderer.sortingLayerName = "DeadSpike";
		obj01.renderer.sortingOrder = 1;
		obj02.renderer.sortingLayerName = "DeadSpike";
		obj02.renderer.sortingOrder = 1;
	}

	void Update () {
	}
}
