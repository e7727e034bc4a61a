/*
 * Parses five-column reward rows into Txt_GuildMatchUp_D_RewardInfo records keyed by Index. The
 * two text columns go through ParseString with the true flag, while the icon and Des are stored as
 * read.
 */
using System;
namespace DORTATIA
{
	public class Txt_GuildMatchUp_D_RewardInfo
	{
		public int Index;
		public string Reward_Icon;
		public string RewardBox_Txt;
		public string Reward_Txt;
		public string Des;
	}

	public class Txt_GuildMatchUp_D_Reward : CSVLoader<Txt_GuildMatchUp_D_RewardInfo>
	{

		public Txt_GuildMatchUp_D_Reward() : base("Txt_GuildMatchUp_D_Reward", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] _stat)
		{
			int index = 0;

			Txt_GuildMatchUp_D_RewardInfo Txt_GuildMatchUp_D_RewardInfo = new Txt_GuildMatchUp_D_RewardInfo();

			Txt_GuildMatchUp_D_RewardInfo.Index			= int.Parse(_stat[index++]);
			Txt_GuildMatchUp_D_RewardInfo.Reward_Icon	= _stat[index++];
			Txt_GuildMatchUp_D_RewardInfo.RewardBox_Txt = ParseString(_stat[index++],true);
			Txt_GuildMatchUp_D_RewardInfo.Reward_Txt	= ParseString(_stat[index++],true);
			Txt_GuildMatchUp_D_RewardInfo.Des			= _stat[index++];

			_dictionary.Add(Txt_GuildMatchUp_D_RewardInfo.Index, Txt_GuildMatchUp_D_RewardInfo);
		}
		/// <summary>
		/// Returns null when no row has the index.
		/// </summary>
		public Txt_GuildMatchUp_D_RewardInfo Get_Txt_GuildMatchUp_D_RewardInfo( int Index)
		{
			if (_dictionary.ContainsKey(Index)) 
				return _dictionary[Index];
			return null;
		}
	}
}
