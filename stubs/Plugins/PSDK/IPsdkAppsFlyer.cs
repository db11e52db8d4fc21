// Stand-in for the TabTale PSDK's IPsdkAppsFlyer (ads/analytics SDK, not in the repo): purchase reports for attribution.
namespace TabTale.Plugins.PSDK
{
	public interface IPsdkAppsFlyer
	{
		void ReportPurchase(string price, string currency);
	}
}
