/*
 * Request for a page of the guild match-up guild ranking, described by a starting rank, a count
 * and a top-ranker list update time, and sent as JSON through JsonFx.
 */
using System;
using Packet.Base;

namespace Packet
{
    public class PKTGuildMatchUpGuildRankingList : JSONWebPacketBase
    {
        #region constructor
        
        public PKTGuildMatchUpGuildRankingList()
        {
            this.FindStartRank = 0;
            this.FindCount = 0;
            // The start rank and count default to 0 and the update time to DateTime.MinValue, the
            // earliest value DateTime can hold, until the caller fills them in.
            this.TopRankerListUpdateDateTime = DateTime.MinValue;
        }


        #endregion //constructor

        public int FindStartRank { get; set; }
        public int FindCount { get; set; }
        public DateTime TopRankerListUpdateDateTime { get; set; }


        #region override
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpGuildRankingList;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpGuildRankingList>(data);
        }

        #endregion //override
    }
}
