/*
 * Parses three-column rank reward rows into records keyed by RankReward_Index, storing both text
 * columns exactly as read, and looks records up by that index.
 */
using System;
namespace DORTATIA
{
	public class Txt_GuildMatch_WD_GR_RewardInfoData
	{
		public int RankReward_Index;
		public string Rank_Txt;
		public string Reward_Txt;
	}

	public class Txt_GuildMatch_WD_GR_RewardInfo : CSVLoader<Txt_GuildMatch_WD_GR_RewardInfoData>
	{

		public Txt_GuildMatch_WD_GR_RewardInfo() : base("Txt_GuildMatch_WD_GR_RewardInfo", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] _stat)
		{
			int index = 0;

			Txt_GuildMatch_WD_GR_RewardInfoData Txt_GuildMatch_WD_GR_RewardInfoData = new Txt_GuildMatch_WD_GR_RewardInfoData();

			// int.Parse throws on a non-numeric cell, and a repeated index makes Dictionary.Add
			// throw.
			Txt_GuildMatch_WD_GR_RewardInfoData.RankReward_Index					= int.Parse(_stat[index++]);
			Txt_GuildMatch_WD_GR_RewardInfoData.Rank_Txt				= _stat[index++];
			Txt_GuildMatch_WD_GR_RewardInfoData.Reward_Txt				= _stat[index++];			
			
			_dictionary.Add(Txt_GuildMatch_WD_GR_RewardInfoData.RankReward_Index, Txt_GuildMatch_WD_GR_RewardInfoData);
		}
		/// <summary>
		/// Returns null when the index is absent.
		/// </summary>
		public Txt_GuildMatch_WD_GR_RewardInfoData Get_Txt_GuildMatch_WD_GR_RewardInfoData( int Index)
		{
			if (_dictionary.ContainsKey(Index)) 
				return _dictionary[Index];
			return null;
		}
	}
}
