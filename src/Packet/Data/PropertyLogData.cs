namespace Packet.Data
{
	/// <summary>
	/// 재화 로그 데이터
	/// </summary>
	public class PropertyLogData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public PropertyLogData()
		{
			Cash				= 0;
			BonusCash			= 0;
			Gold				= 0;
			FriendshipPoint		= 0;
			ArenaPoint			= 0;
            GuildContributePoint = 0;
        }

		/// <summary>
		/// 생성자
		/// </summary>
		public PropertyLogData(AccountInfoData accountInfoData)
		{
			// Unlike PropertyData, paid and bonus cash are kept apart here.
			Cash                = accountInfoData.MoneyData.Cash;
			BonusCash           = accountInfoData.MoneyData.BonusCash;
			Gold                = accountInfoData.MoneyData.Gold;
			FriendshipPoint     = accountInfoData.FriendshipPoint;
			ArenaPoint          = accountInfoData.ArenaPoint;
            GuildContributePoint = 0;
        }

		/// <summary>
		/// 생성자
		/// </summary>
		public PropertyLogData
		(
			int cash,
			int bonusCash,
			int gold,
			int friendshipPoint,
			int arenaPoint
		)
		{
			Cash				= cash;
			BonusCash			= bonusCash;
			Gold				= gold;
			FriendshipPoint		= friendshipPoint;
			ArenaPoint			= arenaPoint;
            GuildContributePoint = 0;
        }

		/// <summary>
		/// 생성자
		/// </summary>
		public PropertyLogData
		(
			Packet.Data.MoneyData moneyData,
			int friendshipPoint
		)
		{
			Cash				= moneyData.Cash;
			BonusCash			= moneyData.BonusCash;
			Gold				= moneyData.Gold;
			FriendshipPoint		= friendshipPoint;
			// This overload does not carry the arena point, so it is always 0.
			ArenaPoint			= 0;
            GuildContributePoint = 0;            
		}

		/// <summary>
		/// 구입 캐시
		/// </summary>
		public int Cash { get; set; }

		/// <summary>
		/// 무료 캐시
		/// </summary>
		public int BonusCash { get; set; }

		/// <summary>
		/// 금화
		/// </summary>
		public int Gold { get; set; }

		/// <summary>
		/// 우정포인트(옛날 72시간 코인)
		/// </summary>
		public int FriendshipPoint { get; set; }

		/// <summary>
		/// 아레나포인트
		/// </summary>
		public int ArenaPoint { get; set; }

        /// <summary>
        /// 길드 기여도
        /// </summary>
        public int GuildContributePoint { get; set; }
    }

}
