/*
 * Runs a code-entry screen as a step machine driven from Update. Touching the input frame opens
 * the on-screen keyboard, the typed text is copied into the Password label once the keyboard
 * closes, and OK checks the text through Judgement. A matching code that was not yet used sets an
 * unlock bit in saved data and shows a success line, then the screen ends after two seconds. A
 * used or wrong code shows a failure line for two seconds and then returns to input. The owner
 * polls IsEnded, which Back, Escape, OK with empty text, or the end of the success message sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class CodeMenu : MonoBehaviour
{
	/***********************************************/
	//      構造体
	/***********************************************/
	public struct LocalWork
	{
        public TouchScreenKeyboard	keyboard;
		public string	output_text;
		public	bool	 bEnded;
		/// <summary>
		/// step selects the Update handler: 0 is input, 1–2 are the keyboard, 3–4 are the success
		/// message, and 5–6 are the failure message.
		/// </summary>
		public	int		step;
        /// <summary>
        /// time is the millisecond stamp that both message timers measure from.
        /// </summary>
        public  int     time;
        /// <summary>
        /// judge keeps Judgement's result so FalseWriteText can pick its message: 0 means newly
        /// unlocked, 1 means already unlocked, and -1 means no match.
        /// </summary>
        public int judge;
	}
	
	private	LocalWork	work;

	// Use this for initialization
	void Awake ()
	{
        work.output_text = string.Empty;
        GameObject text = transform.Find("Canvas/Password").GetComponent<Text>().gameObject;
        text.GetComponent<Text>().text = string.Empty;
        work.bEnded = false;
		work.step = 0;
        ChangeInputForm(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (work.bEnded) { return; }

        switch (work.step)
        {
            case 0: UpdateMain(); break;
            case 1: WaitKeyboard(); break;
            case 2: GetInput(); break;
            case 3: WriteText(); break;
            case 4: WriteWaitTimer(); break;
            case 5: FalseWriteText(); break;
            case 6: FalseWriteTimer(); break;
        }
    }

    private void ChangeInputForm(bool sw)
    {
        GameObject obj;
        // rsw is the inverse of sw, so the Result text is visible exactly when the input widgets
        // are hidden.
        bool  rsw = sw ? false : true;

        obj = transform.Find("Canvas/CodeInput").gameObject;
        obj.GetComponent<Text>().enabled = sw;
   
        obj = transform.Find("Canvas/Password").gameObject;
        obj.GetComponent<Text>().enabled = sw;

        obj = transform.Find("Canvas/Result").gameObject;
        obj.GetComponent<Text>().enabled = rsw;
        // Result is cleared when input comes back, so the old message does not stay behind.
        if (!rsw) { obj.GetComponent<Text>().text = string.Empty; }

        obj = transform.Find("Input/ShopFrame_code").gameObject;
        obj.GetComponent<SpriteRenderer>().enabled = sw;
        // The frame's collider is switched along with its sprite, so the hidden frame cannot be
        // touched.
        obj.GetComponent<BoxCollider2D>().enabled = sw;
    }

    private void UpdateMain()
    {
        GameObject  gameObj;
        if (SystemControl.touch.GetTouchObject(out gameObj))
        {   // タッチしたら
            if (gameObj == null) { return; }

            if (gameObj.name == "Back") { work.bEnded = true; }

            if (gameObj.name == "ShopFrame_code") // 入力
            {
                // The keyboard opens prefilled with the current text, so a second edit continues
                // from the first.
                work.keyboard = TouchScreenKeyboard.Open(work.output_text, TouchScreenKeyboardType.EmailAddress, false, false, false, false, work.output_text);
                work.step = 1;
            }
            if (gameObj.name == "OK")   // ok
            {
                if (work.output_text == string.Empty) { work.bEnded = true; }
                else {
                    work.judge = Judgement();
                    if (work.judge == 0)
                    {
                        SystemControl.sound.PlaySE("lankA");
                        work.step = 3;
                    }
                    else
                    {
                        SystemControl.sound.PlaySE("lankC");
                        work.step = 5;
                    }
                }
            }
        }
        // Escape is checked on every input frame, whether or not a touch was reported.
        if (Input.GetKeyDown(KeyCode.Escape)) { work.bEnded = true; }   // 戻る
    }

    private void WaitKeyboard()
    {   // 入力終了を待つ
        // done only moves to step 2; the text is read after the keyboard also reports it is no
        // longer active.
        if (work.keyboard.done) { work.step = 2; }
    }

    private void GetInput()
    {   // 入力取得
        if (!work.keyboard.active)
        {
            // After the keyboard closes, the immersive-mode call is made before control returns to
            // input.
            SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
            GameObject t = transform.Find("Canvas/Password").gameObject;
            t.GetComponent<Text>().text = work.output_text = work.keyboard.text;
            work.step = 0;
        }
    }

    private void WriteText()
    {   // テキスト変更
        ChangeInputForm(false);
        GameObject text = transform.Find("Canvas/Result").gameObject;
        text.GetComponent<Text>().text = SystemControl.sys.common_text[0];
        work.time = SubRoutine.CurrentTimeMillis();
        work.step = 4;
    }

    void WriteWaitTimer()
    {   // 2秒表示
        // The success path ends the screen after 2000 ms without restoring the input form.
        if (SubRoutine.CurrentTimeMillis() - work.time >= 2000) { work.bEnded = true; }
    }

    private void FalseWriteText()
    {   // テキスト変更
        ChangeInputForm(false);
        // A judge of -1 (no match) selects common_text[1]; the already-unlocked result selects
        // common_text[2].
        int  n = work.judge == -1 ? 1 : 2;
        GameObject text = transform.Find("Canvas/Result").gameObject;
        text.GetComponent<Text>().text = SystemControl.sys.common_text[n];
        work.time = SubRoutine.CurrentTimeMillis();
        work.step = 6;
    }

    void FalseWriteTimer()
    {
        if (SubRoutine.CurrentTimeMillis() - work.time >= 2000)
        {
            ChangeInputForm(true);
            // After the failure message, the input form is restored and the previously typed text
            // is kept.
            work.step = 0;
        }
    }

    // 正解かどうか
    public int Judgement()
    {
        // Only an exact match with the fixed code counts; any other text returns -1.
        if (work.output_text == "bousyokudssan")
        {
            GameData gamedata = SystemControl.backup.gamedata;
            // Bit 4096 of song_unlock[6] records the unlock. If it is already set, the method
            // returns 1 without changing or saving anything.
            if ((gamedata.song_unlock[6] & 4096) == 4096) { return 1; }     // 解禁済み

            gamedata.song_unlock[6] |= 4096;
            // On a new unlock, the three score entries at index 6 are zeroed and the backup is
            // saved before 0 is returned.
            gamedata.score[6][0] = gamedata.score[6][1] = gamedata.score[6][2] = 0;
            SystemControl.backup.Save();
            return 0;
        }
        return -1;
    }

    /***********************************************/
    //      外部提供
    /***********************************************/
    public bool IsEnded() { return work.bEnded; }
}
