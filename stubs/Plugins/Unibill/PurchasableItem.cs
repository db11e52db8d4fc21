// Stand-in for Unibill's PurchasableItem (billing plug-in, not in the repo): a product from the project's list. With no
// store there is no price (unless a test sets one) and nothing is available to buy.
public class PurchasableItem
{
	public PurchasableItem(string id)
	{
		Id = id;
	}

	public string Id { get; private set; }
	// Null unless a test lists the product in the store at a price (Unibiller.SetPriceForTest).
	public string localizedPriceString { get; internal set; }
	public string isoCurrencySymbol { get; internal set; }
	public bool AvailableToPurchase { get { return false; } }
}
