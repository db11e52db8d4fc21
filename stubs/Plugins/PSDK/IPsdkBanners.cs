// Stand-in for the ads/analytics SDK's IPsdkBanners (plug-in, not in the repo): the banner ad service.
namespace TabTale.Plugins.PSDK
{
	public interface IPsdkBanners
	{
		bool Show();
		void Hide();
		bool IsActive();
		float GetAdHeight();
	}
}
