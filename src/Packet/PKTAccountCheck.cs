/*
 * Request packet with no payload beyond the base class: it reports its packet id, writes itself to
 * JSON with JsonFx and reads JSON back into a new instance.
 */
using System.Xml.Serialization;

using Packet.Base;
using Packet.DataType;

using JsonFx.Json;

namespace Packet
{
    public class PKTAccountCheck : JSONWebPacketBase
    {
        public PKTAccountCheck()
        {
        }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTAccountCheck;
		}
		
		public override string Marshal()
		{
			return JsonWriter.Serialize( this );
		}
		
		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize<PKTAccountCheck>( data );
		}
	}
}
