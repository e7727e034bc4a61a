/*
 * Describes a request to load all record data; it declares no fields of its own and only supplies
 * its packet id and JsonFx conversion to and from JSON.
 */
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTRecordAllDataLoad : JSONWebPacketBase
    {
        public PKTRecordAllDataLoad()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTRecordAllDataLoad;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTRecordAllDataLoad>( data );
        }
    }
}
