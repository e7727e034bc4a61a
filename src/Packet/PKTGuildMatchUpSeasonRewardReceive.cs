/*
 * Request to claim the guild match-up season reward; it sends no fields of its own, reports its
 * packet id and converts to and from JSON with JsonFx, with Unmarshal returning a new object.
 */
namespace Packet
{
    /// <summary>
    /// 보상 수령처리를 위한 패킷(with Web)
    /// </summary>
    public class PKTGuildMatchUpSeasonRewardReceive : Packet.Base.JSONWebPacketBase
    {
        public PKTGuildMatchUpSeasonRewardReceive()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpSeasonRewardReceive;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpSeasonRewardReceive>(data);
        }
    }
}
