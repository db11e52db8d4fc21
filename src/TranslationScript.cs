/*
 * Slides the object back and forth along a line through its start position at a fixed angle,
 * turning it around Y at each end. radius is the signed distance along that line and is stepped in
 * FixedUpdate.
 */
using UnityEngine;

public class TranslationScript : MonoBehaviour {

	public bool translate;
	public float speed = 3;
	public float distance = 1;
	public float angle;
	public int direction = -1;

	public bool randomDirection = true;

	private float radius;
	private Vector2 initialPoint;
	Transform myTransform;

	public bool startFromBeginning;

	int counter;

	// Use this for initialization
	void Start () {
		myTransform = transform;

		if(randomDirection)
			if(Random.value < .5f)
				direction = - direction;


		initialPoint = (Vector2)transform.localPosition;

		// Negating the angle makes a positive value point clockwise.
		angle = Mathf.Deg2Rad*angle *-1;



		// Starts at a random offset between 0.1 units and 0.9 of distance.
		radius = Random.Range (.1f, distance * .9f);
	}
	Vector2 TranslatePoint(Vector2 point) 
	{
		Vector2 offset;
		
		offset.x = radius * Mathf.Cos(angle);
		offset.y = radius * Mathf.Sin(angle);

		return offset;
	}

	void FixedUpdate()
	{
		if (translate) {
			// At speed 3, radius changes by 0.01 each physics step.
			radius = radius + direction * speed / 300F;
			
			// direction indicates whether we need to goto to other side //
			if (Mathf.Abs (radius) >= distance) {

				transform.localEulerAngles += new Vector3(0,180,0);
				counter ++;

				if(startFromBeginning)
				{
					// The renderer stays hidden until a turn whose count is a multiple of six
					// shows it, and the next turn hides it again.
					if(gameObject.GetComponent<Renderer>().enabled==false && counter % 6==0)
					{
						gameObject.GetComponent<Renderer>().enabled=true;
					}
					else
					{
						gameObject.GetComponent<Renderer>().enabled=false;
					}
				}
				direction = -direction;
			}
			
			Vector2 p = initialPoint + TranslatePoint (myTransform.localPosition);
			myTransform.localPosition = new Vector3 (p.x, p.y, myTransform.localPosition.z);
		}
	}

}
