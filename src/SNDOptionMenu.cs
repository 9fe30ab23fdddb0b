/*
 * Handles a sound options screen. Touching a selection sprite sets the BGM or SE volume from its
 * sorting order and applies it, then the current choices are highlighted in red again. Back or
 * Escape ends the screen, and callers poll IsEnded.
 */
using System;
using UnityEngine;

public class SNDOptionMenu : MonoBehaviour
{
	private bool bGUI;

	private bool bEnded;

	public SNDOptionMenu()
	{
	}

	private void Awake()
	{
		this.bGUI = false;
		this.bEnded = false;
		this.UpdateOption();
		return;
	}

	private void Update()
	{
		// Once Back or Escape has ended the menu, all further input is ignored.
		if (this.bEnded)
		{
			return;
		}
		UnityEngine.GameObject dObject;
		if (SystemControl.touch.GetTouchObject(out dObject))
		{
			if (dObject == null)
			{
				return;
			}
			if (dObject.name == "Back")
			{
				this.bEnded = true;
			}
			else
			{
				UnityEngine.SpriteRenderer dComponent = dObject.GetComponent<UnityEngine.SpriteRenderer>();
				int sortingOrder = dComponent.sortingOrder;
				// The sorting order encodes the choice: 31000–31004 set BGM volume 0–4 and
				// 31005–31009 set SE volume 0–4, so 31007 gives SE 2. Other orders change nothing.
				if (sortingOrder >= 31000 && sortingOrder <= 31004)
				{
					SystemControl.backup.gamedata.bgm_volume = (byte)(sortingOrder - 31000);
					SystemControl.sound.PlaySE("go");
					SystemControl.sound.SetBGMVolume(SystemControl.backup.gamedata.bgm_volume);
				}
				if (sortingOrder >= 31005 && sortingOrder <= 31009)
				{
					SystemControl.backup.gamedata.se_volume = (byte)(sortingOrder - 31005);
					// The SE volume is applied before the confirmation sound, so that sound plays
					// at the new level.
					SystemControl.sound.SetSEVolume(SystemControl.backup.gamedata.se_volume);
					SystemControl.sound.PlaySE("go");
				}
				this.UpdateOption();
			}
		}
		else if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
		{
			this.bEnded = true;
		}
	}

	private void UpdateOption()
	{
		UnityEngine.SpriteRenderer[] dComponentsInChildren = UnityEngine.GameObject.Find("Selection").GetComponentsInChildren<UnityEngine.SpriteRenderer>();
		for (int i = 0; i < dComponentsInChildren.Length; i++)
		{
			dComponentsInChildren[i].color = UnityEngine.Color.white;
		}
		// Volume v highlights the sprite named with v+1 in two digits, so BGM volume 2 selects
		// BGM_Off03. If no sprite has that name, Array.Find returns null.
		string dName = string.Format("BGM_Off{0:D2}", SystemControl.backup.gamedata.bgm_volume + 1);
		UnityEngine.SpriteRenderer dSelected = Array.Find(dComponentsInChildren, (sr1) => {
			return sr1.name.Equals(dName);
		});
		dSelected.color = UnityEngine.Color.red;
		dName = string.Format("SE_Off{0:D2}", SystemControl.backup.gamedata.se_volume + 1);
		dSelected = Array.Find(dComponentsInChildren, (sr1) => {
			return sr1.name.Equals(dName);
		});
		dSelected.color = UnityEngine.Color.red;
	}

	public bool IsEnded()
	{
		return this.bEnded;
	}
}
