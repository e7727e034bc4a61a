/*
 * Request packet carrying a TutorialUpdateDataList. The constructor creates the list, so a fresh
 * packet marshals an object instead of null.
 */
namespace Packet
{
	public class PKTTutorialDataUpdate : Packet.Base.JSONWebPacketBase
	{
		public Data.TutorialUpdateDataList UpdateDataList { get; set; }
		public PKTTutorialDataUpdate()
		{
			UpdateDataList = new Packet.Data.TutorialUpdateDataList();
		}

		public override  ePacketId GetPacketId() { return ePacketId.PKTTutorialDataUpdate; }
		public override string	Marshal()		{ return JsonFx.Json.JsonWriter.Serialize( this ); }
		public override Packet.Base.IPacket Unmarshal( string data ) { return JsonFx.Json.JsonReader.Deserialize< PKTTutorialDataUpdate >( data ); }
	}
}
