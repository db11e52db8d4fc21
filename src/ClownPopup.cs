/*
 * A clown target that pops up and down in a coroutine loop and takes hits only while its collider
 * is enabled during the up phase. Activate starts the loop. A projectile collision calls Hit,
 * which shows the splat and hit objects, fires the hit event and replaces the loop with a short
 * hit sequence. That sequence lowers the clown and then restarts the loop. Deactivate stops
 * whichever routine is running and sets the tween to zero height. Start requires a MessagePop on
 * the splat sprite.
 */
using System.Collections;
using UnityEngine;

public class ClownPopup : MonoBehaviour {
	private const float HitWaitDuration = 0.2f;
	private const string ProjectileTag = "Projectile";

	[SerializeField] private float _minWaitDuration = 2.0f;
	[SerializeField] private float _maxWaitDuration = 4.0f;

	[SerializeField] private GameObject _hitObj = null;
	[SerializeField] private SpriteRenderer _splatSprite = null;
	[SerializeField] private TweenScale _popTween = null;
	[SerializeField] private Sprite[] _whackSprites = null;

	private Coroutine _popRoutine;

	[SerializeField] private UnityEngine.Events.UnityEvent _onHit = new UnityEngine.Events.UnityEvent();

	private MessagePop _messagePop;

	/// <summary>
	/// Each read draws a fresh value between the minimum and maximum wait, so every pause in
	/// Process can differ.
	/// </summary>
	public float RandomDuration {
		get { return Random.Range(_minWaitDuration, _maxWaitDuration); }
	}

	private void Start() {
		_messagePop = _splatSprite.GetComponent<MessagePop>();
		if (_messagePop == null) {
			throw new System.ApplicationException("No MessagePop component attached to _splatSprite.");
		}

		Reset();
	}

	private void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == ProjectileTag) {
			Hit();
		}
	}

	public void SetActive(bool active) {
		if (active) {
			Activate();
		} else {
			Deactivate();
		}
	}

	public void Activate() {
		_popRoutine = StartCoroutine(Process());
	}

	public void Deactivate() {
		if (_popRoutine != null) {
			StopCoroutine(_popRoutine);
			_popRoutine = null;
		}

		_popTween.value = new Vector3(transform.localScale.x, 0.0f, transform.localScale.z);
		_popTween.enabled = false;
		GetComponent<Collider>().enabled = false;
	}

	public void Hit() {
		_hitObj.SetActive(true);
		_splatSprite.gameObject.SetActive(true);
		_splatSprite.sprite = _whackSprites[Random.Range(0, _whackSprites.Length)];

		AudioManager.Play("hit_clown");
		_onHit.Invoke();

		StopCoroutine(_popRoutine);
		_popRoutine = StartCoroutine(ProcessHit());
	}

	public void Reset() {
		GetComponent<Collider>().enabled = false;
		_popTween.ResetToBeginning();
		_hitObj.SetActive(false);
		_splatSprite.gameObject.SetActive(false);
	}

	private IEnumerator Process() {
		yield return new WaitForSeconds(RandomDuration);

		while (true) {
			_popTween.PlayForward();
			GetComponent<Collider>().enabled = true;
			// Waits for the rise plus a random pause with the collider enabled; this is the only
			// window in the loop in which projectile hits register.
			yield return new WaitForSeconds(_popTween.duration + RandomDuration);

			_popTween.PlayReverse();
			GetComponent<Collider>().enabled = false;
			yield return new WaitForSeconds(_popTween.duration + RandomDuration);
		}
	}

	private IEnumerator ProcessHit() {
		_messagePop.Play();

		yield return new WaitForSeconds(HitWaitDuration);

		_hitObj.SetActive(false);
		GetComponent<Collider>().enabled = false;
		_popTween.PlayReverse();
		yield return new WaitForSeconds(_popTween.duration);

		// Restarting Process begins again with a random wait before the next pop.
		_popRoutine = StartCoroutine(Process());
	}
}
