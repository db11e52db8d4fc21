// Stand-in for the ads/analytics SDK's IPsdkAnalytics (plug-in, not in the repo): the analytics service.
using System.Collections.Generic;

namespace TabTale.Plugins.PSDK
{
	public interface IPsdkAnalytics
	{
		void LogEvent(string eventName, IDictionary<string, string> eventParams, bool timed);
		void EndLogEvent(string eventName, IDictionary<string, string> eventParams);
		void ReportPurchase(string price, string currency, string productId);
	}
}
