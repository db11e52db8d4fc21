using UnityEngine;

/// <summary>
/// Spins the object about its Z axis at speed degrees per second while rotate is on.
/// </summary>
public class RotationScript : MonoBehaviour
{
	public bool rotate;
	public float speed = 90f;

	void Update()
	{
		if (!rotate)
			return;

		transform.localEulerAngles += new Vector3(0, 0, speed * Time.deltaTime);
	}
}
