using UnityEngine;

/// <summary>
/// While startMovemement is on, the object wanders from one random point to the next inside a box
/// of half-size range around where it stood when the movement started.
/// </summary>
public class RandomSpaceMovement : MonoBehaviour
{
	public bool startMovemement;
	public Vector3 range = new Vector3(0.1f, 0.1f, 0f);
	public float speed = 0.5f;

	bool isMoving;
	Vector3 center;
	Vector3 target;

	void Update()
	{
		if (!startMovemement)
		{
			isMoving = false;
			return;
		}

		if (!isMoving)
		{
			isMoving = true;
			center = transform.position;
			target = center;
		}

		if (transform.position == target)
		{
			target = center + new Vector3(Random.Range(-range.x, range.x), Random.Range(-range.y, range.y), Random.Range(-range.z, range.z));
		}
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
	}
}
