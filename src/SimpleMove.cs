using UnityEngine;

/// <summary>
/// While enabled, the object follows the pointer by as much as the pointer moves in the world,
/// keeping its depth. PinchZoomScript enables it only while the object is pressed.
/// </summary>
public class SimpleMove : MonoBehaviour
{
	Vector3 lastPointerPos;

	void OnEnable()
	{
		lastPointerPos = PointerWorldPosition();
	}

	void Update()
	{
		Vector3 pointerPos = PointerWorldPosition();
		Vector3 delta = pointerPos - lastPointerPos;
		transform.position += new Vector3(delta.x, delta.y, 0);
		lastPointerPos = pointerPos;
	}

	Vector3 PointerWorldPosition()
	{
		return Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}
}
