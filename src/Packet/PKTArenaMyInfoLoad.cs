/*
 * Request packet with no fields of its own; it reports its packet id, serializes itself with
 * JsonFx, and deserializes JSON into a new instance.
 */
namespace Packet
{
    public class PKTArenaMyInfoLoad : Packet.Base.JSONWebPacketBase
    {
        public PKTArenaMyInfoLoad() : base() { }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaMyInfoLoad;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTArenaMyInfoLoad>(data);
        }
    }
}
