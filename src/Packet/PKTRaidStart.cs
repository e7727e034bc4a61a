/*
 * Describes a raid start request that declares no fields of its own; it only supplies its packet
 * id and its JsonFx conversion to and from JSON.
 */
using Packet.Base;
using Packet.Define;
using Packet.Data;

namespace Packet
{
    public class PKTRaidStart : JSONWebPacketBase
    {
        public PKTRaidStart() : base()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTRaidStart;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTRaidStart>( data );
        }
    }
}
