/*
 * Holds a stage's play-count constraint state, reset by Initialize, which the constructor calls;
 * StageType starts at -1 rather than 0.
 */
using System;


namespace Packet.Data
{
    public class StageConstraintXMLData
    {
        public StageConstraintXMLData()
        {
            Initialize();
        }

        public sbyte StageType { get; set; }
        public int PlayCountGroupId { get; set; }
        public int ServerCommandSN { get; set; }
        public int PlayCount { get; set; }
        public DateTime StartDateTime { get; set; }
        public int CashReplayCount { get; set; }

        public void Initialize()
        {
            StageType = -1;
            PlayCountGroupId = 0;
            ServerCommandSN = 0;
            PlayCount = 0;
            // Copies MinValue field by field, which gives the same instant as DateTime.MinValue
            // because that value has no sub-second part.
            StartDateTime = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, DateTime.MinValue.Hour, DateTime.MinValue.Minute, DateTime.MinValue.Second);
            CashReplayCount = 0;
        }
    }
}
