/*
 * Shows one day's reward slot and switches it between an upcoming, a claimable and a completed
 * look through ItemState.
 */
using UnityEngine;

public class DailyRewardItem : MonoBehaviour
{
	public enum State
	{
		None,
		Claim,
		Completed
	};

	[SerializeField] int _rewardAmount;
	[SerializeField] GameObject _dayObj;
	[SerializeField] GameObject _claimObj;
	[SerializeField] GameObject _completionObj;
	[SerializeField] UILabel _amountLabel;
	[SerializeField] UISprite _rewardSprite;
	[SerializeField] UITweener _tween;

	State _state;

	public int RewardAmount {
		get { return _rewardAmount; }
	}

	/// <summary>
	/// Each state activates exactly one of the day, claim and completion objects, greys the sprite
	/// only when completed, and runs the tween only while claimable; this setter is the one place
	/// that drives these visuals.
	/// </summary>
	public State ItemState {
		get { return _state; }
		set {
			_state = value;

			switch (_state) {
			case State.None:
				_dayObj.SetActive(true);
				_claimObj.SetActive(false);
				_completionObj.SetActive(false);
				_rewardSprite.color = Color.white;
				_tween.enabled = false;
				break;
			case State.Claim:
				_dayObj.SetActive(false);
				_claimObj.SetActive(true);
				_completionObj.SetActive(false);
				_rewardSprite.color = Color.white;
				_tween.enabled = true;
				break;
			case State.Completed:
				_dayObj.SetActive(false);
				_claimObj.SetActive(false);
				_completionObj.SetActive(true);
				_rewardSprite.color = Color.gray;
				_tween.enabled = false;
				break;
			default:
				break;
			}
		}
	}
	
	void Awake()
	{
		// The label is built once from the serialized amount.
		_amountLabel.text = _rewardAmount + " coins";
	}
	
	public void CompleteDay()
	{

	}
}
