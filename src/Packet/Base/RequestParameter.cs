/*
 * Request envelope holding a packet id, the account serial as a string, and the packet's data
 * string. The defaults are Max and empty strings.
 */
namespace Packet.Base
{
	public class RequestParameter
	{
		public ePacketId PacketId
		{
			get;
			set;
		}

		public string AccountSN
		{
			get;
			set;
		}

		public string PacketData
		{
			get;
			set;
		}

		public RequestParameter()
		{
			PacketId = ePacketId.Max;
			AccountSN = string.Empty;
			PacketData = string.Empty;
		}
	}
}
