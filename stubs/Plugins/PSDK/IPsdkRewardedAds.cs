// Stand-in for the TabTale PSDK's IPsdkRewardedAds (ads/analytics SDK, not in the repo): the rewarded video service.
namespace TabTale.Plugins.PSDK
{
	public interface IPsdkRewardedAds
	{
		bool IsAdReady();
		bool ShowAd();
	}
}
