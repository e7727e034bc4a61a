/*
 * Request for the collecting dungeon list with no fields of its own. Its JSON holds only what the
 * base class exposes, and it round-trips through JsonFx under its own packet id.
 */
namespace Packet
{
	public class PKTCollectingDungeonList : Packet.Base.JSONWebPacketBase
	{
		public PKTCollectingDungeonList()
		{
		}

		public override Packet.ePacketId GetPacketId()
		{
			return Packet.ePacketId.PKTCollectingDungeonList;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<Packet.PKTCollectingDungeonList>(data);
		}
	}
}
