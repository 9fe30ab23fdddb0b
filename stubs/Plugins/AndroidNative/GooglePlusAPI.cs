// Stand-in for the Android native plug-in's Google+ API: there is no account to forget here.
using UnityEngine;

public class GooglePlusAPI : SA_Singleton<GooglePlusAPI>
{
	public void clearDefaultAccount()
	{
		Debug.Log("GooglePlusAPI: clearDefaultAccount");
	}
}
