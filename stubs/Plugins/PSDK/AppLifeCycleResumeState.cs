// Stand-in for the TabTale PSDK's AppLifeCycleResumeState (ads/analytics SDK, not in the repo): how the app came back.
namespace TabTale.Plugins.PSDK
{
	public enum AppLifeCycleResumeState { ALCRS_NEW_SESSION, ALCRS_RESTART_APP }
}
