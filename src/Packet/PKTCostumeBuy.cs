/*
 * Requests a costume purchase as JSON, naming the costume index, the character serial number and
 * the character index. Marshal serializes it with JsonFx, and Unmarshal builds a new instance from
 * a JSON string.
 */
namespace Packet
{
    public class PKTCostumeBuy : Base.JSONWebPacketBase
    {
        public PKTCostumeBuy()
        {
            CharacterSN = 0L;
            CostumeIndex = 0;
            CharacterIndex = 0;
        }

        public long CharacterSN
        {
            get;
            set;
        }

        public int CostumeIndex
        {
            get;
            set;
        }

        public int CharacterIndex
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCostumeBuy;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCostumeBuy>(data);
        }
    }
}
