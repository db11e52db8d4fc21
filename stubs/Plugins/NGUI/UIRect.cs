// Stand-in for NGUI's UIRect (plug-in not in the repo): base of the widgets; holds the four anchor points.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// One side's anchor: the target it follows, a relative position on it (0..1) and a pixel offset.
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);
}
