/*
 * Request packet for guild attendance that has no fields of its own; it reports its packet id and
 * converts itself to and from JSON with JsonFx.
 */
using Packet.Base;

namespace Packet
{
	public class PKTGuildAttendance : JSONWebPacketBase
	{
		public PKTGuildAttendance()
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildAttendance;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildAttendance>(data);
		}
	}
}
