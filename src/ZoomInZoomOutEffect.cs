using UnityEngine;

public class ZoomInZoomOutEffect : MonoBehaviour {

	private iTween.EaseType smooth = iTween.EaseType.easeInSine;
	private iTween.EaseType alert = iTween.EaseType.linear;


	public float delay = .1f;
	public int zoomPercentage = 10;
	public float zoomInDuration = 1;
	// You can change the Ease Type whatever you like. Choose any other Ease Type if it suits you. 
	
	public EffectType effectType=EffectType.Smooth;
	
	private iTween.EaseType ease = iTween.EaseType.easeInSine;
	
	//We need two Vectors 3 - One will store the initial scale of the GameObject, Other will store the max possible scaled value of the GameObject.
	Vector3 initialScale;
	Vector3 maxScale;
	Vector3 minScale;
	
	public enum EffectType
	{
		Smooth,
		Alert
	}
	
	// Use this for initialization
	void Start () {
		// Captured once, so all zooming is relative to the starting scale.
		initialScale = transform.localScale;
		
		if (effectType == EffectType.Smooth) {
			// Kept per instance; each scale tween below uses it and then puts iTween's global
			// default ease back, so other tweens keep theirs.
			ease = smooth;			
		}
		if (effectType == EffectType.Alert) {
			ease = alert;
		}
		
		//Start the effect
		Invoke("StartEffect", delay);
		
	}

	internal void ChangeZoom(int zoom)
	{
		zoomPercentage = zoom;
		// A 10% zoom gives 1.1x and 0.9x of the initial scale. At 100% or more the minimum reaches
		// zero or below.
		maxScale = initialScale * (1 + zoomPercentage * .01f);
		// Calculate the zoom out value
		minScale = initialScale * (1 - zoomPercentage * .01f);
	}

	void StartEffect()
	{
		// Let's Zoom Out - Zoom In.
		// Calculate the maximum zoom value.
		maxScale = initialScale * (1 + zoomPercentage * .01f);
		// Calculate the zoom out value
		minScale = initialScale * (1 - zoomPercentage * .01f);
		// ZoomIn and ZoomOut schedule each other, so the pulse repeats for as long as the
		// component exists.
		Invoke ("ZoomIn",0);
	}


	void ZoomIn()
	{
		iTween.EaseType defaultEase = iTween.Defaults.easeType;
		iTween.Defaults.easeType = ease;
		iTween.ScaleTo(gameObject, maxScale, zoomInDuration);
		iTween.Defaults.easeType = defaultEase;
		// The next step is timed to start as this scale tween ends.
		Invoke("ZoomOut", zoomInDuration);
	}
	
	void ZoomOut()
	{
		iTween.EaseType defaultEase = iTween.Defaults.easeType;
		iTween.Defaults.easeType = ease;
		iTween.ScaleTo(gameObject,  minScale, zoomInDuration);	
		iTween.Defaults.easeType = defaultEase;
		Invoke ("ZoomIn",zoomInDuration);
	}

}
