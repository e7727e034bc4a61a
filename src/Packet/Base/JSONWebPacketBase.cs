/*
 * Base for client requests. It adds the auth key, account serial and sequence number to each
 * subclass, with empty and zero defaults.
 */
namespace Packet.Base
{
	public class JSONWebPacketBase : JSONPacketBase
	{
		public string AuthKey
		{
			get;
			set;
		}

		public long AccountSN
		{
			get;
			set;
		}

		public int PacketSequenceNo
		{
			get;
			set;
		}

		public JSONWebPacketBase()
		{
			AuthKey = string.Empty;
			AccountSN = 0L;
			PacketSequenceNo = 0;
		}
	}
}
