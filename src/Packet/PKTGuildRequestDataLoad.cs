
/*
 * Request packet with no fields beyond its base's; it only names its packet id and converts itself
 * to and from JSON through JsonFx.
 */
namespace Packet
{
    public class PKTGuildRequestDataLoad : Base.JSONWebPacketBase
    {
        public PKTGuildRequestDataLoad()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRequestDataLoad;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildRequestDataLoad>(data);
        }
    }
}
