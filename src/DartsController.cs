/*
 * Runs a round of darts. StartGame destroys old darts, lowers gravity and spawns the first dart.
 * Each dart's ContactWasMade event calls GrabNextDart, which spawns another dart until the
 * per-round count is used up. It then invokes the finish event one second later. Spawned darts are
 * kept in a list so StartGame and Reset can destroy them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DartsController : MonoBehaviour {
	[SerializeField] private GameObject _dartPrefab;

	[SerializeField] private int _numDartsPerRound = 3;
	private int _numDarts;

	[SerializeField] private UnityEngine.Events.UnityEvent _onFinish = new UnityEngine.Events.UnityEvent();

	private List<Dart> _darts = new List<Dart>();

	private Dart _currentDart;

	public void StartGame() {
		// Empty darts
		foreach (Dart dart in _darts) {
			Destroy(dart.gameObject);
		}
		_darts.Clear();

		Physics.gravity = new Vector3(0.0f, -6.0f, 0.0f);
		_numDarts = _numDartsPerRound;
		GrabNextDart();
	}

	public void SetActive(bool active) {
		if (_currentDart != null) {
			_currentDart.GetComponent<Collider>().enabled = active;
		}
	}

	public void Reset() {
		// Empty darts
		foreach (Dart dart in _darts) {
			Destroy(dart.gameObject);
		}
		_darts.Clear();

		_currentDart = null;
	}

	public void GrabNextDart() {
		// With 3 darts per round, StartGame spawns one (2 left), the first two contacts spawn the
		// rest (down to 0), and the third contact finds zero and ends the round.
		if (_numDarts == 0) {
			StartCoroutine(ProcessFinishGame());
			return;
		}

		_currentDart = SpawnDart();
		--_numDarts;
	}

	private Dart SpawnDart() {
		GameObject dart = Instantiate(_dartPrefab);

		if (dart != null) {
			Dart newDart = dart.GetComponent<Dart>();

			if (newDart != null) {
				newDart.ContactWasMade += GrabNextDart;
				_darts.Add(newDart);

				return newDart;
			} else {
				throw new System.ApplicationException("No Dart component attached to prefab.");
			}
		} else {
			throw new System.ApplicationException("Couldn't instantiate Dart prefab.");
		}
	}

	private IEnumerator ProcessFinishGame() {
		yield return new WaitForSeconds(1.0f);

		_onFinish.Invoke();
	}
}
