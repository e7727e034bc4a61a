/*
 * Request packet asking for a page of the arena play ranking: FindCount entries starting at
 * FindStartRank, with a top-ranker update time. It serializes itself with JsonFx and deserializes
 * JSON into a new instance.
 */
using System;

namespace Packet
{
    public class PKTArenaPlayRankList : Packet.Base.JSONWebPacketBase
    {
        public int FindStartRank { get; set; }
        public int FindCount { get; set; }
        public DateTime TopRankerListUpdateDateTime { get; set; }

        /// <summary>
        /// Rank and count start at 0 and the update time at DateTime.MinValue until the caller sets
        /// them.
        /// </summary>
        public PKTArenaPlayRankList()
            : base()
        {
            FindStartRank = 0;
            FindCount = 0;
            TopRankerListUpdateDateTime = DateTime.MinValue;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaPlayRankList;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTArenaPlayRankList>(data);
        }
    }
}
