namespace Packet.Define
{
    /// <summary>
    /// Values for daily attendance rewards.
    /// </summary>
    public static class DailyRewardDefine
    {
        public const byte RESET_DAY = 1; // 데일리 보상 출석일 리셋 일
        public const int MAX_ATTENDANCE_DAY_COUNT = 28; // 출석일 최대 일수
        /// <summary>
        /// One day in seconds: 24 * 3600 = 86400.
        /// </summary>
        public const int MAX_INITIALIZE_INTERVAL = 86400; // 24시간을 초로 환산한 값 (서버 오픈후 다음 마감까지 체크시간)
    }
}
