using UnityEngine;

/// <summary>
/// Tints the renderer's material on Awake. Sprites/Default takes the main color, and any other
/// shader gets _TintColor.
/// </summary>
public class SetImageColor : MonoBehaviour    
{
	public Color color;

	// Use this for initialization
	void Awake () 
	{
		if(GetComponent<Renderer>().material.shader.name=="Sprites/Default")
			GetComponent<Renderer>().material.color=color;
		else
		{
		    GetComponent<Renderer>().material.SetColor("_TintColor",color);
		}
	}
}
