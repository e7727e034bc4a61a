/*
 * Holds two int arrays, one of total play counts and one of daily play counts, both indexed by
 * eStageType value.
 */
using System;
using System.Xml.Serialization;

using Packet.Define;

namespace Packet.Data
{
    public class PlayCountXMLData
    {
        public int[] PlayCount { get; set; }
        public int[] DailyPlayCount { get; set; }


        public PlayCountXMLData()
        {
            // New int arrays are already filled with zeros, so a new object starts at zero without
            // calling Initialize.
            PlayCount = new int[14];
            DailyPlayCount = new int[14];
        }

        public void Initialize()
        {
            // Zeroes both arrays for each eStageType value until it reaches Max. Any value met
            // before Max that is 14 or more would throw IndexOutOfRangeException.
            foreach (eStageType stageType in Enum.GetValues(typeof(eStageType)))
            {
                if (eStageType.Max == stageType)
                {
                    break;
                }

                PlayCount[(int)stageType] = 0;
                DailyPlayCount[(int)stageType] = 0;
            }
        }
    }
}
