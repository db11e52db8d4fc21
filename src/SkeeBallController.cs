/*
 * Runs a skee ball game. StartGame spawns the configured number of balls into a queue, one per
 * frame and two units apart. After the intro sound and one second, it moves the first ball into
 * the player's hand. Each ball's finish event calls PopBall, which hands over the next queued ball
 * or invokes the game-finished event once the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkeeBallController : MonoBehaviour {
	[SerializeField] private GameObject _skeeBallItemPrefab = null;

	[SerializeField] private Transform _skeeBallQueueContainer = null;
	[SerializeField] private Transform _skeeBallPlayerContainer = null;

	[SerializeField] private int _numBalls = 3;

	[SerializeField] private UnityEngine.Events.UnityEvent _onGameFinished = new UnityEngine.Events.UnityEvent();

	private List<SkeeBall> _skeeBalls = new List<SkeeBall>();

	private void Awake() {
		Physics.gravity = new Vector3(0.0f, -30.0f, 0.0f);
	}

	public void StartGame() {
		StartCoroutine(ProcessQueuePopulation());
	}

	private IEnumerator ProcessQueuePopulation() {
		for (int i = 0; i < _numBalls; ++i) {
			var queueItem = (GameObject)Instantiate(_skeeBallItemPrefab,
				                _skeeBallQueueContainer.position + Vector3.forward * 2.0f * i, Quaternion.identity);
			
			if (queueItem != null) {
				var skeeBall = queueItem.GetComponent<SkeeBall>();

				if (skeeBall != null) {
					skeeBall.OnFinish.AddListener(PopBall);
					_skeeBalls.Add(skeeBall);
				} else {
					throw new System.ApplicationException("No SkeeBall component attached to GameObject.");
				}
			} else {
				throw new System.ApplicationException("Couldn't instantiate prefab.");
			}

			yield return null;
		}

		AudioManager.Play("SkeeBall_Intro");

		yield return new WaitForSeconds(1.0f);

		PopBall();
	}

	public void PopBall() {
		// With 3 balls, the first PopBall hands over ball one, the finishes of balls one and two
		// hand over the rest, and the third finish ends the game.
		if (_skeeBalls.Count > 0) {
			_skeeBalls[0].transform.SetParent(_skeeBallPlayerContainer);
			_skeeBalls[0].transform.localPosition = Vector3.zero;

			_skeeBalls[0].Reset();
			_skeeBalls.RemoveAt(0);
		} else {
			_onGameFinished.Invoke();
		}
	}
}
