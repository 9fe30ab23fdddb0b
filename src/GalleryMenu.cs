/*
 * Shows three gallery slots. Each slot uses its own illustration when the matching gallery flag in
 * saved data is set, and a shared locked image otherwise. Touching an unlocked slot loads its full
 * picture, zooms the main camera in, and fades the picture up from black. The next touch fades it
 * back down, removes it, and restores the camera size. step holds this cycle: 0 is browsing, 1 is
 * fading in, 2 is showing, and 3 is fading out. Back or Escape while browsing sets the flag that
 * IsEnded returns.
 */
using UnityEngine;

public class GalleryMenu : MonoBehaviour
{
	/***********************************************/
	//      変数
	/***********************************************/
	private bool	 bEnded = false;
    private int      step;
    /// <summary>
    /// sp[0] is the locked image, and sp[1]–sp[3] are the unlocked images for slots
    /// Illust01–Illust03.
    /// </summary>
    private Sprite[] sp = new Sprite[4];

    // Use this for initialization
    void Awake()
    {
        bEnded = false;
        for(int i=0 ; i<4 ; ++i)
        {
            sp[i] = Resources.Load<Sprite>(string.Format("Texture/Button/Illust{0:D2}", i));
        }

        for(int i=0 ; i<3 ; ++i)
        {
            GameObject obj = transform.Find(string.Format("Illust{0:D2}", i + 1)).gameObject;
            SpriteRenderer spriteRenderer = obj.GetComponent<SpriteRenderer>();
            // gallery[i] picks sp[i + 1] for slot i + 1. For example, gallery[0] set shows the
            // Illust01 image on Illust01.
            spriteRenderer.sprite = SystemControl.backup.gamedata.gallery[i] ? sp[i + 1] : sp[0];
        }
        step = 0;
    }
	
	// Update is called once per frame
	void Update ()
	{
		if( bEnded ) return;
		
        if(step == 0)
        {
            GameObject gameObj;
            int pic_no = -1;
            if(SystemControl.touch.GetTouchObject(out gameObj))
            {	// タッチしたら
                if(gameObj == null) return;

                if(gameObj.name == "Back")
                {
                    bEnded = true;
                }
                else if(gameObj.name == "Illust01" && SystemControl.backup.gamedata.gallery[0]) { pic_no = 0; }
                else if(gameObj.name == "Illust02" && SystemControl.backup.gamedata.gallery[1]) { pic_no = 1; }
                else if(gameObj.name == "Illust03" && SystemControl.backup.gamedata.gallery[2]) { pic_no = 2; }

                if(pic_no != -1)
                {
                    SystemControl.sound.PlaySE("go");
                    string fname = string.Format("Gallery/gallery{0:D2}", pic_no);
                    SpriteRenderer sprite = transform.Find("Picture").GetComponent<SpriteRenderer>();
                    sprite.sprite = Resources.Load<Sprite>(fname);
                    // The picture starts black so that step 1 can fade it up.
                    sprite.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                    Camera cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
                    cam.orthographicSize = 2.7f;
                    step = 1;
                    // Returning here skips the Escape check on the frame a picture opens.
                    return;
                }
            }
            if(Input.GetKeyDown(KeyCode.Escape)){ bEnded = true; }
        }
        else if(step == 1)
        {
            GameObject gameObj = transform.Find("Picture").gameObject;
            SpriteRenderer sprite = gameObj.GetComponent<SpriteRenderer>();
            // The red channel serves as the current brightness. Adding 0.05 per frame passes 1
            // after about 20 frames, then the value clamps and step moves to 2.
            float color = sprite.color.r + 0.05f;
            if(color > 1.0f) { color = 1.0f; step = 2; }
            sprite.color = new Color(color, color, color, 1.0f);
        }
        else if(step == 2)
        {
            GameObject gameObj;
            if(SystemControl.touch.GetTouchObject(out gameObj))
            {	// タッチしたら
                // Any reported touch starts the fade-out, even one that hits no object.
                step = 3;
            }
        }
        else
        {
            GameObject gameObj = transform.Find("Picture").gameObject;
            SpriteRenderer sprite = gameObj.GetComponent<SpriteRenderer>();
            float color = sprite.color.r - 0.05f;
            // Once brightness drops below 0, the sprite is removed, the camera returns to 2.3, and
            // browsing resumes.
            if(color < 0.0f) {
                color = 0.0f;
                step = 0;
                Camera cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
                sprite.sprite = null;
                cam.orthographicSize = 2.3f;
            }
            sprite.color = new Color(color, color, color, 1.0f);
        }
    }

	/***********************************************/
	//      外部提供
	/***********************************************/
	public bool IsEnded(){ return bEnded; }
}
