/*
 * Loads reinforce price rows keyed by reinforce level, each holding six prices by target skill
 * grade, and computes the price for the next reinforce step.
 */
namespace DORTATIA
{
    /// @ 스킬 강화 가격 정보
    public class SkillReinforce_PriceData
    {
        public int Reinforce_Level;    /// @ 강화 등급
        public int[] TargetSkill_Grade; /// @ 대상 스킬 등급별 강화 가격
    }

    public class SkillReinforce_Price : CSVLoader<SkillReinforce_PriceData>
    {
        public SkillReinforce_Price() : base("SkillReinforce_Price", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int nIndex = 0;
            SkillReinforce_PriceData data = new SkillReinforce_PriceData();
            data.Reinforce_Level = int.Parse(_stat[nIndex++]); /// @ 강화 등급
            // Six columns, one per grade; CalcSkillReinforcePrice reads entry grade - 1, so grades
            // run from 1 to 6.
            data.TargetSkill_Grade = new int[6];
            for (int i = 0; i < 6; i++)
            {
                data.TargetSkill_Grade[i] = int.Parse(_stat[nIndex++]); /// @ 강화 가격
            }
            _dictionary.Add(data.Reinforce_Level, data);
        }

        /// <summary>
        /// Tries the next level, then each lower one, for up to ten steps, and returns the first
        /// positive price for the grade. Otherwise it returns the last price read, or 0 if no row
        /// was found. With ultimate reinforce closed, levels above 5 read row 5, so a next level of
        /// 7 checks rows 5, 5, 5, 4 and so on.
        /// </summary>
        public int CalcSkillReinforcePrice(int targetCurGrade_, int targetNextlReinforceLevel_)
        {
            int price_ = 0;

            int tReinforceLevel_ = 0;
            for (int i = 0; i < 10; i++) // MAX:10 스텝
            {
                tReinforceLevel_ = targetNextlReinforceLevel_ - i;

                if(!GameConfig.OpenContents_SkillUltimateReinforce && tReinforceLevel_ > 5)
                    tReinforceLevel_ = 5;

                SkillReinforce_PriceData data_ = GetData(tReinforceLevel_);
                if (data_ == null) continue;

                price_ = data_.TargetSkill_Grade[targetCurGrade_ - 1];
                if (price_ > 0) break; // 가격이 설정된 단계를 찾으면 중단
            }
            return price_;
        }
    }
}
