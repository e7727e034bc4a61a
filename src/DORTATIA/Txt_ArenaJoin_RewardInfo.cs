/*
 * Parses three-column rows into Txt_ArenaJoin_RewardInfoData records keyed by index, keeping the
 * rank and reward text exactly as read.
 */
namespace DORTATIA
{
	public class Txt_ArenaJoin_RewardInfoData
	{
		public int index;
		public string RankText;
		public string RewardText;
	}

	public class Txt_ArenaJoin_RewardInfo : CSVLoader<Txt_ArenaJoin_RewardInfoData>
	{

		public Txt_ArenaJoin_RewardInfo() : base("Txt_ArenaJoin_RewardInfo", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] _stat)
		{
			int index = 0;

			Txt_ArenaJoin_RewardInfoData Txt_ArenaJoin_RewardInfoData = new Txt_ArenaJoin_RewardInfoData();

			// int.Parse throws on a non-numeric index cell, and a repeated index makes
			// Dictionary.Add throw.
			Txt_ArenaJoin_RewardInfoData.index					= int.Parse(_stat[index++]);
			Txt_ArenaJoin_RewardInfoData.RankText				= _stat[index++];
			Txt_ArenaJoin_RewardInfoData.RewardText				= _stat[index++];			
			
			_dictionary.Add(Txt_ArenaJoin_RewardInfoData.index, Txt_ArenaJoin_RewardInfoData);
		}
	}
}
