// Stand-in for the iTween tweening plug-in (not in the repo): the static Move/Scale/Rotate/Shake/Stop calls the game makes.
// Each call adds an iTween component to the target that moves its transform over the given time (scaled time, the
// ease read from Defaults at the call) and removes itself when done; a new tween of the same kind replaces a running one.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutCirc, easeOutExpo, easeInBack, easeInOutBack, spring, elastic }

	// Settings used by every tween that does not give its own; the game only changes the ease.
	public static class Defaults
	{
		public static EaseType easeType = EaseType.easeOutExpo;
	}

	enum Kind { MoveTo, MoveFrom, MoveBy, ScaleTo, ScaleFrom, RotateTo, RotateFrom, RotateAdd, ShakeRotation, ShakeScale }

	Kind kind;
	EaseType ease;
	float time, elapsed;
	Vector3 from, to, amount;
	bool stopped;

	public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, Kind.MoveTo, position, time); }
	public static void MoveFrom(GameObject target, Vector3 position, float time) { Launch(target, Kind.MoveFrom, position, time); }
	public static void MoveBy(GameObject target, Vector3 amount, float time) { Launch(target, Kind.MoveBy, amount, time); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.ScaleTo, scale, time); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { Launch(target, Kind.ScaleFrom, scale, time); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Kind.RotateTo, rotation, time); }
	public static void RotateFrom(GameObject target, Vector3 rotation, float time) { Launch(target, Kind.RotateFrom, rotation, time); }
	public static void RotateAdd(GameObject target, Vector3 amount, float time) { Launch(target, Kind.RotateAdd, amount, time); }
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) { Launch(target, Kind.ShakeRotation, amount, time); }
	public static void ShakeScale(GameObject target, Vector3 amount, float time) { Launch(target, Kind.ShakeScale, amount, time); }

	// Stops every tween on the target, leaving the transform where it is.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
	}

	// Stops every tween in the scene.
	public static void Stop()
	{
		foreach (iTween tween in FindObjectsOfType<iTween>()) tween.Dispose();
	}

	static void Launch(GameObject target, Kind kind, Vector3 value, float time)
	{
		foreach (iTween running in target.GetComponents<iTween>())
			if (running.kind == kind) running.Dispose();

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.ease = Defaults.easeType;
		tween.time = time;
		tween.amount = value;
		tween.Begin();
	}

	// Takes the start and end values from the transform as it is at the call; "From" tweens jump to the given value.
	void Begin()
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.MoveTo: from = t.position; to = amount; break;
			case Kind.MoveFrom: to = t.position; from = amount; t.position = from; break;
			case Kind.MoveBy: from = t.position; to = from + t.rotation * amount; break;
			case Kind.ScaleTo: from = t.localScale; to = amount; break;
			case Kind.ScaleFrom: to = t.localScale; from = amount; t.localScale = from; break;
			case Kind.RotateTo: from = t.eulerAngles; to = from + AngleSteps(from, amount); break;
			case Kind.RotateFrom: to = t.eulerAngles; from = amount; to = from + AngleSteps(from, to); t.eulerAngles = from; break;
			case Kind.RotateAdd: from = t.eulerAngles; to = from + amount; break;
			case Kind.ShakeRotation: from = t.eulerAngles; break;
			case Kind.ShakeScale: from = t.localScale; break;
		}
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		float p = time <= 0f || elapsed >= time ? 1f : elapsed / time;
		Apply(p);
		if (p >= 1f) Dispose();
	}

	void Apply(float p)
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.MoveTo: case Kind.MoveFrom: case Kind.MoveBy: t.position = Between(p); break;
			case Kind.ScaleTo: case Kind.ScaleFrom: t.localScale = Between(p); break;
			case Kind.RotateTo: case Kind.RotateFrom: case Kind.RotateAdd: t.eulerAngles = Between(p); break;
			case Kind.ShakeRotation: t.eulerAngles = p >= 1f ? from : from + Jitter(1f - p); break;
			case Kind.ShakeScale: t.localScale = p >= 1f ? from : from + Jitter(1f - p); break;
		}
	}

	Vector3 Between(float p)
	{
		return p >= 1f ? to : from + (to - from) * Ease(ease, p);
	}

	// A random offset within +-amount, scaled down as the shake dies out.
	Vector3 Jitter(float strength)
	{
		return new Vector3(UnityEngine.Random.Range(-1f, 1f) * amount.x, UnityEngine.Random.Range(-1f, 1f) * amount.y,
			UnityEngine.Random.Range(-1f, 1f) * amount.z) * strength;
	}

	void Dispose()
	{
		if (stopped) return;
		stopped = true;
		Destroy(this);
	}

	// Per axis, the shortest turn from one angle to another (in -180..180).
	static Vector3 AngleSteps(Vector3 a, Vector3 b)
	{
		return new Vector3(Step(a.x, b.x), Step(a.y, b.y), Step(a.z, b.z));
	}

	static float Step(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	// Fraction of the way at time fraction p (0..1); back, spring and elastic overshoot before settling.
	static float Ease(EaseType type, float p)
	{
		const float back = 1.70158f;
		switch (type)
		{
			case EaseType.easeInSine: return 1f - MathF.Cos(p * MathF.PI / 2f);
			case EaseType.easeOutCirc: return MathF.Sqrt(1f - (p - 1f) * (p - 1f));
			case EaseType.easeOutExpo: return 1f - MathF.Pow(2f, -10f * p);
			case EaseType.easeInBack: return p * p * ((back + 1f) * p - back);
			case EaseType.easeInOutBack:
				{
					float s = back * 1.525f;
					if (p < 0.5f) return (2f * p) * (2f * p) * ((s + 1f) * 2f * p - s) / 2f;
					float q = 2f * p - 2f;
					return (q * q * ((s + 1f) * q + s) + 2f) / 2f;
				}
			case EaseType.spring: return 1f - MathF.Cos(3f * MathF.PI * p) * MathF.Exp(-5f * p);
			case EaseType.elastic: return p <= 0f ? 0f : MathF.Pow(2f, -10f * p) * MathF.Sin((10f * p - 0.75f) * 2f * MathF.PI / 3f) + 1f;
			default: return p;
		}
	}
}
