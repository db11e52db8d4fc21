// Stand-in for NGUI's Localization (plug-in not in the repo): the project ships no localized text, so a key is its own text.
public static class Localization
{
	public static string Get(string key)
	{
		return key;
	}
}
