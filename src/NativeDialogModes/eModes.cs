using UnityEngine;

namespace NativeDialogModes {  
	/// <summary>
	/// Values follow declaration order from 0, so reordering changes them.
	/// </summary>
	public enum eModes {  
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG
	}
}
