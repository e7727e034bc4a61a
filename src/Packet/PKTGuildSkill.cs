
/*
 * Request packet carrying a single SkillIndex, set to 0 by the constructor; it names its packet id
 * and converts itself to and from JSON through JsonFx.
 */
namespace Packet
{
    public class PKTGuildSkill : Base.JSONWebPacketBase
    {
        public PKTGuildSkill()
        {
            SkillIndex = 0;
        }

        public int SkillIndex
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildSkill;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildSkill>(data);
        }
    }
}
