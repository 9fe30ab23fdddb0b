// Stand-in for the Android native plug-in's Google Play connection: sign-in succeeds at once.
using System;
using UnityEngine;

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_UNCONFIGURED;

	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void connect()
	{
		state = GPConnectionState.STATE_CONNECTED;
		Debug.Log("GooglePlayConnection: connected");
		if (ActionConnectionResultReceived != null) {
			ActionConnectionResultReceived(new GooglePlayConnectionResult(GP_GamesActivityResultCodes.RESULT_OK));
		}
	}

	public void disconnect()
	{
		state = GPConnectionState.STATE_DISCONNECTED;
	}
}
