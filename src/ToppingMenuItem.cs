/*
 * Each decoration topping button sizes its preview to fit a 100-unit box. An unlocked click has
 * DecorationScreenScript place that topping and closes the list.
 */
using UnityEngine;
using P31RestKit;

public class ToppingMenuItem : LockableItem {
	
	public int itemIndex;
	
	public UITexture imageTexture;
	public static int noOfItemsGenerated = 0;
	private UILabel mysteryCostLabel;

	float maxSize = 100;

	void Start () {
		
		itemIndex = noOfItemsGenerated ++;
		ApplySettings();
		
	}
	
	public void ApplySettings(){

		Locked = (itemIndex < 3 || Game.isPurchased(Game.currentGameType) )?  false : true;

		// Unlike the background and draw-on buttons, surplus items deactivate their whole object,
		// so they neither show nor take clicks.
		if(itemIndex >= DecorationScreenScript.instance.numberOfToppings){
			gameObject.SetActive(false);
			return;
		}
		imageTexture.mainTexture = DecorationScreenScript.instance.toppingTextures[itemIndex];

		Texture2D currentTexture = DecorationScreenScript.instance.toppingTextures[itemIndex];
		
		
		// The larger ratio wins so both sides fit; a 200×50 texture gives max(2, 0.5) = 2 and a
		// 100×25 preview.
		float scaleFactor = Mathf.Max(currentTexture.width / maxSize, currentTexture.height / maxSize);
		float fittedWidth = (float)currentTexture.width / scaleFactor;
		
		float fittedHeight = (float)currentTexture.height / scaleFactor;
		
		imageTexture.SetDimensions((int)fittedWidth, (int)fittedHeight);
	}
	
	public void ItemClicked(){
		AudioManager.Play("buttons");

		if(Locked)
		{
			GamePlayCommonGUI.instance.ShowMakerStore();
			return;
		}
		
		DecorationScreenScript.instance.PlaceToppingOnScreen(itemIndex);
		
		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);
	}
}
