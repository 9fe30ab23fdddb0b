/// <summary>
/// A modal menu for restoring purchases that pauses the game on wake and runs a step machine in
/// Update driven by work.step. Step 0 waits for input: Cancel or Escape resumes and ends, and any
/// other touched object opens an info page. OK hides the prompt and spawns a result window, shows a
/// waiting message, then restores flags from the Android store inventory. The menu then waits for
/// OK on that window. Owners poll IsEnded to learn when either path has finished.
/// </summary>
public class RestoreMenu : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// State for the step machine: step selects the Update case, yesno records OK versus Cancel,
    /// end is what IsEnded reports, and the object fields hold the prompt window, the spawned
    /// result window and its OK button.
    /// </summary>
    public struct LocalWork
    {
        public int phase;

        public int step;

        public bool yesno;

        public bool end;

        /// <summary>
        /// The value modulo 3 sets how many dots follow the waiting message in step 3; it is reset
        /// to 0 when the result window is created.
        /// </summary>
        public int time;

        public UnityEngine.GameObject window;

        public UnityEngine.GameObject result;

        public UnityEngine.GameObject main;

        public UnityEngine.GameObject okbutton;

        /// <summary>
        /// Font sizes read from the prompt and result texts; fontsize2 is reapplied to the result
        /// text before each SetWorldFont call.
        /// </summary>
        public int fontsize;

        public int fontsize2;
    }

    public RestoreMenu.LocalWork work;

    // Methods

    public RestoreMenu()
    {
    }

    public void Awake()
    {
        work.step = 0;
        work.end = false;
        work.yesno = false;
        // The game stays paused while the menu is open; both exit paths, Cancel in step 2 and OK
        // in step 5, call Resume.
        SystemControl.sys.Pause();
        work.window = base.transform.FindChild("Window").gameObject;
        UnityEngine.UI.Text codeText = work.window.transform.Find("CodeResult/Text").GetComponent<UnityEngine.UI.Text>();
        work.fontsize = codeText.fontSize;
        SystemControl.SetWorldFont(codeText);
        codeText.text = SystemControl.sys.common_text[10];
    }

    public void Update()
    {
        switch (work.step)
        {
            case 0:
            {
                UnityEngine.GameObject touched;
                // A touch that reports no object is ignored; any object other than OK or Cancel
                // routes to step 1.
                if (SystemControl.touch.GetTouchObject(out touched))
                {
                    if (touched == null)
                    {
                        break;
                    }
                    if (touched.name == "OK")
                    {
                        SystemControl.sound.PlaySE("go");
                        work.yesno = true;
                        work.step = 2;
                    }
                    else if (touched.name == "Cancel")
                    {
                        SystemControl.sound.PlaySE("back");
                        work.yesno = false;
                        work.step = 2;
                    }
                    else
                    {
                        SystemControl.sound.PlaySE("go");
                        work.step = 1;
                    }
                }
                else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
                {
                    SystemControl.sound.PlaySE("back");
                    work.yesno = false;
                    work.step = 2;
                }
                break;
            }
            case 1:
                // Opens the info page in the system browser, then goes back to waiting for input
                // on the next frame.
                UnityEngine.Application.OpenURL("http://www.publisher.example/deadspike_san/restore_info.html");
                work.step = 0;
                break;
            case 2:
            {
                if (!work.yesno)
                {
                    SystemControl.sys.Resume();
                    work.end = true;
                    // No case handles step 6, so Update does nothing from here on and IsEnded
                    // reports true.
                    work.step = 6;
                }
                else
                {
                    work.step = 3;
                    UnityEngine.GameObject prefab = (UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/Restore_result");
                    work.result = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
                    UnityEngine.UI.Text resultText = work.result.transform.Find("Window/CodeResult/Text").GetComponent<UnityEngine.UI.Text>();
                    work.fontsize2 = resultText.fontSize;
                    // Hides the prompt's sprites, colliders and texts so it can't be seen or
                    // touched behind the result window; the result is instantiated without a
                    // parent, so this call leaves it alone.
                    Displayed(false);
                    work.okbutton = work.result.transform.Find("Window/OK").gameObject;
                    // OK stays hidden until step 4 has finished the restore.
                    work.okbutton.SetActive(false);
                    work.time = 0;
                }
                break;
            }
            case 3:
            {
                UnityEngine.UI.Text resultText = work.result.transform.Find("Window/CodeResult/Text").GetComponent<UnityEngine.UI.Text>();
                resultText.fontSize = work.fontsize2;
                SystemControl.SetWorldFont(resultText);
                // Appends time % 3 dots; for example, time 5 gives two. Language values below 2
                // use the full-width dot and the rest use a period.
                int dots = work.time % 3;
                int language = SystemControl.backup.gamedata.song_unlock[BackupControl.LANGUAGE];
                string message = SystemControl.sys.common_text[11];
                string dot = language < 2 ? "・" : ".";
                for (int i = 0; i < dots; i++)
                {
                    message += dot;
                }
                resultText.text = message;
                // The waiting text is set one frame before step 4 runs the restore inside a single
                // frame, so it is drawn first.
                work.step = 4;
                break;
            }
            case 4:
            {
                string message = string.Empty;
                System.Collections.Generic.List<IAPItem> items = new System.Collections.Generic.List<IAPItem>();
                // Fills the item list from the Android store inventory's products, and
                // RestoreFlags then applies that list.
                SystemControl.sys.InitializeStore(items, SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products);
                SystemControl.sys.RestoreFlags(items);
                message = SystemControl.sys.common_text[12];
                work.okbutton.SetActive(true);
                UnityEngine.UI.Text resultText = work.result.transform.Find("Window/CodeResult/Text").GetComponent<UnityEngine.UI.Text>();
                resultText.fontSize = work.fontsize2;
                SystemControl.SetWorldFont(resultText);
                resultText.text = message;
                work.step = 5;
                break;
            }
            case 5:
            {
                UnityEngine.GameObject touched;
                if (SystemControl.touch.GetTouchObject(out touched))
                {
                    if (touched == null)
                    {
                        break;
                    }
                    // Only OK closes the result, and Escape is not checked at this step; the
                    // result window is destroyed before the game resumes.
                    if (touched.name == "OK")
                    {
                        UnityEngine.Object.DestroyImmediate(work.result);
                        SystemControl.sound.PlaySE("go");
                        work.step = 6;
                        work.end = true;
                        SystemControl.sys.Resume();
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Enables or disables every SpriteRenderer, BoxCollider2D and Text under this object.
    /// GetComponentsInChildren skips inactive objects by default, so those keep their state.
    /// </summary>
    private void Displayed(bool sw)
    {
        UnityEngine.SpriteRenderer[] sprites = base.GetComponentsInChildren<UnityEngine.SpriteRenderer>();
        UnityEngine.BoxCollider2D[] colliders = base.GetComponentsInChildren<UnityEngine.BoxCollider2D>();
        UnityEngine.UI.Text[] texts = base.GetComponentsInChildren<UnityEngine.UI.Text>();
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].enabled = sw;
        }
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = sw;
        }
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].enabled = sw;
        }
    }

    /// <summary>
    /// Polled by the owner to learn when the menu has closed by either path.
    /// </summary>
    public bool IsEnded()
    {
        return work.end;
    }
}
