/*
 * Request packet asking to destroy the caller's guild; it has no fields of its own, so its JSON
 * carries only what the base class holds.
 */
namespace Packet
{
	public class PKTGuildDestroy : Packet.Base.JSONWebPacketBase
	{
		public PKTGuildDestroy()
		{
		}

		#region IPacket implementation

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildDestroy;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildDestroy>(data);
		}

		#endregion
	}
}
