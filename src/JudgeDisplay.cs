/*
 * Shows one rating sprite per judgement, counts judgements by kind and turns the counts into a
 * rank. StartJudgeAnimation plays the rating animation, updates the counters and shows the
 * matching sprite. During the final overdrive stage it also shows a multiplier on a spawned
 * ODMultiply. Update returns the animator to RatingUI_none 30 frames later, and GetFeeling reads
 * the counts at the end.
 */
using UnityEngine;

public class JudgeDisplay : MonoBehaviour {

	public struct JudgementCounter {
		public int total;
		public int perfect;
		public int great;
		public int good;
		public int bad;
		public int miss;
	};
	public JudgementCounter score;

	/// <summary>
	/// Indexed by rating, from 0 for Miss to 4 for Perfect, the same order as score_bonus.
	/// </summary>
	private SpriteRenderer[] render = new SpriteRenderer[5];
	private int timer;

	private Animator anim = null;

	string[] score_bonus = new string[5]{"OD_EAT_MISS","OD_EAT_BAD","OD_EAT_GOOD","OD_EAT_GREAT","OD_EAT_PERFECT"};

	GameObject odmulti;


	// Use this for initialization
	void Awake () {
		render[0] = transform.FindChild("Miss").GetComponent<SpriteRenderer>();
		render[1] = transform.FindChild("Bad").GetComponent<SpriteRenderer>();
		render[2] = transform.FindChild("Good").GetComponent<SpriteRenderer>();
		render[3] = transform.FindChild("Graet").GetComponent<SpriteRenderer>();
		render[4] = transform.FindChild("Perfect").GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		anim.Play("RatingUI_none");

		// The multiplier display is a separate instantiated object held by this component and kept
		// hidden until a bonus applies.
		GameObject prefab = (GameObject)Resources.Load("Prefabs/ODMultiply");
		odmulti = (GameObject)GameObject.Instantiate(prefab);
		Displayed(false);
		odmulti.GetComponent<ODMultiply>().Displayed(false);
		timer = 0;
	}

	public void Displayed(bool sw) {
		for (int i=0;i<5;i++){
			render[i].enabled = sw;
		}
	}

	public void Reset() {
		score.total = score.perfect = score.great = score.good = score.bad = score.miss = 0;
	}

	public void StartJudgeAnimation(int rating) {
		if (rating == (int)SubRoutine.JudgeType.MISS)
		{
			SubRoutine.PlayAnimation(anim,"RatingUI_rat1",1.0f);
			score.miss++;
		}
		else if (rating == (int)SubRoutine.JudgeType.BAD)
		{
			SubRoutine.PlayAnimation(anim,"RatingUI_rat2",1.0f);
			score.bad++;
		}
		else if (rating == (int)SubRoutine.JudgeType.GOOD)
		{
			SubRoutine.PlayAnimation(anim,"RatingUI_rat3",1.0f);
			score.good++;
		}
		else if (rating == (int)SubRoutine.JudgeType.GREAT)
		{
			SubRoutine.PlayAnimation(anim,"RatingUI_rat4",1.0f);
			score.great++;
		}
		else if (rating == (int)SubRoutine.JudgeType.PERFECT)
		{
			SubRoutine.PlayAnimation(anim,"RatingUI_rat5",1.0f);
			score.perfect++;
		}
		score.total++;
		Displayed(false);
		// rating indexes render and score_bonus directly, so it must lie in 0 to 4; total is
		// counted even when no branch above matched.
		render[rating].enabled = true;
		timer = 30;

		//OD中なら倍率カウンタ反映
		if (MainGame.od_script.IsOverDrive() == 2 ) {

			int mul = SystemControl.backup.setting.getInteger(score_bonus[rating]);
			// Multipliers below 2 are not shown.
			if (mul >= 2) {
				ODMultiply odm = odmulti.GetComponent<ODMultiply>();
				odm.Initialize(mul);
			}
		}
	}


	
	// Update is called once per frame
	void Update () {
		if (timer == 0) return;
		if (--timer <= 0) {
			timer = 0;
			anim.Play("RatingUI_none");
		}
	}

	void EndAnimation() {
		Displayed(false);
	}

	public int GetFeeling(int total) {

		// Share of non-miss judgements as a whole percent, using integer division, so total must
		// be nonzero. Example: total 200 with 180 judged and 18 misses gives 162*100/200 = 81,
		// which is then compared with the S, A, B and C thresholds to return 0 to 4.
		int percent = (score.total - score.miss) * 100 / total;

		if (percent >= SystemControl.backup.setting.getInteger("FEEL_RANK_S")) {
			return 0;
		}
		if (percent >= SystemControl.backup.setting.getInteger("FEEL_RANK_A")) {
			return 1;
		}
		if (percent >= SystemControl.backup.setting.getInteger("FEEL_RANK_B")) {
			return 2;
		}
		if (percent >= SystemControl.backup.setting.getInteger("FEEL_RANK_C")) {
			return 3;
		}
		return 4;
	}
}
