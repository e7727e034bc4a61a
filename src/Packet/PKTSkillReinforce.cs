/*
 * Requests reinforcing one source skill with a list of material skills, both given as storage slot
 * ids, and is sent as JSON through JsonFx.
 */
namespace Packet
{
    using System.Collections.Generic;
    using Packet.Base;
    using JsonFx.Json;

    public class PKTSkillReinforce : JSONWebPacketBase
    {
        public PKTSkillReinforce()
        {
            SourceSkillStorageSlotId            = 0;
            // Starts as an empty list so callers can add material slot ids without creating it.
            MaterialSkillStorageSlotIdList      = new List<int>();
        }

        public int              SourceSkillStorageSlotId { get; set; }
        public List<int>        MaterialSkillStorageSlotIdList { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTSkillReinforce; }
        public override string Marshal() { return JsonWriter.Serialize(this); }
        public override IPacket Unmarshal(string data) { return JsonReader.Deserialize<PKTSkillReinforce>(data); }
    } /* end of class PKTSkillReinforce */

} /* end of namespace Packet */
