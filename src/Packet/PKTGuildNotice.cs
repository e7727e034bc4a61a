/*
 * Request packet carrying a single Notice string, serialized with JsonFx. The constructor starts
 * Notice as an empty string rather than null.
 */
using JsonFx.Json;
using Packet.Base;

namespace Packet
{
    public class PKTGuildNotice : JSONWebPacketBase
    {
        public PKTGuildNotice()
        {
            Notice = string.Empty;
        }

        public string Notice { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildNotice;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonReader.Deserialize<PKTGuildNotice>(data);
        }


    }
}
