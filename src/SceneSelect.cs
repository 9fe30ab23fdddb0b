/*
 * Signs in to the achievement service, then switches at once to Start_Scene with no fade time.
 */
using UnityEngine;

public class SceneSelect : MonoBehaviour
{
	public string Start_Scene = "MakerLogo";
	void Start()
	{
        SystemControl.achievement.SignIn();
		SceneManager.Instance.ChangeScene(Start_Scene , 0f );
	}
}
