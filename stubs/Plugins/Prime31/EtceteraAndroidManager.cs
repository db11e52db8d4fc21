// Stand-in for Prime31's EtceteraAndroidManager (Android native plug-in, not in the repo): the alert button event,
// raised by the host or a test through RaiseAlertButtonClicked where the device dialog would raise it.
using System;

namespace Prime31
{
	public static class EtceteraAndroidManager
	{
		// Sends the text of the pressed button.
		public static event Action<string> alertButtonClickedEvent;

		public static void RaiseAlertButtonClicked(string buttonText)
		{
			if (alertButtonClickedEvent != null) alertButtonClickedEvent(buttonText);
		}

		// For tests only: drops every listener (the engine's reset destroys objects without OnDisable) and the last alert.
		public static void ResetForTest()
		{
			alertButtonClickedEvent = null;
			EtceteraAndroid.LastAlert = default;
		}
	}
}
