/*
 * Loads synthesis prices keyed by skill grade; each row gives the price to synthesize and the
 * price to resynthesize at that grade.
 */
namespace DORTATIA
{
    /// @ 스킬 합성 가격 정보
    public class SkillSynthetic_PriceData
    {
        public int Skill_Grade;    /// @ 스킬 등급
        public int Synthetic_Price; /// @ 합성 가격
        public int ReSynthetic_Price; /// @ 재합성 가격
    }

    public class SkillSynthetic_Price : CSVLoader<SkillSynthetic_PriceData>
    {
        public SkillSynthetic_Price() : base("SkillSynthetic_Price", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int nIndex = 0;
            SkillSynthetic_PriceData data = new SkillSynthetic_PriceData();
            // Columns run grade, synthesis price, resynthesis price, all parsed with int.Parse,
            // which throws on empty cells.
            data.Skill_Grade = int.Parse(_stat[nIndex++]); /// @ 스킬 등급
            data.Synthetic_Price = int.Parse(_stat[nIndex++]); /// @ 합성 가격
            data.ReSynthetic_Price = int.Parse(_stat[nIndex++]); /// @ 재합성 가격
            _dictionary.Add(data.Skill_Grade, data);
        }
    }


}
