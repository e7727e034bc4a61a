/*
 * Loads honor-reward rows of seven columns into a dictionary keyed by HonorReward_Index. Five
 * columns are parsed as integers; the icon name and description are kept as raw text. A lookup by
 * index returns null when the index is absent.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
    public class GuildMatchUp_D_HonorRewardData
    {
        public int HonorReward_Index;       //1
        public int Max_Honor;               //2
        public int Min_Honor;               //3
        public int Mail_Index_01;           //4
        public int Mail_Index_02;           //5
        public string Reward_Icon;          //6
        public string Des;                  //7

    }

    public class GuildMatchUp_D_HonorReward : CSVLoader<GuildMatchUp_D_HonorRewardData>
    {
        public GuildMatchUp_D_HonorReward() : base("GuildMatchUp_D_HonorReward", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] _stat)
        {
            int iIndex = 0;
            GuildMatchUp_D_HonorRewardData _pData = new GuildMatchUp_D_HonorRewardData();
            _pData.HonorReward_Index = int.Parse(_stat[iIndex++]);
            // Column 1 is the upper honor bound and column 2 the lower one, which is the reverse
            // of the min-then-max order used by the other tables here. Nothing here checks that
            // Max_Honor is at least Min_Honor.
            _pData.Max_Honor = int.Parse(_stat[iIndex++]);
            _pData.Min_Honor = int.Parse(_stat[iIndex++]);
            _pData.Mail_Index_01 = int.Parse(_stat[iIndex++]);
            _pData.Mail_Index_02 = int.Parse(_stat[iIndex++]);
            _pData.Reward_Icon = _stat[iIndex++];
            _pData.Des = _stat[iIndex++];

            // Each HonorReward_Index may appear only once; a repeated index makes Add throw while
            // the table is loading.
            _dictionary.Add(_pData.HonorReward_Index, _pData);
        }

        /// <summary>
        /// Callers must handle null, which is returned for any index not present in the table.
        /// </summary>
        public GuildMatchUp_D_HonorRewardData Get_GuildMatchUp_D_HonorRewardData(int Index)
        {
            if (_dictionary.ContainsKey(Index))
                return _dictionary[Index];
            else
                return null;
        }

    }
}
