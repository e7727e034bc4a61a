using System;
using Packet.Define;

namespace Packet.Data
{
    /// <summary>
    /// Purchase count against one limit. MinValue and Guid.Empty mark the record as never used.
    /// </summary>
    public class BuyLimitData
    {
        public BuyLimitData()
        {
            Initialize();
        }

        /// <summary>
        /// 구매 제한 타입
        /// </summary>
        public eConstraintType ConstraintType { get; set; }

        /// <summary>
        /// 구매한 개수
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// 구매한 시간
        /// </summary>
        public DateTime UpdateDateTime { get; set; }

        /// <summary>
        /// 고유 Id, 갱신시간을 계산하기 때문에 필요.
        /// </summary>
        public Guid UniqueId { get; set; }

        public void Initialize()
        {
            ConstraintType = eConstraintType.Max;
            Count = 0;
            UpdateDateTime = DateTime.MinValue;
            UniqueId = Guid.Empty;
        }
    }
}
