using UnityEngine;

/// <summary>
/// The game's own scene changer. ChangeScene fades to black over the fade time, loads the scene and
/// fades back in. The fade counts frames at 60 FPS, so a change started while Time.timeScale is 0
/// still completes. IsChanging answers true while no change is under way (the scenes run their
/// Update only then), and false from ChangeScene until the new scene is in.
/// </summary>
public class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	public enum STEP {
		IDLE,
		FADEOUT,
		LOAD,
		FADEIN,
	}

	public struct SceneWork {
		public STEP step;
		public string next_scene;
		public float fade_time;
		public float time;
		public bool changing;
	}
	public SceneWork work;

	const float FRAME_TIME = 1.0f / 60.0f;
	const int FADE_ORDER = 32767;

	SpriteRenderer fade;

	public void Awake() {
		DontDestroyOnLoad(gameObject);

		// Full-screen black sprite drawn over everything.
		GameObject obj = new GameObject("Fade");
		obj.transform.parent = transform;
		fade = obj.AddComponent<SpriteRenderer>();
		Texture2D tex = new Texture2D(1, 1);
		fade.sprite = Sprite.Create(tex, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 1.0f);
		fade.sortingOrder = FADE_ORDER;
		fade.color = new Color(0, 0, 0, 0);
		fade.enabled = false;

		work.step = STEP.IDLE;
		work.changing = false;
	}

	public void ChangeScene(string name, float fadeTime) {
		// Callers may ask again every frame until the scene is in; the change under way stands.
		if (work.changing) return;

		work.next_scene = name;
		work.fade_time = fadeTime;
		// A fade-in still running goes back out from where it is.
		work.time = fade.color.a * fadeTime;
		work.changing = true;
		work.step = STEP.FADEOUT;
	}

	public bool IsChanging() {
		return !work.changing;
	}

	void Update() {
		switch (work.step) {
		case STEP.FADEOUT:
			work.time += FRAME_TIME;
			if (SetFade(GetRate())) {
				// The pool is kept across scenes: the instances the old scene still uses go back
				// with it, while the screen is black.
				SingletonMonoBehaviour<PrefabManager>.Instance.Clear();
				// Carried out by the engine at the end of this frame.
				Application.LoadLevel(work.next_scene);
				work.step = STEP.LOAD;
			}
			break;
		case STEP.LOAD:
			// The first frame after the load: the new scene is in.
			work.changing = false;
			work.time = 0;
			work.step = STEP.FADEIN;
			break;
		case STEP.FADEIN:
			work.time += FRAME_TIME;
			if (SetFade(1.0f - GetRate())) {
				fade.enabled = false;
				work.step = STEP.IDLE;
			}
			break;
		default:
			break;
		}
	}

	float GetRate() {
		if (work.fade_time <= 0) return 1.0f;
		return Mathf.Clamp01(work.time / work.fade_time);
	}

	// Puts the black sprite over the camera view at the given alpha; answers whether this step ends.
	bool SetFade(float alpha) {
		Camera cam = Camera.main;
		if (cam != null) {
			float height = cam.orthographicSize * 2.0f;
			fade.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, cam.transform.position.z + 1.0f);
			fade.transform.localScale = new Vector3(height * SubRoutine.ASPECT, height, 1.0f);
		}
		fade.color = new Color(0, 0, 0, alpha);
		fade.enabled = true;
		return GetRate() >= 1.0f;
	}
}
