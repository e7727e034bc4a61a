/*
 * Builds the friend-accept request, whose only field is the long FriendAccountSN, starting at 0;
 * JsonFx writes and reads it, and Unmarshal returns a new instance.
 */
using VELDANIA;


using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTFriendAccept : JSONWebPacketBase
    {
        public PKTFriendAccept()
        {
            FriendAccountSN = 0;
        }

        public long FriendAccountSN { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTFriendAccept;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTFriendAccept>(data);
        }
    }
}
