/*
 * Runs the title list menu. Its main step routes touches to Back, Tutorial, Credit, Gallery, Code
 * and the sign-in mark. Credit, Gallery and Code share one pattern. Phase 0 hides the banner and
 * this menu's renderers, colliders and texts, and spawns the sub-screen prefab into credit_object.
 * Phase 1 polls that sub-screen's IsEnded, then destroys it, restores the menu and banner,
 * refreshes the sign-in mark, and returns to step 0, phase 0. Tutorial starts a scene change and
 * parks at step 4, which Update matches to no case. The owning title screen polls IsEnded, which
 * Back or Escape sets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TitleMenu : MonoBehaviour
{
	/***********************************************/
	//      構造体
	/***********************************************/
	public struct LocalWork
	{
		public bool	bEnded;
		/// <summary>
		/// step selects the screen (0 main, 1 credit, 2 gallery, 3 code), and phase is the sub-step
		/// within the sub-screens.
		/// </summary>
		public int step;
		public int phase;
		public GameObject list_object;
		public GameObject credit_object;
	}
	
	/***********************************************/
	//      変数
	/***********************************************/
	public LocalWork	work;
	private	bool		chksw;					// チェック用（フェイク） 特に意味はない
	
	// Use this for initialization
	void Awake ()
	{
		work.bEnded = false;
		work.step = 0;
		work.phase = 0;
		work.list_object = this.gameObject;
        ChangeSignInMark();
	}

    public void ChangeSignInMark()
    {
        // Exactly one of the in and out marks is shown and touchable, matching the current sign-in
        // state.
        bool sw = SystemControl.achievement.IsSignIn();
        chksw = chksw ? false : true;
        GameObject obj = GameObject.Find("Gplus/in");
        obj.GetComponent<SpriteRenderer>().enabled = sw;
        obj.GetComponent<BoxCollider2D>().enabled = sw;
        obj = GameObject.Find("Gplus/out");
        obj.GetComponent<SpriteRenderer>().enabled = (sw) ? false : true;
        obj.GetComponent<BoxCollider2D>().enabled = (sw) ? false : true;
    }

	// Update is called once per frame
	void Update ()
	{
		if( work.bEnded ) return;
		
		switch (work.step)
		{
        case 0: UpdateMain();     break;
        case 1: UpdateCredit();   break;
        case 2: UpdateGallery();  break;
        case 3: UpdateCode();     break;
        }
    }

    private void UpdateMain()
    {
        GameObject gameObject;
        if (SystemControl.touch.GetTouchObject(out gameObject))
        {   // タッチしたら
            if(gameObject == null) return;

            if(gameObject.name == "Back")       { work.bEnded   = true; return; }
            // Tutorial clears the tutorial flag, records Title as the return scene, stops the
            // music, hides the banner, and starts the scene change. Step 4 then stops all further
            // input here.
            if(gameObject.name == "Tutorial")   { SystemControl.work.gw.tutorial_sw = false; SystemControl.work.gw.BackScene = "Title"; SystemControl.sound.PlaySE("go"); SystemControl.sound.StopBGM(); Advertise(false); SingletonMonoBehaviour<SceneManager>.Instance.ChangeScene("Tutorial", 0.5f); work.step = 4; return; }
            if(gameObject.name == "Credit")     { SystemControl.sound.PlaySE("go"); work.step = 1; return; }
            if(gameObject.name == "Gallery")    { SystemControl.sound.PlaySE("go"); work.step = 2; return; }
            if(gameObject.name == "Code")       { SystemControl.sound.PlaySE("go"); work.step = 3; return; }
            // Sign-in and sign-out run as a coroutine because they complete over later frames.
            if(gameObject.name == "out" || gameObject.name == "in") { SystemControl.sound.PlaySE("go"); StartCoroutine(this.LogInOut()); return; }
        }
        if(Input.GetKeyDown(KeyCode.Escape)){ work.bEnded = true; }
    }

    /// <summary>
    /// Sign-in waits until IsSignIn turns true or the connection reports its result before updating
    /// the mark.
    /// </summary>
    private IEnumerator LogInOut()
    {
        if(SystemControl.achievement.IsSignIn())
        {
            SystemControl.achievement.SignOut();
            // After sign-out, the mark is refreshed only after one end of frame.
            yield return new WaitForEndOfFrame();
        }
        else
        {
            SystemControl.achievement.SignIn();
            // The loop also exits when the connection attempt ends, so a failed sign-in still
            // refreshes the mark to signed out.
            while(!SystemControl.achievement.IsSignIn() && !SystemControl.achievement.IsConnectEnded)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        ChangeSignInMark();
    }

    private void UpdateCredit()
    {
        switch(work.phase)
        {
            case 0:
                Advertise(false);
                GameObject obj = (GameObject)Resources.Load("Prefabs/UI/Credit");
                work.credit_object = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
                work.phase = 1;
                Displayed(false);
                // Achievement 13 is unlocked each time the credits open.
                SystemControl.achievement.UnlockAchievement(13);
                break;
            case 1:
                CreditMenu script = work.credit_object.GetComponent<CreditMenu>();
                if(script.IsEnded())
                {
                    SystemControl.sound.PlaySE("back");
                    // The sub-screen is destroyed before the menu's own parts are switched back
                    // on.
                    DestroyImmediate(work.credit_object);
                    Displayed(true);
                    Advertise(true);
                    ChangeSignInMark();
                    work.step = 0;
                    work.phase = 0;
                }
                break;
        }
    }

    private void UpdateGallery()
    {
        switch(work.phase)
        {
            case 0:
                Advertise(false);
                GameObject obj = (GameObject)Resources.Load("Prefabs/UI/Gallery");
                // credit_object also holds the gallery and code screens, since only one sub-screen
                // exists at a time.
                work.credit_object = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
                work.phase = 1;
                Displayed(false);
                break;
            case 1:
                GalleryMenu script = work.credit_object.GetComponent<GalleryMenu>();
                if(script.IsEnded())
                {
                    SystemControl.sound.PlaySE("back");
                    DestroyImmediate(work.credit_object);
                    Displayed(true);
                    Advertise(true);
                    ChangeSignInMark();
                    work.step = 0;
                    work.phase = 0;
                }
                break;
        }
    }

    private void UpdateCode()
    {
        switch(work.phase)
        {
            case 0:
                Advertise(false);
                GameObject obj = (GameObject)Resources.Load("Prefabs/UI/CodeInput");
                work.credit_object = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
                work.phase = 1;
                Displayed(false);
                break;
            case 1:
                CodeMenu script = work.credit_object.GetComponent<CodeMenu>();
                if(script.IsEnded())
                {
                    SystemControl.sound.PlaySE("back");
                    DestroyImmediate(work.credit_object);
                    Displayed(true);
                    Advertise(true);
                    ChangeSignInMark();
                    work.step = 0;
                    work.phase = 0;
                }
                break;
        }
    }

    private void Displayed(bool sw)
    {
        // Disabling colliders as well as renderers keeps the hidden menu from receiving touches
        // behind the sub-screen.
        SpriteRenderer[] a = this.GetComponentsInChildren<SpriteRenderer>();
        BoxCollider2D[] b  = this.GetComponentsInChildren<BoxCollider2D>();
        Text[]          c  = this.GetComponentsInChildren<Text>();
        for(int i=0 ; i<a.Length ; ++i) { a[i].enabled = sw; }
        for(int i=0 ; i<b.Length ; ++i) { b[i].enabled = sw; }
        for(int i=0 ; i<c.Length ; ++i) { c[i].enabled = sw; }
    }

    private void Advertise(bool sw)
    {
        GameObject banner = GameObject.FindGameObjectWithTag("Banner");
        // When no object is tagged Banner, the ad toggle is skipped.
        if(banner == null) { return; }
        NendAdBanner script = banner.GetComponent<NendAdBanner>();
        if(sw == false) { script.Hide(); }
        else            { script.Show(); }
    }

	/***********************************************/
	//      外部提供
	/***********************************************/
	public bool IsEnded(){ return work.bEnded; }
}
