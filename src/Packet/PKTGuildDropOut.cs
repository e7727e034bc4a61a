/*
 * Request packet carrying one guild serial number under the PKTGuildDropOut id. It is written to
 * JSON with JsonFx and read back into a new instance.
 */
using Packet.Base;
using JsonFx.Json;
using VELDANIA;
using Packet.Data;

namespace Packet
{
    public class PKTGuildDropOut : JSONWebPacketBase
    {
        public long GuildSN { get; set; }

        public PKTGuildDropOut()
        {
            GuildSN = 0;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildDropOut;
        }

        public override string Marshal()
        {
            string jsonstring = JsonWriter.Serialize(this);
            return jsonstring;
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            // The returned packet is new; this instance keeps its own values.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildDropOut>(data);
        }
    }
}
