// Stand-in for EZGUI's UVAnimation_Auto (plug-in not in the repo): one PackedSprite animation, kept as its frame count,
// frame rate and loop count, which give its duration.
using System;

[Serializable]
public class UVAnimation_Auto
{
	public string name;
	public int frameCount;
	public float framerate = 15f;
	// Extra times the animation repeats after the first play; -1 repeats for ever.
	public int loopCycles;

	// Seconds one play lasts, or -1 when it loops for ever.
	public float GetDuration()
	{
		if (loopCycles < 0) return -1f;
		return frameCount * (loopCycles + 1) / framerate;
	}
}
