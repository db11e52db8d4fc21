/*
 * Spawns a number of coin copies under a parent and flies each from a start point to an end point
 * with its TweenPosition, with a fixed delay between coins. Animate stores its inputs in fields
 * before it starts StartAnimation, because that coroutine reads them. Each coin gets its own
 * waiting coroutine that fires CoinFinished when the coin's flight time ends. After the last wait,
 * AnimationFinished fires and the object deactivates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

[System.Serializable]
public class AnimatedCoinEvent : UnityEvent<GameObject>
{
}

public class AnimatedCoin : MonoBehaviour
{
	[SerializeField] float _duration;
	[SerializeField] float _delayBetweenCoins;
	[SerializeField] GameObject _coinPrefab;

	int _numberOfCoins;
	Vector3 _startPosition;
	Vector3 _endPosition;
	GameObject _parent;
	
	[SerializeField] AnimatedCoinEvent _coinFinished = new AnimatedCoinEvent();
	[SerializeField] UnityEvent _animationFinished = new UnityEvent();
	
	public AnimatedCoinEvent CoinFinished {
		get {
			return _coinFinished;
		}
	}

	public UnityEvent AnimationFinished {
		get {
			return _animationFinished;
		}
	}

	public void Animate(Vector3 startPosition, Vector3 endPosition, int numberOfCoins, float duration, GameObject parent = null)
	{
		_numberOfCoins = numberOfCoins;
		_startPosition = startPosition;
		_endPosition = endPosition;
		_duration = duration;

		// A null parent falls back to this object, so the coins become inactive along with it when
		// it deactivates at the end.
		if (parent != null) {
			_parent = parent;
		} else {
			_parent = gameObject;
		}

		StartCoroutine(StartAnimation());
	}
	
	/// <summary>
	/// Example with 3 coins, delay 0.1 and duration 0.5: coins start at 0, 0.1 and 0.2 seconds, and
	/// the final wait runs from 0.3 to 0.8. The last coin's wait ends at 0.7, so every CoinFinished
	/// fires before deactivation stops this object's coroutines.
	/// </summary>
	IEnumerator StartAnimation()
	{
		List<TweenPosition> coins = new List<TweenPosition>();

		for (int i = 0; i < _numberOfCoins; ++i) {
			GameObject coin = NGUITools.AddChild(_parent, _coinPrefab);
			
			if (coin != null) {
				TweenPosition tp = coin.GetComponent<TweenPosition>();
				
				tp.from = _startPosition;
				tp.to = _endPosition;
				tp.duration = _duration;
				
				coins.Add(tp);

				StartCoroutine(WaitForCoinCompletion(tp.gameObject, _duration));

				if (i < _numberOfCoins) {
					yield return new WaitForSeconds(_delayBetweenCoins);
				}
			}
		}
		
		yield return new WaitForSeconds(_duration);

		_animationFinished.Invoke();

		gameObject.SetActive(false);
	}

	IEnumerator WaitForCoinCompletion(GameObject coin, float duration)
	{
		yield return new WaitForSeconds(duration);
        AudioManager.Play("CoinRewarded");
		_coinFinished.Invoke(coin);
	}
}
