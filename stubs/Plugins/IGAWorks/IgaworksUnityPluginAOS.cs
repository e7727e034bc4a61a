// Stand-in for the IGAWorks SDK for Unity on Android (IgaworksUnityAOS.IgaworksUnityPluginAOS): an ad and
// tracking service, not rebuilt. Every call is accepted and does nothing.
namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static void InitPlugin()
		{
		}

		public static class Common
		{
			public static void startApplication()
			{
			}

			public static void startSession()
			{
			}

			public static void endSession()
			{
			}
		}

		public static class Adbrix
		{
			public static void firstTimeExperience(string name)
			{
			}

			public static void retention(string name)
			{
			}

			public static void buy(string name)
			{
			}
		}

		public static class Promotion
		{
			public static void showAD(string spaceKey)
			{
			}
		}
	}
}
