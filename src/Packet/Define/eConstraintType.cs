/*
 * Single or group constraint kind; Max is 2.
 */
using System;

namespace Packet.Define
{
	public enum eConstraintType
	{
		Single = 0,
		Group = 1,
		Max
	}
}
