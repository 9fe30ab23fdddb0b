/*
 * Pause overlay input. The first touch on Back, Home, Options or Restart records 0 to 3, plays
 * "back" for 0 and 1 or "go" for 2 and 3, and latches. Escape records 0. The caller polls IsEnded,
 * then GetSelectItem, which returns -1 until a choice is made.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{

	int id;
	bool bEnded;
	void Awake()
	{
		id = -1;
		bEnded = false;
	}

	// Update is called once per frame
	void Update()
	{
		// Once latched, further input is ignored.
		if (bEnded)
		{
			return;
		}

		GameObject o;
		if (SystemControl.touch.GetTouchObject(out o))
		{
			if (o == null) return;
			int n;
			if (o.name == "Back")
			{
				n = 0;
			}
			else if (o.name == "Home")
			{
				n = 1;
			}
			else if (o.name == "Options")
			{
				n = 2;
			}
			else if (o.name == "Restart")
			{
				n = 3;
			}
			else
			{
				return;
			}
			id = n;
			SystemControl.sound.PlaySE((n < 2) ? "back" : "go");
			bEnded = true;
		}
		else
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				id = 0;
				SystemControl.sound.PlaySE((id < 2) ? "back" : "go");
				bEnded = true;
			}
		}

	}
	public bool IsEnded()
	{
		return bEnded;
	}
	public int GetSelectItem( )
	{
		return id;
	}
}
