/*
 * Loads guild mark rows of three columns into a dictionary keyed by index. The index is an
 * integer, and the resource name and description are raw text. The row count is exposed to
 * callers.
 */
using UnityEngine;
namespace DORTATIA{
    public class GuildInfo_MarkInfoData{

        public int index = 0;

        public string Resource = null;

        public string Des = null;
    }
    public class Guildinfo_Mark : CSVLoader<GuildInfo_MarkInfoData>
    {
        /// <summary>
        /// The table name passed to the base is GuildInfo_Mark, which differs in letter case from
        /// this class's name.
        /// </summary>
        public Guildinfo_Mark() : base("GuildInfo_Mark", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int iInx = 0;
            GuildInfo_MarkInfoData _guildInfoData = new GuildInfo_MarkInfoData();

            _guildInfoData.index = int.Parse(columns_[iInx++]);
            _guildInfoData.Resource = columns_[iInx++];
            _guildInfoData.Des = columns_[iInx++];

            // A repeated index makes Add throw.
            _dictionary.Add(_guildInfoData.index, _guildInfoData);
        }
        /// <summary>
        /// Counts loaded rows, since each row has its own key.
        /// </summary>
        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
}
