// Stand-in for NGUI's NGUITools (plug-in not in the repo): adding prefab copies under a parent and finding the root object.
using UnityEngine;

public static class NGUITools
{
	/// Copies the prefab, puts the copy under the parent at zero position, no rotation, unit scale, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// The topmost ancestor of the object (the object itself when it has no parent).
	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}
}
