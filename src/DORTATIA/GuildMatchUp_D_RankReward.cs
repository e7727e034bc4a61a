/*
 * Loads guild matchup rank-reward rows of nine columns into a dictionary keyed by
 * RankReward_Index. The reward type is read as an enum through the base class's ParseEnum. More
 * and Less are read as floats, the mail indexes as integers, and the two icon names and the
 * description as raw text. The getter returns null for an index that has no row.
 */
using System.Globalization;
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
    public class GuildMatchUp_D_RankRewardData
    {
        public int RankReward_Index;        //1
        public string Ranking_Icon;         //2
        public GUILDMATCHUP_RANKREWARD_TYPE Type;           //3
        /// <summary>
        /// More and Less are stored exactly as read; this loader does not check how they relate to
        /// each other.
        /// </summary>
        public float More;                  //4
        public float Less;                  //5
        public int Mail_Index_01;           //6
        public int Mail_Index_02;           //7
        public string Reward_Icon;          //8
        public string Des;                  //9

    }

    public class GuildMatchUp_D_RankReward : CSVLoader<GuildMatchUp_D_RankRewardData>
    {
        public GuildMatchUp_D_RankReward() : base("GuildMatchUp_D_RankReward", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] _stat)
        {
            int iIndex = 0;
            GuildMatchUp_D_RankRewardData _pData = new GuildMatchUp_D_RankRewardData();
            _pData.RankReward_Index = int.Parse(_stat[iIndex++]);
            _pData.Ranking_Icon = _stat[iIndex++];
            // The enum cell is the third column, after the index and the ranking icon name.
            _pData.Type = ParseEnum<GUILDMATCHUP_RANKREWARD_TYPE>(_stat[iIndex++], true);
            // More and Less are parsed with the invariant culture, so the decimal separator does
            // not depend on the device locale.
            _pData.More = float.Parse(_stat[iIndex++], CultureInfo.InvariantCulture);
            _pData.Less = float.Parse(_stat[iIndex++], CultureInfo.InvariantCulture);
            _pData.Mail_Index_01 = int.Parse(_stat[iIndex++]);
            _pData.Mail_Index_02 = int.Parse(_stat[iIndex++]);
            _pData.Reward_Icon = _stat[iIndex++];
            _pData.Des = _stat[iIndex++];

            // Rows are keyed by their own index column, so two rows sharing a RankReward_Index
            // make Add throw.
            _dictionary.Add(_pData.RankReward_Index, _pData);
        }

        /// <summary>
        /// Returns null, not a default row, when the index is missing.
        /// </summary>
        public GuildMatchUp_D_RankRewardData Get_RankRewardData(int Index)
        {
            if (_dictionary.ContainsKey(Index))
                return _dictionary[Index];
            else
                return null;
        }
    }
}
