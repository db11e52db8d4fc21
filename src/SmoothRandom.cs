/*
 * Static helpers that sample a single lazily created FractalNoise at an offset of Time.time × 0.01
 * × speed. GetVector3 uses three fixed second arguments for its components, and Get(float) scales
 * the offset by a further 0.01.
 */
using UnityEngine;

public class SmoothRandom {
	private static FractalNoise s_Noise;

	public static Vector3 GetVector3(float speed) {
		float xOffset = Time.time * 0.01f * speed;

		return new Vector3(Get().HybridMultifractal(xOffset, 15.73f, 0.58f),
			Get().HybridMultifractal(xOffset, 63.94f, 0.58f),
			Get().HybridMultifractal(xOffset, 0.20f, 0.58f));
	}

	public static float Get(float speed) {
		float offset = Time.time * 0.01f * speed;

		return Get().HybridMultifractal(offset * 0.01f, 15.7f, 0.65f);
	}

	private static FractalNoise Get() {
		if (s_Noise == null) {
			s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
		}

		return s_Noise;
	}
}
