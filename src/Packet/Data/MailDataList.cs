using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 메일 정보
	/// </summary>
    public class MailDataList
    {
		public MailDataList()
		{
			DataList = new List<MailData>();
		}
		
        /// <summary>
        /// 메일 목록
        /// </summary>
		public List<MailData> DataList { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			DataList.Clear();
		}

		/// <summary>
		/// 특정 보상 메일이 존재하는지 체크
		/// </summary>
		public bool IsExists( DataType.eRewardType rewardType )
		{
			// Matches on the attached reward's type only; an empty list gives false.
			return DataList.Exists( x => x.RewardData.RewardType == rewardType );
		}

    }
}
