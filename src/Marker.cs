/*
 * Draws one chart marker on a circular track. Initialize picks its sprite from MarkSpriteTable by
 * type and offset and sets its time span. Each frame DrawItem asks the parent ItemManager for the
 * angle of its time, then places and rotates the marker on the circle. When that angle falls to 60
 * degrees or less, the object goes back to PrefabManager.
 */
using UnityEngine;

public class Marker : MonoBehaviour
{

    //Itemの親
    public ItemManager parent;

    //固有値
    public int serialnumber;

    //アイテムのIDを保存しておく
    public int itemid;
    public int itemtype;
    //SE-ID
    public int seid;

    //オフセット
    public int offset;

    //オーダー
    public int order;

    //存在時間（始点）
    public float start_time;

    //存在時間（終点）
    public float end_time;

    //影響距離
    public int range;

    public bool lodge;

    //描写の必要性
    public bool bRender;

    public enum KIND : int
    {
        UNKNOWN = 0,
        SMALL = 1, LARGE, SMALL_LONG, LARGE_LONG, BIG, MAX
    }


    public enum STATE : int
    {
        NORMAL = 0,
        BITE,
        MAX,
    }

    //毎に時間の更新
    public float time;

    public bool exclusion;

    //表示位置を再現するための角度取得
    public float disp_angle;

    public void Awake()
    {
        sprites = Resources.LoadAll<Sprite>("Texture/item");
        render = GetComponent<SpriteRenderer>();
        // The track radius is field_center negated minus 0.6, and positions are centred at (0,
        // field_center).
        ITEM_CENTER = -SystemControl.work.gw.field_center-0.6f;
    }

    public void Initialize(float start, float end, int rng, bool sw, bool lr)
    {
        int st = (itemtype & 0x7F);
        // Bit 0x80 of itemtype selects the second half of a row and offset picks a column, so
        // itemtype 2 with offset 1 gives MarkEatR_C.
        int plus = (((itemtype & 0x80) == 0) ? 0 : MarkSpriteTable[st].Length / 2) + offset;
        //表示するテクスチャの決定
        string _name = MarkSpriteTable[st][plus];

        //画像情報の切り替え
        render.sortingOrder = order;
        int i;
        for (i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == _name)
            {
                break;
            }
        }
        //保持データをRendererに代入
        render.sprite = sprites[i];

        render.sortingLayerName = "Marker";

        DrawItem();

        // bRender is set after the first DrawItem, so that first draw still uses the previous
        // visibility.
        bRender = sw;

        //初期化
        enabled = true;
        lodge = false;
        exclusion = false;

        //存在時間
        start_time = start;
        end_time = end;
        //影響幅
        range = rng;

        // Markers in phase 0x00 are widened to 1.1 on x.
        if (lr)
        {
            transform.localScale = new Vector3(1.1f, 1, 1);
        }
        PrefabManager.Instance.EnableComponent(gameObject, true);

    }

    public void Update()
    {
        //停止動作
        if (lodge)
        {
            // While lodged, time grows by the same frame delta as the manager's clock, so the
            // angle stays about fixed.
            time += Time.deltaTime;
        }

        //移動措置上の位置を表示する処理
        DrawItem();
    }

    public void Destruct()
    {
        DestroyFood();
    }

    void DrawItem()
    {
        //表示角度の決定
        float r_ang = parent.MakeTimeToDisplayAngle(time);
        disp_angle = r_ang;
        // Sprite rotation is 90 minus the track angle, moved into 0 to 360.
        float ang = 90 - r_ang;
        if (ang < 0) ang += 360;
        if (r_ang <= 60)
        {
            PrefabManager.Instance.ReleaseGameObject(gameObject);
            return;
        }

        Vector2 place;
        float radius;

        radius = ITEM_CENTER;
        place.x = radius * SubRoutine.angcos(r_ang);
        place.y = radius * SubRoutine.angsin(r_ang) + SystemControl.work.gw.field_center;
        transform.position = new Vector3(place.x, place.y, transform.position.z);
        transform.rotation = Quaternion.Euler (0 , 0, ang);
        render.enabled = bRender;

    }

    /// <summary>
    /// Rows follow itemtype (0 to 4 as MakeItem sets it) and columns follow offset 0 to 2.
    /// One-entry rows only support offset 0.
    /// </summary>
    private string[][] MarkSpriteTable =
    {
        new [] { "MarkEatR"},
        new [] { "MarkEatL"},
        new [] { "MarkEatR_L", "MarkEatR_C" ,"MarkEatR_R" },
        new [] { "MarkEatL_L", "MarkEatL_C", "MarkEatL_R" },
        new [] { "MarkEatXL", "MarkEatLR_C", "MarkEatLR_R" },
        new [] { "MarkEatLR"},
    };

    Vector3 position;

    //アイテム画像
    Sprite[] sprites;

    //親描画
    SpriteRenderer render;

    //半径移動幅
    float ITEM_CENTER;

    //アニメーション
    Animator anim;

    //アイテムを消し去る
    void DestroyFood()
    {
        PrefabManager.Instance.ReleaseGameObject(gameObject);
    }
    public void Adjust()
    {
        // Setting time to the current clock puts the marker at the marker angle.
        time = MainGame.item_mgr.control.total_time;
    }
}
