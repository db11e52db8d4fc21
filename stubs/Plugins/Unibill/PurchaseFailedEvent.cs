// Stand-in for Unibill's PurchaseFailedEvent (billing plug-in, not in the repo): a purchase that did not go through.
namespace Unibill
{
	public class PurchaseFailedEvent
	{
		public PurchaseFailedEvent(PurchasableItem purchasedItem, PurchaseFailureReason reason)
		{
			PurchasedItem = purchasedItem;
			Reason = reason;
		}

		public PurchasableItem PurchasedItem { get; private set; }
		public PurchaseFailureReason Reason { get; private set; }
	}
}
