/*
 * Waits on a credits screen until Back is touched or Escape is pressed, then latches bEnded for
 * the owner to poll through IsEnded. Escape is checked only on frames where GetTouchObject reports
 * no touch.
 */
using UnityEngine;

public class CreditMenu : MonoBehaviour
{
	/***********************************************/
	//      変数
	/***********************************************/
	private bool	 bEnded = false;
	
	// Use this for initialization
	void Awake ()
	{
		bEnded   = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( bEnded ) return;
		
		GameObject	gameObj;
		if( SystemControl.touch.GetTouchObject( out gameObj ) )
		{	// タッチしたら
			if( gameObj == null ) return;
			
			if( gameObj.name == "Back" ){ bEnded = true; }
		}else if( Input.GetKeyDown( KeyCode.Escape ) ){ bEnded = true; }
	}

	/***********************************************/
	//      外部提供
	/***********************************************/
	public bool IsEnded(){ return bEnded; }
}
