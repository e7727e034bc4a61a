namespace Packet.Define
{
    /// <summary>
    /// Limits for skill levels, grades, reinforcement and transcendence.
    /// </summary>
    public static class SkillDefine
    {
        public const int SKILL_MIN_LEVEL = 1; // 스킬 최소 레벨
        public const int SKILL_REINFORCEMENT_MIN_LEVEL = 0; // 스킬 최소 강화 레벨
        public const int SKILL_MIN_COUNT = 1; // 스킬 최소 갯수
        public const int SKILL_REINFORCEMENT_REWARD_MIN_RATE = 0; // 스킬 강화 보상 최소 확률(값)
        public const int SKILL_MIN_EXP = 0; // 스킬 최소 경험치
        public const int SKILL_TRANSCENDENCE_MIN_VALUE = 0; // 스킬 초월 최소값

		public const int SKILL_MIN_GRADE = 1;
		public const int SKILL_MAX_GRADE = 6;

        public const int SKILL_REINFORCEMENT_MATERIAL_MAX_COUNT = 6; // 스킬 강화에 사용되는 강화 재료 최대 갯수

        /// <summary>
        /// A skill can be transcended only after it has been used this many times.
        /// </summary>
        public const int SKILL_ENABLE_TRANSCEND_VALUE = 30; // 스킬 초월에 필요한 사용횟수
        public const int SKILL_TRANSCEND_MAX_LEVEL = 40; // 스킬 초월 최대 레벨
        public const int SKILL_ULTIMATE_REINFORCE_MIN_LEVEL = 5; // 스킬 궁극기 강화 시작 레벨
        /// <summary>
        /// The transcendence multiplier is 2.
        /// </summary>
        public const int SKILL_TRANSCENDANCE_MULTI_VALUE = 2; // 스킬 초월 곱 값

        /// <summary>
        /// A value of 0 means the skill cannot be reinforced or transcended.
        /// </summary>
        public const int SKILL_CANNOT_REINFORCEMENT_VALUE = 0; // 스킬 강화(초월)할 수 없는 값

        public const int SKILL_TRANSCEND_MIN_STEP = 0; // 스킬 초월 최소 단계
        /// <summary>
        /// Transcend steps run from 0 through 5, which is six values.
        /// </summary>
        public const int SKILL_TRANSCEND_MAX_STEP = 5; // 스킬 초월 최대 단계

        public const int SKILL_REINFORCE_INCREASE_LEVEL = 1; // 스킬 강화해서 늘어나는 레벨값

        public const int SKILL_MATCH_UP_DECK_ID = 0; // 길드 매치업에 쓰이는 스킬 덱은 0으로 고정

        /// <summary>
        /// Index 0 means no skill is selected, so real selections start at 1.
        /// </summary>
        public const int INVALID_SELECT_SKILL_INDEX = 0; //유효하지 않은 선택된 스킬의 인덱스 번호

        public const int NONE_SEQUENCE = 0;
    }
}
