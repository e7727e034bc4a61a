namespace Packet
{
    /// <summary>
    /// 친구 모두 포인트 선물 요청
    /// </summary>
    public class PKTFriendGiftPointsAll : Base.JSONWebPacketBase
    {
        /// <summary>
        /// There are no fields of its own, since the gift goes to all friends and no target has to
        /// be named.
        /// </summary>
        public PKTFriendGiftPointsAll()
        {
        }

        /// <summary>
        /// 패킷 식별 번호를 반환 한다.
        /// </summary>
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTFriendGiftPointsAll;
        }

        /// <summary>
        /// 전송 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override string Marshal()
        {
            // This serializes only what the base class exposes.
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// 수신 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override Base.IPacket Unmarshal(string data)
        {
            // This returns a new instance rather than modifying this one.
            return JsonFx.Json.JsonReader.Deserialize<PKTFriendGiftPointsAll>(data);
        }
    }
}
