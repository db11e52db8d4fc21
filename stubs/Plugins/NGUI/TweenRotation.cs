// Stand-in for NGUI's TweenRotation (plug-in not in the repo): tweens transform.localRotation between Euler angles from -> to.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	/// The Euler angles are interpolated, so 0 -> 720 spins twice.
	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
	}
}
