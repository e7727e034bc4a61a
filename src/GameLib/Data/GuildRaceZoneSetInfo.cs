/*
 * Ties a guild race zone and stage to a System.DayOfWeek value and description, copied from a
 * GuildRaceZoneSetInfoParam; setters are public.
 */
using System;

namespace GameLib.Data
{
    public class GuildRaceZoneSetInfo
    {
        public GuildRaceZoneSetInfo(GuildRaceZoneSetInfoParam param)
        {
            Zone_Index = param.ZoneIndex;
            Stage_Index = param.StageIndex;
            Day_Type = param.DayType;
            Des = param.Des;
        }

        public int Zone_Index { get; set; }
        public int Stage_Index { get; set; }
        public DayOfWeek Day_Type { get; set; }
        public string Des { get; set; }
    }
}
