/*
 * Request to stop the weekly maze; it declares no fields, reports its own packet id and converts
 * itself to and from JSON with JsonFx.
 */
using Packet.Base;

namespace Packet
{
	public class PKTWeeklyMazeStop : JSONWebPacketBase
	{
		public PKTWeeklyMazeStop()
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTWeeklyMazeStop;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTWeeklyMazeStop>(data);
		}
	}
}
