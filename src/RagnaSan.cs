using UnityEngine;

/// <summary>
/// The companion on the object named Ragna, in select and in play. Initialize puts it back to
/// walking; GameOverInitialize plays its reaction to the lost round, beside
/// DeadSpikeSan.GameOverInitialize.
/// </summary>
public class RagnaSan : MonoBehaviour {

	Animator anim;

	public void Awake() {
		anim = GetComponent<Animator>();
	}

	public void Initialize() {
		SubRoutine.PlayAnimation(anim, "RG_Move", 1.0f);
	}

	public void GameOverInitialize(int type) {
		SubRoutine.PlayAnimation(anim, "RG_Down", 1.0f);
	}
}
