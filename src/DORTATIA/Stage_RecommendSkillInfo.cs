/*
 * Parses recommended-skill rows into Stage_RecommendSkillInfoData records keyed by Stage_Index,
 * each holding SKILL_COUNT skill indexes read from every other column.
 */
namespace DORTATIA
{
	public class Stage_RecommendSkillInfoData
	{
		public const int SKILL_COUNT = 12;

		public int Stage_Index;

		public int[] Skill_Index = new int[SKILL_COUNT];
	}

	public class Stage_RecommendSkillInfo : CSVLoader<Stage_RecommendSkillInfoData>
	{

		public Stage_RecommendSkillInfo() : base("Stage_RecommendSkillInfo", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] columns_)
		{
			int index = 0;
			Stage_RecommendSkillInfoData Stage_RecommendSkillInfoData = new Stage_RecommendSkillInfoData();			

			Stage_RecommendSkillInfoData.Stage_Index = int.Parse(columns_[index++]);

			index++;

			// Column 1 is skipped. After that, Skill_Index[i] comes from column 2 + 2i and the
			// column after it is skipped. So Skill_Index[11] reads column 24, and a row needs at
			// least 25 columns.
			for (int i = 0; i < Stage_RecommendSkillInfoData.Skill_Index.Length; i++)
			{
				Stage_RecommendSkillInfoData.Skill_Index[i] = int.Parse(columns_[index++]);

				index++;
			}

			_dictionary.Add(Stage_RecommendSkillInfoData.Stage_Index, Stage_RecommendSkillInfoData);
		}
	}
}
