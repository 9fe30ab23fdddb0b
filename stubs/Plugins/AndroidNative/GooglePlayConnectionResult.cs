// Stand-in for the Android native plug-in's connection result, passed to GooglePlayConnection.ActionConnectionResultReceived.
public class GooglePlayConnectionResult
{
	public GP_GamesActivityResultCodes code;

	public GooglePlayConnectionResult(GP_GamesActivityResultCodes code)
	{
		this.code = code;
	}

	public bool IsSuccess {
		get { return code == GP_GamesActivityResultCodes.RESULT_OK; }
	}
}
