using System.Collections;
using UnityEngine;

/// <summary>
/// Counts down _duration seconds in a coroutine while it keeps a clamped score label. The timer
/// turns a clock hand, starts a warning sound in the last five seconds and raises OnFinished when
/// time runs out. Pause freezes the countdown without stopping the coroutine. Reset stops it and
/// clears the sound.
/// </summary>
public class ScoreTimer : MonoBehaviour
{
    [SerializeField]
    private UILabel _scoreLabel;

    [SerializeField]
    private Transform _clockHand;

    [SerializeField]
    private float _duration = 30;

    [SerializeField]
    private UnityEngine.Events.UnityEvent _onFinished = new UnityEngine.Events.UnityEvent();

    private Vector3 _timeHandAngle = Vector3.zero;

    private int _score;

    private bool _paused;

    private bool _timerSound;

    private Coroutine _timerRoutine;

    public UnityEngine.Events.UnityEvent OnFinished
    {
        get { return _onFinished; }
    }

    public int Score
    {
        get { return _score; }
        set
        {
            // The score never drops below zero, and the label shows at least two digits, so 7
            // shows as "07".
            _score = Mathf.Max(0, value);
            _scoreLabel.text = _score.ToString("D2");
        }
    }

    public void IncrementScore()
    {
        Score++;
    }

    public void DecrementScore()
    {
        Score--;
    }

    public void StartTimer()
    {
        Score = 0;

        _paused = false;
        _timerRoutine = StartCoroutine(ProcessTimer());
    }

    public void Pause(bool paused)
    {
        _paused = paused;
    }

    public void Reset()
    {
        if (_timerRoutine != null)
        {
            StopCoroutine(_timerRoutine);
            _timerRoutine = null;
        }

        AudioManager.StopLoop("timer");
        // Clearing the flag lets the warning sound play again on the next run. StartTimer does not
        // clear it.
        _timerSound = false;
    }

    private IEnumerator ProcessTimer()
    {
        float currentTime = _duration;

        while (currentTime > 0)
        {
            if (!_paused)
            {
                currentTime = Mathf.Clamp(currentTime - Time.deltaTime, 0, _duration);
                // The hand turns from 0 to -180 degrees as time runs out. With a duration of 30
                // and 15 seconds left, it is at (1 - 0.5) * -180 = -90.
                _timeHandAngle.z = (1 - (currentTime / _duration)) * -180;
                _clockHand.localEulerAngles = _timeHandAngle;

                // The warning plays once, when 5 seconds or less remain.
                if (currentTime <= 5 && !_timerSound)
                {
                    AudioManager.Play("timer");
                    _timerSound = true;
                }
            }

            yield return null;
        }

        // OnFinished is raised only when the countdown reaches zero, not when Reset stops it.
        _onFinished.Invoke();
    }
}
