/*
 * Decides when to grant a daily reward from a timestamp and a consecutive-day count kept in
 * PlayerPrefs, then opens the reward popup. The first launch only records that it has run, and
 * from later launches CheckForReward polls once a second. A grant writes the new count and time
 * before the popup opens, so the next poll sees a fresh timestamp and stays quiet for a day.
 */
using UnityEngine;
using UnityEngine.Events;

public class DailyRewardHandler : MonoBehaviour
{
	public const int SecondsInDay = 24 * 60 * 60;
	public const int NumDayCount = 5;
	public const string FirstRunKey = "DailyRewardFirstRun";
	public const string ConsecutiveDayCountKey = "ConsecutiveDayCount";
	public const string LastRewardedTime = "LastRewardedTime";

	int _consecutiveDayCount;

	[SerializeField] UnityEvent _dailyRewardOpened = new UnityEvent();
	[SerializeField] UnityEvent _dailyRewardClosed = new UnityEvent();

	private int _firstRun = 1;
	
	void Awake()
	{
		_firstRun = PlayerPrefs.GetInt(FirstRunKey, 1);
		
		if (_firstRun == 1) {
			PlayerPrefs.SetInt(FirstRunKey, 0);
			PlayerPrefs.Save();
		} else {
			Debug.Log("Checking for reward...");
			InvokeRepeating("CheckForReward", 1, 1);
		}
	}

	void HandlePopupClosed()
	{
		_dailyRewardClosed.Invoke();
	}
	
	/// <summary>
	/// Example: a last reward at 1000 and a current time of 91000 give a delta of 90000, inside the
	/// one-to-two-day window, so a count of 2 becomes 3, capped at NumDayCount. A delta under a day
	/// does nothing, and a delta of exactly two days still matches the first window.
	/// </summary>
	void CheckForReward()
	{
		int currentTimestamp = GetCurrentTimestamp();
		int lastTimestamp = PlayerPrefs.GetInt(LastRewardedTime, currentTimestamp);
		int dayCount = PlayerPrefs.GetInt(ConsecutiveDayCountKey, 0);
		
		int deltaTime = currentTimestamp - lastTimestamp;
		
		if (!PlayerPrefs.HasKey(LastRewardedTime)) {
            AudioManager.Play("celebration");
			Debug.Log("Starting a new day.");
			ResolveReward(1, currentTimestamp);
		} else if (deltaTime >= SecondsInDay && deltaTime <= 48 * 60 * 60) {
            AudioManager.Play("celebration");
			Debug.Log("Getting daily reward.");
			ResolveReward(Mathf.Min(NumDayCount, dayCount + 1), currentTimestamp);
		} else if (deltaTime >= 48 * 60 * 60) {
            AudioManager.Play("celebration");
			Debug.Log("Missed a day. Resetting the day count.");
			ResolveReward(1, currentTimestamp);
		}
	}
	
	void ResolveReward(int consecutiveDayCount, int timestamp)
	{
		PlayerPrefs.SetInt(ConsecutiveDayCountKey, consecutiveDayCount);
		PlayerPrefs.SetInt(LastRewardedTime, timestamp);

		DailyRewardPopup popup = DailyRewardPopup.Show();

		if (popup != null) {
			popup.OnClose.AddListener(HandlePopupClosed);
			_dailyRewardOpened.Invoke();
		}
	}
	
	/// <summary>
	/// Only differences between these values are compared, so the epoch chosen here does not shift
	/// the day windows; the result is truncated to whole seconds.
	/// </summary>
	public static int GetCurrentTimestamp()
	{
		System.DateTime epoch = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
		double elapsed = (System.DateTime.UtcNow - epoch).TotalSeconds;
		
		return (int)elapsed;
	}
}
