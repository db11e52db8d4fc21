/*
 * Lets an object be picked with the pointer, dragged within a clamped XY box and released,
 * optionally rotating to a pickup pose and tweening home. OnMouseDown sets isTouched, enlarges the
 * box collider and stores the grab offset; OnMouseDrag lerps toward the pointer. OnMouseUp
 * restores depth, invokes a named method and raises ObjectReleased, and 0.1 s later OnMouseIsUp
 * restores rotation, position and collider and clears isTouched. A repeating 0.1 s check sets
 * isMoving when the object has travelled past dragThreshold, and clears it 0.3 s after travel
 * stops; other scripts read these two flags.
 */
using UnityEngine;
using System;

public class MakeObjectDraggable : MonoBehaviour 
{
	public bool isMoving;
	public bool isTouched;
	public bool shouldLerp = true;
	public bool moveToInitialPos;
	public bool shouldShowSourceToHide = true;
	public float clickOffset;
	public string methodToInvokeWhenMouseUp;
	
	public Vector3 touchRotation;
	/// <summary>
	/// Set at Start and again on the first press only; it is the home for moveToInitialPos and
	/// supplies the Z restored on release.
	/// </summary>
	public Vector3 initialPos;
	public GameObject sourceToHide;
	
	public event EventHandler ObjectMoved;
	public event EventHandler ObjectReleased;
	public MonoBehaviour scriptToCallWhenMouseUp;
	
	public float minX = -1f;
	public float maxX = 1f;
	
	public float minY = -1f;
	public float maxY = 1f;

	public float dragThreshold = 0.1f;
	public bool shouldRotate = true;

	private bool isFirstTouch = true;
	
	Vector2 previousPos;
	Vector2 offset;
	
	Vector3 tempPosition;
	Vector3 newPos;
	Vector3 moveOnClick = Vector3.zero;
	Vector3 initialRotation;
	Vector3 originalColliderSize;
	Vector3 originalColliderCenter;
	BoxCollider myBoxCollider;
	Transform myTransform;
	
	void Start()
	{
		myTransform = transform;
		myBoxCollider = GetComponent<BoxCollider>();
		if(myBoxCollider != null)
		{
			originalColliderSize = myBoxCollider.size;
			originalColliderCenter = myBoxCollider.center;
		}
		moveOnClick = new Vector3(0,0,clickOffset);
		initialRotation = transform.localEulerAngles;
		initialPos = transform.position;
		previousPos = initialPos;
		
		InvokeRepeating("CheckForMovement",0.1f,0.1f);
	}
	
	void CheckForMovement()
	{
		if(!isTouched)
		{
			isMoving = false;
			return;
		}
		
		// Vector2 distance ignores Z. Example: with threshold 0.1, a move of 0.15 since the last
		// marker sets isMoving and moves the marker to here.
		float distance = Vector2.Distance(previousPos,transform.position);
		
		if( distance > dragThreshold)
		{
			previousPos = transform.position;
			isMoving = true;
			// Restarting the 0.3 s timer keeps isMoving true as long as each 0.1 s check still
			// sees enough travel.
			CancelInvoke("FalsenIsMoving");
			Invoke("FalsenIsMoving",0.3f);
			ObjectMoved.Raise(this);
		}
	}
	
	void FalsenIsMoving()
	{
		isMoving = false;
	}
	
	void OnMouseDown()
	{
		AudioManager.Play("toolpicked");
		
		if(isFirstTouch)
		{
			initialPos = transform.position;
			previousPos = initialPos;
		}
		
		// Stops any running return tween so it does not pull against the drag.
		iTween.Stop(gameObject);
		isFirstTouch = false;
		isTouched = true;
		
		if(myBoxCollider)
		{
			myBoxCollider.size = new Vector3(4,4,0.01f);
			myBoxCollider.center = new Vector3(0,0,clickOffset);
		}
		
		Vector3 objPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// offset is a Vector2, so only the x and y of this sum are kept.
		offset = transform.position - objPoint + moveOnClick;
		if(shouldRotate)
			iTween.RotateTo(gameObject, touchRotation ,0.5f);
		
		// Held objects sit 0.1 nearer on Z; OnMouseUp puts Z back to initialPos.z.
		myTransform.localPosition -=new Vector3(0,0,0.1f);
		if(sourceToHide)
			sourceToHide.SetActive(false);
	}
	
	void OnMouseDrag()
	{
		if(!isTouched) return;
		
		tempPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) + (Vector3) offset;
		newPos = new Vector3(tempPosition.x,tempPosition.y,myTransform.position.z);
		// Example: at 60 fps the factor is about 0.33, so each frame covers a third of the
		// remaining gap.
		myTransform.position = Vector3.Lerp(myTransform.position,newPos,20f*Time.deltaTime);
		// The clamp uses world coordinates, so minX to maxY bound the position, not the movement.
		myTransform.position = new Vector3(Mathf.Clamp(myTransform.position.x,minX,maxX),Mathf.Clamp(myTransform.position.y,minY,maxY),myTransform.position.z);
	}
	
	public void OnMouseUp()
	{
		transform.position = new Vector3(transform.position.x,transform.position.y,initialPos.z);
		if(isTouched)
		{
			if(myBoxCollider)
			{
				// Between release and OnMouseIsUp the collider stays at four times its original x
				// and y size.
				myBoxCollider.size = new Vector3(originalColliderSize.x*4,originalColliderSize.y*4,originalColliderSize.z);
				myBoxCollider.center = new Vector3(originalColliderCenter.x,originalColliderCenter.y,originalColliderCenter.z+clickOffset);
			}
			
			if(scriptToCallWhenMouseUp != null)
			{
				scriptToCallWhenMouseUp.Invoke(methodToInvokeWhenMouseUp,0.0f);
				// ObjectReleased is raised only when a mouse-up script is assigned.
				ObjectReleased.Raise(this);
			}
			
			Invoke("OnMouseIsUp",0.1f);
		}
	}
	
	void OnMouseIsUp()
	{
		if(sourceToHide && shouldShowSourceToHide)
			sourceToHide.SetActive(true);
		if(shouldRotate)
			iTween.RotateTo(gameObject, initialRotation ,0.5f);
		if(moveToInitialPos)
		{
			if(shouldLerp)
				iTween.MoveTo(gameObject, initialPos, 0.5f);
			else
				transform.position = initialPos;
		}
		if(myBoxCollider)
		{
			myBoxCollider.size = originalColliderSize;
			myBoxCollider.center = originalColliderCenter;
		}
		// isTouched is cleared last, so movement checks continue through the 0.1 s gap after
		// release.
		isTouched = false;
	}
}
