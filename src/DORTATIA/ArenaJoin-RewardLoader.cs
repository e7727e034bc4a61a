/*
 * Parses the arena participation reward table row by row into ArenaJoin_RewardInfoData records
 * keyed by their own index column. Callers can walk the loaded rows with foreach or count them.
 */
using System.Globalization;
using System;
using System.Collections.Generic;

namespace DORTATIA
{
    public class ArenaJoin_RewardInfoData
    {
        public Int32 index;
        public string RankIcon;
        public eArenaRankType ArenaJoinType;
        public double More;
        public double Less;
        public int MailIndex_1;
        public int MailIndex_2;
        public string RewardIcon;
        public string Des;

        public ArenaJoin_RewardInfoData()
        {

        }

    }


    public class ArenaJoin_RewardInfo : CSVLoader<ArenaJoin_RewardInfoData>
    {

        public ArenaJoin_RewardInfo()
            : base("ArenaJoin_RewardInfo", "Data/BaseLoadInfo")
        { }



        /// <summary>
        /// Nine columns are read in a fixed order by a running index. The two double columns use
        /// the invariant culture, so a value like 1.5 reads the same under any device locale, while
        /// the int columns use the current culture.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int _index = 0;
            ArenaJoin_RewardInfoData data = new ArenaJoin_RewardInfoData();

            data.index =            int.Parse(_stat[_index++]);
            data.RankIcon =         _stat[_index++];
            data.ArenaJoinType = Util.ParseEnum<eArenaRankType>(_stat[_index++], false, true);
            data.More =             double.Parse(_stat[_index++], CultureInfo.InvariantCulture);
            data.Less =             double.Parse(_stat[_index++], CultureInfo.InvariantCulture);

            data.MailIndex_1 =           int.Parse(_stat[_index++]);
            data.MailIndex_2 =           int.Parse(_stat[_index++]);
            data.RewardIcon = _stat[_index++];
            data.Des = _stat[_index++];
            
            // Rows are keyed by their index column, so two rows with the same index make Add
            // throw.
            _dictionary.Add(data.index, data);
        }

        /// <summary>
        /// A foreach over this loader works through this method and yields key and data pairs.
        /// </summary>
        public Dictionary<int, ArenaJoin_RewardInfoData>.Enumerator GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }

        public int GetMaxCount()
        {
            return _dictionary.Count;
        }

    }
}
