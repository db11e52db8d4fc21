/*
 * Holds the gelato screens' shared choices, the chosen flavor color and cone texture, and the cone
 * textures loaded from Resources at start.
 */
using UnityEngine;

public class GelatoMakerMangerScript : MonoBehaviour {
	public static GelatoMakerMangerScript instance;
	
	public Color currentSelectedColor;
	public Texture2D[] coneTexture;
	public Texture2D currentConeTexture;
	
	public int noOfItems = 9;
	/// <summary>
	/// Set in Awake so that other scripts can read instance in their Start.
	/// </summary>
	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		GelatoConeItem.noOfItemsGenerated = 0;
		coneTexture = new Texture2D[noOfItems];
		SetTextures();
		
		currentConeTexture = coneTexture[0];
	}
	
	#region Cone textures

	void SetTextures () {
		for (int i = 0; i < noOfItems; i++) {
			string texturePath=null;
			
			// Paths are 1-based: i = 0 loads "GelatoCones/Cone_1". A missing file leaves that slot
			// null.
			texturePath="GelatoCones/Cone_"+(i+1);
			
			Texture2D loadTexture = LoadTextures(texturePath);
			//If the image is there (not null), add it
			if (loadTexture != null) 
				coneTexture[i] = loadTexture;
		}
	}
	
	Texture2D LoadTextures (string texturePath) {
		Texture2D tempTexture;
	
		Object textureObject = Resources.Load(texturePath, typeof(Texture2D));
		if (textureObject != null) {
			tempTexture = textureObject as Texture2D;
		}else {
			tempTexture = null;		//i.e. Image not found
		}
		
		return tempTexture;
	}
	#endregion
}
