// Stand-in for NGUI's UIWidget (plug-in not in the repo): a drawable rectangle holding colour and size; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// Snaps the position to whole pixels and puts the scale back to 1 (keeping its sign).
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(Mathf.Sign(s.x), Mathf.Sign(s.y), 1f);
	}
}
