/*
 * Scores a dart by where the colliding object sits relative to the board centre and passes the
 * score to _onHit listeners. The distance from the centre picks a scoring band, and the angle
 * picks one of 20 sectors from the points table.
 */
using UnityEngine;

[System.Serializable]
class DarboardEvent : UnityEngine.Events.UnityEvent<int>
{
}

public class Dartboard : MonoBehaviour
{
    private const int AngleSlice = 18;

    private const int BullseyeValue = 50;
    private const int HighValue = 25;

    private const float MaxRadius = 0.42f;
    private const float GoodRadius = 0.215f;
    private const float HighRadius = 0.134f;
    private const float BullseyeRadius = 0.028f;
    private const string ProjectileTag = "Projectile";

    [SerializeField]
    private UILabel _scoreLabel;

    [SerializeField]
    public Transform _centerTransform;

    /// <summary>
    /// The 20 sectors of 18 degrees each cover 360 degrees. Index 0 is centred on the +x axis, and
    /// the indices run counterclockwise.
    /// </summary>
    public readonly int[] points = {
        6, 13,  4, 18,  1, 20,  5, 12,  9,
        14, 11,  8, 16,  7, 19,  3, 17,  2,
        15, 10
    };


    [SerializeField]
    private DarboardEvent _onHit = new DarboardEvent();

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == ProjectileTag)
        {
        var score =  CalculateScore(other.transform.position);
        _onHit.Invoke(score);
        }
    }

    private int CalculateScore(Vector3 dartPos)
    {
        // The Vector3 is converted to a Vector2, so only x and y count and depth is ignored.
        Vector2 direction = dartPos - _centerTransform.position;
        float distance = direction.magnitude;

        direction /= distance;

        // Anything beyond the outer radius scores 0 and plays the miss sound before the angle is
        // worked out.
        if (distance > MaxRadius)
        {
            AudioManager.Play("hit_fail");
            return 0;
        }

        int angle = (int)(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        if (angle < 0)
            angle = 360 + angle;
        // Adding half a slice puts each sector's boundaries at plus or minus 9 degrees around its
        // centre. Pointing straight up gives 90 + 9 = 99, so index 5, which scores 20. Pointing
        // straight right gives 9, so index 0, which scores 6.
        angle += (AngleSlice / 2);
        if (angle < 0)
            angle += 360;

        int index = (angle / AngleSlice) % points.Length;

        // The bands are tested from the inside out: bullseye 50, then 25, then the triple ring,
        // then the single sector value.
        if (distance <= BullseyeRadius)
        {
            return BullseyeValue;
        }

        if (distance <= HighRadius)
        {
            return HighValue;
        }

        if (distance <= GoodRadius)
        {
            return points[index] * 3;
        }

        return points[index];
    }
}
