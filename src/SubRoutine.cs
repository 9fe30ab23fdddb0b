/*
 * Static helpers shared across the game: screen-size constants with conversions to 0–1 text
 * positions and scaled font sizes, and a quarter-wave sine lookup for sin and cos at hundredths of
 * a degree. It also converts between a dodge distance and an angle on a circle around the field
 * center. A probability table is read from a text resource and used for random checks, and small
 * wrappers load resources, play animations and show a toast. Initialize must run before angsin,
 * angcos, Angle2XY or GetResultPlayTimeRandomize, because it fills both the sine table and the
 * probability list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubRoutine : MonoBehaviour
{
    private const int ITEM_HALF = 990;
    //判定の段階（DeadSpikeSan.JUDGEより1つ小さい）
    public enum JudgeType
    {
        MISS = 0,
        BAD,
        GOOD,
        GREAT,
        PERFECT,
    }
    //解像度
    public static int DRAWW = 1024;
    public static int DRAWH = 576;
    static public float ASPECT = 1024f / 576f;
    //半分した画面解像度
    public static int DRAWWH = DRAWW / 2;
    public static int DRAWHH = DRAWH / 2;
    //距離とアングル変換用
    public static double DIS2ANG = 17.278759002685547;
    //角度計算用設定
    private static float DEG2RAD = Mathf.PI / 180f;
    /// <summary>
    /// Holds 9000 entries, one per 0.01 degree from 0 up to just under 90 degrees; angsin derives
    /// the other quadrants by symmetry.
    /// </summary>
    private static float[] sin_tbl = new float[36000 / 4];
    public static void Initialize()
    {
        LoadProbability();
        MakeSinTable();
    }
    //確率テーブル読み込み
    private static List<Probability> probability_list = new List<Probability>();
    public struct Probability
    {
        public int time;
        public int probability;
    };
    public static void LoadProbability()
    {
        string[] text = GetTextResource("Datas/ProbabilityTable");
        int len = text.Length;
        probability_list.Clear();
        // Each line is read as time,probability; reading stops at the first line that is not two
        // integers, so any later rows are ignored.
        for (int i = 0; i < len; i++)
        {
            string[] str = text[i].Split(',');
            Probability pro = new Probability();
            if (str.Length != 2) break;
            if (!int.TryParse(str[0], out pro.time)) break;
            if (!int.TryParse(str[1], out pro.probability)) break;
            probability_list.Add(pro);
        }
    }
    
    //プレイ時間取得
    public static int GetPlayTime(long time)
    {
        long nowtime = System.Environment.TickCount;
        long elapsed = nowtime - time;
        float playTime = 0.0f;
				/* 一時的にDeltaTimeスコアリングを停止 */
        if (elapsed < 0)
        {
            elapsed = 0;
        }
        return (int)(playTime);
    }
    //比較処理
    public static bool GetResultPlayTimeRandomize(long time)
    {
        //プレイ時間(msec)
        int playTime = GetPlayTime(time);

        //保存の対象の確率テーブルタイムを探す
        int start = 0;
        int end = probability_list.Count;
        int probableNo = end - 1;
        // Picks the first row when play time does not exceed its time, otherwise the last row; the
        // list needs at least one row or the indexing throws.
        if(playTime <= probability_list[start].time)
        {
            probableNo = start;
        }
        //探した確率でランダムテスト
        int randmax = probability_list[probableNo].probability;
        int ret = nextInt(randmax);
        // Succeeds on one exact value: with probability 10, nextInt yields 0 to 9 and only 5
        // returns true, a one-in-ten chance.
        return (ret == (randmax / 2));
    }

    //sin,cosテーブルの作成
    //0.01度単位(9000tbl)
    private static void MakeSinTable()
    {
        for (int i = 0; i < 36000 / 4; i++)
        {
            float rad = i * 0.01f * DEG2RAD;
            sin_tbl[i] = Mathf.Sin(rad);
        }
    }

    //距離とアングル変換用
    public static float angcos(float angle)
    {
        // Since sin(a + 90°) equals cos a, this returns the negated cosine; angle 0 gives -1.
        return -angsin(angle + 90f);
    }
    public static float angsin(float angle)
    {
        //0度以上になるまで360度を足し続ける
        for (; angle < 0.0f; angle += 360f) ;
        //100倍して精度を変更
        int degree = ((int)(angle * 100f) % 36000);
        //高速計算化テスト
        if (degree == 0)
        {
            // Exact axis angles return fixed values; the table has no entry at index 9000, so 90°
            // and 270° must be caught before indexing.
            return 0.0f;
        }
        else if (degree > 0 && degree < 9000)
        {
            return sin_tbl[degree];
        }
        else if (degree == 9000)
        {
            return 1.0f;
        }
        else if (degree > 9000 && degree < 18000)
        {
            // The second quadrant mirrors around 90°: 135° gives degree 13500 and reads
            // sin_tbl[4500], the sine of 45°.
            return sin_tbl[18000 - degree];
        }
        else if (degree == 18000)
        {
            return 0.0f;
        }
        else if (degree > 18000 && degree < 27000)
        {
            return -sin_tbl[degree - 18000];
        }
        else if (degree == 27000)
        {
            return -1.0f;
        }
        // The remaining fourth quadrant mirrors around 360° and is negated, so 300° reads
        // -sin_tbl[6000].
        return -sin_tbl[36000 - degree];
    }
    public static int nextInt(int range)
    {
        // Unity's integer Random.Range excludes the upper bound, so results run from 0 to range -
        // 1.
        return Random.Range(0, range);
    }

    //テキストファイルの読み込み、１行づつ格納
    public static string[] GetTextResource(string filename)
    {
        TextAsset textasset = Resources.Load(filename) as TextAsset;
        string[] str1 = { "\r", "\n" };

        // Splitting on each line-break character separately turns every CRLF into an extra empty
        // piece; the loop below drops those along with blank lines.
        string[] str2 = textasset.text.Split(str1, System.StringSplitOptions.None);
        List<string> list = new List<string>();
        for (int i = 0; i < str2.Length; i++)
        {
            if (str2[i] != string.Empty)
            {
                list.Add(str2[i]);
            }
        }
        return list.ToArray();
    }

    //避ける距離から現在地の角度を計算する
    public static float Distance2Angle(double distance)
    {
        // C# % keeps the dividend's sign, so negative distances give negative angles, while
        // positive ones stay below 360.
        return (float)((distance / DIS2ANG) % 360.0);
    }
    //現在の角度から避ける距離を計算する
    public static float Angle2Distance(float angle)
    {
        // Angles are wrapped with % first, so 370 and 10 give the same distance.
        return ((angle % 360f) * (float)DIS2ANG);
    }
    //角度からxy座標に変換
    //xは半径対応
    //yはフィールド中心を足す
    public static Vector2 Angle2XY(float angle, float radius)
    {
        Vector2 vec = new Vector2();
        vec.x = angcos(angle) * radius;
        // y is shifted by the field center read from SystemControl at call time, while x stays
        // relative to zero.
        vec.y = SystemControl.work.gw.field_center + (angsin(angle) * radius);
        return vec;
    }

    //位置計算
    //GUIText用の0～1の座標に変換
    public static Vector2 TextPos(float x, float y)
    {
        Vector2 vec = new Vector2();
        vec.x = x / SubRoutine.DRAWW;
        // y is flipped because the 0–1 text space grows upward: (512, 144) becomes (0.5, 0.75).
        vec.y = 1f - y / SubRoutine.DRAWH;
        return vec;
    }
    //font sizeそのままでは小さくなるので画面サイズに合わせて変える
    public static void FontResize(GUIText gui, int fontsize)
    {
        float screen_w = Screen.width;
        float screen_h = Screen.height;
        float tw = 100.0f / ((float)SubRoutine.DRAWW / screen_w);
        float th = 100.0f / ((float)SubRoutine.DRAWH / screen_h);
        float percent = 0.0f;
        // Scales by the width ratio in portrait and by the height ratio otherwise: on a 1920x1080
        // screen, th is 187.5, so size 1.875 turns font 20 into 37 and scales the pixel offset by
        // the same factor.
        if (screen_w < screen_h)
        {
            percent = tw;
        }
        else
        {
            percent = th;
        }
        float size = percent / 100;
        int fontsize2 = (int)(fontsize * size);
        float pixel_x = gui.pixelOffset.x * size;
        float pixel_y = gui.pixelOffset.y * size;
        gui.fontSize = fontsize2;
        gui.pixelOffset = new Vector2(pixel_x, pixel_y);
    }

    public static void FontResize(UnityEngine.UI.Text gui, int fontsize)
    {
        float screen_w = Screen.width;
        float screen_h = Screen.height;
        float tw = 100.0f / ((float)SubRoutine.DRAWW / screen_w);
        float th = 100.0f / ((float)SubRoutine.DRAWH / screen_h);
        float percent = 0.0f;
        if (screen_w < screen_h)
        {
            percent = tw;
        }
        else
        {
            percent = th;
        }
        float size = percent / 100;
        // Same scaling as the GUIText overload, but no offset is touched.
        int fontsize2 = (int)(fontsize * size);

        gui.fontSize = fontsize2;
    }
    
    //ミリ秒で取得
    public static int CurrentTimeMillis()
    {
        return System.Environment.TickCount;
    }

    //prefab読み込み
    public static GameObject LoadPrefab(string name, Vector3 vec)
    {
        GameObject v = (GameObject)Resources.Load(name);
        return (GameObject)UnityEngine.Object.Instantiate(v, vec, Quaternion.identity);
    }

    //Animatorと呼び出し、速度付き
    public static void PlayAnimation(Animator anim, string name, float speed)
    {
        if(anim == null)
        {
            Debug.LogError("NullPointerException" + name);
            return;
        }
        anim.speed = speed;
        // Restarts the named state on layer 0 from normalized time 0, so repeated calls replay it
        // from the beginning.
        anim.Play(name, 0, 0f);
    }

    //トースト表示（PanelとCanvas/Textを持つToastを作る）
    private static GameObject toast_object;
    public static void MakeToast(string message)
    {
        // Only the most recent toast is remembered, so ClearToast destroys that one and leaves any
        // earlier toast in the scene.
        toast_object = new GameObject("Toast");
        GameObject panel = new GameObject("Panel");
        panel.transform.parent = toast_object.transform;
        panel.AddComponent<SpriteRenderer>();
        GameObject canvas = new GameObject("Canvas");
        canvas.transform.parent = toast_object.transform;
        canvas.AddComponent<Canvas>();
        GameObject text = new GameObject("Text");
        text.transform.parent = canvas.transform;
        text.AddComponent<UnityEngine.UI.Text>();
        toast_object.AddComponent<Toast>().Message = message;
    }
    //表示中のトーストを消す
    public static void ClearToast()
    {
        if (toast_object != null)
        {
            // DestroyImmediate removes the toast at once rather than at the end of the frame.
            Object.DestroyImmediate(toast_object);
        }
    }
}
