/*
 * Castellan entry for one guild race stage on a given DayOfWeek, with the holding guild's key,
 * name, emblem, score and eGuildRaceGrade.
 */
using System;

namespace Packet.Data
{
    public class GuildRaceCastellanData
    {
        public GuildRaceCastellanData() { Initialize(); }

        public DayOfWeek DayOfWeek { get; set; }
        public Int32 StageIndex { get; set; }
        public Int64 Guild_SN { get; set; }
        public String GuildName { get; set; }
        public Int32 Emblem { get; set; }
        public Int64 Score { get; set; }
        public DataType.eGuildRaceGrade GuildRaceGrade { get; set; }

        public void Initialize()
        {
            // Defaults to Monday, whereas GuildRaceGuildRankSummaryData defaults to Sunday.
            DayOfWeek = DayOfWeek.Monday;
            StageIndex = 0;
            Guild_SN = 0;
            GuildName = string.Empty;
            Emblem = 0;
            Score = 0;
            GuildRaceGrade = DataType.eGuildRaceGrade.Max;
        }
    }
}
