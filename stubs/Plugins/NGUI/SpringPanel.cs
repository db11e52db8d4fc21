// Stand-in for NGUI's SpringPanel (plug-in not in the repo): each frame moves its panel toward target, faster with higher strength, and switches itself off on arrival.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	/// Closes a share 1 - e^(-strength*dt) of the remaining distance; within 0.1 it snaps to target and disables.
	/// The panel's clip offset moves opposite to the panel so the clipped area stays in place.
	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		bool arrived = (after - target).sqrMagnitude < 0.01f;
		if (arrived) after = target;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
		if (arrived) enabled = false;
	}
}
