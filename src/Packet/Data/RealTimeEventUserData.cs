using System;

namespace Packet.Data
{
    /// <summary>
    /// 실시간 이벤트 유저 데이터
    /// </summary>
    public class RealTimeEventUserData
    {
        public RealTimeEventUserData()
        {
            // MinValue marks a user who has no recorded participation yet.
            Initialize();
        }

        /// <summary>
        /// 이벤트 일련번호
        /// </summary>
        public int AdminCommandSN { get; set; }

        /// <summary>
        /// 값 (있으면 비굴에서 사용한 개수, 빙고칸에 숫자로 표시 됨)
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 이벤트 일한경우 이벤트 마지막 참여 시간
        /// </summary>
        public DateTime UpdateDateTime { get; set; }

        /// <summary>
        /// 연속출석보상을 받은경우 차이 확인 
        /// </summary>
        public bool RecevedReward { get; set; }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Initialize()
        {
            AdminCommandSN      = 0;
            Value               = 0;
            UpdateDateTime      = DateTime.MinValue;
            RecevedReward       = false;
        }
    }
}
