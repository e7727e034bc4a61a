namespace Packet
{
    /// <summary>
    /// 친구 수락 대기 목록.
    /// </summary>
    public class PKTFriendAcceptStandbyList : Base.JSONWebPacketBase
    {
        public PKTFriendAcceptStandbyList()
        {
            // Zero is the default block count when the caller sets nothing.
            ListCount = 0;
        }

        /// <summary>
        /// 요청할 리스트 블록 개수.
        /// </summary>
        public int ListCount
        {
            get;
            set;
        }

        /// <summary>
        /// 패킷 식별 번호를 반환 한다.
        /// </summary>
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTFriendAcceptStandbyList;
        }

        /// <summary>
        /// 전송 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override string Marshal()
        {
            // Only public properties are serialized, so ListCount is the whole request body beyond
            // what the base class contributes.
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// 수신 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override Base.IPacket Unmarshal(string data)
        {
            // This returns a new instance rather than modifying this one.
            return JsonFx.Json.JsonReader.Deserialize<PKTFriendAcceptStandbyList>(data);
        }
    }
}
