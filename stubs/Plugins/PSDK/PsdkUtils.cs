// Stand-in for the ads/analytics SDK's PsdkUtils (plug-in, not in the repo): the native log goes to Debug.Log.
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
