// Stand-in for NGUI's UISprite (plug-in not in the repo): a widget showing a named sprite of an atlas; holds atlas and name.
public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}
