// Stand-in for Prime31's AbstractManager (plug-in base, not in the repo): coroutineSurrogate, a component on a
// GameObject kept across scene loads, made on first use (and again if it was destroyed), for running coroutines.
using UnityEngine;

namespace Prime31
{
	public static class AbstractManager
	{
		static MonoBehaviour surrogate;

		public static MonoBehaviour coroutineSurrogate
		{
			get
			{
				if (surrogate == null)
				{
					GameObject holder = new GameObject("prime31CoroutineSurrogate");
					Object.DontDestroyOnLoad(holder);
					surrogate = holder.AddComponent<Surrogate>();
				}
				return surrogate;
			}
		}

		class Surrogate : MonoBehaviour { }
	}
}
