namespace Packet.Data
{
    /// <summary>
    /// 보너스 재화를 하사한 상대방 정보
    /// </summary>
    public class PeerBonusPropertySnapshot
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public PeerBonusPropertySnapshot()
        {
            // Max marks the property type as unset; the nickname starts empty rather than null.
            BonusPropertyType       = DataType.eBonusPropertyLogType.Max;
            OpponentAccountSN       = 0;
            OpponentNickname        = string.Empty;
            AcquirePropertyValue    = 0;
        }

        /// <summary>
        /// 획득한 재화 타입
        /// </summary>
        public DataType.eBonusPropertyLogType BonusPropertyType { get; set; }

        /// <summary>
        /// 재화 하사한 상대방 
        /// </summary>
        public long OpponentAccountSN { get; set; }

        /// <summary>
        /// 재화 하사한 상대방 닉네임
        /// </summary>
        public string OpponentNickname { get; set; }

        /// <summary>
        /// 획득한 재화량
        /// </summary>
        public int AcquirePropertyValue { get; set; }
    }
}
