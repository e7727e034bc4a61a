/*
 * Records one match-up result as AtteckerSN and DefenderSN values plus the eStageStopType,
 * defaulting to 0 and Max.
 */
using System;

namespace Packet.Data
{
    public class GuildMatchUpHistoryMessage
    {
        public GuildMatchUpHistoryMessage()
        {
            AtteckerSN = 0L;
            DefenderSN = 0L;           
            StageStopType = Packet.Define.eStageStopType.Max;
        }

        public Int64 AtteckerSN { get; set; }
        public Int64 DefenderSN { get; set; }        
        public Define.eStageStopType StageStopType { get; set; }
    }
}
