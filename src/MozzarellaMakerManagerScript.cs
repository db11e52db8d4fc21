/*
 * Exposes the chosen stick texture to other screens through the instance set in Start.
 */
using UnityEngine;

public class MozzarellaMakerManagerScript : MonoBehaviour 
{
    public static MozzarellaMakerManagerScript instance;
    public Texture2D currentMozzarellaStickTexture;
    public int currentlySelectedStickTextIndex = 1;
	
	void Start () 
    {
        instance = this;
	}
}
