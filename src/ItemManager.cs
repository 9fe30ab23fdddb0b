/*
 * Turns a chart into timed Item and Marker objects on a rotating field. LoadStageData reads the
 * tempo header and hex chart cells into stage_score, LoadItemData maps item types to sound IDs,
 * and GetScrollSpeed sets the length of one chart cell; all three must run before UpdateManager.
 * Each frame SeekItem moves ptr through the chart ahead of the play clock, and MakeItem spawns
 * pooled objects for each cell. MakeItem also tracks long and barrage notes in ControlData and in
 * the long_makeflag queue built by MakeLongFlag. Markers call back MakeTimeToDisplayAngle to turn
 * their time into a field angle.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class ItemManager
{
    private const int ITEM_HALF = 986;
    /// <summary>
    /// Distance units per degree of field rotation. MakeTimeToDisplayAngle divides a distance by
    /// it, so 500 units (one second) is about 29.05 degrees.
    /// </summary>
    public const float ITEM_DIS2ANG = 17.208946f;

    /// <summary>
    /// Distance the field moves per second. Get1SecDistance returns it, so every conversion from
    /// time to distance here scales by 500.
    /// </summary>
    public const float SEC1DISTANCE = 500f;

    /// <summary>
    /// Chart cells per beat: GetScrollSpeed divides a beat's duration by 16 to get beat_delta_time.
    /// </summary>
    public const float delta_1beat = 16f;

    [NonSerialized]
    public ControlData control;
    /// <summary>
    /// Item type codes from the ItemTable rows. A code's index plus one becomes its item_data key,
    /// so R is 1 and B is 5.
    /// </summary>
    private string[] ItemTypeList = { "R", "L", "RL", "LL", "B" };

    //【アイテム情報】
    private Dictionary<int, ItemData> item_data = new Dictionary<int, ItemData>();
    //【譜面情報】
    private List<Item.KIND> stage_score = new List<Item.KIND>();

    /// <summary>
    /// Queue of slot patterns, one per open long or barrage note. Index 0 is the active one; it is
    /// read through make_count and removed when its end cell arrives.
    /// </summary>
    public List<List<byte>> long_makeflag = new List<List<byte>>();


    public ItemManager(bool sw)
    {
        // Runs the same reset as a new stage, so SystemControl.work.gw.stage_beat must already
        // hold a value when the manager is built.
        Initialize();
    }
    //------------------------------------------

    public void Initialize()
    {
        //▼ステージ初期化

        control.long_range = 0;

        control.total_time = 0f;
        // Chart reading starts stage_beat*4 cells in, and add_time is the look-ahead SeekItem adds
        // to the clock: with stage_beat 4, ptr starts at 16 and add_time is 16/32*2 = 1.0.
        control.ptr = SystemControl.work.gw.stage_beat * 4;
        control.add_time = (1f / 32f) * (float)control.ptr * 2f;
        control.make_id = 0;
        control.make_time = 0f;
        control.sec1_distance = 0f;

        //必要満足個数の初期化
        control.eat_success_num = 0;

        //描画順初期化
        control.order = 30000;

        // Drops any pending long or barrage patterns so a restart does not read the previous
        // stage's queue.
        long_makeflag.Clear();


        // Gets two Item2 instances from PrefabManager and releases both straight away; nothing
        // else here uses them.
        GameObject pfb = PrefabManager.Instance.GetGameObject("Prefabs/Item2");
        GameObject pfb4 = PrefabManager.Instance.GetGameObject("Prefabs/Item2");
        PrefabManager.Instance.ReleaseGameObject(pfb);
        PrefabManager.Instance.ReleaseGameObject(pfb4);
    }
    //スクロール速度の計算
    public float GetScrollSpeed(float bpm ,int beat)
    {
        // Also resets the shared MAKERANGE and sets beat_delta_time, which SeekItem and MakeItem
        // use for all timing, so this must run before the first UpdateManager.
        SystemControl.work.gw.MAKERANGE = 0f;
        //1小節時間の計算
        float sp =(1000f/Get1MeasureDistance(bpm,beat));

        // With bpm 120 and beat 4, a measure is 1000 units, the returned speed is 1.0 and one cell
        // lasts 240/120/4/16 = 0.03125 s.
        control.beat_delta_time = 240f / bpm / (float)beat / delta_1beat;

        return  sp;
    }
    //1拍時間の計算
    float Get1BeatDistance(float bpm,int beat)
    {
        return Get1MeasureDistance(bpm, beat)/beat;
    }
    //1小節時間の計算
    float Get1MeasureDistance(float bpm, int beat)
    {
        // 240/bpm is four quarter beats in seconds, scaled by beat/4: at bpm 120 and beat 3 a
        // measure takes 2*0.75 = 1.5 s, or 750 units at 500 per second.
        float measure_sec = (240f / bpm) * (beat / 4f);
        return Get1SecDistance() * measure_sec;
    }
    //1秒間移動距離
    float Get1SecDistance()
    {
        return SEC1DISTANCE;
    }

    //------- 新ステージ情報用 ----------

    public void LoadStageData(int songid, int difficult)
    {
        // The chart comes from the current song_no, not from songid, which only appears in the
        // error logs. A difficult of 2 picks Hard, 1 picks Normal and any other value picks Easy.
        SongInformation data = SystemControl.sys.info[SystemControl.work.gw.song_no];
        string _stage = data.path;
        if (difficult == 2)
        {
            _stage += "Hard";
        }
        else if (difficult == 1)
        {
            _stage += "Normal";
        }
        else
        {
            _stage += "Easy";
        }

        string[] st_score = SubRoutine.GetTextResource(_stage);

        // ヘッダー情報
        string[] header = st_score[0].Split(',');
        int str_point;
        // A header without exactly three fields stops loading before anything is changed.
        if (header.Length != 3)
        {
            Debug.LogError("LoadStageData[" + songid+ "]Header Error");
            return;
        }
        float _bpm;
        if (float.TryParse(header[0], out _bpm) == false)
        {
            Debug.LogError("LoadStageData[BPM:" + songid + "]Header Error");
            return;
        }
        // Tempo and beat are stored as soon as each one parses, so a later header failure leaves
        // them set while stage_score keeps its old contents.
        SystemControl.work.gw.stage_bpm = _bpm;

        if (int.TryParse(header[1], out str_point) == false)
        {
            Debug.LogError("LoadStageData[BEAT:" + songid + "]Header Error");
            return;
        }
        SystemControl.work.gw.stage_beat = str_point;

        // The third header field is only checked for being an integer; its value is overwritten by
        // the cell parsing below.
        if (int.TryParse(header[2], out str_point) == false)
        {
            Debug.LogError("LoadStageData[NUM:" + songid + "]Header Error");
            return;
        }
        int score_num;
        int point;

        bool bad = false;

        stage_score.Clear();

        // Both counters restart here; item_total then counts objects spawned during play.
        control.total_num = 0;

        control.item_total = 0;

        for (score_num = 0; score_num < (st_score.Length - 1); score_num++)
        {
            // Spaces are stripped before splitting and each field is read as hex, so 'C3' gives
            // 195. An empty line yields one empty field, which fails to parse.
            header = st_score[score_num + 1].Replace(" ", string.Empty).Split(',');

            for (point = 0; point < header.Length; point++)
            {
                if (int.TryParse(header[point], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out str_point) == false)
                {
                    bad = true;
                    // The break only leaves this row: later rows are still parsed and added, but
                    // bad then blocks Initialize.
                    break;
                }

                stage_score.Add((Item.KIND)str_point);
                if (str_point != 0)
                {
                    // The low six bits give the type and the top two give the phase (MakeItem
                    // reads 0x80 as start, 0x00 as plain or middle, 0xC0 as end). Nonzero cells in
                    // phase 0x00 or 0x80 count toward total_num, so 0x83 counts and 0xC3 does not.
                    if ((str_point & 0xC0) == 0 || (str_point & 0xC0) == 128)
                    {
                        control.total_num++;
                    }
                }
            }

        }
        if (bad == true)
        {

            Debug.LogError("LoadStageData[NUM:" + score_num + "]Header Error");
            return;

        }
        // Initialize runs only after a good load, because it derives ptr and add_time from the
        // stage_beat just read.
        Initialize();

    }
    //-------- ここまで ---------

    public void LoadItemData(int song)
    {
        // Rows are kept only for this song's stage. The first field is a two-digit stage number
        // followed by a type code, the second field is a name and the third is a sound ID.
        string[] read_tex = SubRoutine.GetTextResource("Datas/ItemTable");

        int read_max = read_tex.Length;

        int i;
        int songid;
        int itemid;

        SongInformation data = SystemControl.sys.info[song];

        int stage_id = data.stage_id;

        item_data.Clear();

        // CSV読み込み
        for (i = 0; i < read_max; i++)
        {
            // Lines that start with '//' once spaces are removed are skipped.
            if (read_tex[i].Replace(" ", string.Empty).Substring(0, 2) == "//")
            {
                continue;
            }

            string[] readItemData = read_tex[i].Split(',');

            ItemData item = new ItemData();

            // CSV000 曲ID
            // CSV000 aa:名称
            int p;
            string name = readItemData[0].ToUpper();
            string no = name.Substring(0,2);
            // A non-numeric prefix aborts the whole load, and rows already stored stay.
            if (int.TryParse(no, out songid) == false)
            {
                Debug.LogError("Bad Item List Name = " + name);
                return;
            }

            // The table number is one above stage_id, so a row named '01RL' is kept when stage_id
            // is 0.
            if (stage_id != songid - 1) continue;

            // Characters 2 and 3, with spaces removed, must match a code in ItemTypeList: 'RL' is
            // index 2 and becomes item id 3.
            string itemName = name.Substring(2, 2).Replace(" ", string.Empty);
            for (p = 0; p < ItemTypeList.Length; p++)
            {
                if (ItemTypeList[p] == itemName) break;
            }
            if(p == ItemTypeList.Length){
                Debug.LogError("Bad Item List Name = " + name);
                return;
            }
            itemid = p + 1;
            item.name = readItemData[1].Replace(" ", string.Empty);

            // CSV001 SEID
            if (int.TryParse(readItemData[2].Replace(" ", string.Empty), out item.seid) == false)
            {
                // An unreadable sound ID ends the scan; later rows are ignored and earlier ones
                // stay.
                break;
            }

            // A later row for the same type replaces the earlier one.
            if (item_data.ContainsKey(itemid))
            {
                item_data.Remove(itemid);
            }

            // MakeItem looks up item_data by type 1 to 5, so each of those keys must be loaded for
            // the stage or the dictionary lookup throws.
            item_data.Add(itemid, item);
        }

    }

    //毎フレームの更新
    public void UpdateManager()
    {
        SeekItem();
    }
    //アイテムを時間経過で出す処理
    void SeekItem()
    {
        // Spawns every cell whose make_time falls within add_time of the clock, so a long frame
        // can make several cells at once. beat_delta_time must be above zero, or make_time never
        // advances.
        while (control.total_time + control.add_time >= control.make_time)
        {
            MakeItem();
            //次のアイテム発生までの時間
            control.make_time += control.beat_delta_time;

            // Eight empty cells past the chart's end are played out before the music stops.
            // MakeItem reads those cells as 0. Then ptr is held at the chart length and the clear
            // sequence starts.
            if ((control.ptr += 1) == (stage_score.Count+8))
            {
                //BGMを止める
                SystemControl.sound.StopBGM();

                control.ptr = stage_score.Count;

                MainGame.main.GameClearInitialize();

                
            }
        }
        // The clock moves only after spawning, so this frame's cells are judged against the
        // previous total. The frame delta is also kept in control.deltaTime.
        control.total_time += control.deltaTime = Time.deltaTime;
    }
    /// <summary>
    /// Handles the cell at ptr: it may spawn an Item, it spawns a Marker unless it returns early,
    /// and it updates the long and barrage state that later empty cells rely on.
    /// </summary>
    void MakeItem()
    {
        int kind;
        int score;
        int make_num = 0;
        float delta = 0;
        float range = 0;

        bool ex_done = false;
        // Cells past the end of the chart read as 0.
        kind = control.ptr >= stage_score.Count ? 0 : (int)stage_score[control.ptr];
        score = kind & 0x3f;
        // Types 6 and up create nothing, not even a marker.
        if (score >= 6) return;

        // 0xC5 ends a barrage: its pattern is dropped and only a marker is made, with score 5.
        if (kind == 0x00C5) //特殊処理 : 197
        {
            long_makeflag.RemoveAt(0);
        }
        else
        {
            if (score == 0)
            {//長押しの続き or バーレージのアイテム
                if (control.long_flag)
                {//長押し
                    ex_done = false;

                    List<byte> work = long_makeflag[0];

                    // Empty cells inside a long note use the next slot of the active pattern. A 0
                    // slot skips the cell entirely; a 2 slot on a long note of type 4 switches to
                    // the Item2 prefab and offset 3.
                    if (work[control.make_count++] == 0)
                    {
                        return;
                    }
                    if (work[control.make_count - 1] == 2 && control.long_type == 4)
                    {//超長押し切替
                        ex_done = true;
                    }

                    kind = control.long_type;
                    score = kind & 0x3f;
                }
                else if (control.barrage_flag)
                {//バーレージ(連打処理)

                    // Barrage fill cells also read the pattern, but they become kind 5, which gets
                    // a marker and no Item.
                    List<byte> work = long_makeflag[0];

                    if (work[control.make_count++] == 0)
                    {
                        return;
                    }

                    kind = 5;
                    score = kind & 0x3f;
                }
                else
                {
                    // An empty cell outside any long note or barrage makes nothing and resets the
                    // draw order to 20000.
                    control.order = 20000;
                    return;
                }
            }

            // Each object's time is its cell index times the cell length: ptr 16 at 0.03125 s
            // gives 0.5 s.
            delta = control.ptr * control.beat_delta_time;

            if (kind != 5)
            {
                //ゲームオブジェクトを複製
                GameObject pfb;
                if (!ex_done)
                {
                    pfb = PrefabManager.Instance.GetGameObject("Prefabs/Item");
                }
                else
                {
                    pfb = PrefabManager.Instance.GetGameObject("Prefabs/Item2");
                }

                Item i_par = pfb.gameObject.GetComponent<Item>();
                // The cell index goes in bits 8 and up, leaving the low byte for the position
                // inside a long note: ptr 20 with item_count 3 gives 5123.
                i_par.serialnumber = (control.ptr <<8);

                // Type bits: score 2 gives 1, 3 gives 2, 4 gives 3, 5 gives 4 and 1 gives 0.
                // Marker uses the same value to pick its sprite row.
                int itemtype = 0;
                if (score == 2 || score == 4)
                {
                    itemtype |= 1;
                }

                if (score == 3 || score == 4)
                {
                    itemtype |= 2;
                }
                if (score == 5)
                {
                    itemtype = 4;
                }

                // Each new object draws one step below the last, and the counter wraps back to
                // 20000 when it reaches 0.
                i_par.order = control.order--;
                if (control.order <= 0)
                {
                    control.order = 20000;
                }

                i_par.offset = 0;
                if (score >= 3 && score <= 4)
                {
                    // Phase 0x80 starts a long note and resets its counters, 0x00 continues it
                    // with offset 1 (or 3 after the switch), and 0xC0 ends it with offset 2 and
                    // drops the front pattern. Phase 0x40 clears long_flag.
                    int save = kind & 0xC0;
                    control.long_flag = (save == 0) || (save == 128);

                    control.long_type = ((save == 0) || (save == 128)) ? score : 0;

                    if (save == 0)
                    {
                        i_par.offset = (ex_done) ? 3 : 1;
                    }

                    if (save == 128)
                    {
                        i_par.offset = 0;

                        control.item_count = 0;
                        control.make_count = 0;
                    }
                    if (save == 192)
                    {
                        i_par.offset = 2;
                        long_makeflag.RemoveAt(0);
                    }

                    //ナンバリング
                    i_par.serialnumber |= (control.item_count++);
                }
                else if (score == 5)
                {
                    control.item_count = 0;
                    control.make_count = 0;

                }

                //影響範囲
                make_num = 1;

                //次の影響範囲計測位置
                range = control.beat_delta_time;


                if (score >= 3 && score <= 5)
                {
                    // At a start cell the chart is scanned forward from ptr to the first cell with
                    // both top bits set. make_num counts the cells from start to end inclusive,
                    // and range is the end time. A start at 100 ending at 112 gives 13 cells and
                    // 112*0.03125 = 3.5 s. Each start cell needs a matching end cell later in the
                    // chart.
                    if ((kind & 0xC0) == 128)
                    {

                        int end_offset = 0;
                        //ヒット可能数をカウントする
                        while (true)
                        {
                            if ((stage_score[control.ptr + end_offset] & (Item.KIND)0xC0) == (Item.KIND)0xC0) break;
                            end_offset++;
                        }

                        if (score == 5)
                        {                            //指定時間継続用のフラグ取り
                            make_num = end_offset + 1;
                            range = (control.ptr + end_offset) * control.beat_delta_time;

                            MakeLongFlag(make_num);
                        }
                        else
                        {
                            //指定時間継続用のフラグ取り
                            make_num = end_offset + 1;
                            // long_range keeps the count so the later middle cells of this long
                            // note report the same span.
                            control.long_range = make_num;
                            range = (control.ptr + end_offset) * control.beat_delta_time;

                            MakeLongFlag(make_num);
                        }

                    }
                    else
                    {
                        // Middle cells of a long note reuse long_range and barrage middles report
                        // 0. All non-start cells keep range at one cell length.
                        if (score == 5)
                        {
                            make_num = 0;
                        }
                        else
                        {
                            make_num = control.long_range;
                        }
                    }
                }


                //親の設定
                i_par.parent = this;

                i_par.itemid = kind;

                i_par.itemtype = itemtype;


                control.item_total++;

                i_par.time = delta;

                //サウンドＩＤ
                i_par.seid = item_data[score].seid;

                //最後の品か否か
                i_par.last = false;

                //範囲時間（正確に言えば末尾まで）
                control.save_range = range;

                //影響範囲
                control.save_count = make_num;

                //データを作る
                i_par.Initialize(delta, control.save_range, control.save_count);

            }
        }

        //マーカー用
        delta = control.ptr * control.beat_delta_time;

        //ゲームオブジェクトを複製
        GameObject pfbm = PrefabManager.Instance.GetGameObject("Prefabs/Marker");
        // A marker is made for each cell that gets this far, with or without an Item. It follows
        // the Item's serial number, type bits and phases, but uses its own mark_count and never
        // drops patterns.
        Marker i_parm = pfbm.gameObject.GetComponent<Marker>();
        i_parm.serialnumber = (control.ptr << 8);

        int itemtype2 = 0;
        if (score == 2 || score == 4)
        {
            itemtype2 |= 1;
        }

        if (score == 3 || score == 4)
        {
            itemtype2 |= 2;
        }
        if (score == 5)
        {
            itemtype2 = 4;
        }

        i_parm.order = control.order--;
        i_parm.offset = 0;


        if (score >= 3 && score <= 4)
        {
            int save = kind & 0xC0;
            control.long_flag = save == 0 || save == 128;
            control.long_type = ((save == 0) || save == 128) ? score : 0;

            if (save == 0)
            {
                i_parm.offset = 1;
            }

            if (save == 128)
            {
                control.mark_count = 0;


                i_parm.offset = 0;
            }
            if (save == 192)
            {


                i_parm.offset = 2;
            }

            //ナンバリング
            i_parm.serialnumber |= (control.mark_count++);
        }
        else if (score == 5)
        {
            // Barrage phases set barrage_flag the way long phases set long_flag: a start or middle
            // turns it on and an end (0xC0) turns it off.
            int barr = kind & 0xC0;
            control.barrage_flag = barr == 0 || barr == 128;
            control.barrage_type = ((barr == 0) || (barr == 128)) ? score : 0;
            if (barr == 0)
            {
                i_parm.offset = 1;
            }

            if (barr == 128)
            {
                control.mark_count = 0;
                i_parm.offset = 0;
            }
            if (barr == 192)
            {
                i_parm.offset = 2;
            }

            //ナンバリング
            i_parm.serialnumber |= (control.mark_count++);
        }


        //親の設定
        i_parm.parent = this;

        i_parm.itemid = kind;

        //実際の回収アイテム表示部マーカー
        i_parm.itemtype = itemtype2;

        // When no Item was made for this cell (barrage fills and 0xC5), save_range and save_count
        // still hold the last Item's values, and the marker takes those.
        i_parm.time = delta;

        //サウンドＩＤ
        i_parm.seid = item_data[score].seid;

        //データを作る
        i_parm.Initialize(delta, control.save_range, control.save_count, (kind != 0x85), (kind & 0xC0) == 0);

        //85のデータ発生
        if (kind == 0x85)
        {
            // A barrage start (0x85) gets two markers. The first is hidden because sw is false;
            // this copy is shown with offset 0 and without the x widening.
            GameObject obj = PrefabManager.Instance.GetGameObject("Prefabs/Marker");
            Marker i_parm2 = obj.gameObject.GetComponent<Marker>();


            i_parm2.serialnumber = i_parm.serialnumber;
            i_parm2.offset = 0;
            i_parm2.order = i_parm.order;
            i_parm2.parent = this;
            i_parm2.itemid = kind;
            i_parm2.itemtype = itemtype2;
            i_parm2.time = delta;
            //サウンドＩＤ
            i_parm2.seid = item_data[score].seid;
            //データを作る
            i_parm2.Initialize(delta, control.save_range, control.save_count, true, false);
        }
    }

    //long一覧を生成する
    void MakeLongFlag(int count)
    {
        // Builds the slot pattern for a long or barrage note of count cells and queues it in
        // long_makeflag.
        byte[] work = new byte[count];

        for (int i = 0; i < count; i++)
        {
            work[i] = 0; //0:なし1:つま先2終わり
        }

        float mark_pos;
        int mark_end;

        int niko;

        // Adding 0.9999 before truncating rounds up: bpm 160 gives 80/30 = 2.67 and niko 3. The
        // step is then 7.5 - niko cells, and marking stops 10 - niko cells before the end.
        niko = (int)((240f - SystemControl.work.gw.stage_bpm) / 30f+0.9999f);

        mark_end = 10 - niko;

        mark_pos = 7.5f - niko;

        // Marks stop 10 - niko slots before the end; if count is smaller, mark_end goes negative
        // and writing work[mark_end] throws.
        mark_end = count - mark_end;
        // With count 30 and niko 3, mark_end is 23, marks land at 4, 9, 13, 18 and 22, and slot 23
        // is then set too.
        while (mark_pos < mark_end)
        {

            work[(int)mark_pos] = 1;
            mark_pos += (7.5f - niko);
        }

        SongInformation si = SystemControl.sys.info[SystemControl.work.gw.song_no];

        work[mark_end] = 1;
        // On stage_id 1 the mark nearest the middle becomes 2, with ties going to the lower side,
        // and up to two slots on each side of it are cleared. In the example above, centre 15
        // picks 13 and clears 11, 12, 14 and 15.
        if (si.stage_id == 1)
        {
            int center = count/2;

            int center_down = center;
            int center_up = center;
            while (center_down > 0 && work[--center_down] == 0)
            {
            }
            while (center_up < (count - 1) && work[++center_up] == 0)
            {
            }

            int now;
            if ((center - center_down) > (center_up - center))
            {
                now = center_up;
            }
            else
            {
                now = center_down;
            }
            work[now] = 2;

            for (center = 1; center < 3; center++)
            {
                if (now + center < count) work[now + center] = 0;
                if (now - center >= 0) work[now - center] = 0;
            }
        }

        List<byte> pattern = new List<byte>();

        for (int i = 0; i < count; i++)
        {
            pattern.Add(work[i]);
        }
        // Appended at the back, while MakeItem always reads index 0.
        long_makeflag.Add(pattern);

    }


    //
    // アイテム取得時加算される個数
    //
    public void DecRest()
    {
        // Counts successful collections; Initialize resets it.
        control.eat_success_num++;

    }

    public void LastPos(int index, bool scale, Vector3 pos)
    {
    }


    public void SetPerfectFailed(int id)
    {
    }

    //時間から表示角度を求める
    public float MakeTimeToDisplayAngle(float time)
    {
        float _angle = 0;

        // Position is measured as distance from the marker line: an object 1 s ahead lies 500
        // units further on, about 29.05 degrees past the marker angle.
        float marker_distance = SubRoutine.Angle2Distance(HitCheck.MarkerAngle);

        float _distance = (time - control.total_time) * Get1SecDistance() + marker_distance;

        // C#'s % keeps the sign, so a time already passed can give a negative angle, which is then
        // moved into 0 to 360.
        _angle = (_distance / ITEM_DIS2ANG) % 360f;

        if (_angle < 0) _angle += 360;
        if (_angle > 360) _angle -= 360;
        return _angle;
    }



    /// <summary>
    /// Play state shared by SeekItem, MakeItem and MakeTimeToDisplayAngle. Because it is a struct,
    /// it only changes through the control field.
    /// </summary>
    public struct ControlData
    {
        //１秒辺りの移動距離(倍率込み)
        public float sec1_distance;

        //1拍あたりの時間
        public float beat_delta_time;

        //アイテム出現時間
        public float make_time;
        public float scroll_speed;

        //ステージ進行時間
        public float total_time;
        /// <summary>
        /// Look-ahead in seconds added to total_time when SeekItem decides what to spawn.
        /// </summary>
        public float add_time;

        //STAGE_SCORE装填状況
        public int ptr;

        //固有番号
        public int make_id;
        /// <summary>
        /// Number of nonzero chart cells in phase 0x00 or 0x80, set by LoadStageData.
        /// </summary>
        public int total_num;

        //実出現数
        public int item_total;
        public int eat_total;

        //長押し中か否か
        public bool long_flag;
        public int barrage_type;
        public int barrage_count;
        public int barrage_range;
        public int save_count;

        //存続秒数
        public float save_range;

        //連打中か否か
        public bool barrage_flag;

        /// <summary>
        /// Position inside the current long note, stored in the low byte of each Item's serial
        /// number; mark_count does the same for markers.
        /// </summary>
        public int item_count;
        public int mark_count;
        /// <summary>
        /// Index into the active long_makeflag pattern, advanced on each empty cell inside a long
        /// note or barrage.
        /// </summary>
        public int make_count;
        ///long or barrrage
        public int long_type;


        //描画順
        public int order;


        /// <summary>
        /// Cell count of the current long note, reused by its middle cells.
        /// </summary>
        public int long_range;
        public int eat_success_num;

        /// <summary>
        /// Last frame's Time.deltaTime, stored by SeekItem.
        /// </summary>
        public float deltaTime;
    }

    //作る対象の設定情報管理
    struct ItemData
    {
        /// <summary>
        /// Name and sound ID from one ItemTable row, keyed by type 1 to 5.
        /// </summary>
        public string name;
        //作るものはSE
        public int seid;
    }


}
