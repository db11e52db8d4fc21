/*
 * Turns a mouse swipe into a physics throw, then sticks the dart where it first hits something.
 * Start waits for the entry tween to finish before it enables the collider. OnMouseDown and
 * OnMouseUp record the swipe, and Throw turns on gravity and applies an impulse. While the dart
 * flies, Update turns it to face its motion. OnCollisionEnter makes the body kinematic again,
 * moves the dart to the contact point and raises ContactWasMade only once.
 */
using UnityEngine;
using System.Collections;

public class Dart : MonoBehaviour
{
    public delegate void VoidDelegate();
    /// <summary>
    /// Listeners are told of the first collision only, because _contactMade stays true after the
    /// first call.
    /// </summary>
    public event VoidDelegate ContactWasMade;

    public const float MultiplierX = 5.0f;
    public const float MultiplierY = 4.0f;
    /// <summary>
    /// This is a fraction of screen size. A swipe must be longer than 5% of the normalized screen
    /// to count as a throw.
    /// </summary>
    public const float SwipeThreshold = 0.05f;
    public const float StrengthMultiplier = 5.0f;

    [SerializeField] private Collider _tipCollider = null;
    [SerializeField] private TweenRotation _spinTween = null;

    private bool _wasThrown = false;
    private bool _contactMade = false;

    private Vector2 _startScreenPos = Vector2.zero;
    private Vector2 _endScreenPos = Vector2.zero;
    private Vector3 _lastPos = Vector3.zero;

    private IEnumerator Start()
    {
        var transitionTween = GetComponent<TweenPosition>();

        // The collider stays disabled until the positional tween has played its delay and its full
        // duration, so a dart that is still moving in cannot be clicked or hit.
        yield return new WaitForSeconds(transitionTween.delay + transitionTween.duration);

        _lastPos = transform.position;
        GetComponent<Collider>().enabled = true;
    }

    private void Update()
    {
        if (_wasThrown)
        {
            var velocity = transform.position - _lastPos;
            _lastPos = transform.position;

            if (velocity.sqrMagnitude > 0.0f)
            {
                // Pointing forward along the per-frame displacement makes the dart follow its arc.
                // A zero displacement is skipped because it has no direction.
                transform.forward = velocity;
            }
        }
    }

    private void OnMouseDown()
    {
        _startScreenPos.Set(Input.mousePosition.x, Input.mousePosition.y);
    }

    private void OnMouseUp()
    {
        _endScreenPos.Set(Input.mousePosition.x, Input.mousePosition.y);

        // The drag is normalized per axis. On a 1000x800 screen, a drag from (100,100) to
        // (100,500) gives (0, 0.5). Its squared length, 0.25, is above 0.0025, so the dart is
        // thrown.
        Vector3 diff = _endScreenPos - _startScreenPos;
        diff.x /= Screen.width;
        diff.y /= Screen.height;

        if (diff.sqrMagnitude > (SwipeThreshold * SwipeThreshold))
        {
            Throw(diff);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (ContactWasMade != null && !_contactMade)
        {
            ContactWasMade();
            _contactMade = true;
        }

        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().useGravity = false;

        // The dart is snapped to the first contact point so that it sits where it struck.
        transform.position = other.contacts[0].point;

        _spinTween.enabled = false;
        AudioManager.Play("dart_hit");

        iTween.Defaults.easeType = iTween.EaseType.spring;
        iTween.ShakeRotation(gameObject, new Vector3(10, 0, 0), 1);

        _wasThrown = false;
    }

    public void Throw(Vector3 diffFactor)
    {
        // The horizontal and vertical force scale with the swipe, while the forward push is fixed.
        // A swipe of (0, 0.5) gives an impulse of (0, 2, 5).
        var shootForce = new Vector3(diffFactor.x * MultiplierX, diffFactor.y * MultiplierY, StrengthMultiplier);

        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().AddForce(shootForce, ForceMode.Impulse);

        AudioManager.Play("dart_throw");

        // The spin tween runs during flight and is disabled again on contact.
        _spinTween.PlayForward();
        _wasThrown = true;
    }
}
