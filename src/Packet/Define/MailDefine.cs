namespace Packet.Define
{
    /// <summary>
    /// Mail limits, sender id and index bases for each mail source.
    /// </summary>
    public static class MailDefine
    {
        public const long SYSTEM_SENDER_ACCOUNT_SN = -1; // 시스템 발송 메일의 보낸 유저의 Account_SN
        public const int MAX_COUNT = 300; // 메일 최대 갯수
        /// <summary>
        /// 4320 minutes = 72 hours = 3 days.
        /// </summary>
        public const int DEFAULT_EXPIRE_MINUTE = 4320; // 3일(지난 미확인 메일 중 정리 대상이 되는 기준 주기, 최초 메일 발송 시 적용)

        /// <summary>
        /// Each source starts at its own base index, so an index can be mapped back to its source;
        /// the ranges must not overlap.
        /// </summary>
        public const int SERVICE_REWARD_MAIL_BASE_INDEX = 10000000; // 서비스 보상 메일 시작 인덱스 (GM 툴에서 발송하는 메일)
        public const int EVENT_MAIL_BASE_INDEX = 40000000; // 이벤트 보상 메일 시작 인덱스

        public const int CUSTOM_SHOP_MAIL_BASE_INDEX = 50000000; // 커스텀 상점 보상 메일 시작 인덱스
        public const int ADMIN_TOOL_MAIL_BASE_INDEX = 70000000; //어드민 툴 보상 메일 시작 인덱스

        /// <summary>
        /// All three event sub-indexes are 0.
        /// </summary>
        public const int EVENT_GOLD_MAIL_INDEX = 0; // 전용 골드 이벤트 서브 인덱스
        public const int EVENT_CASH_MAIL_INDEX = 0; // 전용 캐쉬 이벤트 서브 인덱스
        public const int EVENT_POWER_MAIL_INDEX = 0; // 전용 파워이벤트 서브 인덱스

		public const int MAIL_ADD_LIST_PROCEDURE_MAIL_PARAM_MAX_COUNT = 5;

		public const int MAIL_MESSAGE_MAX_LENGTH = 200;
		public const int MAIL_TITLE_MAX_LENGTH = 50;
    }
}
