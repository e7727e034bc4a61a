/*
 * Request packet holding one CheatMessage string, which starts empty rather than null; Marshal
 * writes the whole object as JSON and Unmarshal returns a new deserialized instance.
 */
namespace Packet
{
	public class PKTCheatReceive : Packet.Base.JSONWebPacketBase
	{
		public string CheatMessage { get; set; }

		public PKTCheatReceive()
		{
			CheatMessage = string.Empty;
		}

		public override  ePacketId GetPacketId() { return ePacketId.PKTCheatReceive; }
		public override string	Marshal()		{ return JsonFx.Json.JsonWriter.Serialize( this ); }
		public override Packet.Base.IPacket Unmarshal( string data ) { return JsonFx.Json.JsonReader.Deserialize<PKTCheatReceive>( data ); }		
	}
}
