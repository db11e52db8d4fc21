// Stand-in for NGUI's UITexture (plug-in not in the repo): a widget showing one texture; holds the texture.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
