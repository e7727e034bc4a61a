/*
 * Request that ends a guild match-up battle, sending the stop type, clear time and finishing skill
 * index as JSON. StageStopType starts at the enum's Max member instead of a zero value, so a stop
 * type that is never set is sent as Max.
 */
namespace Packet
{
    /// <summary>
    /// 길드 대전 종료를 알리는 패킷
    /// </summary>
    public class PKTGuildMatchUpStop : Packet.Base.JSONWebPacketBase
    {
        public PKTGuildMatchUpStop()
        {
            StageStopType = Packet.Define.eStageStopType.Max;
            StageClearTime = 0;
            FinishSkillIndex = 0;
        }

        public Packet.Define.eStageStopType StageStopType { get; set; }
        public int StageClearTime { get; set; }
        public int FinishSkillIndex { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpStop;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpStop>(data);
        }
    }
}
