namespace Packet.Define
{
    /// <summary>
    /// Limits for item grade, reinforcement and sub-options.
    /// </summary>
    public static class ItemDefine
    {
        public const int ITEM_REINFORCEMENT_MATERIAL_MAX_COUNT = 6; // 장비 강화에 사용할 수 있는 재료 최대 갯수
        public const int ITEM_MIN_COUNT = 1; // 장비 최소 갯수
        public const int ITEM_MIN_GRADE = 1; // 장비 최소 등급
        public const int ITEM_MAX_GRADE = 6; // 장비 최대 등급

        public const int ITEM_REINFORCEMENT_MAX_LEVEL = 5; // 장비 최대 강화 레벨
        public const int ITEM_REINFORCEMENT_MIN_LEVEL = 0; // 장비 최소 강화 레벨
        public const int ITEM_REINFORCEMENT_MIN_EXP = 0; // 장비 최소 강화 경험치

		public const int ITEM_ULTIMATE_REINFORCE_MAX_LEVEL = 10; // 장비 궁극기 강화 최대 레벨

        public const int ITEM_SUB_OPTION_MAX_COUNT = 2; // 장비 부가 옵션 최대 갯수
        public const int ITEM_SUB_OPTION_MIN_RATE = 0; // 장비 부가 옵션 최소 확률
        public const int ITEM_SUB_OPTION_MIN_VALUE = 0; // 장비 부가 옵션 최소값
        public const int ITEM_SET_OPTION_MIN_VALUE = 1; // 장비 세트 옵션 최소 갯수

        /// <summary>
        /// Matches BASE_DECK_ID 0 and SKILL_MATCH_UP_DECK_ID.
        /// </summary>
        public const int ITEM_MATCH_UP_DECK_ID = 0; // 길드 매치업에 사용되는 덱은 0 고정

        /// <summary>
        /// Sub-option rates are expressed out of 10000, like DRAW_RATE_MAX_VALUE.
        /// </summary>
        public const int ITEM_SUB_OPTION_CHECK_RATE = 10000;
        /// <summary>
        /// The two indexes address the ITEM_SUB_OPTION_MAX_COUNT of 2 sub-option slots.
        /// </summary>
        public const int ITEM_SUB_OPTION_INDEX_1 = 0;
        public const int ITEM_SUB_OPTION_INDEX_2 = 1;

        public const int NONE_SEQUENCE = 0;
    }
}
