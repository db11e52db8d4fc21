/*
 * Base for popups: the transition tween plays in on Awake and reverses on Dismiss, with
 * WillDismiss and DidDismiss called around the wait before destruction.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Popup : MonoBehaviour
{
	[SerializeField] UITweener _transitionTween;
	[SerializeField] UnityEvent _onClose = new UnityEvent();

	public UnityEvent OnClose {
		get { return _onClose; }
	}

	protected virtual void WillDismiss()
	{
	}

	protected virtual void DidDismiss()
	{
	}

	protected virtual void Awake()
	{
		if (_transitionTween != null) {
			_transitionTween.ResetToBeginning();
			_transitionTween.PlayForward();
		}
	}

	protected virtual void OnDestroy()
	{
		// Fires on any destruction, so close listeners run whether or not Dismiss was used.
		_onClose.Invoke();
	}

	public void Dismiss()
	{
		if (_transitionTween != null) {
			StartCoroutine(ProcessDismiss());
		} else {
			// Without a tween, the object is destroyed at once and both hooks are skipped.
			Destroy(gameObject);
		}
	}
	
	IEnumerator ProcessDismiss()
	{
		_transitionTween.PlayReverse();

		WillDismiss();
		yield return new WaitForSeconds(_transitionTween.duration);
		DidDismiss();

		Destroy(gameObject);
	}
}
