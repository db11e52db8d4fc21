// Stand-in for NGUI's UIPanel (plug-in not in the repo): the clipping panel of a scroll view; holds its clip offset.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset = Vector2.zero;
}
