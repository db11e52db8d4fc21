using UnityEngine;

/// <summary>
/// Holds a score with no clamping and shows it as at least two digits. OffsetScore adds positive or
/// negative amounts.
/// </summary>
public class Scoreboard : MonoBehaviour
{
    [SerializeField]
    private UILabel _scoreLabel;

    private int _score;

    public int Score
    {
        get { return _score; }
        set
        {
            _score = value;
            _scoreLabel.text = _score.ToString("D2");
        }
    }

    public void OffsetScore(int offset)
    {
        Score += offset;
    }

    public void Reset()
    {
        Score = 0;
    }
}
