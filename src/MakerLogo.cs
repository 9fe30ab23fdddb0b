/*
 * Logo scene script: Awake tries an achievement sign-in and applies the saved BGM and SE volumes,
 * and EndAnimation switches to the Title scene with a 0.1 s fade.
 */
using UnityEngine;

public class MakerLogo : MonoBehaviour {

	void Awake () {
        if (SystemControl.achievement.SignIn() == false)
        {
        }
        SystemControl.sound.SetVolume(SystemControl.backup.gamedata.bgm_volume, SystemControl.backup.gamedata.se_volume);
	}
	
    void EndAnimation()
    {
        // 切り替えるシーン名 / Fadeアニメーション時間
        SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene("Title", 0.1f);

    }
}
