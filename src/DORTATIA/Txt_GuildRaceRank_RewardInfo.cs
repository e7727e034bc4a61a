/*
 * Parses guild race rank reward rows into records keyed by RankReward_Index. It offers a
 * single-record lookup and access to the whole map. Reward and score text pass through ParseString
 * with the true flag, while Description is stored as read.
 */
using System.Collections.Generic;
using System;

namespace DORTATIA
{
	public class Txt_GuildRaceRank_RewardInfo_Data
	{
		public int RankReward_Index;
		public string Reward_Txt;
        public string NeedScore_Txt;
		public string Description;
	}

    public class Txt_GuildRaceRank_RewardInfo : CSVLoader<Txt_GuildRaceRank_RewardInfo_Data>
    {
        public Txt_GuildRaceRank_RewardInfo() : base("Txt_GuildRaceRank_RewardInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int index = 0;

            Txt_GuildRaceRank_RewardInfo_Data Txt_GuildRaceRank_RewardInfo_Data = new Txt_GuildRaceRank_RewardInfo_Data();

            // int.Parse throws on a non-numeric cell, and a repeated index makes Dictionary.Add
            // throw.
            Txt_GuildRaceRank_RewardInfo_Data.RankReward_Index = int.Parse(_stat[index++]);
            Txt_GuildRaceRank_RewardInfo_Data.Reward_Txt = ParseString(_stat[index++], true);
            Txt_GuildRaceRank_RewardInfo_Data.NeedScore_Txt = ParseString(_stat[index++], true);
            Txt_GuildRaceRank_RewardInfo_Data.Description = _stat[index++];

            _dictionary.Add(Txt_GuildRaceRank_RewardInfo_Data.RankReward_Index, Txt_GuildRaceRank_RewardInfo_Data);
        }
        /// <summary>
        /// Returns null when the index is absent.
        /// </summary>
        public Txt_GuildRaceRank_RewardInfo_Data Get_Txt_GuildRaceRank_RewardInfo_Data( int Index)
		{
			if (_dictionary.ContainsKey(Index)) 
				return _dictionary[Index];
			return null;
		}
        /// <summary>
        /// Returns the loader's own dictionary rather than a copy, so edits made by callers change
        /// what later lookups see.
        /// </summary>
        public Dictionary<int, Txt_GuildRaceRank_RewardInfo_Data> GetAllData()
        {
            return _dictionary;
        }
    }
}
