namespace Packet
{
    /// <summary>
    /// 닉네임으로 친구 찾기.
    /// </summary>
    public class PKTFriendFindByNickname : Base.JSONWebPacketBase
    {
        public PKTFriendFindByNickname()
        {
            // The nickname starts as an empty string rather than null, so serialization always has
            // a value to write.
            Nickname = string.Empty;
        }

        /// <summary>
        /// 닉네임.
        /// </summary>
        public string Nickname
        {
            get;
            set;
        }

        /// <summary>
        /// 패킷 식별 번호를 반환 한다.
        /// </summary>
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTFriendFindByNickname;
        }

        /// <summary>
        /// 전송 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override string Marshal()
        {
            // Nickname is the only field this class adds to the request body.
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// 수신 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override Base.IPacket Unmarshal(string data)
        {
            // This returns a new instance rather than modifying this one.
            return JsonFx.Json.JsonReader.Deserialize<PKTFriendFindByNickname>(data);
        }
    }
}
