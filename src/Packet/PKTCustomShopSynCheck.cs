/*
 * A request with no properties of its own, identified only by its packet id. Marshal serializes it
 * with JsonFx, and Unmarshal returns a new instance.
 */
namespace Packet
{
    public class PKTCustomShopSynCheck : Base.JSONWebPacketBase
    {
        public PKTCustomShopSynCheck()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCustomShopSynCheck;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCustomShopSynCheck>(data);
        }
    }
}
