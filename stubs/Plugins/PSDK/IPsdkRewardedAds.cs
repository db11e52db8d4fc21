// Stand-in for the ads/analytics SDK's IPsdkRewardedAds (plug-in, not in the repo): the rewarded video service.
namespace TabTale.Plugins.PSDK
{
	public interface IPsdkRewardedAds
	{
		bool IsAdReady();
		bool ShowAd();
	}
}
