/*
 * Ties a zone and stage index to a System.DayOfWeek with a description; Initialize, called from
 * the constructor, zeroes both indexes, empties the description and picks a default day.
 */
using Packet.DataType;
using System;

namespace GameLib.Data
{
    public class GuildRaceZoneSetInfoParam
    {
        public GuildRaceZoneSetInfoParam()
        {
            Initialize();
        }

        public int ZoneIndex { get; set; }                            // 지역 인덱스

        public int StageIndex { get; set; }                           // 스테이지 인덱스

        public DayOfWeek DayType { get; set; }                                // 요일

        public string Des { get; set; }                               // 설명

        public void Initialize()
        {
            ZoneIndex = 0;

            StageIndex = 0;

            // Set explicitly because DayOfWeek's zero value is Sunday, which the property would
            // otherwise hold.
            DayType = DayOfWeek.Monday;

            Des = string.Empty;
        }
    }
}
