/*
 * Request packet for guild-race member rankings carrying one integer, LastIndex, which the
 * constructor sets to 0. The matching result packet has a LastIndex of the same type alongside
 * TotalIndex. Serialized with JsonFx.
 */
using JsonFx.Json;
using Packet.Base;

namespace Packet
{
    public class PKTGuildRaceGuildMemberRankLoad : JSONWebPacketBase
    {
        public PKTGuildRaceGuildMemberRankLoad()
        {
            LastIndex = 0;
        }


        public int LastIndex { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRaceGuildMemberRankLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonReader.Deserialize<PKTGuildRaceGuildMemberRankLoad>(data);
        }
    }
}
