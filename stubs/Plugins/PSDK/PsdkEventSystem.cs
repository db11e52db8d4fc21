// Stand-in for the ads/analytics SDK's PsdkEventSystem (plug-in, not in the repo): the SDK's events, raised only
// when the host or a test calls the matching Raise method (events nothing raises have none). Location-loaded and
// banner-hidden events also update PsdkStandIn's state.
using System;
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public class PsdkEventSystem : PsdkSingleton<PsdkEventSystem>
	{
		public event Action onPsdkReady;
		public event Action<AppLifeCycleResumeState> onResumeEvent;
		public event Action<AudioClip> onPlaySoundEvent;
		public event Action onStartAnimationEndedEvent;
		public event Action<string, long> onShownEvent;
		public event Action<string, long> onShownFailedEvent;
		public event Action<string, long> onClosedEvent;
		public event Action onConfigurationLoadedEvent;
		public event Action<string, string> onLocationFailedEvent;
		public event Action<string, long> onLocationLoadedEvent;
		public event Action onRewardedAdWillShowEvent;
		public event Action<bool> onRewardedAdDidClosedWithResultEvent;
		public event Action onRewardedAdIsNotReadyEvent;
		public event Action onRewardedAdIsReadyEvent;
		public event Action onBannerShownEvent;
		public event Action onBannerFailedEvent;
		public event Action onBannerConfigurationUpdateEvent;
		public event Action onBannerHiddenEvent;
		public event Action onBannerCloseEvent;
		public event Action<bool> pauseGameMusicEvent;

		public void RaisePsdkReady() { onPsdkReady?.Invoke(); }
		public void RaiseResume(AppLifeCycleResumeState state) { onResumeEvent?.Invoke(state); }
		public void RaiseClosed(string location, long attributes) { onClosedEvent?.Invoke(location, attributes); }

		public void RaiseLocationLoaded(string location, long attributes)
		{
			PsdkStandIn.ReadyLocations.Add(location);
			onLocationLoadedEvent?.Invoke(location, attributes);
		}

		public void RaiseRewardedAdDidClosedWithResult(bool rewarded) { onRewardedAdDidClosedWithResultEvent?.Invoke(rewarded); }

		public void RaiseBannerHidden()
		{
			PsdkStandIn.BannerShown = false;
			onBannerHiddenEvent?.Invoke();
		}
	}
}
