namespace Packet.Define
{
    /// <summary>
    /// Limits for friend lists, recommendations and friendship points.
    /// </summary>
    public static class FriendDefine
    {
        public const int MaxGameFriendCount = 50;
        public const int MaxAcceptStandbyCount = 30;
        public const int MaxRecommandCount = 15;
        /// <summary>
        /// More candidates than MaxRecommandCount are fetched, so 15 can still be chosen after
        /// filtering.
        /// </summary>
        public const int TempMaxRecommandCount = 31;  // 이 개수만큼 추천을 임시로 얻는다.
        public const int TempRecommandStartOffset = 0;
        public const int MaxDeleteCount = 10;
        public const int SendPageSize = 10;

        public const int FriendshipPointMailIndex = 60000;
        public const int BounsFriendshipPoint = 1;
		/// <summary>
		/// A date format with the time fixed at 00:00:00, so the send limit resets at midnight.
		/// </summary>
		public const string ResetSendTDatetime = "yyyy-MM-dd 00:00:00";
		public const int ResetUseIntervalHour = 24;

		/// <summary>
		/// Stored as a double from a float literal, so the value is close to 0.6 but not exact.
		/// </summary>
		public const double MaxRecommendRangeRate = 0.6f; //자신의 스테이지 클리어 수(1-1스테이지 부터 마지막 진행 스테이지 -1 까지)의 60%
		public const int MinRecommendRange = 0; // 자신의 스테이지 클리어 수의 60%가 이 값 이하인 경우 이 값으로 지정
    }
}
