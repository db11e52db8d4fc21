// Stand-in for the TabTale PSDK's IPsdkBanners (ads/analytics SDK, not in the repo): the banner ad service.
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
