using UnityEngine;

public class KcalParticle : MonoBehaviour {

	public Vector3 position;

	// Use this for initialization
	void Start () {
		// Layer "UI" at order 10 draws over lower orders there.
		renderer.sortingLayerName = "UI";
		renderer.sortingOrder = 10;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
