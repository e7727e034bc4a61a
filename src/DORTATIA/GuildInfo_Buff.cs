/*
 * Turns rows of two guild tables into objects stored in the loaders' dictionaries. GuildInfo_Buff
 * reads twelve integer columns per buff row and keys each row by its index. GuildInfo_Level reads
 * three integer columns per level row and keys each row by GuildLevel. Each SetData call handles
 * one row and reads columns strictly in sequence, so the column order in the data must match the
 * order of the reads. A non-numeric cell makes int.Parse throw.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA{
    public class GuildInfo_Buff : CSVLoader<GuildInfo_BuffInfoData>
    {
        public GuildInfo_Buff() : base("GuildInfo_Buff", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Columns 0 to 5 fill the scalar fields. Columns 6 to 11 hold three min/max pairs, with
        /// pair k at columns 6+2k and 7+2k; for example, pair 2 comes from columns 10 and 11.
        /// </summary>
        public override void SetData(ref string[] columns_)
        {
            int iInx = 0;
            GuildInfo_BuffInfoData _guildInfoData = new GuildInfo_BuffInfoData();

            _guildInfoData.index = int.Parse(columns_[iInx++]);
            _guildInfoData.Need_GuildLevel = int.Parse(columns_[iInx++]);
            _guildInfoData.Need_GuildPoint = int.Parse(columns_[iInx++]);
            _guildInfoData.Cumulative_GuildPoint = int.Parse(columns_[iInx++]);
            _guildInfoData.Use_Price = int.Parse(columns_[iInx++]);
            _guildInfoData.DurationTime = int.Parse(columns_[iInx++]);

            // The fields of the array elements are written in place, which needs sBuffStat to be a
            // value type. The length of three must match the six reads below.
            _guildInfoData.BuffStatValue = new sBuffStat[3];
            _guildInfoData.BuffStatValue[0].MinValue = int.Parse(columns_[iInx++]);
            _guildInfoData.BuffStatValue[0].MaxValue = int.Parse(columns_[iInx++]);
            _guildInfoData.BuffStatValue[1].MinValue = int.Parse(columns_[iInx++]);
            _guildInfoData.BuffStatValue[1].MaxValue = int.Parse(columns_[iInx++]);
            _guildInfoData.BuffStatValue[2].MinValue = int.Parse(columns_[iInx++]);
            _guildInfoData.BuffStatValue[2].MaxValue = int.Parse(columns_[iInx++]);



            // A second row with an index that is already loaded makes Add throw, so indexes must
            // be unique across the table.
            _dictionary.Add(_guildInfoData.index, _guildInfoData);
        }
        /// <summary>
        /// Because duplicate keys cannot be added, the dictionary count equals the number of rows
        /// loaded.
        /// </summary>
        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
    public class GuildInfo_LevelInfoData{

        public int GuildLevel = 0;

        public int Need_GuildPoint = 0;

        public int Comulative_GuildPoint = 0;

    }
    public class GuildInfo_Level : CSVLoader<GuildInfo_LevelInfoData>
    {
        public GuildInfo_Level() : base("GuildInfo_Level", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int iInx = 0;
            GuildInfo_LevelInfoData _guildInfoData = new GuildInfo_LevelInfoData();

            _guildInfoData.GuildLevel = int.Parse(columns_[iInx++]);
            _guildInfoData.Need_GuildPoint = int.Parse(columns_[iInx++]);
            _guildInfoData.Comulative_GuildPoint = int.Parse(columns_[iInx++]);



            // Rows are keyed by the guild level number itself, not by their position in the file.
            _dictionary.Add(_guildInfoData.GuildLevel, _guildInfoData);
        }
        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
}
