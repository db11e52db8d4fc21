/*
 * Runs a mixing step. On each physics tick the dragged spoon is checked: while it is held (and, by
 * default, moving) inside the rectangle spanned by the topLeft and bottomRight markers, Alpha mode
 * raises the mixture's tint alpha and Scale mode grows its Y scale, and the listed ingredient
 * renderers fade out at the same pace. Start first hides the mixture (alpha or height zero) and
 * records the alpha or height it must reach. Once that target is passed, OnScreenDone hides the
 * spoon, stops the sound and invokes the configured method by name on another script. The held and
 * moving flags come from the spoon's MakeObjectDraggable.
 */
using UnityEngine;

public class IngredientMixingScreen : MonoBehaviour
{

	public enum MixingType
	{
		Alpha,Scale
	}
	public MixingType mixingType;

	public bool shouldMoveToMix = true;
	public string methodToCallWhenFinished;
	public Transform spoon;
	public Transform finalMixtureTransform;
	public Transform topLeft;
	public Transform bottomRight;
	public Renderer finalMixture;
	
	public AudioSource mixingSound;
	public bool isMixing;
	internal bool isMixingFinished;
	public float mixingSpeed = 0.1f;

	public MonoBehaviour scriptToCallWhenFinished;
	public MakeObjectDraggable spoonDraggableScript;
	
	public Renderer[] itemsToFadeOut;
	
	private float currentAlpha;
	private float currentHeight;
	private float finalAlphaOfMixture;
	/// <summary>
	/// In Scale mode this returns the ingredients' fade alpha, not the mixture's.
	/// </summary>
	public float CurrentAlpha
	{
		get { return currentAlpha; }
	}
	/// <summary>
	/// Start replaces this with the authored Y scale in Scale mode, so 100 is only a default.
	/// </summary>
	private float maxHeight = 100f;

	private Color baseColor;

	// Use this for initialization
	void Start ()
	{
		GamePlayCommonGUI.instance.ShowInstruction(Localization.Get("CHScreen3-1"));
		isMixing = false;
		if(mixingType == MixingType.Alpha)
		{
			baseColor = finalMixture.material.GetColor("_TintColor");
			finalAlphaOfMixture = baseColor.a;
			// currentAlpha is still 0 here, so the mixture starts invisible and its authored alpha
			// becomes the target.
			finalMixture.material.SetColor("_TintColor", new Color(baseColor.r,baseColor.g,baseColor.b,currentAlpha));
		}else{
			baseColor = finalMixture.material.GetColor("_TintColor");
			finalAlphaOfMixture = baseColor.a;
			// The authored height becomes the goal before the mixture is collapsed to zero height.
			maxHeight = finalMixtureTransform.localScale.y;
			finalMixtureTransform.localScale = new Vector3(finalMixtureTransform.localScale.x,0f,finalMixtureTransform.localScale.z);
		}
	}

	void FixedUpdate()
	{
		// After completion nothing updates, so OnScreenDone is reached only once from here.
		if(isMixingFinished) return;
		if(IsInsideMixingArea(spoon))
		{
			if(spoonDraggableScript.isTouched)
			{
				// With shouldMoveToMix off, simply holding the spoon inside the area keeps mixing.
				if(spoonDraggableScript.isMoving || !shouldMoveToMix)
				{
					if(mixingType == MixingType.Alpha)
					{
						// Example: with mixingSpeed 0.1 and a target alpha of 1, about 10 seconds
						// of active mixing are needed.
						currentAlpha+=Time.deltaTime*mixingSpeed;
						finalMixture.material.SetColor("_TintColor", new Color(baseColor.r,baseColor.g,baseColor.b,currentAlpha));
						if(mixingSound && !mixingSound.isPlaying)
							mixingSound.Play();
						
						isMixing = true;
						for(int i=0;i<itemsToFadeOut.Length;i++)
						{
							Color itemColor = itemsToFadeOut[i].material.GetColor("_TintColor");
							// Ingredient alpha is the target minus the progress, e.g. target 0.8
							// and current 0.3 gives 0.5, so they reach 0 just as the mixture
							// reaches its target.
							itemsToFadeOut[i].material.SetColor("_TintColor", new Color(itemColor.r,itemColor.g,itemColor.b,finalAlphaOfMixture-currentAlpha));
						}
					}else{
						currentHeight +=Time.deltaTime*mixingSpeed;
						finalMixtureTransform.localScale = new Vector3(finalMixtureTransform.localScale.x,currentHeight,finalMixtureTransform.localScale.z);
						if(mixingSound && !mixingSound.isPlaying)
							mixingSound.Play();
						
						// Example: at half the max height the alpha is 0.5*(1-0.5)=0.25;
						// ingredients start at 0.5 and reach 0 at full height.
						currentAlpha = 0.5f*(1f - currentHeight/maxHeight); 
						isMixing = true;
						for(int i=0;i<itemsToFadeOut.Length;i++)
						{
							Color itemColor = itemsToFadeOut[i].material.GetColor("_TintColor");
							itemsToFadeOut[i].material.SetColor("_TintColor", new Color(itemColor.r,itemColor.g,itemColor.b,currentAlpha));
						}
					}
				}else{
					if(mixingSound && mixingSound.isPlaying)
						mixingSound.Stop();
					isMixing = false;
				}
			}else{
				if(mixingSound && mixingSound.isPlaying)
					mixingSound.Stop();
				isMixing = false;
			}
		}else{
			if(mixingSound && mixingSound.isPlaying)
				mixingSound.Stop();
			isMixing = false;
		}
		// Completion is tested every tick whether or not the spoon is active; Alpha uses >= while
		// Scale needs strictly more than the goal height.
		if(mixingType == MixingType.Alpha)
		{
			if(currentAlpha>=finalAlphaOfMixture)
			{
				OnScreenDone();
			}
		}else{
			if(currentHeight>maxHeight)
			{
				OnScreenDone();
			}
		}
	}

	/// <summary>
	/// Only x and y are compared, with strict bounds: topLeft must have the smaller x and larger y,
	/// and a point on an edge counts as outside.
	/// </summary>
	bool IsInsideMixingArea(Transform go)
	{
		if(go.position.x > topLeft.position.x)
		{
			if(go.position.x < bottomRight.position.x)
			{
				if(go.position.y < topLeft.position.y)
				{
					if(go.position.y > bottomRight.position.y)
					{
						return true;
					}
				}
			}
		}

		return false;
	}
	
	public void OnScreenDone()
	{
		isMixingFinished = true;
		isMixing = false;
		ToolsManager.instance.HideTool();
		spoon.gameObject.SetActive(false);
		if(mixingSound && mixingSound.isPlaying)
			mixingSound.Stop();
		
		if(scriptToCallWhenFinished != null)
		{
			scriptToCallWhenFinished.Invoke(methodToCallWhenFinished,0);
		}
	}
}
