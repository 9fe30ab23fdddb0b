// Stand-in for the Android native plug-in's purchase record.
public class GooglePurchaseTemplate
{
	public string SKU;
	public GooglePurchaseState state;

	public GooglePurchaseTemplate(string SKU, GooglePurchaseState state)
	{
		this.SKU = SKU;
		this.state = state;
	}
}
