// Stand-in for the TabTale PSDK's IPsdkLocationManagerService (ads/analytics SDK, not in the repo): interstitials and
// the app shelf, shown by location name; Show answers 0 when nothing is shown.
namespace TabTale.Plugins.PSDK
{
	public interface IPsdkLocationManagerService
	{
		void ReportLocation(string location);
		bool IsLocationReady(string location);
		long Show(string location);
	}
}
