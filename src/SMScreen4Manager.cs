/*
 * Runs the pour step. Holding the push button raises the soda level by growing sodaPivot's y scale
 * from 0, and it lifts the ice cubes with the level. Letting go pauses the pour. When factor
 * reaches 1, the step finishes once and the Next flow is triggered. The soda colour comes from the
 * same main and shade index formula used on the flavour screen.
 */
using UnityEngine;

public class SMScreen4Manager : MonoBehaviour
{
	public Transform sodaPivot;
	public Renderer sodaFront;
	public Renderer soda;
	public float factor;
	public float speed = 0.5f;
	public GameObject pushButton;
	public GameObject sodaPour;
	public Transform[] iceCubes;
	
	Color sodaColor;
	bool shouldPour;
	bool isFinished;
	float[] offsets = new float[7];
	
	void Start ()
	{
		int index = MainSodaColorSelectionScript.instance.currentItemIndex * 6 + SubSodaColorSelectionScript.instance.currentItemIndex;
		sodaColor = SubSodaColorSelectionScript.instance.sodaColors[index];
		
		sodaFront.material.mainTexture = SodaMachineMakerManager.instance.selectedGlassTexture;
		soda.material.color = sodaColor;
		sodaPour.GetComponent<Renderer>().material.color = sodaColor;
		
		// The liquid starts empty whatever factor is set to.
		sodaPivot.localScale = new Vector3(sodaPivot.localScale.x, 0f, sodaPivot.localScale.z);
		sodaPour.SetActive(false);
		
		for(int i = 0; i < offsets.Length; i++)
		{
			// Stores each cube's height minus its rise at the starting factor so it can rise with the level.
			offsets[i] = iceCubes[i].position.y - factor*1.5f;
		}
	}
	
	void Update ()
	{
		if(isFinished)
			return;
		
		if(!shouldPour)
			return;
		
		// At speed 0.5, pouring from 0 to 1 takes two seconds of holding.
		factor += Time.deltaTime * speed;
		sodaPivot.localScale = new Vector3(sodaPivot.localScale.x, factor, sodaPivot.localScale.z);
		
		for(int i = 0; i < iceCubes.Length; i++)
		{
			// Cubes rise 1.5 world units for each unit of fill.
			iceCubes[i].position = new Vector3(iceCubes[i].position.x, offsets[i] + factor*1.5f, iceCubes[i].position.z);
		}
		
		// isFinished stops Update from calling this again on later frames.
		if(factor >= 1f)
			OnScreenDone();
	}
	
	void OnButtonPressed()
	{
		if(isFinished)
			return;
		
		pushButton.GetComponent<TweenScale>().enabled = false;
		// Shrinks the button by 0.1 while held. The release restores the same amount.
		iTween.ScaleTo(pushButton, pushButton.transform.localScale - new Vector3(0.1f, 0.1f, 0f), 0.2f);
		AudioManager.Play("buttons");
		
		shouldPour = true;
		sodaPour.SetActive(true);
		AudioManager.Loop("liquid_pour");
	}
	
	void OnButtonReleased()
	{
		if(isFinished)
			return;
		
		iTween.ScaleTo(pushButton, pushButton.transform.localScale + new Vector3(0.1f, 0.1f, 0f), 0.2f);
		shouldPour = false;
		sodaPour.SetActive(false);
		AudioManager.StopLoop("liquid_pour");
	}
	
    private void OnScreenDone()
    {
		if(isFinished)
			return;
		
		isFinished = true;
		
		sodaPour.SetActive(false);
		AudioManager.StopLoop("liquid_pour");
		// true is passed here, while the other steps pass false.
		GamePlayCommonGUI.instance.OnScreenDone(true);
	}
}
