namespace Packet.Data
{
	/// <summary>
	/// 재화 보유량
	/// </summary>
	public class PropertyData
	{
		public PropertyData()
		{
            StagePowerDataList = new StagePowerDataList();

			this.Initialize();
		}

		/// <summary>
		/// Cash holds paid plus bonus cash combined, as GetTotalCash returns. The guild point
		/// always starts at 0 here.
		/// </summary>
		public PropertyData(AccountInfoData accountInfoData)
		{
			Gold				= accountInfoData.MoneyData.Gold;
			Cash				= accountInfoData.MoneyData.GetTotalCash();
			FriendshipPoint		= accountInfoData.FriendshipPoint;
			ArenaPoint			= accountInfoData.ArenaPoint;
            GuildContributePoint = 0;
            StagePowerDataList  = new StagePowerDataList();
            // The list is created before Initialize is called on it.
            StagePowerDataList.Initialize();
		}

		/// <summary>
		/// 금화
		/// </summary>
		public int Gold { get; set; }

		/// <summary>
		/// 유로캐시 + 보너스캐시
		/// </summary>
		public int Cash { get; set; }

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

        /// <summary>
        /// 보유재화 중 스테이지별 보유재화
        /// </summary>
	    public StagePowerDataList StagePowerDataList { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			Gold				= 0;
			Cash				= 0;
			FriendshipPoint		= 0;
			ArenaPoint			= 0;
            GuildContributePoint = 0;
            StagePowerDataList.Initialize();
		}
	}
}
