/*
 * Request packet holding one Guild_SN; Marshal writes it as JSON with JsonWriter, and GetPacketId
 * returns its packet id.
 */
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;
using Packet.Data;

namespace Packet
{
    public class PKTGuildVisit : JSONWebPacketBase
    {
        public PKTGuildVisit()
        {
            Guild_SN = 0L;
        }

        public long Guild_SN { get; set; }

        // JSONWebPacketBase에서 상속
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildVisit;
        }

        // JSONWebPacketBase에서 상속
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        // JSONWebPacketBase에서 상속
        public override IPacket Unmarshal(string data)
        {
            // Builds and returns a new instance from the JSON; the object this is called on keeps
            // its own values.
            return JsonReader.Deserialize<PKTGuildVisit>(data);
        }
    }
}
