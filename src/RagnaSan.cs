using UnityEngine;

/// <summary>
/// The companion on the object named Ragna, in select and in play. Initialize puts it back to
/// walking; GameOverInitialize plays its reaction to the lost round, beside
/// DeadSpikeSan.GameOverInitialize.
/// </summary>
public class RagnaSan : MonoBehaviour {

	public enum STATE {
		STANDBY = 0,		//スタンバイ
		WALK,				//歩き
		STATE_FINISH,		//ゲームオーバー
		STATE_MAX
	};

	public struct RagnaWork {
		public STATE state;
		public int gameover_type;
	}
	public RagnaWork work;

	Animator anim;

	public void Awake() {
		anim = GetComponent<Animator>();
		work.state = STATE.STANDBY;
	}

	public void Initialize() {
		work.state = STATE.WALK;
		work.gameover_type = 0;
		SubRoutine.PlayAnimation(anim, "RG_Move", 1.0f);
	}

	public void GameOverInitialize(int type) {
		work.state = STATE.STATE_FINISH;
		work.gameover_type = type;
		SubRoutine.PlayAnimation(anim, "RG_Down", 1.0f);
	}
}
