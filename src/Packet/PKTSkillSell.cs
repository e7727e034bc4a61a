/*
 * Requests selling skills identified by a list of storage slot ids, serialized to JSON with
 * JsonFx.
 */
namespace Packet
{
    using System.Collections.Generic;
    using Packet.Base;
    using JsonFx.Json;

    public class PKTSkillSell : JSONWebPacketBase
    {
        public PKTSkillSell()
        {
            // Starts empty so ids can be added without creating the list first.
            SkillStorageSlotIdList = new List<int>();
        }

        public List<int> SkillStorageSlotIdList { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTSkillSell; }
        public override string Marshal() { return JsonWriter.Serialize(this); }
        public override IPacket Unmarshal(string data) { return JsonReader.Deserialize<PKTSkillSell>(data); }
    } /* end of class PKTSkillSell */

} /* end of namespace Packet */
