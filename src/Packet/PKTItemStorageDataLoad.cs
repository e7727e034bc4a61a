/*
 * Requests item storage data from the server, sending a LastIndex that starts at 0 as the message
 * definition requires; JsonFx converts it to and from JSON.
 */
using Packet.Base;

namespace Packet
{
	//------------------------------------------------
	public class PKTItemStorageDataLoad : JSONWebPacketBase
	{
		// message PKTItemStorageDataLoad : IPacket
	    //{
	    //    optional int				lastIndex = 1 [default = 0];	// default 값이 중요하다.
		//}

		//------------------------------------------------
		public PKTItemStorageDataLoad()
		{
			// Zero is the default named in the message definition, so an unset request sends 0.
			LastIndex = 0;
		}

		//------------------------------------------------
		public int LastIndex
		{
			get; set;
		}

		//------------------------------------------------
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemStorageDataLoad;
		}

		//------------------------------------------------
		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		//------------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTItemStorageDataLoad>(data);
		}
	}
}
