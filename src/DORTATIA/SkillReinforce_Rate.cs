/*
 * Loads reinforce rate rows keyed by material skill grade, each holding six rates, one per target
 * skill grade column.
 */
namespace DORTATIA
{
    /// @ 스킬 강화 확률 정보
    public class SkillReinforce_RateData
    {
        public int Material_Grade; /// @ 스킬 등급
        public int[] TargetSkill_Grade; /// @ 적용 확률
    }

    public class SkillReinforce_Rate : CSVLoader<SkillReinforce_RateData>
    {
        public SkillReinforce_Rate() : base("SkillReinforce_Rate", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int nIndex = 0;
            SkillReinforce_RateData data = new SkillReinforce_RateData();
            data.Material_Grade = int.Parse(_stat[nIndex++]); /// @ 스킬 등급
            // Exactly six columns after the grade are read; a shorter row throws
            // IndexOutOfRangeException and a non-integer cell throws FormatException.
            data.TargetSkill_Grade = new int[6];
            for (int i = 0; i < 6; i++)
            {
                data.TargetSkill_Grade[i] = int.Parse(_stat[nIndex++]); /// @ 적용 확률
            }
            _dictionary.Add(data.Material_Grade, data);
        }
    }
}
