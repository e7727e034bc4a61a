/*
 * Loads matchup reward rows into a multi-key loader under Result_Index. Add receives one row at a
 * time, while the getter returns a List, so the caller gets every row stored for a result index.
 * Checkup_Rate is read as a float with the invariant culture; the other numeric columns are
 * integers.
 */
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;
using Packet.DataType;

namespace DORTATIA
{
    public class GuildMatchUp_D_RewardInfo
    {
        public int Result_Index;        //1
        public int Txt_GuildMatchUp_D_Reward_Index;      //2
        public int Rate;                //3
        public float Checkup_Rate;      //4
        /// <summary>
        /// Unlike Checkup_Rate, this column is an integer, so a cell with a decimal point makes
        /// int.Parse throw.
        /// </summary>
        public int Checkup_Sum_Rate;    //5
        public int Mail_Index;          //6
        public string Des;              //7
    }

    public class GuildMatchUp_D_Reward : CSVLoaderMultiKey<GuildMatchUp_D_RewardInfo>
    {
        public GuildMatchUp_D_Reward() : base("GuildMatchUp_D_Reward", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] _stat)
        {
            int iIndex = 0;
            GuildMatchUp_D_RewardInfo _pData = new GuildMatchUp_D_RewardInfo();
            _pData.Result_Index = int.Parse(_stat[iIndex++]);
            _pData.Txt_GuildMatchUp_D_Reward_Index = int.Parse(_stat[iIndex++]);
            _pData.Rate = int.Parse(_stat[iIndex++]);
            _pData.Checkup_Rate = float.Parse(_stat[iIndex++], CultureInfo.InvariantCulture);
            _pData.Checkup_Sum_Rate = int.Parse(_stat[iIndex++]);
            _pData.Mail_Index = int.Parse(_stat[iIndex++]);
            _pData.Des = _stat[iIndex++];

            // The key is Result_Index, not Txt_GuildMatchUp_D_Reward_Index. Rows are grouped by
            // the result they belong to.
            _dictionary.Add(_pData.Result_Index, _pData);
        }

        /// <summary>
        /// 필요한 테이블 리스트를 반환
        /// </summary>
        public List<GuildMatchUp_D_RewardInfo> Get_GuildMatchUp_D_RewardInfo(int Index)
        {
            // Returns null, not an empty list, when no rows exist for the index, so callers must
            // check for null before iterating.
            if (_dictionary.ContainsKey(Index))
                return _dictionary[Index];
            else
                return null;
        }
    }
}
