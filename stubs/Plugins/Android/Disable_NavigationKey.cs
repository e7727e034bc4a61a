// Stand-in for Disable_NavigationKey, the wrapper of an Android plugin that hides the navigation bar. There
// is no device here and so no bar: the call does nothing.
public class Disable_NavigationKey
{
	public static void DisableNavUI()
	{
	}
}
