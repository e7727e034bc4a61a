namespace GameLib.Data
{
    /// <summary>
    /// 스킬 등급당 합성 결과
    /// </summary>
    public class SkillSyntheticResultInfo
    {
        /// <summary>
        /// Rate is an integer weight from the table. Rate_Verify and Grade_Verify are only display
        /// copies, and SkillInfo_Grade holds the grade looked up in the skill table, so a mismatch
        /// with Skill_Grade shows a table error.
        /// </summary>
        public SkillSyntheticResultInfo(int skillGrade, int skillIndex, int rate, string skillName, int skillInfoGrade, string gradeVerify, float rateVerify)
        {
            this.Skill_Grade = skillGrade;
            this.Skill_Index = skillIndex;
            this.Rate = rate;
            this.Skill_Name = skillName;

            this.SkillInfo_Grade = skillInfoGrade;
            this.Grade_Verify = gradeVerify;
            this.Rate_Verify = rateVerify;
        }

        /// <summary>
        /// 스킬 등급
        /// </summary>
        public int Skill_Grade { get; private set; }

        /// <summary>
        /// 스킬 인덱스
        /// </summary>
        public int Skill_Index { get; private set; }

        /// <summary>
        /// 등급 확률
        /// </summary>
        public int Rate { get; private set; }

        /// <summary>
        /// 스킬 이름 (디버그용)
        /// </summary>
        public string Skill_Name { get; private set; }

        /// <summary>
        /// 조회 결과(스킬 IndexInfo에서 검색한 등급 정보)
        /// </summary>
        public int SkillInfo_Grade { get; private set; }

        /// <summary>
        /// 스킬 등급 (표기용)
        /// </summary>
        public string Grade_Verify { get; private set; }

        /// <summary>
        /// 합성 확률 (표기용)
        /// </summary>
        public float Rate_Verify { get; private set; }
    }
}
