/*
 * Five integer settings for the guild match-up: a member count, plus start and end values for the
 * adjustment and battle periods. The constructor zeroes them, and there is no Initialize.
 */
namespace Packet.Data
{
    public class GuildMatchUpConfigData
    {
        public GuildMatchUpConfigData()
        {
            EnableMemberCount = 0;
            AdjustmentStartTime = 0;
            AdjustmentEndTime = 0;
            BattleStartTime = 0;
            BattleEndTime = 0;
        }
        public int EnableMemberCount { get; set; }
        public int AdjustmentStartTime { get; set; }
        public int AdjustmentEndTime { get; set; }
        public int BattleStartTime { get; set; }
        public int BattleEndTime { get; set; }
    }
}
