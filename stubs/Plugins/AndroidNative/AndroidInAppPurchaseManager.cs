// Stand-in for the Android native plug-in's billing manager: no store answers here, so a purchase answers unpaid unless a test marked the product paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionProductPurchased;

	// No store answers here, so inventory.products stays empty.
	public AndroidInventory inventory = new AndroidInventory();

	private List<string> paidByTest = new List<string>();

	public void purchase(string SKU)
	{
		BillingResult result;
		if (paidByTest.Contains(SKU)) {
			GooglePurchaseTemplate p = new GooglePurchaseTemplate(SKU, GooglePurchaseState.PURCHASED);
			inventory.purchases.Add(p);
			result = new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "paid");
		}
		else {
			result = new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE, "no store answers here");
		}
		Debug.Log("AndroidInAppPurchaseManager: purchase " + SKU + " -> " + result.message);
		if (ActionProductPurchased != null) {
			ActionProductPurchased(result);
		}
	}

	// For tests only (nothing in the game or the player calls it): later purchases of SKU are answered paid.
	public void TestOnlyMarkPaid(string SKU)
	{
		paidByTest.Add(SKU);
	}

	// For tests only (nothing in the game or the player calls it): the inventory holds a bought SKU, as after a purchase on another install.
	public void TestOnlyAddPurchase(string SKU)
	{
		inventory.purchases.Add(new GooglePurchaseTemplate(SKU, GooglePurchaseState.PURCHASED));
	}
}
