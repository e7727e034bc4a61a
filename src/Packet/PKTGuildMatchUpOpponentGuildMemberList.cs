/*
 * Request for the opponent guild's member list on the match-up lookup screen; its one field,
 * DailyCalculateSequence, starts at 0 and is sent in the JSON, and Unmarshal returns a new
 * instance.
 */
namespace Packet
{
    /// <summary>
    /// 상대 조회 결과 화면을 위한 길드원 정보 읽기화 멤버 정보를 가져오는 패킷(with Web)
    /// </summary>
    public class PKTGuildMatchUpOpponentGuildMemberList : Packet.Base.JSONWebPacketBase
    {
        public PKTGuildMatchUpOpponentGuildMemberList()
        {
            DailyCalculateSequence = 0;
        }

        public int DailyCalculateSequence { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpOpponentGuildMemberList;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpOpponentGuildMemberList>(data);
        }
    }
}
