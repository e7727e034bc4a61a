/*
 * Request packet for guild-race guild rankings. Besides LastIndex it carries StageIndex, the
 * IsPrevGuildRanking flag, and LastRanking and LastScore as 64-bit values. The constructor zeroes
 * all five, so an unset field serializes as 0 or false. JsonFx handles the JSON.
 */
using JsonFx.Json;
using Packet.Base;

namespace Packet
{
    public class PKTGuildRaceGuildRankLoad : JSONWebPacketBase
    {
        public PKTGuildRaceGuildRankLoad()
        {
            LastIndex = 0;
            StageIndex = 0;
            IsPrevGuildRanking = false;
            LastRanking = 0;
            LastScore = 0;
        }

        public int LastIndex { get; set; }
        public int StageIndex { get; set; }
        public bool IsPrevGuildRanking { get; set; }
        public long LastRanking { get; set; }
        public long LastScore { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRaceGuildRankLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal( string data )
        {

            return JsonReader.Deserialize<PKTGuildRaceGuildRankLoad>(data);
        }
    }
}
