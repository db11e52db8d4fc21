using UnityEngine;

/// <summary>
/// Drifts the object smoothly at random around where it stood when it started, the noise scaled
/// by range on each axis; speed scales how fast the drift changes.
/// </summary>
public class SmoothRandomPosition : MonoBehaviour
{
	public float speed = 1f;
	public Vector3 range = Vector3.one;

	Vector3 basePosition;

	void Start()
	{
		// The current noise is taken off, so the object starts from where it is without a jump.
		basePosition = transform.position - Offset();
	}

	void Update()
	{
		transform.position = basePosition + Offset();
	}

	Vector3 Offset()
	{
		Vector3 noise = SmoothRandom.GetVector3(speed);
		return new Vector3(noise.x * range.x, noise.y * range.y, noise.z * range.z);
	}
}
