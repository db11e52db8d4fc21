/*
 * Moves a pizza dropper back and forth along X and spawns a pizza each time it reverses. Awake
 * schedules repeating SetDirection calls at one random interval. SetDirection does nothing unless
 * Activate has started the movement routine. Otherwise it flips the direction, picks a new speed
 * and runs GeneratePizza. Each pizza's caught and dropped events are forwarded to the Inspector
 * events, and the pizzas are listed so Reset can destroy them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PizzaGenerator : MonoBehaviour {
	private const float Offset = 1.5f;

	[SerializeField] private GameObject _pizzaPrefab = null;
	[SerializeField] private ParticleSystem _pizzaSmoke = null;

	[SerializeField] private UnityEngine.Events.UnityEvent _onPizzaCaught;
	[SerializeField] private UnityEngine.Events.UnityEvent _onPizzaDropped;

	private float _leftBorder = 0.0f;
	private float _rightBorder = 0.0f;

	private Coroutine _playRoutine;

	private float _speed = 1.0f;
	private float _direction = -1;
	private Vector3 _currentPosition = Vector3.zero;

	private List<DroppingPizza> _pizzas = new List<DroppingPizza>();

	private void Awake() {
		iTween.Defaults.easeType = iTween.EaseType.elastic;

		_currentPosition = transform.position;

		// The borders extend 1.5 units past each screen edge, so the dropper can travel partly off
		// screen before the clamp holds it.
		_leftBorder = Camera.main.ScreenToWorldPoint(Vector3.zero).x - Offset;
		_rightBorder = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0.0f, 0.0f)).x + Offset;

		// The interval is drawn once here, between 2.5 and 4.5 seconds, and stays fixed for all
		// later calls.
		InvokeRepeating("SetDirection", 1.0f, Random.Range(2.5f, 4.5f));
	}

	private void SetDirection() {
		if (_playRoutine == null) {
			return;
		}

		_direction *= -1;
		_speed = Random.Range(1.0f, 2.0f);

		StartCoroutine(GeneratePizza());
	}

	private IEnumerator GeneratePizza() {
		_pizzaSmoke.Play();
		iTween.ShakeScale(gameObject, new Vector2(0.0f, 0.05f), 0.5f);

		// The smoke and shake start 0.15 seconds before the pizza appears at height 3.8 and depth
		// 2, at the dropper's current X.
		yield return new WaitForSeconds(0.15f);

		var pizzaObj = (GameObject)Instantiate(_pizzaPrefab, new Vector3(transform.position.x, 3.8f, 2.0f), Quaternion.identity);

		if (pizzaObj != null) {
			var pizza = pizzaObj.GetComponent<DroppingPizza>();

			if (pizza != null) {
				pizza.PizzaWasCaught += () => _onPizzaCaught.Invoke();
				pizza.PizzaWasDropped += () => _onPizzaDropped.Invoke();
				_pizzas.Add(pizza);
			} else {
				throw new System.ApplicationException("No DroppingPizza component attached to Pizza prefab.");
			}
		} else {
			throw new System.ApplicationException("Couldn't instantiate Pizza prefab.");
		}
	}

	private IEnumerator Process() {
		while (true) {
			float movement = _direction * _speed * Time.deltaTime;
			_currentPosition.x = Mathf.Clamp(transform.position.x + movement, _leftBorder, _rightBorder);

			transform.position = _currentPosition;

			yield return null;
		}
	}

	public void Activate() {
		_playRoutine = StartCoroutine(Process());
	}

	public void Deactivate() {
		if (_playRoutine != null) {
			StopCoroutine(_playRoutine);
			_playRoutine = null;
		}
	}

	public void Reset() {
		_currentPosition.x = 0.0f;
		transform.position = _currentPosition;

		DestroyPizzas();
	}

	public void DestroyPizzas() {
		foreach (DroppingPizza pizza in _pizzas) {
			if (pizza != null) {
				Destroy(pizza.gameObject);
			}
		}
		_pizzas.Clear();
	}
}
