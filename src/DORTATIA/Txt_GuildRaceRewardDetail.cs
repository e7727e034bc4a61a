/*
 * Reads guild race reward detail rows into records keyed by Index; SetData builds them from five
 * positional columns, one getter returns a record or null, and GetAllData exposes the whole table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DORTATIA
{
    public class Txt_GuildRaceRewardDetail_Data
    {
        public int Index;
        public int RankReward_Index;
        public string Reward_Icon;
        public string Reward_Txt;
        public string Description;
    }

    /// ////////////////////////////////////////////////////////////
    /// 길드전 보상 상세 정보 읽어오기
    /// //////////////////////////////////////////////////////////
    public class Txt_GuildRaceRewardDetail : CSVLoader<Txt_GuildRaceRewardDetail_Data>
    {
        public Txt_GuildRaceRewardDetail() : base("Txt_GuildRaceRewardDetail", "Data/BaseLoadInfo")
        {

        }

        public override void SetData(ref string[] _stat)
        {
            int index = 0;

            Txt_GuildRaceRewardDetail_Data data = new Txt_GuildRaceRewardDetail_Data();

            // A row with fewer than five columns throws IndexOutOfRangeException; a non-integer in
            // either of the first two throws FormatException.
            data.Index = int.Parse(_stat[index++]);
            data.RankReward_Index = int.Parse(_stat[index++]);
            data.Reward_Icon = _stat[index++];
            data.Reward_Txt = ParseString(_stat[index++], true);
            data.Description = _stat[index++];

            _dictionary.Add(data.Index, data);
        }

        public Txt_GuildRaceRewardDetail_Data Get_Txt_GuildRaceRewardDetail_Data(int Index)
        {
            if (_dictionary.ContainsKey(Index))
            {
                return _dictionary[Index];
            }
            return null;
        }

        public Dictionary<int, Txt_GuildRaceRewardDetail_Data> GetAllData()
        {
            // The loader's own dictionary is returned, not a copy, so a caller that adds or
            // removes entries changes what later lookups see.
            return _dictionary;
        }
    }
}
