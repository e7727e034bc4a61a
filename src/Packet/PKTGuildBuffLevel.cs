/*
 * Request packet holding a single guild buff level that starts at 0; Marshal writes the whole
 * object as JSON and Unmarshal returns a new instance rather than filling this one.
 */
namespace Packet
{
	public class PKTGuildBuffLevel : Packet.Base.JSONWebPacketBase
	{
		public PKTGuildBuffLevel()
		{
			BuffLevel = 0;
		}

		public int BuffLevel { get; set; }

		#region IPacket implementation

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildBuffLevel;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildBuffLevel>(data);
		}

		#endregion
	}
}
