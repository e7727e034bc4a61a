namespace GameLib.Data
{
    /// <summary>
    /// 재료 스킬의 등급과 타겟 스킬의 등급으로 강화 확률을 수집한다.
    /// </summary>
    public class SkillReinforceRateInfo
    {
        /// <summary>
        /// The grade array is kept by reference, so the caller must not reuse or change it after
        /// building this record.
        /// </summary>
        public SkillReinforceRateInfo(int materialGrade, int[] targetSkillGrade)
        {
            this.Material_Grade = materialGrade;
            this.TargetSkill_Grade = targetSkillGrade;
        }

        /// <summary>
        /// 재료 아이템의 등급
        /// </summary>
        public int Material_Grade { get; private set; }

        /// <summary>
        /// 강화하고자 하는 타겟 스킬의 등급
        /// </summary>
        public int[] TargetSkill_Grade { get; private set; }
    }
}
