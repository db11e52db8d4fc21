/*
 * Feeds the dough into the spaghetti machine. When the dough is dropped inside the rectangle
 * bounded by topLeft and bottomRight, it is held in place and moved into the machine. A coroutine
 * then plays the machine loop and the extrusion animation before ending the screen. SetTool swaps
 * in the super machine, and the dough and animation carry the chosen flavor color.
 */
using UnityEngine;
using System.Collections;

public class SMBScreen4Manager : MonoBehaviour {

	public PackedSprite spaghettiAnimation;

	public Renderer dough;
	public Transform topLeft,bottomRight;

	public GameObject superMachine,normalMachine;
	bool isFinished;
	void Start () 
	{
		dough.material.SetColor("_TintColor",SpaghettiMakerManagerScript.instance.currentSelectedColor);
		spaghettiAnimation.SetColor (SpaghettiMakerManagerScript.instance.currentSelectedColor);
		spaghettiAnimation.gameObject.SetActive(false);
		superMachine.SetActive(false);
	}

	void OnDoughAdded()
	{
		// A drop outside the area leaves moveToInitialPos untouched and starts nothing.
		if (IsInsideDroppableArea(dough.gameObject))
		{
			dough.GetComponent<MakeObjectDraggable>().moveToInitialPos = false;
			iTween.MoveTo(dough.gameObject,new Vector3(0,2.3F,-0.5F),0.2F);
			AudioManager.Play("Swipe2");
			StartCoroutine(spaghettiRoutine());
		}
	}

	IEnumerator spaghettiRoutine()
	{
		AudioManager.Loop("MixerMachine");
		yield return new WaitForSeconds(1);
		iTween.MoveTo(dough.gameObject,new Vector3(0,1.4F,-0.5F),5);
		yield return new WaitForSeconds(0.5F);
		spaghettiAnimation.gameObject.SetActive(true);
		spaghettiAnimation.PlayAnim(0);
		// Waits exactly the first animation's duration, so the loop sound stops and the screen
		// ends as the extrusion finishes.
		yield return new WaitForSeconds(spaghettiAnimation.animations[0].GetDuration());
		AudioManager.StopLoop("MixerMachine");
		OnScreenDone();
	}

	void SetTool()
	{
		ToolsManager.instance.HideTool();
		superMachine.SetActive(true);
		normalMachine.SetActive(false);
	}

	/// <summary>
	/// Uses strict comparisons, with topLeft's y as the upper bound and bottomRight's y as the
	/// lower, so a point on an edge counts as outside.
	/// </summary>
	bool IsInsideDroppableArea(GameObject go)
	{
		if (go.transform.position.x > topLeft.position.x)
		{
			if (go.transform.position.x < bottomRight.position.x)
			{
				if (go.transform.position.y < topLeft.position.y)
				{
					if (go.transform.position.y > bottomRight.position.y)
					{
						return true;
					}
				}
			}
		}
		return false;
		
	}

	void OnScreenDone()
	{
		if (isFinished)
		{
			return;
		}
		ToolsManager.instance.HideTool();
		dough.gameObject.SetActive(false);
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}

}
