// Stand-in for NGUI's UIDragScrollView (plug-in not in the repo): marks an item whose drags scroll the given scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
