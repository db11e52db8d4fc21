/*
 * Decides whether to show the rate-us popup and records a choice to stop showing it. Show passes
 * three gates in turn: no stored opt-out for the current version, a satisfaction counter reaching
 * MaxSatisfactionPoints, and a gap of WaitDurationSeconds since the previous showing. The counter
 * and timing are static and last only while the app runs, while the opt-out is saved in
 * PlayerPrefs.
 */
using UnityEngine;
using TabTale.Plugins.PSDK;
using Prime31;

public class RateUsPopup : Popup 
{
	const int WaitDurationSeconds = 360;
	const int MaxSatisfactionPoints = 3;
	const float CurrentVersion = 1f;
	const string PopupPrefabName = "Popups/Popup_RateUs";
	const string NeverShowKey = "RateUs_NeverShow";

	static int _satisfactionCount;
	static bool _hasShown = false;
	static float _previousTime;
	
	[SerializeField] string _iOSAppStoreLink;
	[SerializeField] string _androidAppStoreLink;
	[SerializeField] GameObject _checkboxObj;

	public string AppStoreLink {
		get {
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				return _iOSAppStoreLink;
			return _androidAppStoreLink;
		}
	}

	protected override void Awake()
	{
		base.Awake ();
		AudioManager.Play("swipe2");
		_checkboxObj.SetActive (false);
	}
	
	protected override void OnDestroy()
	{
		// The checkbox object's active state is the do-not-show choice; it is saved as the current
		// version when the popup closes.
		if(_checkboxObj.activeSelf)
		{
			PlayerPrefs.SetFloat(NeverShowKey, CurrentVersion);
			PlayerPrefs.Save();
		}
		
		base.OnDestroy();
	}

	public void ToggleDoNotShowAgain()
	{
		TTCommon.LogEvent("Rate_Us_Do_Not_Show_Again_Button_Click", false, new string[] {"Clicked", ""});

		_checkboxObj.SetActive(!_checkboxObj.activeSelf);
	}

	public void VisitAppStoreLink()
	{
		TTCommon.LogEvent("Rate_Us_Now_Button_Click", false, new string[] {"Clicked", ""});

		Application.OpenURL(AppStoreLink);
		PlayerPrefs.SetFloat(NeverShowKey, CurrentVersion);
		PlayerPrefs.Save();
		AudioManager.Play("buttons");
	}
	
	public void FlurryLaterButtonClick()
	{
		TTCommon.LogEvent("Rate_Us_Later_Button_Click", false, new string[] {"Clicked", ""});
	}
	
	public void FlurryCloseButtonClick()
	{
		TTCommon.LogEvent("Rate_Us_Close_Button_Click", false, new string[] {"Clicked", ""});
	}
	
	/// <summary>
	/// Sets the counter so the next Show clears the count gate.
	/// </summary>
	public static void Prime()
	{
		_satisfactionCount = MaxSatisfactionPoints;
	}
	
	public static RateUsPopup Show()
	{
		float neverShowVersion = PlayerPrefs.GetFloat(NeverShowKey, 0);

		if (neverShowVersion > 0 && neverShowVersion == CurrentVersion) {
			return null;
		}

		// Example: starting from 0, the first two calls give 1 and 2 and return null, and the
		// third gives 3 and passes. The counter is never lowered here, so later calls are held
		// back only by the cooldown.
		if (++_satisfactionCount < MaxSatisfactionPoints) {
			Debug.Log("Didn't show: " + _satisfactionCount + " neverShowVersion: " + neverShowVersion);
			return null;
		}

		if (_hasShown) {
			float elapsed = Time.realtimeSinceStartup - _previousTime;
			
			// realtimeSinceStartup measures real seconds since launch, so the cooldown runs in
			// real time.
			if (elapsed < WaitDurationSeconds) {
				Debug.Log("Unable to show popup. Please try again in " + (WaitDurationSeconds - elapsed) + " seconds.");
				return null;
			}
		}

		TTCommon.LogEvent ("Rate_Us_PopUp_Opened", false, new string[] {"Opened", ""});

		_previousTime = Time.realtimeSinceStartup;
		_hasShown = true;

		return MenuStack.PushPopup<RateUsPopup>(PopupPrefabName);
	}
}
