// Stand-in for the Tnk ad SDK for Unity (TnkAd.Plugin): an ad service, not rebuilt. The start report is
// accepted and does nothing.
namespace TnkAd
{
	public class Plugin
	{
		public static Plugin Instance { get; } = new Plugin();

		public void applicationStarted()
		{
		}
	}
}
