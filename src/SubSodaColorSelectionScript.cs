/*
 * Holds the shade choice within the current main colour. InitializeList loads that colour's swatch
 * and name textures from Resources and must run before shade items are built. A click, or a
 * mystery pick, stores the index and calls a registered listener by method name, as the main
 * colour script does.
 */
using UnityEngine;

public class SubSodaColorSelectionScript : MonoBehaviour
{
	public static SubSodaColorSelectionScript instance;
	
	public int noOfItems = 6;
	public int currentItemIndex = 0;
	public string methodToInvoke;
	public MonoBehaviour scriptToInvokeWhenItemChanged;
	public Texture2D[] colorTexture;
	public Texture2D[] namesTexture;
	public Color[] sodaColors;
	
	void Start ()
	{
		// instance is only set in Start, so callers in other Start methods depend on this one
		// running first.
		instance = this;
	}
	
	public void InitializeList()
	{
		// Resets the shared counter so each rebuild of the shade ring numbers its items from zero.
		SubSodaColorItem.noOfItemsGenerated = 0;
		colorTexture = new Texture2D[noOfItems];
		namesTexture = new Texture2D[noOfItems];
		SetTextures();
	}

	void SetTextures()
	{
		for(int i = 0; i < noOfItems; i++)
		{
			string texturePath = null;
			Texture2D tex = null;
			
			// With main index 2, swatches load from folder "SubColorTexture/3", files "C1" to
			// "C6".
			texturePath = "SubColorTexture/" + (MainSodaColorSelectionScript.instance.currentItemIndex + 1) + "/" + "C" + (i + 1);
			tex = LoadTextures(texturePath);
			
			if(tex != null)
				colorTexture[i] = tex;
				
			// Name labels sit in the same folder without the "C", as files "1" to "6". If a
			// texture is missing, its slot stays null.
			texturePath = "SubColorTexture/" + (MainSodaColorSelectionScript.instance.currentItemIndex + 1) + "/" + (i + 1);
			tex = LoadTextures(texturePath);
			
			if(tex != null)
				namesTexture[i] = tex;
		}
	}
	
	Texture2D LoadTextures(string texturePath)
	{
		Texture2D tex;
		object obj = Resources.Load(texturePath, typeof(Texture2D));
		
		if(obj != null)
		{
			tex = obj as Texture2D;
			return tex;
		}
		else
		{
			return null;
		}
	}
	
	public void ItemClicked()
	{
		// -1 marks a mystery pick, which is handled below.
		ItemClicked(-1);
	}
	
	public void ItemClicked(int itemIndex)
	{
		if (itemIndex == -1)
		{
			// If the mystery check fails, the shade and the listener are left alone.
			if (!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount))
				return;
			
			// Random.Range with ints excludes the upper bound; the lower bound 1 means shade 0 is
			// never picked here.
			itemIndex = Random.Range(1, noOfItems);
		}
		
		currentItemIndex = itemIndex;
		
		if(scriptToInvokeWhenItemChanged != null)
			scriptToInvokeWhenItemChanged.Invoke(methodToInvoke, 0f);
	}
}
