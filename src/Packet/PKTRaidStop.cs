/*
 * Describes a raid stop request with no fields of its own, giving only its packet id and JsonFx
 * conversion to and from JSON.
 */
using Packet.Base;
using Packet.Define;
using Packet.DataType;
using Packet.Data;

namespace Packet
{
    public class PKTRaidStop : JSONWebPacketBase
    {
        public PKTRaidStop() : base()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTRaidStop;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTRaidStop>( data );
        }
    }
}
