// Stand-in for the ads/analytics SDK's PsdkSingleton<T> (plug-in, not in the repo): one shared instance, made on
// first use; PsdkStandIn.ResetForTest replaces it.
namespace TabTale.Plugins.PSDK
{
	public class PsdkSingleton<T> where T : class, new()
	{
		static T instance;

		public static T Instance
		{
			get { return instance ?? (instance = new T()); }
		}

		internal static void Replace()
		{
			instance = new T();
		}
	}
}
