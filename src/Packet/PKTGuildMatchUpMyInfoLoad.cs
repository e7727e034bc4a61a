/*
 * Request for loading the own guild's match-up info and status; it carries no fields of its own,
 * reports its packet id and converts to and from JSON with JsonFx.
 */
namespace Packet
{
    /// <summary>
    /// 내 길드의 길드 대전 정보/상태를 가져오는 패킷(with Web)
    /// </summary>
    public class PKTGuildMatchUpMyInfoLoad : Packet.Base.JSONWebPacketBase
    {
        public PKTGuildMatchUpMyInfoLoad()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpMyInfoLoad;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpMyInfoLoad>(data);
        }
    }
}
