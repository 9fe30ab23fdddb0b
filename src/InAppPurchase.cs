/*
 * A shop screen that pages through store items six at a time, reacts to taps and follows a
 * purchase until a result arrives. Start fills work.item through SystemControl.sys.InitializeStore
 * from the purchase manager's inventory. Update first loads a page prefab whenever new_page
 * differs from old_page, then runs a step machine: 0 waits for taps, 1 and 2 change page, 3 polls
 * the static AndroidIAPurchase flags after BuyItem. ChangeMenu fills the loaded prefab's slots,
 * and the owner polls IsEnded.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppPurchase : MonoBehaviour
{
	/// <summary>
	/// step selects the Update branch (0 idle, 1 previous page, 2 next page, 3 awaiting purchase);
	/// a gap between old_page and new_page requests a page load; wait_time counts frames in step 3.
	/// </summary>
	public struct Work
	{
		public bool bInitialized;
		public bool bEnded;
		public bool bBuyEnded;
		public int step;
		public int old_page;
		public int new_page;
		public int select_page;
		public int select_index;
		public int phase;
		public GameObject list_object;
		public GameObject currp_object;
		public int wait_time;
		public System.Collections.Generic.List<IAPItem> item;
	}
	public Work work;
	
	// Use this for initialization
	void Start ()
	{
		work.bInitialized = false;
		work.item = new System.Collections.Generic.List<IAPItem> ();
		SystemControl.sys.InitializeStore (work.item, SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products);

		// -1 against new_page 0 makes the first Update load page 0.
		work.old_page = -1;
		work.new_page = 0;
	}

	/// <summary>
	/// Removes the current page instance at once so the next LoadPage can replace it; step 1/2
	/// calls it before changing new_page.
	/// </summary>
	public void Destroy()
	{
		DestroyImmediate (work.currp_object);
	}

	// Update is called once per frame
	void Update ()
	{
		if (work.new_page != work.old_page) {
			LoadPage (work.new_page);
			work.old_page = work.new_page;
		}

		switch (work.step) {
		case 0:
			{
				GameObject target;
				if ( SystemControl.touch.GetTouchObject( out target ) ) {
					// Returning here, as for Back and the arrows, also skips the Escape check
					// below for this frame.
					if ( target == null ) return;
					if (target.name == "Back") {
						work.bEnded = true;
						return;
					}
					if (target.name == "Up_Arrow") {
						SystemControl.sound.PlaySE ("go");
						work.step = 1;
						return;
					}
					if (target.name == "Down_Arrow") {
						SystemControl.sound.PlaySE ("go");
						work.step = 2;
						return;
					}

					// Slot buttons are named Music01 to Music06; midx ends at 6 when no name
					// matched, and the tap is then ignored.
					int midx;
					for ( midx = 0 ; midx < 6 ; midx++ ) {
						string name = string.Format("Music{0:D2}",(midx+1));
						if ( target.name == name ) break;
					}
					if ( midx < 6 ) {
						// The slot is kept in select_page/select_index so step 3 can find the
						// bought item later.
						int idx = work.new_page;
						work.select_page = idx;
						work.select_index = midx;
						// Owned slots only play a sound; otherwise BuyItem starts a purchase and
						// step 3 polls for its outcome.
						if ( !SystemControl.sys.IsPurchased( work.item, idx, midx ) ) {
								work.bBuyEnded = false;
							SystemControl.sys.BuyItem(work.item, idx, midx );
								SystemControl.sound.PlaySE ("go");
							    SubRoutine.MakeToast(SystemControl.sys.common_text[14]);
								work.wait_time = 0;
								work.step = 3;
						}
						else {
							SystemControl.sound.PlaySE ("lankC");
						}
					}
				}
				if (Input.GetKeyDown (KeyCode.Escape)) {
					work.bEnded = true;
				}
			}
			break;
		case 1:		//	前のページ
		case 2:		//	次のページ
			{
				// Example with 8 items on page 1: step 2 gives page 2, and 12 is not below 8, so
				// nothing changes; step 1 gives page 0, which passes.
				int page = work.new_page + ( work.step == 1 ? -1 : 1 );
				if ( page >= 0 && page * 6 < work.item.Count ) {
					// The old page is destroyed before new_page changes; the top of Update loads
					// the new one on the next frame.
					Destroy ();
					work.new_page = page;
				}
				work.step = 0;
			}
			break;
		case 3:
			{
				// Result 0 means success and -1 failure; 1 and 2 are held for a while and then
				// rewritten to 0 and -1 so the branches above handle them on a later frame.
				if ( AndroidIAPurchase.bPurchaseEnded ) {
					if ( AndroidIAPurchase.bPurchaseResult == 0 ) {
						SubRoutine.ClearToast ();
						// The stored language value decides word order: below 2 the title comes
						// before the message, otherwise after it.
						int Lang = SystemControl.backup.gamedata.song_unlock[ BackupControl.LANGUAGE ];
						string s;
						IAPItem item = SystemControl.sys.GetPurchaseItem ( work.item, work.select_page, work.select_index );
						if ( Lang < 2 ) {
							s = item.title + " " + SystemControl.sys.common_text[9];
						}
						else {
							s = SystemControl.sys.common_text[9] + " " + item.title;
						}
						SubRoutine.MakeToast ( s );
						SystemControl.sys.RestoreFlag ( work.item, work.select_page, work.select_index );
						SystemControl.backup.Save ();
						// Redraws the bought item's page so its price text becomes the purchased
						// label.
						ChangeMenu ( work.select_page );
					}
					if (AndroidIAPurchase.bPurchaseResult == -1) {
						SubRoutine.MakeToast ( SystemControl.sys.common_text[8] );
						work.step = 0;
					}
                    if ( AndroidIAPurchase.bPurchaseResult == 1 ) {
                        // The post-increment compares the old value, so the rewrite happens on the
                        // 121st polling frame.
                        if ( work.wait_time++ >= 120 ) {
                            work.wait_time = 0;
							AndroidIAPurchase.bPurchaseResult = 0;
						    SubRoutine.ClearToast ();
                        }
                    }
					else if ( AndroidIAPurchase.bPurchaseResult == 2 ) {
						if ( work.wait_time++ >= 120 ) {
							work.wait_time = 0;
							AndroidIAPurchase.bPurchaseResult = -1;
							SubRoutine.ClearToast ();
						}
					}
                    else {
					    // Results 0 and -1 reach here after their handling above and return to
					    // idle in the same frame.
					    work.step = 0;
                    }
				}
			}
			break;
		}
	}

	void LoadPage(int page)
	{
		// Page 0 loads Shop01, page 1 Shop02, and so on.
		string resname = string.Format( "Prefabs/UI/Shop{0:D2}", (page+1) );
		GameObject g = (GameObject)Resources.Load( resname );
		// The instance is kept so Destroy and ChangeMenu work on it.
		work.currp_object = (GameObject)Instantiate( g, Vector3.zero, Quaternion.identity );
		ChangeMenu ( page );
	}

	void ChangeMenu(int page)
	{
		int count = work.item.Count;

		int head = page * 6;
		// A page past the end of the list leaves the prefab as loaded. With 8 items, page 1 gives
		// head 6 and quantity 2; page 0 is capped at 6.
		if ( head >= count ) return;

		int quantity = count - head;
		if ( quantity >= 6 ) quantity = 6;
		
		int i;

		UnityEngine.UI.Text [] texts = work.currp_object.transform.Find( "Canvas/Item" ).GetComponentsInChildren<UnityEngine.UI.Text>();
		// Every slot is hidden first and only the first quantity are shown again, so empty slots
		// neither render nor take touches.
		for ( i = 0 ; i < texts.Length ; i++ ) {
			texts[i].enabled = false;
		}

		BoxCollider2D [] cols = work.currp_object.transform.Find( "Item" ).GetComponentsInChildren<BoxCollider2D>();
		for ( i = 0 ; i < cols.Length ; i++ ) {
			cols[i].enabled = false;
		}

		SpriteRenderer [] sr = work.currp_object.transform.Find( "Item" ).GetComponentsInChildren<SpriteRenderer>();
		for ( i = 0 ; i < sr.Length ; i++ ) {
			sr[i].enabled = false;
		}

		for ( i = 0 ; i < quantity ; i++ ) {
			IAPItem item = work.item[i];

			work.currp_object.transform.Find( string.Format("Item/Music{0:D2}",(i+1)) ).GetComponent<SpriteRenderer>().enabled = true;
			work.currp_object.transform.Find( string.Format("Item/Music{0:D2}",(i+1)) ).GetComponent<BoxCollider2D>().enabled = true;

			SpriteRenderer sr0 = work.currp_object.transform.Find( string.Format("Item/Disc{0:D2}",(i+1)) ).GetComponent<SpriteRenderer>();
			string resname = "Texture/icon/Disc";
			sr0.enabled = true;
			// "001_ob" has '0' first and '1' third and gets the OB icon; "100_tb01" and
			// "music_hz01" get the disc icon.
			if (item.product_id [0] == '0' && item.product_id [2] == '1') {
				resname = "Texture/icon/OB";
			}
			sr0.sprite = Resources.Load<Sprite>(resname);

			Text t = work.currp_object.transform.Find( string.Format("Canvas/Item/Desc{0:D2}",(i+1)) ).GetComponent<Text>();
			t.enabled = true;
			SystemControl.SetWorldFont (t);
			t.text = item.description;

			t = work.currp_object.transform.Find( string.Format("Canvas/Item/Title{0:D2}",(i+1)) ).GetComponent<Text>();
			t.enabled = true;
			SystemControl.SetWorldFont (t);
			t.text = item.title;

			// Owned slots show common_text[7] in place of price_text.
			bool sw = SystemControl.sys.IsPurchased( work.item, page, i );
			t = work.currp_object.transform.Find( string.Format("Canvas/Item/Price{0:D2}",(i+1)) ).GetComponent<Text>();
			t.enabled = true;
			SystemControl.SetWorldFont (t);
			t.text = sw ? SystemControl.sys.common_text[7] : item.price_text;
		}
	}

	public bool IsEnded()
	{
		return work.bEnded;
	}
}
