// Stand-in for the TabTale PSDK's PsdkUtils (ads/analytics SDK, not in the repo): the native log goes to Debug.Log.
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public static class PsdkUtils
	{
		public static void NativeLog(string message)
		{
			Debug.Log(message);
		}
	}
}
