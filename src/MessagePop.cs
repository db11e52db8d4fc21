using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a short pop: the object rises by _height and holds, then its scale tween runs and the
/// object hides itself.
/// </summary>
public class MessagePop : MonoBehaviour
{
	[SerializeField] TweenPosition _positionTween;
	[SerializeField] TweenScale _scaleTween;
	
	[SerializeField] float _transitionDuration = 0.2f;
	[SerializeField] float _holdDuration = 0.5f;
	[SerializeField] float _height = 0.5f;
	
	public float TransitionDuration {
		get { return _transitionDuration; }
		set {
			_transitionDuration = Mathf.Max(0, value);
			_positionTween.duration = _transitionDuration;
			_scaleTween.duration = _transitionDuration;
		}
	}
	
	public float HoldDuration {
		get { return _holdDuration; }
		set { _holdDuration = Mathf.Max(0, value); }
	}
	
	void Awake()
	{
		// Passing the serialized values through the setters clamps negatives to zero and copies
		// the transition time into both tweens.
		TransitionDuration = _transitionDuration;
		HoldDuration = _holdDuration;
		_positionTween.from = transform.localPosition;
		_positionTween.to = _positionTween.from + new Vector3(0, _height, 0);
	}
	
	/// <summary>
	/// Returns the coroutine so a caller can yield until the pop ends.
	/// </summary>
	public Coroutine Play()
	{
		gameObject.SetActive(true);
		return StartCoroutine(Process());
	}
	
	IEnumerator Process()
	{
		_positionTween.ResetToBeginning();
		_scaleTween.ResetToBeginning();
		
		gameObject.SetActive(true);
		
		_positionTween.PlayForward();
		// With the defaults this waits 0.2 + 0.5 = 0.7 seconds, then 0.2 more for the scale tween,
		// 0.9 seconds in all.
		yield return new WaitForSeconds(_positionTween.duration + HoldDuration);
		
		_scaleTween.PlayForward();
		yield return new WaitForSeconds(_scaleTween.duration);
		
		gameObject.SetActive(false);
	}
}
