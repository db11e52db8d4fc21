// Stand-in for the ads/analytics SDK's AppLifeCycleResumeState (plug-in, not in the repo): how the app came back.
namespace TabTale.Plugins.PSDK
{
	public enum AppLifeCycleResumeState { ALCRS_NEW_SESSION, ALCRS_RESTART_APP }
}
