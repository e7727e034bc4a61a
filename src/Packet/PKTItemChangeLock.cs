/*
 * Request packet pairing a SourceStorageSlotId with the IsLock flag; Marshal serializes it to
 * JSON, and Unmarshal reads JSON back into a new instance.
 */
using Packet.Base;
using JsonFx.Json;

namespace Packet
{
    public class PKTItemChangeLock : JSONWebPacketBase
    {
        public PKTItemChangeLock()
        {
            SourceStorageSlotId = 0;
            // IsLock starts false, so a packet sent without setting it carries false.
            IsLock = false;
        }

        // JSONWebPacketBase에서 상속
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTItemChangeLock;
        }

        // JSONWebPacketBase에서 상속
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        // JSONWebPacketBase에서 상속
        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTItemChangeLock>(data);
        }

        public int SourceStorageSlotId { get; set; }
        public bool IsLock { get; set; }
    }
}
