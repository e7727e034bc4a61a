/*
 * Request for a page of the guild match-up HOF list, given as a starting season and a count, and
 * converted to and from JSON with JsonFx.
 */
using Packet.Base;

namespace Packet
{
    public class PKTGuildMatchUpHOFList : JSONWebPacketBase
    {
        #region constructor
        public PKTGuildMatchUpHOFList()
        {
            // FindStartSeason defaults to 1, unlike the ranking requests, whose start fields
            // default to 0; FindCount starts at 0.
            this.FindStartSeason = 1;
            this.FindCount = 0;
        }

        #endregion //constructor

        public int FindStartSeason { get; set; }
        public int FindCount { get; set; }


        #region override
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpHOFList;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpHOFList>(data);
        }

        #endregion //override
    }
}
