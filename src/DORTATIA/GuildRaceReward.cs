/*
 * Loads guild race reward rows of seven columns into a multi-key loader keyed by
 * GuildRaceReward_Index. The getter returns the whole list of rows stored for a reward index, or
 * null when there are none. Both checkup columns are read as floats with the invariant culture.
 */
using System.Globalization;
using UnityEngine;
using Packet.DataType;
using System.Collections.Generic;

namespace DORTATIA
{
    public class GuildRaceRewardInfo
    {
        public int GuildRaceReward_Index;
        public int Rate;
        public float Checkup_Rate;
        public float Checkup_Sum_Rate;
        public string Txt_GuildRaceReward_Index;
        public int Mail_Index;
        public string Des;
    }

    public class GuildRaceReward : CSVLoaderMultiKey<GuildRaceRewardInfo>
    {
        public GuildRaceReward() : base("GuildRaceReward", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] _stat)
        {
            int iIndex = 0;
            GuildRaceRewardInfo _pData = new GuildRaceRewardInfo();
            _pData.GuildRaceReward_Index = int.Parse(_stat[iIndex++]);
            _pData.Rate = int.Parse(_stat[iIndex++]);
            _pData.Checkup_Rate = float.Parse(_stat[iIndex++], CultureInfo.InvariantCulture);
            // Here Checkup_Sum_Rate is a float, whereas the matchup reward table reads the column
            // of the same name as an integer.
            _pData.Checkup_Sum_Rate = float.Parse(_stat[iIndex++], CultureInfo.InvariantCulture);
            // Txt_GuildRaceReward_Index is kept as the raw cell string and is not parsed as a
            // number.
            _pData.Txt_GuildRaceReward_Index = _stat[iIndex++];
            _pData.Mail_Index = int.Parse(_stat[iIndex++]);
            _pData.Des = _stat[iIndex++];

            // Several rows can share a GuildRaceReward_Index; the multi-key loader keeps them
            // together under that key.
            _dictionary.Add(_pData.GuildRaceReward_Index, _pData);
        }

        public List<GuildRaceRewardInfo> GetGuildRaceRewardInfo(int Index)
        {
            if (_dictionary.ContainsKey(Index))
                return _dictionary[Index];
            else
                return null;
        }
    }
}
