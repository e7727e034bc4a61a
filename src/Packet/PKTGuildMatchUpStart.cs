/*
 * Request that starts a guild match-up battle, naming the character, the stage, the opponent
 * guild, account and ranking, and the daily calculation sequence. Every field starts at zero in
 * the constructor, JsonFx turns the public properties into the JSON body, and Unmarshal returns a
 * new instance.
 */
namespace Packet
{
    /// <summary>
    /// 길드 대전 시작을 알리는 패킷
    /// </summary>
    public class PKTGuildMatchUpStart : Packet.Base.JSONWebPacketBase
    {
        public PKTGuildMatchUpStart()
        {
            CharacterSN = 0;
            StageIndex = 0;
            OpponentGuildSN = 0;
            OpponentAccountSN = 0;
            OpponentRanking = 0;
            DailyCalculateSequence = 0;
        }

        public long CharacterSN { get; set; }
        public int StageIndex { get; set; }
        public long OpponentGuildSN { get; set; }
        public long OpponentAccountSN { get; set; }
        public int OpponentRanking { get; set; }
        public int DailyCalculateSequence { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpStart;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpStart>(data);
        }
    }
}
