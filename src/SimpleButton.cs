/*
 * Calls the named method on the assigned script each time this object's collider gets a mouse
 * click.
 */
using UnityEngine;

public class SimpleButton : MonoBehaviour {

	public MonoBehaviour scriptToInvoke;
	public string methodToInvoke;
		void OnMouseDown()
		{
			scriptToInvoke.Invoke (methodToInvoke, 0);
		}
	void Update1()
	{
		if (Input.GetMouseButtonDown(0)) {
			Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit target;
			if (Physics.Raycast(myRay, out target)) {
				Debug.Log("Name = "+target.collider.name);
			}
		}
	}

}
