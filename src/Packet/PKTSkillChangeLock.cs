/*
 * Request to set or clear the lock flag on one skill storage slot, converted to and from JSON by
 * Marshal and Unmarshal.
 */
using Packet.Base;
using JsonFx.Json;

namespace Packet
{
    public class PKTSkillChangeLock : JSONWebPacketBase
    {
        public PKTSkillChangeLock()
        {
            SourceStorageSlotId = 0;
            // The flag starts false, so a request sent without setting it carries false.
            IsLock = false;
        }

        public int SourceStorageSlotId { get; set; }
        public bool IsLock { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillChangeLock;
        }

        override public string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        override public IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTSkillChangeLock>(data);
        }
    }
}
