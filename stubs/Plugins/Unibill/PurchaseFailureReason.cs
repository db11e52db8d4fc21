// Stand-in for Unibill's PurchaseFailureReason (billing plug-in, not in the repo): why a purchase failed.
namespace Unibill
{
	public enum PurchaseFailureReason { BillerNotReady, ItemUnavailable, UserCancelled }
}
