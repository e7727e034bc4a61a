/*
 * Top guild ranking for one DayOfWeek and StageIndex, held in a GuildSummaryDataList created
 * before Initialize. Initialize resets the day to Sunday and the stage to 0, and empties the list.
 */
using System;

namespace Packet.Data
{
    public class GuildRaceGuildRankSummaryData
    {
        public GuildRaceGuildRankSummaryData()
        {
            TopGuildRaceRankingList = new GuildSummaryDataList();
            Initialize();
        }

        public DayOfWeek DayOfWeek { get; set; }
        public Int32 StageIndex { get; set; }
        public GuildSummaryDataList TopGuildRaceRankingList { get; set; }

        public void Initialize()
        {
            DayOfWeek = DayOfWeek.Sunday;
            StageIndex = 0;
            TopGuildRaceRankingList.Initialize();
        }
    }
}
