/*
 * Singleton that holds the straw textures for the soda maker. During Awake it loads
 * NormalStraw/NS_n and SuperStraw/SS_n from Resources for n from 1 to noOfItems, and selects the
 * first normal straw.
 */
using UnityEngine;

public class SodaMachineMakerManager : MonoBehaviour {
	
	public static SodaMachineMakerManager instance;
	
	public Texture2D selectedGlassTexture;
	
	public Texture2D[] normalStrawTexture;
	
	public Texture2D[] superStrawTexture;
	
	public Texture2D strawTopTabGFX;
	
	public Texture2D selectedStrawTexture;
	
	public int selectedGlassIndex=1;
	
	public int selectedStrawIndex=1;
	public int noOfItems = 9;
	public bool normalStrawActive = true;
	
	void Awake () 
	{
		instance = this;
		InitializeList();
	}
	
	public void InitializeList()
	{
		// The arrays are reallocated on each call, so textures assigned in the inspector are
		// replaced. Slots whose asset fails to load stay null.
		superStrawTexture = new Texture2D[noOfItems];

			normalStrawTexture = new Texture2D[noOfItems];

		
		SetTextures();
		// If noOfItems is 0, index 0 is out of range here.
		selectedStrawTexture = normalStrawTexture[0];
	}
	
	void SetTextures()
	{
		for (int i = 0 ; i<noOfItems; i++)
		{

				string normalTexturePath = "NormalStraw/NS_"+(i+1).ToString();
				Texture2D normalTexture = LoadTextures(normalTexturePath);
				if (normalTexture != null)
				{
					normalStrawTexture[i] = normalTexture;
				}

				string texturePath = "SuperStraw/SS_"+(i+1).ToString();
				Texture2D texture = LoadTextures(texturePath);
				if (texture != null)
				{
					superStrawTexture[i] = texture;
				}



		}
		
	}

	Texture2D LoadTextures(string texturePath)
	{
		Object obj = Resources.Load(texturePath,typeof(Texture2D));
		if (obj!=null)
		{
			return obj as Texture2D;
		}
		return null;
	}
}
