// Stand-in for EZGUI's PackedSprite (plug-in not in the repo): animation state only - which of its animations plays,
// forward or reversed, until its duration has passed - and its colour; nothing is drawn.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public UVAnimation_Auto[] animations = new UVAnimation_Auto[0];
	public int defaultAnim;
	public Color color = Color.white;

	UVAnimation_Auto current;
	bool reversed;
	float played;

	public bool IsAnimating()
	{
		return current != null;
	}

	public void PlayAnim(int index)
	{
		Play(index, false);
	}

	public void PlayAnim()
	{
		Play(defaultAnim, false);
	}

	public void PlayAnimInReverse(int index)
	{
		Play(index, true);
	}

	// Like PlayAnim, but an animation already playing carries on instead of restarting.
	public void DoAnim(int index)
	{
		if (index < 0 || index >= animations.Length || current != animations[index] || reversed) Play(index, false);
	}

	public void DoAnim()
	{
		DoAnim(defaultAnim);
	}

	public void StopAnim()
	{
		current = null;
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	void Play(int index, bool inReverse)
	{
		if (index < 0 || index >= animations.Length)
		{
			Debug.LogWarning("PackedSprite " + name + " has no animation " + index);
			return;
		}
		current = animations[index];
		reversed = inReverse;
		played = 0f;
	}

	void Update()
	{
		if (current == null) return;
		played += Time.deltaTime;
		float duration = current.GetDuration();
		if (duration >= 0f && played >= duration) current = null;
	}
}
