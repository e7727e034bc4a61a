/*
 * Fallback packet whose id is the Max value, which marshals to an empty string and unmarshals to
 * null unless a subclass overrides these.
 */
namespace Packet.Base
{
	public class JSONPacketBase : IPacket
	{
		public JSONPacketBase()
		{
		}

		public virtual ePacketId GetPacketId()
		{
			return ePacketId.Max;
		}

		public virtual string Marshal()
		{
			return string.Empty;
		}

		public virtual IPacket Unmarshal(string data)
		{
			return null;
		}
	}
}
