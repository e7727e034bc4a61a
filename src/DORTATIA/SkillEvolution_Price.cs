/*
 * Loads the skill evolution price table, one row per skill grade, into SkillEvolution_PriceData
 * keyed by that grade.
 */
namespace DORTATIA
{
    /// @ 스킬 진화 가격 정보
    public class SkillEvolution_PriceData
    {
        public int Skill_Grade;    /// @ 스킬 등급
        public int Evolution_Price; /// @ 진화 가격
    }

    public class SkillEvolution_Price : CSVLoader<SkillEvolution_PriceData>
    {
        public SkillEvolution_Price() : base("SkillEvolution_Price", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int nIndex = 0;
            SkillEvolution_PriceData data = new SkillEvolution_PriceData();
            // int.Parse throws FormatException on an empty or non-numeric cell, so both columns
            // must hold integers.
            data.Skill_Grade = int.Parse(_stat[nIndex++]); /// @ 스킬 등급
            data.Evolution_Price = int.Parse(_stat[nIndex++]); /// @ 진화 가격
            _dictionary.Add(data.Skill_Grade, data);
        }
    }


}
