// Stand-in for the ads/analytics SDK's PSDKMgr (plug-in, not in the repo): hands out the stand-in services kept in
// PsdkStandIn. Setup succeeds but raises nothing; the SDK's events come only from PsdkEventSystem's Raise methods.
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public class PSDKMgr : PsdkSingleton<PSDKMgr>
	{
		public bool Setup()
		{
			Debug.Log("PSDK stand-in set up (no ads network)");
			return true;
		}

		// The app reports it is ready after a resume; the stand-in counts the reports.
		public void AppIsReady()
		{
			PsdkStandIn.AppIsReadyCalls++;
		}

		public IPsdkRewardedAds GetRewardedAdsService() { return PsdkStandIn.Services; }
		public IPsdkBanners GetBannersService() { return PsdkStandIn.Services; }
		public IPsdkLocationManagerService GetLocationManagerService() { return PsdkStandIn.Services; }
		public IPsdkAppsFlyer GetAppsFlyerService() { return PsdkStandIn.Services; }
		public IPsdkAnalytics GetAnalyticsService() { return PsdkStandIn.AnalyticsUp ? PsdkStandIn.Services : null; }
	}
}
