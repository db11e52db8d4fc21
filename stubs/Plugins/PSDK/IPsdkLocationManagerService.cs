// Stand-in for the ads/analytics SDK's IPsdkLocationManagerService (plug-in, not in the repo): interstitials and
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
