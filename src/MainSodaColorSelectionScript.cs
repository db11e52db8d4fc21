/*
 * Holds the chosen main soda colour for the colour screens and loads its swatch textures. The
 * textures come from Resources at Start. A click, or a mystery pick, stores the index in
 * currentItemIndex and then calls a named method on a registered listener. SMScreen3Manager
 * registers itself as that listener, and later screens read currentItemIndex back.
 */
using UnityEngine;

public class MainSodaColorSelectionScript : MonoBehaviour
{
	public static MainSodaColorSelectionScript instance;
	
	public int noOfItems = 9;
	public int currentItemIndex = 0;
	public string methodToInvoke;
	public MonoBehaviour scriptToInvokeWhenItemChanged;
	
	internal Texture2D[] colorTexture;
	
	void Awake ()
	{
		instance = this;
	}
		
	void Start ()
	{
		// Resets the shared item counter before any main colour items are built for this screen.
		MainSodaColorItem.noOfItemsGenerated = 0;
		
		colorTexture = new Texture2D[noOfItems];
		SetTextures();
	}

	void SetTextures()
	{
		for(int i = 0; i < noOfItems; i++)
		{
			string texturePath = null;
			// For i = 0 the path is "MainColorTexture/MainColor_1", so resource names are 1-based.
			// If a texture is missing, its slot stays null.
			texturePath = "MainColorTexture/MainColor_" + (i + 1);
			Texture2D tex = LoadTextures(texturePath);
			
			if(tex != null)
				colorTexture[i] = tex;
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
		// -1 marks a mystery pick, which is handled in the overload.
		ItemClicked(-1);
	}
	
	public void ItemClicked(int itemIndex)
	{
		if (itemIndex == -1)
		{
			// If the mystery check fails, nothing changes and no listener is called.
			if (!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount))
				return;
			
			// The int overload excludes the upper bound, so with 9 items this yields 1 to 8 and
			// never 0.
			itemIndex = Random.Range(1, noOfItems);
		}
		
		currentItemIndex = itemIndex;
		
		if(scriptToInvokeWhenItemChanged != null)
			scriptToInvokeWhenItemChanged.Invoke(methodToInvoke, 0f);
	}
}
