// Stand-in for NGUI's UILabel (plug-in not in the repo): a text widget holding its text; nothing is drawn.
public class UILabel : UIWidget
{
	public string text = "";
}
