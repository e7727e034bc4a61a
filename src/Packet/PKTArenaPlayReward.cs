/*
 * Request packet with no fields of its own; it reports its packet id, serializes itself with
 * JsonFx, and deserializes JSON into a new instance.
 */
namespace Packet
{
    public class PKTArenaPlayReward : Packet.Base.JSONWebPacketBase
    {
        public PKTArenaPlayReward() : base() { }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaPlayReward;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTArenaPlayReward>(data);
        }
    }
}
