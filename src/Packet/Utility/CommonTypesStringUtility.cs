/*
 * Holds the names Win, Draw and Loss at indexes 0 to 2, computed once through ToString when the
 * class initializes.
 */
using Packet.DataType;

namespace Packet.Utility
{
	public static class  CommonTypesStringUtility
	{
		static public string[] eMatchStatsStrings	= { eGuildMatchUpStats.Win.ToString(),
														eGuildMatchUpStats.Draw.ToString(),
														eGuildMatchUpStats.Loss.ToString() };
	}
}
