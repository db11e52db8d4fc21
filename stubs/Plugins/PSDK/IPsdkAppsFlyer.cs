// Stand-in for the ads/analytics SDK's IPsdkAppsFlyer (plug-in, not in the repo): purchase reports for attribution.
namespace TabTale.Plugins.PSDK
{
	public interface IPsdkAppsFlyer
	{
		void ReportPurchase(string price, string currency);
	}
}
