/*
 * Request packet carrying a guild name under the PKTGuildFindNameInfo id. It is written to JSON
 * with JsonFx and read back into a new instance.
 */
using Packet.Base;
using JsonFx.Json;
using VELDANIA;
using Packet.Data;

namespace Packet
{
    public class PKTGuildFindNameInfo : JSONWebPacketBase
    {
        public string GuildName { get; set; }

        public PKTGuildFindNameInfo()
        {
            // Starts empty rather than null, so an unset name is serialized as an empty string.
            GuildName = string.Empty;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildFindNameInfo;
        }

        public override string Marshal()
        {
            string jsonstring = JsonWriter.Serialize(this);
            return jsonstring;
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildFindNameInfo>(data);
        }
    }
}
