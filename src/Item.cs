/*
 * Drives one pooled item that rides a circle around the field centre, placed each frame from an
 * angle its parent ItemManager derives from the item's elapsed time. Initialize loads a sprite set
 * picked from the current song's stage, itemtype and offset, registers serialnumber with the
 * JudgeMarker's HitCheck, and draws once. Update adds time only while lodge is set, then redraws.
 * A few degrees past the marker, ExclusionItem unregisters the item and applies the miss once. At
 * 60 degrees or less, or through Destruct, the object is handed to
 * PrefabManager.ReleaseGameObject.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	public enum STATE
	{
		NORMAL,	// 通常時
		BITE,	// 食われた
		MAX
	}

	public enum KIND
	{
		UNKNOWN	= 0,	// 不明
		SMALL,			// 小
		LARGE,			// 大
		SMALL_LONG,		// 小・連打
		LARGE_LONG,		// 大・連打
		BIG,			// DX
		MAX
	}

	/// <summary>
	/// Supplies MakeTimeToDisplayAngle, which turns time into the angle DrawItem places the item
	/// at.
	/// </summary>
	public ItemManager parent;
	/// <summary>
	/// Key added to and removed from HitCheck's targets.
	/// </summary>
	public int serialnumber;
	public int itemid;
	/// <summary>
	/// Index into ItemSpriteTable; when bit 1 (value 2) is set, the sprite path also gets an offset
	/// suffix.
	/// </summary>
	public int itemtype;
	/// <summary>
	/// GetSE reads SeName[seid*2] or [seid*2+1], so eight names cover seid 0 to 3.
	/// </summary>
	public int seid;
	/// <summary>
	/// A value of 3 draws the extra "up" child and uses the path suffix "1".
	/// </summary>
	public int offset;
	public int order;
	public bool last;
	public bool lodge;
	/// <summary>
	/// Set by ExclusionItem so the miss is applied only once, not again each frame.
	/// </summary>
	public bool exclusion;

	public float start_time;
	public float end_time;	
	public int range;
	public float time;

	private Vector3 position;

	private Sprite[] sprites;
	private SpriteRenderer render;
	private Animator anim;

	/// <summary>
	/// Negative radius, so the cos/sin products in DrawItem are mirrored through the centre.
	/// </summary>
	private float ITEM_CENTER;

	private string[] ItemSpriteTable = new string[] {"R","L","LR","LL","XL",};
    private string[] SeName = new string[]{"eat_Normal", "eat_Normal", "eat_Hard", "eat_Hard", "eat_Metal", "eat_Metal", "eat_Soft", "eat_Soft" };
	public float disp_angle;

    public void Awake()
	{
		render = GetComponent<SpriteRenderer>();
        ITEM_CENTER = -SystemControl.work.gw.field_center - 0.3f;
	}

	public void Initialize(float start, float end, int rng)
	{
		//===========================================================
		//素材画像取得;必要に応じて、ぎってくる

        string fnm;

        SongInformation si = SystemControl.sys.info[SystemControl.work.gw.song_no];
        int st_idx = si.stage_id;
        // Both format arguments are the same; stage_id 0 gives "StageData/Stage01/Texture/st01".
        fnm = string.Format("StageData/Stage{0:D2}/Texture/st{0:D2}", st_idx + 1, st_idx + 1);

        fnm += ItemSpriteTable[itemtype];
        // Types 2 and 3 ("LR", "LL") take a suffix; type 4 ("XL") has only bit 2 set and takes
        // none. Example: type 2 with offset 3 loads "st01LR1".
        if ((itemtype & 2) != 0)
        {
            if (offset == 3)
            {
                fnm += "1";
            }
            else
            {
                fnm += offset.ToString();
            }
        }

        sprites = Resources.LoadAll<Sprite>(fnm);

        render.sprite = sprites[0];
		// アイテム用
		renderer.sortingLayerName = "Item";

		// 判定用
		HitCheck hit = GameObject.FindGameObjectWithTag("JudgeMarker").GetComponent<HitCheck>();
		// The judge can hit this item only while it is registered; Destruct and ExclusionItem
		// unregister it.
		hit.AddTarget(serialnumber);
		
		// 描画座標を設定
		renderer.sortingOrder = order;
		DrawItem();

        //加筆
        this.enabled = true; //Updateが動いてるか
        // Cleared here so an object reused from the pool starts neither lodged nor already missed.
        lodge = false;
        exclusion = false;   //すり抜けてるか
        //各アイテムのデータ
        this.start_time = start;
        this.end_time = end;
        this.range = rng;

        SingletonMonoBehaviour<PrefabManager>.Instance.EnableComponent(gameObject, true);	
	}

    public void Update()
    {
        if (lodge)
        {
            time += Time.deltaTime;
        }
        DrawItem();
    }

    public void Destruct(int result)
    {
        // 判定からはずす
        HitCheck hit = GameObject.Find("JudgeMarker").GetComponent<HitCheck>();
        hit.RemoveTarget(serialnumber);

        //食べ損ね
        if (result>1)
        {
            MainGame.item_mgr.DecRest();
        }

        DestroyFood();
    }
    public string GetSE(bool sw)  //se鳴らす用
    {
        // sw true picks the even entry and false the odd one; seid 2 with sw false gives index 5,
        // "eat_Metal".
        return SeName[seid * 2 + (sw ? 0 : 1)];
    }

    private void DrawItem()
	{
		float angle = parent.MakeTimeToDisplayAngle(time);
		disp_angle = angle;			//加筆

        // Runs once the angle falls 3.25 degrees past the marker.
        if (angle<=HitCheck.MarkerAngle-3.25f && !exclusion )
        {
            ExclusionItem();
        }


        // ちなみに360～90°でXの値が正、270°～90°でXの値が負、0°～180°でYの値は正、180°～0°でYの値が負
        float ang = 90.0f - angle;
		if (ang < 0.0f) ang += 360.0f;

        // At 60 degrees or less the object is released and not positioned.
        if (angle <= 60f)
        {
            SingletonMonoBehaviour<PrefabManager>.Instance.ReleaseGameObject(gameObject);
            return;
        }

        Vector2 pos;
		float cir_x = ITEM_CENTER;          //飯中心
        // At angle 90 (cos 0, sin 1), x is 0 and y is ITEM_CENTER + field_center = -0.3, whatever
        // field_center is.
        pos.x = SubRoutine.angcos(angle) * cir_x;
		pos.y = SubRoutine.angsin(angle) * cir_x + SystemControl.work.gw.field_center ;        //床の部分を足すことでなおる

        transform.position = new Vector3(pos.x, pos.y, transform.position.z);
        transform.rotation = Quaternion.Euler(0, 0, ang);
        renderer.enabled = true;


        // The overlay child sits 0.3 higher on the same angle and is sorted 3 above the base
        // sprite.
        if (offset == 3)
        {
            pos.x = SubRoutine.angcos(angle) * cir_x;
            pos.y = SubRoutine.angsin(angle) * cir_x + SystemControl.work.gw.field_center + 0.3f;        //床の部分を足すことでなおる

            GameObject obj2 = transform.Find("up").gameObject;
            SpriteRenderer rdr = obj2.GetComponent<SpriteRenderer>();

            obj2.transform.position = new Vector3(pos.x, pos.y, transform.position.z);
            obj2.transform.rotation = Quaternion.Euler(0, 0, ang);
            rdr.enabled = true;
            rdr.sortingOrder = this.renderer.sortingOrder + 3;
        }
    }

    private void DestroyFood()
    {
        //消してえんだよ
        SingletonMonoBehaviour<PrefabManager>.Instance.ReleaseGameObject(gameObject);
    }

    public void ExclusionItem()       //見逃した判定
	{
        HitCheck hit = GameObject.Find("JudgeMarker").GetComponent<HitCheck>();
        hit.RemoveTarget(serialnumber);
        // Long items always reset the chain. They apply the miss only when itemid has both bit 64
        // and bit 128 set and long_count is 0.
        if ((itemtype<=(int)ITEM_ID.ITEM_XL)&&(itemtype>=(int)ITEM_ID.ITEM_RL))   //ロングのとき
        {
            MainGame.ChainReset();
            if ( (itemid & (128+64)) == (128+64) )    // 連打でなかったら食っていない
            {
                MainGame.ds_script.work.state = DeadSpikeSan.STATE.WALK;
                MainGame.ds_script.work.bite_ok = true;
                MainGame.ds_script.work.barrage_result = false;
                if (MainGame.ds_script.work.long_count == 0)
                {
                    MainGame.judge_script.StartJudgeAnimation((int)SubRoutine.JudgeType.MISS);   //gosimusumi
                    MainGame.ds_script.Damage(SystemControl.backup.setting.getInteger("DOWN_MISS"));
                }
            }

        }
        else
        {
            MainGame.judge_script.StartJudgeAnimation((int)SubRoutine.JudgeType.MISS);   //gosimusumi
            MainGame.ds_script.Damage(SystemControl.backup.setting.getInteger("DOWN_MISS"));
            MainGame.ChainReset();
        }
            // Set after either branch, so later DrawItem calls skip this method.
            exclusion = true;
    }

    public void Adjust()
	{
		// Resyncs time to the manager's control total_time.
		time = MainGame.item_mgr.control.total_time;
	}
}
