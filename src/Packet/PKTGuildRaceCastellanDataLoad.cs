/*
 * Guild-race request packet that declares no fields of its own, so the id from GetPacketId is what
 * marks it. Marshal and Unmarshal go through JsonFx.
 */
using JsonFx.Json;
using Packet.Base;

namespace Packet
{
    public class PKTGuildRaceCastellanDataLoad : JSONWebPacketBase
    {
        public PKTGuildRaceCastellanDataLoad()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRaceCastellanDataLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonReader.Deserialize<PKTGuildRaceCastellanDataLoad>(data);
        }
    }
}
