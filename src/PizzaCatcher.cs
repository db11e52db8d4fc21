/*
 * Moves the catcher sideways between the screen edges, steered by device tilt. Once Activate
 * starts Process, each frame runs CheckInput, which may flip the direction from the accelerometer,
 * then steps and clamps the position. The walk animation and looping sound start when movement
 * begins and stop when it ends. The catcher always moves in its current direction and halts only
 * when clamped at a border. Caught pizzas are tracked through the events hooked in OnSpawnPizza.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PizzaCatcher : MonoBehaviour {
	private enum MoveDirection {
		Left = -1,
		Right = 1
	}

	private const float LargeEpsilon = 0.01f;

	private const float Speed = 2.0f;
	private const float Offset = 3.0f;

	[SerializeField] private PackedSprite _animations = null;
	[SerializeField] private Camera _mainCamera = null;
	[SerializeField] private GameObject _tiltDevice = null;

	private bool _moving = false;
	private float _leftBorder = 0.0f;
	private float _rightBorder = 0.0f;

	private MoveDirection _moveDirection = MoveDirection.Right;
	private Vector3 _currentPosition;

	private Coroutine _playRoutine;

	private float _currentAngle;
	private float _lastAngle;

	private List<DroppingPizza> _caughtPizzas = new List<DroppingPizza>();

	private void Awake() {
		_mainCamera.aspect = 0.667f;

		_currentPosition = transform.position;
		Physics.gravity = new Vector3(0.0f, -6.0f, 0.0f);

		_tiltDevice.SetActive(false);

		// The borders are the world X of the bottom-left and bottom-right screen corners, keeping
		// the catcher's position within the visible width.
		_leftBorder = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
		_rightBorder = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0.0f, 0.0f)).x;
	}

	public void OnSpawnPizza(DroppingPizza pizza) {
		pizza.PizzaWasCaught += () => _caughtPizzas.Add(pizza);
		pizza.PizzaWasDropped += () => _caughtPizzas.Remove(pizza);
	}

	public void Activate() {
		_tiltDevice.SetActive(true);
		_playRoutine = StartCoroutine(Process());
	}

	public void Deactivate() {
		if (_playRoutine != null) {
			StopCoroutine(_playRoutine);
			_playRoutine = null;
		}

		_currentAngle = _lastAngle = 0.0f;

		AudioManager.StopLoop("walking");
		_animations.StopAnim();
		_moveDirection = MoveDirection.Right;
		_moving = false;
	}

	public void Reset() {
		_currentPosition.x = 0.0f;
		transform.position = _currentPosition;
	}

	private IEnumerator Process() {
		float movement = 0.0f;
		float xOld = 0.0f;

		while (true) {
			CheckInput();

			xOld = transform.position.x;
			// At 60 fps, moving Right gives 1 × (1/60) × 2 ≈ 0.033 units per frame.
			movement = (float)_moveDirection * Time.deltaTime * Speed;
			_currentPosition.x = Mathf.Clamp(xOld + movement, _leftBorder, _rightBorder);

			// Movement counts only when the clamp let X change; when pinned at a border, the else
			// branch stops the walk loop and animation.
			if (xOld != _currentPosition.x) {
				if (_tiltDevice.activeSelf) {
					_tiltDevice.SetActive(false);
				}
				transform.position = _currentPosition;

				if (!_moving) {
					switch (_moveDirection) {
					case MoveDirection.Left:
						_animations.PlayAnimInReverse(0);
						break;
					case MoveDirection.Right:
						_animations.PlayAnim(0);
						break;
					}
					AudioManager.Loop("walking");
				}
				_moving = true;
			} else {
				if (_moving) {
					AudioManager.StopLoop("walking");
					_animations.StopAnim();
				}
				_moving = false;
			}

			yield return null;
		}
	}

	/// <summary>
	/// The direction flips only when tilt passes 0.01 the other way, so readings near zero keep the
	/// current direction.
	/// </summary>
	private void CheckInput() {
		switch (_moveDirection) {
		case MoveDirection.Left:
			if (Input.acceleration.x > LargeEpsilon) {
				_moveDirection = MoveDirection.Right;
			}
			break;
		case MoveDirection.Right:
			if (Input.acceleration.x < -LargeEpsilon) {
				_moveDirection = MoveDirection.Left;
			}
			break;
		}
	}
}
