/*
 * Holds a stage-power count and its update time; Initialize, called from the constructor, zeros
 * the count and sets the time to the DateTime.MinValue instant.
 */
using System;

namespace Packet.Data
{
    public class StagePowerXMLData
    {
        public StagePowerXMLData()
        {
            Initialize();
        }

        public int StagePowerCount { get; set; }
        public DateTime StagePowerUpdateDateTime { get; set; }
            
        public void Initialize()
        {
            StagePowerCount = 0;
            StagePowerUpdateDateTime = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, DateTime.MinValue.Hour, DateTime.MinValue.Minute, DateTime.MinValue.Second);
        }
    }
}
