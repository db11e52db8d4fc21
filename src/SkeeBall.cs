/*
 * A skee ball thrown by swiping. A ball becomes throwable only after Reset makes it kinematic and
 * clears the thrown flag. A long enough drag then calls Throw, which applies an impulse and
 * schedules destruction after five seconds. Entering any trigger other than the retainer also
 * destroys the ball. OnDestroy invokes the finish event unconditionally, and the controller uses
 * that event to bring up the next ball. Leaving the retainer reverses the ball's Z velocity.
 */
using UnityEngine;
using UnityEngine.Events;

public class SkeeBall : MonoBehaviour {
	private const float Lifespan = 5.0f;
	private const float MultiplierX = 300.0f;
	private const float MultiplierZ = 700.0f;
	private const float MinForwardForce = 400.0f;
	private const float SwipeThreshold = 0.05f;
	private const string GroundTag = "Ground";
	private const string RetainerName = "Collider_Retainer";

	[SerializeField] private UnityEvent _onFinish = new UnityEvent();
	public UnityEvent OnFinish { get { return _onFinish; } }

	// A queued ball counts as thrown until Reset puts it in the player's hand, so only that ball
	// can be swiped, and only once.
	private bool _thrown = true;

	private TrailRenderer _trailRenderer = null;

	private Vector2 _startScreenPos = Vector3.zero;
	private Vector2 _endScreenPos = Vector3.zero;

	private void Awake() {
		_trailRenderer = GetComponent<TrailRenderer>();
		if (_trailRenderer == null) {
			throw new System.ApplicationException("No TrailRenderer component attached to SkeeBall.");
		}
	}

	private void OnDestroy() {
		_onFinish.Invoke();
	}

	private void OnMouseDown() {
		_startScreenPos.Set(Input.mousePosition.x, Input.mousePosition.y);
	}

	private void OnMouseUp() {
		_endScreenPos.Set(Input.mousePosition.x, Input.mousePosition.y);

		Vector2 diffFactor = _endScreenPos - _startScreenPos;
		// Normalising by screen size makes the swipe resolution-independent. Below 0.05 of the
		// screen (compared squared) the release is ignored, as is any release on a ball not in hand.
		diffFactor.x /= Screen.width;
		diffFactor.y /= Screen.height;
		if (!_thrown && diffFactor.sqrMagnitude > SwipeThreshold * SwipeThreshold) {
			Throw(diffFactor);
		}
	}

	private void OnTriggerEnter(Collider other) {
		// The retainer is excluded, so passing into it leaves the ball alive; any other trigger
		// ends its run and plays the fail sound only for ground.
		if (other.gameObject.name != RetainerName) {
			if (other.gameObject.tag == GroundTag) {
				AudioManager.Play("hit_fail");
			}

			AudioManager.StopLoop("SkeeBall_Rolling");
			Destroy(gameObject);
		}
	}

	private void OnTriggerExit(Collider other) {
		if (other.gameObject.name == RetainerName) {
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			// Negating Z sends the ball back the other way along its forward axis as it exits the
			// retainer.
			velocity.z = -velocity.z;
			GetComponent<Rigidbody>().velocity = velocity;
		}
	}

	public void Throw(Vector2 diffFactor) {
		_trailRenderer.enabled = true;

		GetComponent<Rigidbody>().isKinematic = false;
		AudioManager.Loop("SkeeBall_Rolling");
		Vector3 dir = new Vector3(diffFactor.x * MultiplierX, 0.0f, diffFactor.y * MultiplierZ);
		// Forward force is at least 400: a swipe of 0.4 screen heights gives 0.4 × 700 = 280,
		// raised to 400, while 0.8 gives 560.
		dir.z = Mathf.Max(dir.z, MinForwardForce);
		GetComponent<Rigidbody>().AddForce(dir, ForceMode.Impulse);
		Destroy(gameObject, Lifespan);

		_thrown = true;
	}

	public void Reset() {
		_trailRenderer.enabled = false;

		transform.rotation = Quaternion.identity;
		transform.localPosition = Vector3.zero;

		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().isKinematic = true;

		_thrown = false;
	}
}
