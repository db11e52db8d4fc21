// Stand-in for the ads/analytics SDK's services (plug-in, not in the repo): the state behind PSDKMgr's services.
// Ads answer "not ready / not shown" until a test sets RewardedAdReady, BannerReady or ReadyLocations; analytics and
// AppsFlyer print and record what they are given. ResetForTest clears it all and gives PsdkEventSystem a fresh instance.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public static class PsdkStandIn
	{
		public static bool RewardedAdReady;
		public static bool BannerReady;
		public static readonly HashSet<string> ReadyLocations = new HashSet<string>();
		// The analytics service exists (as after the SDK's setup) unless a test takes it away.
		public static bool AnalyticsUp = true;

		// What the game did: the banner on screen, ads shown, locations reported, analytics and purchase reports in order.
		public static bool BannerShown;
		public static int RewardedAdsShown;
		public static int AppIsReadyCalls;
		public static readonly List<string> ReportedLocations = new List<string>();
		public static readonly List<string> ShownLocations = new List<string>();
		public static readonly List<(string name, IDictionary<string, string> parameters, bool timed, bool ended)> LoggedEvents =
			new List<(string name, IDictionary<string, string> parameters, bool timed, bool ended)>();
		public static readonly List<(string price, string currency)> AppsFlyerPurchases = new List<(string price, string currency)>();

		public const float BannerHeight = 50f;

		internal static readonly Service Services = new Service();

		public static void ResetForTest()
		{
			RewardedAdReady = BannerReady = BannerShown = false;
			RewardedAdsShown = AppIsReadyCalls = 0;
			AnalyticsUp = true;
			ReadyLocations.Clear();
			ReportedLocations.Clear();
			ShownLocations.Clear();
			LoggedEvents.Clear();
			AppsFlyerPurchases.Clear();
			PsdkSingleton<PsdkEventSystem>.Replace();
		}

		internal sealed class Service : IPsdkRewardedAds, IPsdkBanners, IPsdkLocationManagerService, IPsdkAppsFlyer, IPsdkAnalytics
		{
			bool IPsdkRewardedAds.IsAdReady() { return RewardedAdReady; }

			bool IPsdkRewardedAds.ShowAd()
			{
				if (!RewardedAdReady) return false;
				RewardedAdsShown++;
				Debug.Log("PSDK: rewarded video shown");
				return true;
			}

			bool IPsdkBanners.Show()
			{
				if (!BannerReady) return false;
				BannerShown = true;
				return true;
			}

			void IPsdkBanners.Hide() { BannerShown = false; }
			bool IPsdkBanners.IsActive() { return BannerShown; }
			float IPsdkBanners.GetAdHeight() { return BannerHeight; }

			void IPsdkLocationManagerService.ReportLocation(string location) { ReportedLocations.Add(location); }
			bool IPsdkLocationManagerService.IsLocationReady(string location) { return ReadyLocations.Contains(location); }

			long IPsdkLocationManagerService.Show(string location)
			{
				if (!ReadyLocations.Contains(location)) return 0;
				ShownLocations.Add(location);
				Debug.Log("PSDK: location shown " + location);
				return 1;
			}

			void IPsdkAppsFlyer.ReportPurchase(string price, string currency)
			{
				AppsFlyerPurchases.Add((price, currency));
				Debug.Log("PSDK AppsFlyer purchase " + price + " " + currency);
			}

			void IPsdkAnalytics.LogEvent(string eventName, IDictionary<string, string> eventParams, bool timed)
			{
				LoggedEvents.Add((eventName, eventParams, timed, false));
				Debug.Log("PSDK analytics " + (timed ? "timed " : "") + "event " + eventName + Describe(eventParams));
			}

			void IPsdkAnalytics.EndLogEvent(string eventName, IDictionary<string, string> eventParams)
			{
				LoggedEvents.Add((eventName, eventParams, true, true));
				Debug.Log("PSDK analytics end event " + eventName + Describe(eventParams));
			}

			void IPsdkAnalytics.ReportPurchase(string price, string currency, string productId)
			{
				Debug.Log("PSDK analytics purchase " + price + " " + currency + " " + productId);
			}

			static string Describe(IDictionary<string, string> eventParams)
			{
				if (eventParams == null || eventParams.Count == 0) return "";
				return " {" + string.Join(", ", eventParams.Select(p => p.Key + "=" + p.Value)) + "}";
			}
		}
	}
}
