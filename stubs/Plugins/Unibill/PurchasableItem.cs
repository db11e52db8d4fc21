// Stand-in for Unibill's PurchasableItem (billing plug-in, not in the repo): a product from the project's list. With no
// store there is no price and nothing is available to buy.
public class PurchasableItem
{
	public PurchasableItem(string id)
	{
		Id = id;
	}

	public string Id { get; private set; }
	public string localizedPriceString { get { return null; } }
	public string isoCurrencySymbol { get { return null; } }
	public bool AvailableToPurchase { get { return false; } }
}
