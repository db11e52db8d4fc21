// Stand-in for NGUI's UITweener (plug-in not in the repo): base of the tweens; moves tweenFactor 0..1 over duration (scaled time) and samples it.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor = 0f;
	float mDirection = 1f;
	bool mStarted = false;
	float mDelayLeft = 0f;

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	/// After the delay (counted from the first frame after start or reset), advances the factor by deltaTime/duration
	/// in the current direction. Once: stops at the end, disables itself, then runs onFinished. Loop wraps; PingPong turns.
	void Update()
	{
		float dt = Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += (duration > 0f ? dt / duration : 1f) * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}
		else if (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	/// Plays toward the end (forward) or the start, from the current factor.
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// Back to the start of the current direction (0 forward, 1 reverse), applied at once; the delay counts again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
