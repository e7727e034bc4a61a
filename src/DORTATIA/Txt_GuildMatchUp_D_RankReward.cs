/*
 * Parses rank reward rows into records keyed by RankReward_Index and looks them up by that index.
 * Title and description pass through ParseString with the true flag, while Des is kept exactly as
 * read.
 */
using System;
namespace DORTATIA
{
	public class Txt_GuildMatchUp_D_RankRewardData
	{
		public int RankReward_Index;
		public string Reward_Title;
		public string Reward_Description;
		public string Des;
	}

	public class Txt_GuildMatchUp_D_RankReward : CSVLoader<Txt_GuildMatchUp_D_RankRewardData>
	{

		public Txt_GuildMatchUp_D_RankReward() : base("Txt_GuildMatchUp_D_RankReward", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] _stat)
		{
			int index = 0;

			Txt_GuildMatchUp_D_RankRewardData Txt_GuildMatchUp_D_RankRewardData = new Txt_GuildMatchUp_D_RankRewardData();

			// int.Parse throws FormatException on an empty or non-numeric index cell.
			Txt_GuildMatchUp_D_RankRewardData.RankReward_Index					= int.Parse(_stat[index++]);
			Txt_GuildMatchUp_D_RankRewardData.Reward_Title				= ParseString(_stat[index++],true);
			Txt_GuildMatchUp_D_RankRewardData.Reward_Description				= ParseString(_stat[index++],true);			
			Txt_GuildMatchUp_D_RankRewardData.Des			= _stat[index++];
			
			_dictionary.Add(Txt_GuildMatchUp_D_RankRewardData.RankReward_Index, Txt_GuildMatchUp_D_RankRewardData);
		}
		/// <summary>
		/// Returns null instead of throwing when the index is absent.
		/// </summary>
		public Txt_GuildMatchUp_D_RankRewardData Get_Txt_GuildMatchUp_D_RankRewardData( int Index)
		{
			if (_dictionary.ContainsKey(Index)) 
				return _dictionary[Index];
			return null;
		}
	}
}
