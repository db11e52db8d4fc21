// Stand-in for NGUI's UIScrollView (plug-in not in the repo): holds movement and momentum; ResetPosition puts the view back where it started.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	public Vector3 currentMomentum = Vector3.zero;

	bool mRemembered;
	Vector3 mStartPosition;
	Vector2 mStartClipOffset;

	void Awake()
	{
		Remember();
	}

	void Remember()
	{
		if (mRemembered) return;
		mRemembered = true;
		mStartPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) mStartClipOffset = panel.clipOffset;
	}

	/// Stops the momentum and moves the view and its panel's clip offset back to where they were at start.
	public void ResetPosition()
	{
		Remember();
		currentMomentum = Vector3.zero;
		transform.localPosition = mStartPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = mStartClipOffset;
	}
}
