/*
 * Request packet for creating a guild with a name, an emblem number, a free-join flag and an
 * introduction, written and read as JSON through JsonFx.
 */
namespace Packet
{
	public class PKTGuildCreate : Packet.Base.JSONWebPacketBase
	{
		public PKTGuildCreate()
		{
			// Both strings start empty, so a freshly built packet never holds null for the name or
			// introduction.
			GuildName		= string.Empty;
			Emblem			= 0;
			FreeJoin		= false;
			Introduction	= string.Empty;
		}

		public string GuildName			{ get; set; }
		public int Emblem				{ get; set; }
		public bool FreeJoin			{ get; set; }
		public string Introduction		{ get; set; }

		#region IPacket implementation

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildCreate;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildCreate>(data);
		}

		#endregion
	}
}
