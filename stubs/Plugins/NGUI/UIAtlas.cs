// Stand-in for NGUI's UIAtlas (plug-in not in the repo): a sprite sheet; a reference atlas may point at a replacement.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}
