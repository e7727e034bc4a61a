namespace GameLib.Data
{
    /// <summary>
    /// 스킬 등급당 합성비용
    /// </summary>
    public class SkillSyntheticPriceInfo
    {
        /// <summary>
        /// Both prices are for one skill grade; the synthetic and re-synthetic costs are stored
        /// separately and may differ.
        /// </summary>
        public SkillSyntheticPriceInfo(int skillGrade, int syntheticPrice, int reSyntheticPrice)
        {
            this.Skill_Grade = skillGrade;
            this.Synthetic_Price = syntheticPrice;
            this.ReSynthetic_Price = reSyntheticPrice;
        }

        /// <summary>
        /// 스킬 등급
        /// </summary>
        public int Skill_Grade { get; private set; }

        /// <summary>
        /// 스킬 합성 가격
        /// </summary>
        public int Synthetic_Price { get; private set; }

        /// <summary>
        /// 스킬 재합성 가격
        /// </summary>
        public int ReSynthetic_Price { get; private set; }
    }
}
