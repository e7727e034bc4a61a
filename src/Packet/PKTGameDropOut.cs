/*
 * Payload-free request packet that reports its packet id and serializes itself, or a JSON string,
 * through JsonFx.
 */
using System.Xml.Serialization;

using Packet.Base;
using JsonFx.Json;

namespace Packet
{
    public class PKTGameDropOut : JSONWebPacketBase
	{	
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGameDropOut;
		}
		
		public override string Marshal()
		{
			return JsonWriter.Serialize( this );
		}
		
		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize<PKTGameDropOut>( data );
		}
	}
}
