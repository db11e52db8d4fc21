/*
 * Each flavor button tints its sprite with the static flavorColors entry at its sequential index,
 * so that array must be filled before the buttons start. An unlocked click stores the color in the
 * static currentlySelectedColor, which is blue until then, and closes the list.
 */
using UnityEngine;
using P31RestKit;

public class FlavorMenuItem : LockableItem {
	
	public static Color[] flavorColors;
	
	public static int noOfItemsGenerated = 0;
	
	public static Color currentlySelectedColor = Color.blue;
	
	public int itemIndex;
	
	public UISprite colorSprite;
	
	private UILabel mysteryCostLabel;
	
	// Use this for initialization
	void Start () {
		
		itemIndex = noOfItemsGenerated ++;
		ApplySettings();
		
	}
	
	public void ApplySettings(){
		
		Locked = (itemIndex < 3 || Game.isPurchased(Game.currentGameType))?  false : true;
		
		colorSprite.color = flavorColors[itemIndex];
	}
	
	public void ItemClicked(){

		AudioManager.Play("buttons");

		if(Locked)
		{
			GamePlayCommonGUI.instance.ShowMakerStore();
			return;
		}
		
		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);
		currentlySelectedColor = flavorColors[itemIndex];
		
		SelectionScreenScript.instance.OnScrollListItemClicked(itemIndex);
	}
}
