/*
 * Parses three-column rows into Txt_ArenaRank_RewardInfoData records keyed by index, keeping the
 * rank and reward text exactly as read.
 */
namespace DORTATIA
{
	public class Txt_ArenaRank_RewardInfoData
	{
		public int index;
		public string RankText;
		public string RewardText;
	}

	public class Txt_ArenaRank_RewardInfo : CSVLoader<Txt_ArenaRank_RewardInfoData>
	{

		public Txt_ArenaRank_RewardInfo() : base("Txt_ArenaRank_RewardInfo", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] _stat)
		{
			int index = 0;

			Txt_ArenaRank_RewardInfoData Txt_ArenaRank_RewardInfoData = new Txt_ArenaRank_RewardInfoData();

			// int.Parse throws on a non-numeric index cell, and a repeated index makes
			// Dictionary.Add throw.
			Txt_ArenaRank_RewardInfoData.index					= int.Parse(_stat[index++]);
			Txt_ArenaRank_RewardInfoData.RankText				= _stat[index++];
			Txt_ArenaRank_RewardInfoData.RewardText				= _stat[index++];			
			
			_dictionary.Add(Txt_ArenaRank_RewardInfoData.index, Txt_ArenaRank_RewardInfoData);
		}
	}
}
