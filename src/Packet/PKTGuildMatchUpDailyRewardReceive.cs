/*
 * Request to receive a guild match-up daily reward, identified only by DailyCalculateSequence and
 * converted to and from JSON with JsonFx.
 */
using Packet.Base;

namespace Packet
{
    public class PKTGuildMatchUpDailyRewardReceive : JSONWebPacketBase
    {
        #region constructor

        public PKTGuildMatchUpDailyRewardReceive()
        {
            // Starts at 0 until the caller sets the sequence to claim.
            this.DailyCalculateSequence = 0;
        }

        #endregion //constructor

        /// <summary>
        /// 일일정산 순번.
        /// </summary>
        public int DailyCalculateSequence { get; set; }


        #region override
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpDailyRewardReceive;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a new instance built from the JSON; the object it is called on is not filled
            // in.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpDailyRewardReceive>(data);
        }



        #endregion //override
    }
}
