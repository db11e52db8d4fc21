using UnityEngine;
using TabTale.Plugins.PSDK;
using Prime31;

/// <summary>
/// Plays a rewarded ad on click and adds a fixed number of coins when the ad closes with a reward.
/// The close handler is subscribed only once an ad starts, and it removes itself when called. The
/// _subscribed flag lets OnDestroy remove the handler if the object is destroyed first.
/// </summary>
public class FreeCoinsButton : MonoBehaviour
{
	[SerializeField] int _rewardAmount = 5;

	bool _subscribed;

	void Awake()
	{
		IPsdkRewardedAds rewarded = PSDKMgr.Instance.GetRewardedAdsService();
	}

	void OnDestroy()
	{
		if (PsdkSingleton<PsdkEventSystem>.Instance != null && _subscribed) {
			PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdDidClosedWithResultEvent -= HandleVideoAdClosed;
		}
	}
	
	void OnClick()
	{
		// With no network connection, an alert is shown and no ad is requested.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
			return;
		}
		
		IPsdkRewardedAds rewarded = PSDKMgr.Instance.GetRewardedAdsService();
		
		if (rewarded != null && rewarded.IsAdReady()) {
			rewarded.ShowAd();
			PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdDidClosedWithResultEvent += HandleVideoAdClosed;
			_subscribed = true;
		}
		AudioManager.Play("buttons");
	}
	
	void HandleVideoAdClosed(bool rewarded)
	{
		if (rewarded) {
			NativeAlertManager.instance.ShowAlertWindowWithButton("Thank You", "You've been awarded " + _rewardAmount + " coins.", "OK");
            AudioManager.Play("CoinRewarded");
			Game.NumCoins += _rewardAmount;
		}

		PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdDidClosedWithResultEvent -= HandleVideoAdClosed;
		_subscribed = false;
	}
}
