using UnityEngine;

/// <summary>
/// Runs one purchase through the billing plug-in. The shop polls the two statics: bPurchaseEnded
/// turns true when the plug-in answers, and bPurchaseResult is 0 when bought, -1 when failed, 1
/// when already owned and 2 when cancelled (the shop shows those two for 120 frames, then takes
/// them as 0 and -1).
/// </summary>
public class AndroidIAPurchase
{
	public static bool bPurchaseEnded = false;
	public static int bPurchaseResult = 0;

	private static bool bListening = false;

	public static void Purchase(string product_id)
	{
		if ( !bListening ) {
			bListening = true;
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		}
		bPurchaseEnded = false;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase( product_id );
	}

	private static void OnProductPurchased(BillingResult result)
	{
		Debug.Log( "Purchase result : " + result.response + " " + result.message );
		if ( result.isSuccess ) {
			bPurchaseResult = 0;
		}
		else if ( result.response == BillingResult.BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED ) {
			bPurchaseResult = 1;
		}
		else if ( result.response == BillingResult.BILLING_RESPONSE_RESULT_USER_CANCELED ) {
			bPurchaseResult = 2;
		}
		else {
			bPurchaseResult = -1;
		}
		bPurchaseEnded = true;
	}
}
