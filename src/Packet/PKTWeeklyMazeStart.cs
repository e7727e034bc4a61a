/*
 * Request to start the weekly maze, with no fields of its own; it gives its packet id and converts
 * itself to and from JSON.
 */
using Packet.Base;

namespace Packet
{
	public class PKTWeeklyMazeStart : JSONWebPacketBase
	{
		public PKTWeeklyMazeStart()
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTWeeklyMazeStart;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTWeeklyMazeStart>(data);
		}
	}
}
