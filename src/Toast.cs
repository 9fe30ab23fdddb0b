/*
 * Shows a message panel that fades in over FadeInOutTime, stays DisplayTime seconds, fades out and
 * then destroys its own GameObject. Initialize reads Message and resets the panel to transparent,
 * so Message must be set before Start runs or Initialize must be called again. Update advances
 * steps 0 to 3 using Time.smoothDeltaTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
	public float	DisplayTime = 3.0f;
	public float	FadeInOutTime = 0.5f;
	public string	Message = string.Empty;

	struct LocalWork
	{
		public int step;
		public float wait_time;
		public float fade_time;
		public bool b_faded;
		public bool b_ended;
		public int fontsize;
		public SpriteRenderer sr_color;
		public Text text_color;
	};

	LocalWork work;

	void Awake()
	{
		// Set in Awake so that Initialize, which runs from Start, applies it to the text.
		work.fontsize = 24;
	}

	// Use this for initialization
	void Start ()
	{
		Initialize ();
	}

	public void Initialize()
	{
		work.fade_time = 0;
		work.b_faded = false;
		work.b_ended = false;

		work.sr_color = transform.Find ("Panel").GetComponent<SpriteRenderer> ();
		work.text_color = transform.Find ("Canvas/Text").GetComponent<Text> ();
		work.text_color.fontSize = work.fontsize;
		work.text_color.text = Message;
		SystemControl.SetWorldFont (work.text_color);

		// Alpha 0 keeps the toast invisible until the first fade frame.
		work.sr_color.color = new Color( 1f, 1f, 1f, 0f );
		work.text_color.color = new Color( 1f, 1f, 1f, 0f );

		work.step = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float delta = Time.smoothDeltaTime;
		switch (work.step) {
		case 0:
			{
				work.fade_time += delta;
				// Example: with a 0.5 s fade and 0.1 s frames, alpha rises by 0.2 per frame and
				// reaches 1 on the fifth frame.
				float alpha = work.fade_time / FadeInOutTime;
				if (alpha >= 1f) {
					alpha = 1f;
					work.wait_time = DisplayTime;
					work.fade_time = FadeInOutTime;
					work.step++;
				}
				// 透明度
				work.sr_color.color = new Color (1f, 1f, 1f, alpha);
				work.text_color.color = new Color (0f, 0f, 0f, alpha);
			}
			break;
		case 1:
			{
				work.wait_time -= delta;
				if (work.wait_time <= 0) {
					work.wait_time = 0;
					work.fade_time = FadeInOutTime;
					work.step++;
				}
			}
			break;
		case 2:
			{
				work.fade_time -= delta;
				float alpha = work.fade_time / FadeInOutTime;
				// The strict < lets an exact zero draw one more fully transparent frame before
				// ending.
				if (alpha < 0f) {
					alpha = 0f;
					work.wait_time = 0;
					work.fade_time = 0;
					work.step++;
					work.b_ended = true;
				}
				// 透明度
				work.sr_color.color = new Color (1f, 1f, 1f, alpha);
				work.text_color.color = new Color (0f, 0f, 0f, alpha);
			}
			break;
		case 3:
			{
				// b_ended was set one frame earlier, then the object removes itself.
				DestroyImmediate (this.gameObject);
			}
			break;
		}
	}
}
