/*
 * One guild buff value with the time it started; a new instance holds 0 and DateTime.MinValue
 * until set.
 */
using System;

namespace Packet.Data
{
    public class GuildBuffData
    {
        public GuildBuffData() { Initialize(); }

        public int BuffValue { get; set; }
        public DateTime StartDateTime { get; set; }

        public void Initialize()
        {
            BuffValue = 0;
            StartDateTime = DateTime.MinValue;
        }
    }
}
