/*
 * Shows a calorie count in the child Text named "Calorie" and animates it toward a target value.
 * Set moves both the shown and target values at once, Add raises only the target, and Update steps
 * the shown value toward it each frame. Get returns the target, not the number on screen. Awake
 * disables the component, so the count animates only after Enabled(true) turns it and its child
 * Texts on.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalorieDisplay : MonoBehaviour
{
	private	Text	txt;
	/// <summary>
	/// new_calorie is the target value and calorie is the value currently drawn; Update closes the
	/// gap between them.
	/// </summary>
	private int	new_calorie, calorie;
	
	/***********************************************/
	//	Awake
	/***********************************************/
	void Awake ()
	{
		calorie = new_calorie = 0;
		txt = this.transform.FindChild( "Calorie" ).GetComponent<Text>();
		txt.text = string.Format( "{0}", calorie );
		this.enabled = false;
	}
	
	/***********************************************/
	//	Reset
	/***********************************************/
	public void Reset()
	{
		new_calorie = calorie = 0;
		txt.text = string.Format( "{0}", calorie );
	}
	
	/***********************************************/
	//	Set
	/***********************************************/
	public void Set( int cal )
	{
		new_calorie = calorie = cal;
	}

	/***********************************************/
	//	Get
	/***********************************************/
	public int Get()
	{
		return( new_calorie );
	}
	
	/***********************************************/
	//	Add
	/***********************************************/
	public void Add( int cal )
	{
		// Negative amounts are ignored, so between Set or Reset calls the target can only grow.
		if( cal < 0 ) return;
		new_calorie += cal;
	}
	
	/***********************************************/
	//	Enabled
	/***********************************************/
	public void Enabled( bool sw )
	{
		Text[] texts = GetComponentsInChildren<Text>();
		for( int i=0 ; i<texts.Length ; ++i ) texts[i].enabled = sw;
		this.enabled = sw;
	}
	
	/***********************************************/
	//	Update
	/***********************************************/
	private void Update ()
	{
		// A zero gap means the text already shows the target, so the text is not rewritten.
		int differ = new_calorie - calorie;
		if( differ == 0 ) return;
		
		// The step size grows with the number of digits in the gap. For example, a gap of 250 adds
		// 11 per frame until fewer than 100 remain, then adds 1 per frame.
		if( differ < 100 ) calorie ++;
		else if( differ < 1000 ) calorie += 11;
		else if( differ < 10000 ) calorie += 111;
		else if( differ < 100000 ) calorie += 1111;
		else if( differ < 1000000 ) calorie += 11111;
		else if( differ < 10000000 ) calorie += 111111;
		else if( differ < 100000000 ) calorie += 1111111;
		else if( differ < 1000000000 ) calorie += 11111111;

		txt.text = string.Format( "{0}", calorie );
	}
}
