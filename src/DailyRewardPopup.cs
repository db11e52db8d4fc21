/*
 * Lays out the reward days from the stored day count and pays the current day's coins. Claiming
 * first shows a double-it offer. Declining pays at once, while accepting plays a rewarded ad; its
 * close event, subscribed while the popup is enabled, pays double when the ad reports a reward.
 * Payment marks the day completed and flies the claim amount as coins from the day's slot to a
 * target point.
 */
using UnityEngine;
using Prime31;
using TabTale.Plugins.PSDK;

public class DailyRewardPopup : Popup
{
	const string PopupPrefabName = "Popups/Popup_DailyReward";

	[SerializeField] Transform _finalPos;
	[SerializeField] GameObject _closeButtonObj;
	[SerializeField] AnimatedCoin _animatedCoin;
	[SerializeField] UITweener _doubleItTween;
	[SerializeField] DailyRewardItem[] _items;

	int _claimAmount;
	DailyRewardItem _currentItem;

	protected override void Awake()
	{
		base.Awake();
		Refresh();
	
		_doubleItTween.ResetToBeginning();
		_doubleItTween.enabled = false;
	}
	
	void OnEnable()
	{
		PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdDidClosedWithResultEvent += HandleAdClosedWithReward;
	}
	
	void OnDisable()
	{
		if (PsdkSingleton<PsdkEventSystem>.Instance != null) {
			PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdDidClosedWithResultEvent -= HandleAdClosedWithReward;
		}
	}
	
	void HandleAdClosedWithReward(bool rewarded)
	{
		if (rewarded) {
			// Doubling happens before paying, so a claim of 20 becomes 40 coins in the animation.
			_claimAmount *= 2;
			ClaimReward();
		} else {
			// An unfinished ad pays the plain amount, as declining the offer does.
			ClaimReward();
		}
	}
	
	/// <summary>
	/// Adds one coin per call.
	/// </summary>
	public void IncrementCoins()
	{
		Game.NumCoins++;
	}
	
	void ClaimReward()
	{
		_currentItem.ItemState = DailyRewardItem.State.Completed;
		_animatedCoin.Animate(_currentItem.transform.localPosition, _finalPos.localPosition, _claimAmount, 0.5f);
	}

	/// <summary>
	/// Example: a stored count of 3 gives index 2, so items 0 and 1 are completed, item 2 becomes
	/// claimable and supplies the amount, and items from 3 onward are upcoming. A count of 0 leaves
	/// every item upcoming and sets no current item.
	/// </summary>
	public void Refresh()
	{
		int dayIndex = PlayerPrefs.GetInt(DailyRewardHandler.ConsecutiveDayCountKey, 0) - 1;

		for (int i = 0; i < _items.Length; i++) {
			if (i > dayIndex) {
				_items[i].ItemState = DailyRewardItem.State.None;
			} else if (i < dayIndex) {
				_items[i].ItemState = DailyRewardItem.State.Completed;
			} else if (i == dayIndex) {
				_items[i].ItemState = DailyRewardItem.State.Claim;
				_claimAmount = _items[i].RewardAmount;
				_currentItem = _items[i];
			}
		}
	}
	
	public void OnClaimButtonClicked()
	{
		AudioManager.Play("buttons");
		_doubleItTween.PlayForward();
	}
	
	public void OnAcceptDoubleClicked()
	{
		AudioManager.Play("buttons");
		_doubleItTween.PlayReverse();

		if (Application.internetReachability == NetworkReachability.NotReachable) {
			EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
			return;
		}
		
		IPsdkRewardedAds rewarded = PSDKMgr.Instance.GetRewardedAdsService();
		
		if (rewarded != null && rewarded.IsAdReady()) {
			rewarded.ShowAd();
			// Hiding the close button keeps the popup open until the ad's close event pays out.
			_closeButtonObj.SetActive(false);
		}
	}
	
	public void OnDeclineDoubleClicked()
	{
		AudioManager.Play("buttons");

		_doubleItTween.PlayReverse();
		ClaimReward();
	}
	
	public static DailyRewardPopup Show()
	{
		return MenuStack.PushPopup<DailyRewardPopup>(PopupPrefabName);
	}
}
