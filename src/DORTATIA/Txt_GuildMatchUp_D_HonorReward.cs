/*
 * Parses honor reward rows into records keyed by HonorReward_Index and looks them up by that
 * index. Title and description pass through ParseString with the true flag, while Des is kept
 * exactly as read.
 */
using System;
namespace DORTATIA
{
	public class Txt_GuildMatchUp_D_HonorRewardData
	{
		public int HonorReward_Index;
		public string Reward_Title;
		public string Reward_Description;
		public string Des;
	}

	public class Txt_GuildMatchUp_D_HonorReward : CSVLoader<Txt_GuildMatchUp_D_HonorRewardData>
	{

		public Txt_GuildMatchUp_D_HonorReward() : base("Txt_GuildMatchUp_D_HonorReward", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] _stat)
		{
			int index = 0;

			Txt_GuildMatchUp_D_HonorRewardData Txt_GuildMatchUp_D_HonorRewardData = new Txt_GuildMatchUp_D_HonorRewardData();

			// int.Parse throws FormatException on an empty or non-numeric index cell.
			Txt_GuildMatchUp_D_HonorRewardData.HonorReward_Index					= int.Parse(_stat[index++]);
			Txt_GuildMatchUp_D_HonorRewardData.Reward_Title				= ParseString(_stat[index++],true);
			Txt_GuildMatchUp_D_HonorRewardData.Reward_Description				= ParseString(_stat[index++],true);			
			Txt_GuildMatchUp_D_HonorRewardData.Des			= _stat[index++];
			
			_dictionary.Add(Txt_GuildMatchUp_D_HonorRewardData.HonorReward_Index, Txt_GuildMatchUp_D_HonorRewardData);
		}
		/// <summary>
		/// Returns null instead of throwing when the index is absent.
		/// </summary>
		public Txt_GuildMatchUp_D_HonorRewardData Get_Txt_GuildMatchUp_D_HonorRewardData( int Index)
		{
			if (_dictionary.ContainsKey(Index)) 
				return _dictionary[Index];
			return null;
		}
	}
}
