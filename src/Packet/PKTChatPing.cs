/*
 * A chat ping request with no payload of its own: it only names its packet id and converts itself
 * to and from JSON through JsonFx.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTChatPing : JSONWebPacketBase
    {
        #region Method

        public PKTChatPing() : base()
        {
        }

        #endregion Method

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTChatPing;
        }
        
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Deserializes into a new PKTChatPing and returns it, leaving the current instance
            // unchanged.
            return JsonReader.Deserialize<PKTChatPing>(data);
        }

        #endregion Override Method
    }
}
