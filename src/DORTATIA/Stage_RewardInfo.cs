/*
 * Parses stage reward rows into Stage_RewardInfoData records keyed by Stage_Index and returns them
 * by stage index. Each record takes 22 consecutive columns. These hold five normal rewards, each
 * an icon name, grade and message index, followed by five skill reward indexes.
 */
namespace DORTATIA
{
	public class Stage_RewardInfoData
	{
		public int	Stage_Index;
		public string	Des;

		public string	NormalReward01_IconName;
		public int	NormalReward01_Grade;
		public int	NormalReward01_MessageIndex;

		public string	NormalReward02_IconName;
		public int	NormalReward02_Grade;
		public int	NormalReward02_MessageIndex;

		public string	NormalReward03_IconName;
		public int	NormalReward03_Grade;
		public int	NormalReward03_MessageIndex;

		public string	NormalReward04_IconName;
		public int	NormalReward04_Grade;
		public int	NormalReward04_MessageIndex;
	
		public string	NormalReward05_IconName;
		public int	NormalReward05_Grade;
		public int	NormalReward05_MessageIndex;

		public int	SkillReward01_Index;
		public int	SkillReward02_Index;
		public int	SkillReward03_Index;
		public int	SkillReward04_Index;
		public int	SkillReward05_Index;
	}
	public class Stage_RewardInfo : CSVLoader<Stage_RewardInfoData>
	{
		public Stage_RewardInfo() : base("Stage_RewardInfo", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] _stat)
		{
			int index = 0;

			Stage_RewardInfoData Stage_RewardInfoData = new Stage_RewardInfoData();

			// int.Parse throws FormatException on an empty or non-numeric cell, so every numeric
			// column, even an unused reward slot, must hold a number. Text columns are stored
			// exactly as read.
			Stage_RewardInfoData.Stage_Index					= int.Parse(_stat[index++]);
			Stage_RewardInfoData.Des							= _stat[index++];
			// Normal reward N takes three columns starting at 2 + 3 × (N − 1). Reward 03, for
			// example, reads its icon from column 8, its grade from 9 and its message index from
			// 10.
			Stage_RewardInfoData.NormalReward01_IconName		= _stat[index++];
			Stage_RewardInfoData.NormalReward01_Grade			= int.Parse(_stat[index++]);	
			Stage_RewardInfoData.NormalReward01_MessageIndex	= int.Parse(_stat[index++]);

			Stage_RewardInfoData.NormalReward02_IconName		= _stat[index++];
			Stage_RewardInfoData.NormalReward02_Grade			= int.Parse(_stat[index++]);	
			Stage_RewardInfoData.NormalReward02_MessageIndex	= int.Parse(_stat[index++]);

			Stage_RewardInfoData.NormalReward03_IconName		= _stat[index++];
			Stage_RewardInfoData.NormalReward03_Grade			= int.Parse(_stat[index++]);	
			Stage_RewardInfoData.NormalReward03_MessageIndex	= int.Parse(_stat[index++]);

			Stage_RewardInfoData.NormalReward04_IconName		= _stat[index++];
			Stage_RewardInfoData.NormalReward04_Grade			= int.Parse(_stat[index++]);	
			Stage_RewardInfoData.NormalReward04_MessageIndex	= int.Parse(_stat[index++]);

			Stage_RewardInfoData.NormalReward05_IconName		= _stat[index++];
			Stage_RewardInfoData.NormalReward05_Grade			= int.Parse(_stat[index++]);	
			Stage_RewardInfoData.NormalReward05_MessageIndex	= int.Parse(_stat[index++]);

			// The five skill reward indexes fill columns 17 through 21.
			Stage_RewardInfoData.SkillReward01_Index			= int.Parse(_stat[index++]);
			Stage_RewardInfoData.SkillReward02_Index			= int.Parse(_stat[index++]);
			Stage_RewardInfoData.SkillReward03_Index			= int.Parse(_stat[index++]);
			Stage_RewardInfoData.SkillReward04_Index			= int.Parse(_stat[index++]);
			Stage_RewardInfoData.SkillReward05_Index			= int.Parse(_stat[index++]);
		
			// A repeated Stage_Index makes Dictionary.Add throw ArgumentException.
			_dictionary.Add(Stage_RewardInfoData.Stage_Index, Stage_RewardInfoData);
		}

		/// <summary>
		/// Returns null when no row has the given stage index.
		/// </summary>
		public Stage_RewardInfoData GetStageRewardInfoData(int index) 
		{
			Stage_RewardInfoData Stage_RewardInfoData;
			if (_dictionary.ContainsKey(index) && _dictionary.TryGetValue(index, out Stage_RewardInfoData))	
				return Stage_RewardInfoData;
			return null;
		}
	}
}
