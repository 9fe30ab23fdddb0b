// Stand-in for the Android native plug-in's billing result, with Google Play billing's response codes.
public class BillingResult
{
	public const int BILLING_RESPONSE_RESULT_OK = 0;
	public const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
	public const int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3;
	public const int BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED = 7;

	public int response;
	public string message;

	public BillingResult(int response, string message)
	{
		this.response = response;
		this.message = message;
	}

	public bool isSuccess {
		get { return response == BILLING_RESPONSE_RESULT_OK; }
	}
}
