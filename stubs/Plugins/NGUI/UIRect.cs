// Stand-in for NGUI's UIRect (plug-in not in the repo): base of the widgets; holds the bottom and top anchor points.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// One side's anchor: its relative position (0..1).
	[System.Serializable]
	public class AnchorPoint
	{
		public float relative;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);
}
