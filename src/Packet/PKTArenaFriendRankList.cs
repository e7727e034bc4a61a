/*
 * Request packet for the friends' arena ranking. It declares no fields, and it is converted to and
 * from JSON with JsonFx under its own packet id.
 */
namespace Packet
{
    using System;
    using JsonFx.Json;
    using Packet.Base;

    public class PKTArenaFriendRankList : JSONWebPacketBase
    {
        #region public constructor

        public PKTArenaFriendRankList()
        {
        }
        #endregion public constructor

        #region public method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaFriendRankList;
        }

        public override String Marshal()
        {
            var result = JsonWriter.Serialize(this);
            return result;
        }

        public override IPacket Unmarshal(String data)
        {
            // Returns a new instance built from the JSON text.
            var result = JsonReader.Deserialize<PKTArenaFriendRankList>(data);
            return result;
        }

        #endregion public method
    }
}
