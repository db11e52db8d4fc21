using System;

/// <summary>
/// Musgrave's hybrid multifractal over 2D gradient (Perlin) noise. h sets how fast the octaves
/// fade, lacunarity the frequency step between octaves, and the fraction of octaves adds a part
/// of one more octave.
/// </summary>
public class FractalNoise
{
	private int[] _perm = new int[512];
	private float[] _exponents;
	private float _lacunarity;
	private float _octaves;

	public FractalNoise(float h, float lacunarity, float octaves)
	{
		_lacunarity = lacunarity;
		_octaves = octaves;

		// Weight of each octave: frequency to the power -h.
		_exponents = new float[(int)octaves + 1];
		float frequency = 1;
		for (int i = 0; i < _exponents.Length; i++)
		{
			_exponents[i] = (float)Math.Pow(frequency, -h);
			frequency *= lacunarity;
		}

		// A shuffled 0..255 lattice table, repeated so lookups need no wrap.
		for (int i = 0; i < 256; i++)
		{
			_perm[i] = i;
		}
		for (int i = 255; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			int t = _perm[i];
			_perm[i] = _perm[j];
			_perm[j] = t;
		}
		for (int i = 0; i < 256; i++)
		{
			_perm[256 + i] = _perm[i];
		}
	}

	/// <summary>
	/// Each octave is weighted by the octaves below it, so the result is smooth where it is low and
	/// rough where it is high.
	/// </summary>
	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (Noise(x, y) + offset) * _exponents[0];
		float weight = result;
		x *= _lacunarity;
		y *= _lacunarity;

		int i;
		for (i = 1; weight > 0.001f && i < (int)_octaves; i++)
		{
			if (weight > 1)
			{
				weight = 1;
			}
			float signal = (Noise(x, y) + offset) * _exponents[i];
			result += weight * signal;
			weight *= signal;
			x *= _lacunarity;
			y *= _lacunarity;
		}

		float remainder = _octaves - (int)_octaves;
		if (remainder != 0)
		{
			result += remainder * Noise(x, y) * _exponents[i];
		}
		return result;
	}

	/// <summary>
	/// Gradient noise, about -1..1, zero on every lattice point.
	/// </summary>
	private float Noise(float x, float y)
	{
		int xi = (int)Math.Floor(x);
		int yi = (int)Math.Floor(y);
		x -= xi;
		y -= yi;
		int X = xi & 255;
		int Y = yi & 255;
		float u = Fade(x);
		float v = Fade(y);

		float n00 = Grad(_perm[_perm[X] + Y], x, y);
		float n10 = Grad(_perm[_perm[X + 1] + Y], x - 1, y);
		float n01 = Grad(_perm[_perm[X] + Y + 1], x, y - 1);
		float n11 = Grad(_perm[_perm[X + 1] + Y + 1], x - 1, y - 1);
		return Lerp(v, Lerp(u, n00, n10), Lerp(u, n01, n11));
	}

	private static float Fade(float t)
	{
		return t * t * t * (t * (t * 6 - 15) + 10);
	}

	private static float Lerp(float t, float a, float b)
	{
		return a + t * (b - a);
	}

	/// <summary>
	/// Dot product with one of eight gradients: the axes and the diagonals.
	/// </summary>
	private static float Grad(int hash, float x, float y)
	{
		switch (hash & 7)
		{
			case 0: return x + y;
			case 1: return -x + y;
			case 2: return x - y;
			case 3: return -x - y;
			case 4: return x;
			case 5: return -x;
			case 6: return y;
			default: return -y;
		}
	}
}
