/*
 * Guild-race request packet with no fields of its own, so the id returned by GetPacketId is what
 * marks it. Marshal and Unmarshal go through JsonFx.
 */
using JsonFx.Json;
using Packet.Base;

namespace Packet
{
    public class PKTGuildRaceMyGuildDataLoad : JSONWebPacketBase
    {
        public PKTGuildRaceMyGuildDataLoad()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRaceMyGuildDataLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonReader.Deserialize<PKTGuildRaceMyGuildDataLoad>(data);
        }
    }
}
