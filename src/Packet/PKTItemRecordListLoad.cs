/*
 * Request with no fields of its own asking for the item record list; its JSON holds only what the
 * base class exposes, and the constructor does nothing.
 */
using JsonFx.Json;
using Packet.Base;
using VELDANIA;

namespace Packet
{
	public class PKTItemRecordListLoad : JSONWebPacketBase
	{
		public PKTItemRecordListLoad()
		{

		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemRecordListLoad;
		}

		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize< PKTItemRecordListLoad >(data);
		}
	}
}
