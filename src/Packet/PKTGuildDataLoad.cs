/*
 * Request packet asking for the caller's guild data; it declares no fields of its own, so its JSON
 * carries only what the base class holds.
 */
namespace Packet
{
	public class PKTGuildDataLoad : Packet.Base.JSONWebPacketBase
	{
		public PKTGuildDataLoad()
		{
		}

		#region IPacket implementation

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildDataLoad;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildDataLoad>(data);
		}

		#endregion
	}
}
