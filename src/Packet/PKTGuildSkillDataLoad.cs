
/*
 * Request packet carrying one LastIndex value, set to 0 by the constructor; it reports its packet
 * id and converts itself to and from JSON with JsonFx.
 */
namespace Packet
{
    public class PKTGuildSkillDataLoad : Base.JSONWebPacketBase
    {
        public PKTGuildSkillDataLoad()
        {
            LastIndex = 0;
        }

        public int LastIndex
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildSkillDataLoad;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildSkillDataLoad>(data);
        }
    }
}
