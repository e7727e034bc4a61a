/*
 * Request for a page of the previous-season HOF, given by a starting ranking, a count and a date,
 * and converted to and from JSON with JsonFx.
 */
using System;
using Packet.Base;

namespace Packet
{
    public class PKTGuildMatchUpHOFPreviousSeasonList : JSONWebPacketBase
    {
        #region constructor
        
        public PKTGuildMatchUpHOFPreviousSeasonList()
        {
            this.FindStartRanking = 0;
            this.FindCount = 0;
            // FindStartRanking and FindCount default to 0 and CalculateDateTime defaults to
            // DateTime.MinValue, so a request sent without setting them carries those values.
            this.CalculateDateTime = DateTime.MinValue;
        }

        #endregion //constructor

        public int FindStartRanking { get; set; }
        public int FindCount { get; set; }
        /// <summary>
        /// 이전 시즌 정산일.
        /// </summary>
        public DateTime CalculateDateTime { get; set; }

        #region override
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpHOFPreviousSeasonList;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpHOFPreviousSeasonList>(data);
        }

        #endregion //override
    }
}
