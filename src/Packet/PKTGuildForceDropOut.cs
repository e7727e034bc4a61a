/*
 * Request packet carrying one peer account serial number under the PKTGuildForceDropOut id. It is
 * written to JSON with JsonFx and read back into a new instance.
 */
using Packet.Base;
using JsonFx.Json;
using VELDANIA;
using Packet.Data;

namespace Packet
{
    public class PKTGuildForceDropOut : JSONWebPacketBase
    {
        public long PeerAccountSN { get; set; }

        public PKTGuildForceDropOut()
        {
            // Zero is what gets sent if no peer account is set.
            PeerAccountSN = 0;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildForceDropOut;
        }

        public override string Marshal()
        {
            string jsonstring = JsonWriter.Serialize(this);
            return jsonstring;
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildForceDropOut>(data);
        }
    }
}
