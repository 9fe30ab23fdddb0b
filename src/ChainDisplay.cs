/*
 * Shows the current combo as digit sprites under this object, hides it when the combo is below 2
 * or after a 30-frame timeout, tracks the best combo and unlocks achievements at fixed counts.
 * Start caches the ten digit sprites. SetChain then rewrites the digit renderers and plays level
 * animations, with the level chosen by GetChainLevel from saved thresholds. UpdateChain must be
 * called each frame for the timeout to expire.
 */
using UnityEngine;

public class ChainDisplay : MonoBehaviour {
	private int chain_val;
	private int chain_time;
	public int max_chain;
	Sprite[] num_sprites = new Sprite[10];

	// Use this for initialization
	public void Start () {
		chain_val=chain_time=0;
		max_chain = 0;
		//スプライトリソース検索
		Sprite[] sps = Resources.LoadAll<Sprite>("Texture/item");
		// Slot i of num_sprites gets the sprite named TextNum followed by i, so a digit value
		// indexes it directly.
		for (int i=0;i<10;i++){
			string tmp = string.Format("TextNum{0}", i);
			int j;
			for (j=0;j<sps.Length;j++){
				if (sps[j].name == tmp) {
					break;
				}
			}
			num_sprites[i] = sps[j];
		}
	}

	public void UpdateChain ()
	{
		//強制表示解除時間待ち
		if (chain_time == 0) return;
		// chain_time counts frames; the display is hidden once when it reaches zero, and later
		// calls return early.
		if (--chain_time <= 0){
			//強制解除
			Displayed(false);
		}
	}

	public void Clear() {
		chain_val=chain_time=max_chain=0;
		Displayed(false);
	}

	public void Displayed(bool sw) {
		//無条件解除
		if (chain_val < 2) sw = false;
		// Below a combo of 2 every renderer is switched off, whatever sw says.
		SpriteRenderer[] rens = GetComponentsInChildren<SpriteRenderer>();
		for (int i=0;i<rens.Length;i++){
			rens[i].enabled = sw;
		}
	}

	public void SetChain(int chain) {
		SpriteRenderer[] rens = GetComponentsInChildren<SpriteRenderer>();
		Animator[] anims = GetComponentsInChildren<Animator>();
		chain_val = chain;
		//数は非表示
		if (chain < 2) {
			Displayed(false);
			return;
		}
		//表示
		Displayed(true);
		int pos;
		//設定を優先する
		int level = GetChainLevel();
		//文言上書き
		string anim_name = string.Format("Anim_Level{0}",level);

		int combo_index=-1;
		string tmp;
		//消去
		for (int i=0;i<rens.Length;i++) {
			if (rens[i].name == "Chain") combo_index = i;
			if (rens[i].name != "ChainName"){
				rens[i].sprite = null;
			}
		}
		//連鎖文字列長
		int length = chain.ToString().Length;
		int digit=1;
		// digit starts at the place value of the leading digit; for 123, length is 3 and digit is
		// 100.
		for (int i=0;i<length-1;i++) digit*=10;
		//出力
		for (int i=0;i<length;i++) {
			// Peels digits from the left: 123 writes 1 to ChainValue100 and leaves 23, then writes
			// 2 to ChainValue10, then 3 to ChainValue1.
			pos = chain/digit;
			tmp = string.Format("ChainValue{0}",digit);
			int j;

			for (j=0;j<rens.Length;j++){
				if (rens[j].name == tmp) break;
			}
			if (j == rens.Length) continue;
			rens[j].sprite = num_sprites[pos];
			chain -= pos * digit;
			digit /= 10;
		}
		//設定時間
		chain_time = 30;

		//表示したChainに設定した文言上書きを行う
		for (int i=0;i<rens.Length;i++){
			if (rens[i].enabled == false) continue;
			for (int j=0;j<anims.Length;j++){
				//スキップ
				if (combo_index == j) continue;
				if (anims[j].name == rens[i].name) SubRoutine.PlayAnimation(anims[j], anim_name, 1.0f);
			}
		}

		//全体チェイン用
		SubRoutine.PlayAnimation(GetComponent<Animator>(), "Anim_Scaling", 1.0f);
		// max_chain keeps the best combo until Clear or Start zeroes it; achievements fire only on
		// the exact counts 10, 50, 100 and 200.
		if (max_chain < chain_val) max_chain = chain_val;
		//達成処理 
		if (chain_val == 10) {
			//10COMBO
			SystemControl.achievement.UnlockAchievementInGame(3);
		}
		if (chain_val == 50) {
			//50COMBO
			SystemControl.achievement.UnlockAchievementInGame(4);
		}
		if (chain_val == 100) {
			//100COMBO
			SystemControl.achievement.UnlockAchievementInGame(5);
		}
		if (chain_val == 200) {
			//200COMBO
			SystemControl.achievement.UnlockAchievementInGame(6);
		}
	}

	// コンボ表示レベルを返す
	public int GetChainLevel() {

		int level=3;

		// Thresholds are checked from the third down, so the lowest one met wins; with 10, 30 and
		// 50 for levels one to three, a combo of 25 gives level 1 and a combo of 60 gives level 3.
		if (chain_val <= SystemControl.backup.setting.getInteger("OD_CHLV3"))
		{
			level = 2;
		}
		if (chain_val <= SystemControl.backup.setting.getInteger("OD_CHLV2"))
		{
			level = 1;
		}
		if (chain_val <= SystemControl.backup.setting.getInteger("OD_CHLV1"))
		{
			level = 0;
		}
		return level; 
	}
}
