/*
 * Holds the decoration screen's assets and placement logic. At Start it sets up pencil colors and
 * loads from Resources the draw-on sprites, the topping textures and the background icons for the
 * current maker. Other scripts index these arrays by list position. ChangeBG swaps the full
 * background, the two Place methods spawn sized quads under the eating group, and
 * DisableAllToppingCollider freezes placed items before eating. toppingZDepth is shared by both
 * placement methods.
 */
using UnityEngine;

public class DecorationScreenScript : MonoBehaviour {

	public static DecorationScreenScript instance;

	public Renderer bgRenderer;

	private GameObject touchCollider;

	public int numberOfDrawons;
	internal Sprite[] drawOnTextures;

	public int numberOfToppings;
	internal Texture2D[] toppingTextures;

	public Texture2D[] bgItemTextures;
	internal int currentBGIndex;
	public string folderName = "CM";
	/// <summary>
	/// Overwritten in Start from MakersCommon and used as the length of the background icon list.
	/// </summary>
	private int noOfItems = 12;

	public int numberOfBGs = 18;
	/// <summary>
	/// Each maker's array maps a list position to a background number used in the Resources paths.
	/// Each array has 12 entries, so noOfItems must not exceed 12 when one of them is chosen.
	/// </summary>
	internal int[] CM_BGArray = {2, 16, 3, 5, 6, 14, 10, 18, 9, 8, 11, 4};
	internal int[] GM_BGArray = {3, 15, 1, 2, 12, 10, 17, 4, 6, 5, 13, 8};
	internal int[] MSM_BGArray = {8, 15, 10, 12, 11, 1, 2, 14, 5, 3, 7, 16};
	internal int[] PM_BGArray = {17, 12, 2, 1, 15, 9, 4, 3, 8, 7, 6, 18};
	internal int[] SM_BGArray = {12, 16, 11, 13, 10, 3, 9, 4, 8, 5, 7, 6};
	internal int[] SMBM_BGArray = {6, 5, 14, 3, 2, 18, 12, 11, 10, 16, 8, 7};


	public Sprite makerTexture1;
	public Sprite makerTexture2;

	public Color [] drawOnPencilColors;
	/// <summary>
	/// Static, so it is shared by all instances; DecorationScreenGUI resets it to 0 when the
	/// draw-on tab opens.
	/// </summary>
	internal static int colorCounter;
	public Color selectedPencilColor;
	private int[] currentBGArray;
	private float toppingZDepth = -9.5f;
	void Awake () {
		instance = this;
	}
	
	void Start () {
		touchCollider = GameObject.Find ("TouchCollider");
		
		if (touchCollider) {
			touchCollider.layer = LayerMask.NameToLayer ("Eating");
		}

		noOfItems = MakersCommon.instance.noOfItems;
		// Replaces any inspector-set colors with six fixed ones. DrawOnColliderNew indexes this
		// array by group number, which needs six entries for item indices up to 26.
		drawOnPencilColors = new Color[6];
		drawOnPencilColors [0] = Color.red;
		drawOnPencilColors [1] = Color.blue;
		drawOnPencilColors [2] = Color.black;
		drawOnPencilColors [3] = Color.green;
		drawOnPencilColors [4] = new Color (255 / 255f, 136 / 255f, 0 / 255f, 1f);
		drawOnPencilColors [5] = new Color (135 / 255f, 0 / 255f, 193 / 255f, 1f);
		selectedPencilColor = drawOnPencilColors [0];
		
		LoadFromResources ();
	}
	
	private void LoadFromResources () {
		drawOnTextures = new Sprite[numberOfDrawons];
		string currentPath = null;
		for (int i = 0; i < numberOfDrawons; i++) {
			// Indices 0–8 load files 1–9. From index 9 on, paths cycle through 10, 11 and 12, so
			// index 9 gives 10 and index 12 gives 10 again.
			if(i > 8)
			{
				currentPath = folderName + "/Drawon/" + (9 + ((i % 3) + 1));
			}
			else
			{
				currentPath = folderName + "/Drawon/" + (i + 1);
			}

			Object o = Resources.Load (currentPath, typeof(Sprite));
			// A failed load leaves a null slot instead of throwing, so callers can receive null
			// entries.
			if (o != null) {
				drawOnTextures [i] = o as Sprite;
			}
		}

		LoadToppings ();
		LoadMakerSpecificBG ();
	}
	
	private void LoadToppings () {
		toppingTextures = new Texture2D[numberOfToppings];
		for (int i = 0; i < numberOfToppings; i++) {
			string currentPath = folderName + "/Topping/" + (i + 1);
			Object o = Resources.Load (currentPath, typeof(Texture2D));
			if (o != null) {
				toppingTextures [i] = o as Texture2D;
			}
		}
	}
	
	private void LoadMakerSpecificBG () {
		// If no maker type matches below, this freshly allocated array stays in use.
		currentBGArray = new int[noOfItems];

		bgItemTextures = new Texture2D[noOfItems];
		if(Game.currentGameType == GameType.CannoliMaker)
		{
			currentBGArray = CM_BGArray;
		}
		else if(Game.currentGameType == GameType.GelatoMaker)
		{
			currentBGArray = GM_BGArray;
		}
		else if(Game.currentGameType == GameType.MozarellaSticksMaker) 
		{
			currentBGArray = MSM_BGArray;
		}
		else if(Game.currentGameType == GameType.PizzaMaker)
		{
			currentBGArray = PM_BGArray;
		}
		else if(Game.currentGameType == GameType.SodaMachineMaker)
		{
			currentBGArray = SM_BGArray;
		}
		else if(Game.currentGameType == GameType.SpaghettiAndMeatBallsMaker)
		{
			currentBGArray = SMBM_BGArray;
		}
		
		for (int i = 0; i < noOfItems; i++) {
			string currentPath = "CM/Background/Icon/" + currentBGArray [i];
			Object o = Resources.Load (currentPath, typeof(Texture2D));
			if (o != null) {
				bgItemTextures [i] = o as Texture2D;
			}
		}
	}
	
	internal void ChangeBG (int index) {
		// index is a list position, translated here to a background number. UnloadUnusedAssets
		// then frees textures that are no longer referenced, such as the previous background.
		currentBGIndex = currentBGArray [index];
		bgRenderer.material.mainTexture = Resources.Load ("CM/Background/" + currentBGIndex) as Texture2D;
		Resources.UnloadUnusedAssets ();
	}

	internal void PlaceToppingOnScreen (int index) {
		GameObject currentObject = Instantiate (MakersCommon.instance.toppingObjectPrefab, new Vector3 (0, 0, toppingZDepth), Quaternion.identity) as GameObject;
		currentObject.GetComponent <Renderer>().material.mainTexture = toppingTextures [index];
		currentObject.transform.parent = MakersCommon.instance.allEatingStuff.transform;
		Texture2D currentTexture = toppingTextures [index];
		// Size follows the texture at 100 pixels per unit, so a 256×128 texture gives a scale of
		// 2.56 × 1.28.
		float xScale = currentTexture.width / 100f;
		float yScale = currentTexture.height / 100f;
		currentObject.transform.localScale = new Vector3 (xScale, yScale, 1);
		// Each placed item moves 0.001 lower in z, so later items never share a depth with earlier
		// ones.
		toppingZDepth -= 0.001f;
	}
	
	internal void PlaceDrawonsOnScreen(int index){
		GameObject currentObject = Instantiate (MakersCommon.instance.toppingObjectPrefab, new Vector3 (0, 0, toppingZDepth), Quaternion.identity) as GameObject;
		
		// The image comes from DecorationScreenGUI.selectedDrawOnIndex, so that must be set before
		// this call, as OnMysteryClicked does.
		Texture2D currentTexture = Resources.Load("SMM/Drawon/" + (DecorationScreenGUI.instance.selectedDrawOnIndex + 1)) as Texture2D;
		currentObject.GetComponent <Renderer>().material.mainTexture = currentTexture;
		currentObject.transform.parent = MakersCommon.instance.allEatingStuff.transform;

		float xScale = currentTexture.width / 100f;
		float yScale = currentTexture.height / 100f;
		currentObject.transform.localScale = new Vector3 (xScale, yScale, 1);
		
		toppingZDepth -= 0.001f;
	}
	
	/// <summary>
	/// Assumes every object tagged ToppingObject carries a BoxCollider.
	/// </summary>
	internal void DisableAllToppingCollider () {
		GameObject[] toppingObjects = GameObject.FindGameObjectsWithTag ("ToppingObject");
		for (int i = 0; i < toppingObjects.Length; i++) {
			toppingObjects [i].GetComponent <BoxCollider>().enabled = false;
		}
	}
}
