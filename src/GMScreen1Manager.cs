/*
 * Milk-and-cream pouring step. Mouse-down and mouse-up handlers set a focus flag per bottle. While
 * a bottle is held and tilted past 85 degrees, its stream shows and its pot pivot grows along y at
 * speed per second. Milk stops at 1 and cream at 0.6, and reaching the limit hides that bottle.
 * When both limits are reached the screen completes once, and a pour sound plays while a bottle is
 * held.
 */
using UnityEngine;

public class GMScreen1Manager : MonoBehaviour {

	public Transform potCreamPivot;
	public Transform potMilkPivot;
	float creamScaleFactor;
	float milkScaleFactor;
	public Transform creamBottle;
	public Transform milkBottle;
	public float speed;
	public GameObject milkPour;
	public GameObject creamPour;
	public PackedSprite creamFillAnimation;
	public PackedSprite milkFillAnimation;
	public AudioSource pourSFX;
	
	bool milkOnFocus;
	bool creamOnFocus;
	bool isFinished;
	// Use this for initialization
	void Start () {
		
		creamScaleFactor = milkScaleFactor = 0;
		potMilkPivot.localScale = new Vector3(potMilkPivot.localScale.x, 0, potMilkPivot.localScale.z);
		potCreamPivot.localScale = new Vector3(potCreamPivot.localScale.x, 0, potCreamPivot.localScale.z);
		creamPour.SetActive(false);
		milkPour.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(milkOnFocus) {
			if(milkScaleFactor>=1){
				milkBottle.gameObject.SetActive(false);
				milkOnFocus =false;
				milkFillAnimation.StopAnim ();
			}
			
			// DeltaAngle maps z into -180..180, so a bottle at 270 degrees reads as -90 and does
			// not pour; only tilts above 85 count.
			if(Mathf.DeltaAngle(0, milkBottle.localEulerAngles.z) > 85) {
				milkPour.SetActive(true);
				// With speed 0.5, each second of pouring adds 0.5, so milk needs about two seconds
				// to reach 1; the frame that crosses the limit still adds its step, so the scale
				// can end slightly above it.
				milkScaleFactor += Time.deltaTime * speed;
				potMilkPivot.localScale = new Vector3(potMilkPivot.localScale.x, milkScaleFactor, potMilkPivot.localScale.z);
			}
			else milkPour.SetActive(false);
		}
		else {
			milkPour.SetActive(false);
		}
		
		if(creamOnFocus) {
			
			if(creamScaleFactor>=0.6f){
				creamBottle.gameObject.SetActive(false);
				creamOnFocus =false;
				creamFillAnimation.StopAnim();
			}
			if(Mathf.DeltaAngle(0, creamBottle.localEulerAngles.z) > 85) {
				creamPour.SetActive(true);
				creamScaleFactor += Time.deltaTime * speed;
				potCreamPivot.localScale = new Vector3(potCreamPivot.localScale.x, creamScaleFactor, potCreamPivot.localScale.z);
			}
			else creamPour.SetActive(false);
		}
		else {
			creamPour.SetActive(false);
		}
		
		// Checked every frame once both are full, but OnScreenDone returns early after its first
		// call.
		if(milkScaleFactor >= 1 && creamScaleFactor >= 0.6f) {
			creamBottle.gameObject.SetActive(false);
			milkBottle.gameObject.SetActive(false);
			milkFillAnimation.StopAnim();
			creamFillAnimation.StopAnim();
			OnScreenDone();
		}
		
		// Play and Stop are only called on a change, so the clip is not restarted every frame.
		if(creamOnFocus || (milkOnFocus && !isFinished)) {
			if(pourSFX && !pourSFX.isPlaying) {
				pourSFX.Play ();
			}
		}
		else {
			if(pourSFX && pourSFX.isPlaying) {
				pourSFX.Stop ();
			}
		}
	}
	
	void OnCreamMouseDown()
	{
		creamOnFocus = true;
	}
	
	void OnMilkMouseDown()
	{
		milkOnFocus = true;
	}
	
	void OnCreamMouseUp()
	{
		creamOnFocus = false;
	}
	
	void OnMilkMouseUp()
	{
		milkOnFocus = false;
	}
	
	void OnScreenDone()
	{
		if(isFinished) return;
		if(pourSFX && pourSFX.isPlaying) {
			pourSFX.Stop();
		}
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
