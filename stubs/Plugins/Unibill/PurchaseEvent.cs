// Stand-in for Unibill's PurchaseEvent (billing plug-in, not in the repo): a completed purchase.
namespace Unibill
{
	public class PurchaseEvent
	{
		public PurchaseEvent(PurchasableItem purchasedItem)
		{
			PurchasedItem = purchasedItem;
		}

		public PurchasableItem PurchasedItem { get; private set; }
	}
}
