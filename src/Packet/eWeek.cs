/*
 * Int-backed weekday codes starting at zero, in the Packet.Define namespace.
 */
namespace Packet
{
	namespace Define
	{
		public enum eWeek : int
		{
		    Mon = 0,
		    Tue,
		    Wed,
		    Thu,
		    Fri,
		    Sat,
		    /// <summary>
		    /// Max equals 6, the count of entries above it.
		    /// </summary>
		    Max
		};
	}
}
