/*
 * Request packet naming one guild buff and a level. BuffType starts at the enum's Max member and
 * BuffLevel at 0 until the sender sets them, and the object is written and read as JSON through
 * JsonFx.
 */
namespace Packet
{
	public class PKTGuildBuff : Packet.Base.JSONWebPacketBase
	{
		public PKTGuildBuff()
		{
			BuffType	= DataType.eGuildBuff.Max;
			BuffLevel	= 0;
		}

		public DataType.eGuildBuff BuffType		{ get; set; }
		public int BuffLevel					{ get; set; }

		#region IPacket implementation

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildBuff;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildBuff>(data);
		}

		#endregion
	}
}
