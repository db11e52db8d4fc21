/*
 * The player picks a flavor from a scroll list, or a random mystery one, then pours it by tilting
 * the bag. While the bag is tipped past 85 degrees the mix grows, and when it reaches full size
 * the screen ends. The chosen color is stored on SpaghettiMakerManagerScript for later screens and
 * tints the bottle, the stream and the mix.
 */
using UnityEngine;

public class SMBScreen2Manager : MonoBehaviour {
	public GameObject flavorBag,flavorFlow;
	public Transform flavorMix;
	/// <summary>
	/// Fill progress, which climbs toward 1 and drives the mix scale. It is reset whenever a new
	/// flavor is picked.
	/// </summary>
	float factor;

	public AudioSource pourSound;
	public Renderer bottleFlavor;

	public GameObject flavorMixMenuItemPrefab;
	public Texture2D topTabGFX;

	void Start () 
	{
		flavorBag.SetActive(false);
		flavorFlow.SetActive(false);
		flavorMix.localScale=Vector3.zero;

		FlavorMenuItem.noOfItemsGenerated = 0;
		FlavorMenuItem.flavorColors = MakersCommon.instance.flavorColors;

		SelectionScreenScript.instance.PopulateScrollListWithItem(flavorMixMenuItemPrefab,3,3,false,true,string.Empty,topTabGFX,false,SelectionScreenType.Standard);
		SelectionScreenScript.instance.scriptToInvokeWhenItemClicked = this;
		SelectionScreenScript.instance.methodToCallOnItemClicked = "OnSelectionChanged";

		Invoke("SetMysteryButton",0.2f);
	}

	void SetMysteryButton()
	{
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = this;
	}

	public void OnSelectionChanged()
	{
		SelectionScreenScript.instance.StopPulsatingTopTab();
		flavorBag.SetActive(true);
		Color mixColor;
		
		mixColor=FlavorMenuItem.currentlySelectedColor;
		if (GamePlayCommonGUI.instance.isMysteryClicked)
		{
			// If the mystery check fails, the method returns before any color changes. The bag
			// stays shown and isMysteryClicked stays true.
			if (!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount))
			{
				return;
			}
			mixColor=MakerUtility.GetRandomColorExcept(SpaghettiMakerManagerScript.instance.currentSelectedColor,MakersCommon.instance.flavorColors);
		}
		SpaghettiMakerManagerScript.instance.currentSelectedColor = mixColor;
		
		bottleFlavor.material.color = mixColor;
		
		flavorFlow.GetComponent<Renderer>().material.color = mixColor;
		
		flavorMix.GetComponent<Renderer>().material.SetColor("_TintColor",mixColor);
		
		factor=0;
		flavorMix.localScale=Vector3.zero;
		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(true);
		GamePlayCommonGUI.instance.isMysteryClicked =false;
	}
	void Update () 
	{
		if(SelectionScreenScript.instance.isShown)
		{
			return;
		}


		// DeltaAngle maps the 0–360 Euler z into -180..180, so a z of 270 reads as -90 and does
		// not count as pouring.
		if (Mathf.DeltaAngle(0, flavorBag.transform.localEulerAngles.z) > 85) 
		{
			GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(false);
			if (factor >= 1)
			{
				flavorFlow.SetActive(false);
				OnScreenDone();
			}
			else
			{
				flavorFlow.SetActive(true);
				// At 0.25 per second the mix fills in about four seconds of pouring. For example,
				// factor 0.5 gives scale (1, 0.5, 0.5).
				factor += Time.deltaTime*0.25f;
				flavorMix.localScale = new Vector3 (factor * 2, factor, factor);
				
				if (pourSound && !pourSound.isPlaying)
				{
					pourSound.Play();
				}
			}
		}
		else {
			if (pourSound&& pourSound.isPlaying)
			{
				pourSound.Stop();
			}
			flavorFlow.SetActive(false) ;
		}
	}
	void OnScreenDone()
	{

		flavorBag.transform.localEulerAngles = new Vector3(0,0,0);
		flavorBag.SetActive(false);

		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
