// Stand-in for the Android native plug-in's billing inventory: the store's products and the purchases it knows of.
using System.Collections.Generic;

public class AndroidInventory
{
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

	public bool IsProductPurchased(string SKU)
	{
		foreach (GooglePurchaseTemplate p in purchases) {
			if (p.SKU == SKU && p.state == GooglePurchaseState.PURCHASED) {
				return true;
			}
		}
		return false;
	}
}
