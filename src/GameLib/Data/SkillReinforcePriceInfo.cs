namespace GameLib.Data
{
    /// <summary>
    /// 스킬 강화 레벨당 가격 정보
    /// </summary>
    public class SkillReinforcePriceInfo
    {
        /// <summary>
        /// The grade array is kept by reference; changing it afterwards changes this price row too.
        /// </summary>
        public SkillReinforcePriceInfo(int reinforceLevel, int[] targetSkillGrade)
        {
            this.Reinforce_Level = reinforceLevel;
            this.TargetSkill_Grade = targetSkillGrade;
        }

        /// <summary>
        /// 강화 레벨
        /// </summary>
        public int Reinforce_Level { get; private set; }

        /// <summary>
        /// 타겟 스킬 등급
        /// </summary>
        public int[] TargetSkill_Grade { get; private set; }
    }
}
