using System;

namespace Packet.Data
{
	/// <summary>
	/// 보상 획득 시 날짜 정보 
	/// </summary>
	public class RewardGainedData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public RewardGainedData()
		{
            // MinValue means the reward has not been taken yet.
            ArenaBattleRewardDateTime       = DateTime.MinValue;
            ArenaPlayRewardDateTime         = DateTime.MinValue;

            GuildMatchUpDailyRewardDateTime = DateTime.MinValue;
            GuildMatchUpSeasonRewardDateTime= DateTime.MinValue;
        }
		
		/// <summary>
		/// 아레나 승률보상 획득 일자
		/// </summary>
		public DateTime ArenaBattleRewardDateTime { get; set; }
		
		/// <summary>
		/// 아레나 일일보상 획득 일자
		/// </summary>
		public DateTime ArenaPlayRewardDateTime { get; set; }

        public DateTime GuildMatchUpDailyRewardDateTime { get; set; }
        public DateTime GuildMatchUpSeasonRewardDateTime { get; set; }
	}
}
