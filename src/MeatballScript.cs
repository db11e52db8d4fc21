/*
 * Reports each collision with a Plate-tagged object to the screen-seven manager's counter.
 */
using UnityEngine;

public class MeatballScript : MonoBehaviour {
	public SMBScreen7Manager parentScript;

	void Start () {
	}
	
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Plate")
		{
			parentScript.UpdateCount();
		}
	}
}
