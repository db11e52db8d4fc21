using UnityEngine;

/// <summary>
/// While enabled, a two-finger pinch scales the object by the change in finger distance and turns
/// it about Z by the change in the fingers' angle. PinchZoomScript enables it only while the object
/// is pressed.
/// </summary>
public class SimpleRotateScale : MonoBehaviour
{
	bool isPinching;
	float lastDistance;
	float lastAngle;

	void OnEnable()
	{
		isPinching = false;
	}

	void Update()
	{
		if (Input.touchCount < 2)
		{
			isPinching = false;
			return;
		}

		Vector2 a = Input.GetTouch(0).position;
		Vector2 b = Input.GetTouch(1).position;
		float distance = Vector2.Distance(a, b);
		float angle = Mathf.Atan2(b.y - a.y, b.x - a.x) * Mathf.Rad2Deg;

		// The first frame of a pinch only records where the fingers are.
		if (isPinching && lastDistance > 0)
		{
			transform.localScale *= distance / lastDistance;

			float turn = angle - lastAngle;
			if (turn > 180)
				turn -= 360;
			else if (turn < -180)
				turn += 360;
			transform.localEulerAngles += new Vector3(0, 0, turn);
		}

		isPinching = true;
		lastDistance = distance;
		lastAngle = angle;
	}
}
