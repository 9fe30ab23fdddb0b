// Stand-in for the Android native plug-in's store product: id, title and the price text as the store shows it.
public class GoogleProductTemplate
{
	public string SKU;
	public string title;
	public string localizedPrice;
}
