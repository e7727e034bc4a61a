namespace Packet
{
    /// <summary>
    /// 친구 포인트 선물 요청.
    /// </summary>
    public class PKTFriendGiftPoints : Base.JSONWebPacketBase
    {
        public PKTFriendGiftPoints()
        {
            // Zero means no friend account has been chosen yet.
            FriendAccountSN = 0L;
        }

        /// <summary>
        /// 친구 계정 일련번호.
        /// </summary>
        public long FriendAccountSN
        {
            get;
            set;
        }

        /// <summary>
        /// 패킷 식별 번호를 반환 한다.
        /// </summary>
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTFriendGiftPoints;
        }

        /// <summary>
        /// 전송 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override string Marshal()
        {
            // FriendAccountSN is the only field this class adds to the request body.
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// 수신 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override Base.IPacket Unmarshal(string data)
        {
            // This returns a new instance rather than modifying this one.
            return JsonFx.Json.JsonReader.Deserialize<PKTFriendGiftPoints>(data);
        }
    }
}
