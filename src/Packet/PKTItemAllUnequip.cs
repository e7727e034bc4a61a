/*
 * Request packet carrying CharacterSN and UnequipItemStorageSlotId. Marshal converts it to JSON,
 * Unmarshal converts it back, and GetPacketId returns ePacketId.PKTItemAllUnequip.
 */
using Packet.Base;
using JsonFx.Json;

namespace Packet
{
    public class PKTItemAllUnequip : JSONWebPacketBase
    {
        public PKTItemAllUnequip()
        {
            CharacterSN = 0L;
            UnequipItemStorageSlotId = 0;
        }

        // JSONWebPacketBase에서 상속
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTItemAllUnequip;
        }

        // JSONWebPacketBase에서 상속
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        // JSONWebPacketBase에서 상속
        public override IPacket Unmarshal(string data)
        {
            // Deserializes into a new object and returns it; callers must use the returned packet,
            // because this instance is not filled in.
            return JsonReader.Deserialize<PKTItemAllUnequip>(data);
        }

        public long CharacterSN { get; set; }
        public int UnequipItemStorageSlotId { get; set; }
    }
}
