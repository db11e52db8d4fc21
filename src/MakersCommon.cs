/*
 * Sets up a maker scene. On Awake it publishes a static instance, loads game settings and shows
 * the rate popup. On Start it records which game is running from the scene name and refreshes the
 * coin display. It also holds menu items, prefabs and color tables for other scripts.
 */
using UnityEngine;

public class MakersCommon : MonoBehaviour {
	public int noOfItems = 12;
	
	public static MakersCommon instance;
	
	public Transform allEatingStuff;						//All the food and toys
	//DRAW ON
	public GameObject drawOnCollider;
	public GameObject drawOnObjectPrefab;
	public GameObject drawOnMenuItem;
	//TOPPING
	public GameObject toppingObjectPrefab;
	public GameObject toppingMenuItem;
	//BACKGROUND
	public GameObject bgMenuItem;
	//FLAVORS
	public GameObject flavorMenuItem;
	public GameObject iceCreamMenuItem;
	public GameObject chocolateMenuItem;
	
	//Ice cream flavor colors
	public Color[] flavorColors;
	public Color[] iceCreamColors;
	public Color[] chocolateColors;
	
	void Awake () {
		instance = this;
		
		Game.LoadGameSettings();
		
		RateUsPopup.Show();
	}
	
	// Use this for initialization
	void Start () {
		Game.isStarting = false;
		
		drawOnCollider.SetActive(false);
		//Save current level
		switch (Application.loadedLevelName) {
		case "CannoliMaker":
			Game.currentGameType = GameType.CannoliMaker;
		break;
		case "DartThrow":
			Game.currentGameType = GameType.DartThrow;
		break;
		case "DownAClown":
			Game.currentGameType = GameType.DownAClown;
		break;
		case "GelatoMaker":
			Game.currentGameType = GameType.GelatoMaker;
		break;
		case "MozarellaSticksMaker":
			Game.currentGameType = GameType.MozarellaSticksMaker;
		break;
		case "PizzaCatch":
			Game.currentGameType = GameType.PizzaCatch;
		break;
		case "PizzaMaker":
			Game.currentGameType = GameType.PizzaMaker;
		break;
		case "SkeeBall":
			Game.currentGameType = GameType.SkeeBall;
		break;
		case "SodaMachineMaker":
			Game.currentGameType = GameType.SodaMachineMaker;
		break;
		case "SpaghettiAndMeatBallsMaker":
			Game.currentGameType = GameType.SpaghettiAndMeatBallsMaker;
		break;
		}
		
		// Looked up by type in Start, after the scene's Awake calls have run.
		FindObjectOfType<GamePlayCommonGUI>().UpdateCoinsGUIText();
	}
}
