/*
 * Tracks a queue of target serial numbers and, each frame, fills the public HitState from the
 * first queued target's Marker and Item, both found by serial number among the children of the
 * object tagged ReuseBox. AddTarget and RemoveTarget change the queue and immediately re-pick the
 * sprite for the head target. Update refreshes the state and places this object at MarkerAngle on
 * a circle around the field centre. GetJudgement grades the head marker's angular distance from
 * MarkerAngle, and SetMarkerEffect spawns an effect prefab for a judge value.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitCheck : MonoBehaviour
{
	public struct HitState
	{
		/// <summary>
		/// UpdateState sets this to -1 when the queue is empty, and GetCurrentItemNumber and
		/// GetCurrentMarkerNumber match against it.
		/// </summary>
		public int serialnumber ;
		/// <summary>
		/// Marker time minus the controller's total_time, so it is positive while the marker is
		/// still ahead.
		/// </summary>
		public float time_diff ;
		public int judgement ;
		public int itemid ;
		public int itemtype ;
		public string hit_se ;
		public string lodge_se ;
	}
	public HitState state ;
	public bool disp_helper ;

	public enum KIND{
		UNKNOWN,
		SMALL,
		LARGE ,
		SMALL_LONG ,
		LARGE_LONG,
		BIG ,
		MAX,
	};



	
	public enum STATE
	{
		NORMAL,
		BITE,
		MAX,
	};
	
	Vector3 position;
	Sprite[] sprites;
	int[] sprites_num ;
	SpriteRenderer render ;
	Animator anim;
	float ITEM_CENTER ;
	public static float MarkerAngle = 84.0f ;

	/// <summary>
	/// Indexed by the low 7 bits of an item type, so the entry order follows KIND from UNKNOWN to
	/// BIG.
	/// </summary>
	string[] MarkSpriteTable = new string[]
	{
		"PatEatR" ,
		"PatEatL" ,
		"PatEatR" ,
		"PatEatL" ,
		"PatEatLR" ,
		"PatEatLR" ,
	};
	/// <summary>
	/// Serial numbers in the order they were added; only element 0 drives the state, sprite and
	/// judgement.
	/// </summary>
	List<int> target_number = new List<int> ();

	// Use this for initialization
	public void Awake () {
		sprites = Resources.LoadAll<Sprite>("Texture/item");
		// Each table name is resolved to its position in sprites once, so SetNext can index
		// without searching; when no name matches, the stored index equals sprites.Length.
		sprites_num = new int[MarkSpriteTable.Length];
		for (int loop = 0; loop < sprites_num.Length; loop++)
		{
			int i = 0;
			for (; i < sprites.Length ; i++)
			{
				if (sprites[i].name == MarkSpriteTable[loop])
					break ;
			}
			sprites_num[loop] = i ;
		}
		render = GetComponent<SpriteRenderer>();
	}
	public void Clear()
	{
		target_number.Clear () ;
		render.sprite = null ;
	}

	// Update is called once per frame
	public void Update () {
		UpdateState () ;
		DrawItem () ;
	}
	void UpdateState()
	{
		// With no target the state resets to serial -1 and zeros, while hit_se and lodge_se keep
		// their previous values.
		if (target_number.Count == 0)
		{
			state.serialnumber = -1;
	        state.itemid = 0;
	        state.itemtype = 0;
			state.judgement = 0 ;
			state.time_diff = 0.0f ;
			return ;
		}
        Marker marker = GetMarkerNumber(target_number[0]) ;
        // A serial whose marker is gone clears the whole queue, not only its head, and leaves the
        // state as it was set last frame.
        if ( marker == null )
		{
			target_number.Clear ();
			return ;
		}
		state.serialnumber = marker.serialnumber ;
		state.time_diff = marker.time - MainGame.item_mgr.control.total_time ;
		state.judgement = GetJudgement() ;
		state.itemid = marker.itemid ;
		state.itemtype = marker.itemtype ;
		// マーカーヒット、ミス時のSEを取得
		state.hit_se = GetItemNumber(target_number[0]).GetSE(true);
		state.lodge_se = GetItemNumber(target_number[0]).GetSE(false);
		
	}
	void DrawItem()
	{
		const float offset = 90.0f ;
		float angle = MarkerAngle ;
		// The default MarkerAngle of 84 gives rot 6; angles above 90 make rot negative, so it is
		// wrapped into 0..360.
		float rot = offset - angle;
		if (rot < 0) rot += 360.0f ;

		// distance is -(field_center + 0.6), measured from the point (0, field_center) that pos.y
		// adds back.
		ITEM_CENTER = - SystemControl.work.gw.field_center - 0.6f ;

		Vector2 pos ;
		float distance = ITEM_CENTER ;
		pos.x =  SubRoutine.angcos (angle) * distance ;
		pos.y =  SubRoutine.angsin (angle) * distance + SystemControl.work.gw.field_center ;

		transform.position = new Vector3 (pos.x , pos.y ,transform.position.z);

		transform.rotation = Quaternion.Euler(0.0f , 0.0f , rot);
		render.enabled = true ;
	}
	public void AddTarget(int serial)
	{
		target_number.Add (serial);
		SetNext () ;
	}

	public void RemoveTarget(int serial)
	{
		target_number.Remove (serial);
		SetNext () ;
	}
	void SetNext()
	{
		if (target_number.Count == 0)
		{
			render.sprite = null ;
			return ;
		}
		Item itm = GetItemNumber (target_number [0]) ;
		// Only the low 7 bits select the sprite, and a BIG item shows nothing unless disp_helper
		// is set.
		int no = itm.itemtype & 0x7f ;
		if (no == (int)KIND.BIG && ! disp_helper)
			render.sprite = null ;
		else render.sprite = sprites[sprites_num[no]];		
	}
	public Item GetItemNumber(int serial)
	{
		// Searches the ReuseBox children again on every call and returns the first serial match,
		// or null.
		Item[] y = GameObject.FindGameObjectWithTag ("ReuseBox").GetComponentsInChildren<Item>(); //ブロック配下のオブジェクトを検索
		if (y.Length == 0)
			return null ;
		int i = 0;
		for (; i < y.Length ; i++)
		{
			if (y[i].serialnumber == serial)
				break ;
		}
		if (i == y.Length)
			return null ;
		return y [i] ;
	}
	public Marker GetMarkerNumber(int serial)
	{
		Marker[] y = GameObject.FindGameObjectWithTag ("ReuseBox").GetComponentsInChildren<Marker>(); //ブロック配下のオブジェクトを検索
		if (y.Length == 0)
			return null ;
		int i = 0;
		for (; i < y.Length ; i++)
		{
		    if (y[i].serialnumber == serial)
				break ;
		}
		if (i == y.Length)
			return null ;
		return y [i] ;
	}
	public Item GetCurrentItemNumber()
	{
		// Matches state.serialnumber, so the result reflects the target as of the last
		// UpdateState.
		Item[] y = GameObject.FindGameObjectWithTag ("ReuseBox").GetComponentsInChildren<Item>(); //ブロック配下のオブジェクトを検索
		if (y.Length == 0)
			return null ;
		int i = 0;
		for (; i < y.Length ; i++)
		{
			if (y[i].serialnumber == state.serialnumber)
				break ;
		}
		if (i == y.Length)
			return null ;
		return y [i] ;
	}
	public Marker GetCurrentMarkerNumber()
	{
		Marker[] y = GameObject.FindGameObjectWithTag ("ReuseBox").GetComponentsInChildren<Marker>(); //ブロック配下のオブジェクトを検索
		if (y.Length == 0)
			return null ;
		int i = 0;
		for (; i < y.Length ; i++)
		{
			if (y[i].serialnumber == state.serialnumber)
				break ;
		}
		if (i == y.Length)
			return null ;
		return y [i] ;
	}
	public int GetJudgement()
	{
		if (target_number.Count == 0) return -1;
		Marker marker = GetMarkerNumber (target_number[0]);
		// Adding 3.25 centres the 6.5-wide window made by eight 0.8125 steps on MarkerAngle.
		float diff = marker.disp_angle - MarkerAngle + 3.25f ;
		// A judge_pos of 2 means no shift; each step away from 2 moves the window by one
		// step_angle.
		int shift = SystemControl.backup.gamedata.judge_pos-2 ;
		float speed = 16.666668f ;
		float step_angle = ((speed / ItemManager.ITEM_DIS2ANG) % 360.0f) ;
		if (step_angle < 0.0f)
			step_angle += 360.0f ;
		if (step_angle > 360.0f)
			step_angle -= 360.0f ;
		diff -= step_angle * (shift) ;
		// A negative diff means the marker has not yet reached the window.
		if (diff < 0.0f) return -3;
		const float jostep = 0.8125f ;
		int count ;
		int judge = 0 ;
		// The steps grade 0,1,2,3,3,2,1,0 across the window. Example with shift 0 and disp_angle
		// 0.5 past MarkerAngle: diff 3.75 drops to 0.5 after four steps and breaks at count 4,
		// returning 3.
		for (count = 0 ; count < 8 ; count++)
		{
			judge = (count < 4 ? count : 7 - count) ;
			if (diff < jostep)
				break ;
			diff -= jostep ;
		}
		// Past all eight steps, a remainder under 3.25 gives -2 and anything further gives -1; -1
		// is also returned when there is no target.
		if (count == 8)
			return diff < 3.25f ? -2 : -1 ;
		return judge ;
	}
	public int GetItemType()
	{
		if (target_number.Count == 0) return 0;
		Marker marker = GetMarkerNumber (target_number[0]);
		return marker.itemtype ;
	}

	public void SetMarkerEffect(int judge)
	{
		// Values below GOOD, and any value other than GOOD, GREAT or PERFECT, spawn no effect.
		if (judge < (int)SubRoutine.JudgeType.GOOD)
			return;

		GameObject effect;
		if (judge == (int)SubRoutine.JudgeType.GOOD)
		{
			effect = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("MarkerEffect/GoodEffect");
		}
		else if (judge == (int)SubRoutine.JudgeType.GREAT)
		{
			effect = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("MarkerEffect/GreatEffect");
		}
		else if (judge == (int)SubRoutine.JudgeType.PERFECT)
		{
    			effect = SingletonMonoBehaviour<PrefabManager>.Instance.GetGameObject("MarkerEffect/PerfectEffect");
		}
		else
		{
			return ;
		}

		MarkerEffect me = effect.GetComponent<MarkerEffect>();
		me.Initialize(judge);
	}
}
