using VELDANIA;

namespace Packet
{
    /// <summary>
    /// 닉네임으로 친구 찾기 결과.
    /// </summary>
    public class PKTFriendFindByNicknameResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// MAX marks a result code that has not been set, because 0 means SUCCEED.
        /// </summary>
        public PKTFriendFindByNicknameResult()
            : base((int)eResultCode.MAX)
        {
            // This starts as an empty object, not null. On failure codes, its contents should not
            // be relied on.
            FriendSummaryData = new Packet.Data.FriendSummaryData();
        }

        /// <summary>
        /// 결과 코드.
        /// </summary>
        public enum eResultCode
        {
            /// <summary>
            /// Codes are positional and must match the server. Here EXPIRED_AUTH_KEY_UPDATE_TIME
            /// comes after CANNOT_SEARCH_SELF, so its number differs from the other result enums.
            /// </summary>
            SUCCEED,                                                        // 성공.
            CANNOT_FIND_DB_DISTRIBUTION_DATA,                               // 샤딩용 DB Distribution 정보를 찾을 수 없음.
            INVALID_AUTH_KEY,                                               // 잘못된 인증키.
            DATABASE_ERROR,                                                 // 데이터 베이스 에러.
            CANNOT_LOAD_GAME_DATA,                                          // 게임 데이터 로드 실패.
            ACCOUNT_DATA_SAVE_FAILURE,                                      // 계정 데이터 저장 실패.
            NOT_DEFINED_DB_RESULT_CODE,                                     // DB 결과 코드 미정의.
            UNKNOWN,                                                       // 알 수 없음.
            CANNOT_FIND_FRIEND_DATA,                                        // 친구 데이터가 존재하지 않음.
            TARGET_IS_FRIEND,                                               // 이미 친구임.
            INVALID_NICKNAME,                                               // 잘못된 닉네임.
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,                     // 패킷유효성검사 레디스 데이터 갱신 실패.
            INVALID_RESEND_RESULT_PACKET_ID,                                // 잘못된 재전송결과패킷검사 패킷 아이디
            INVALID_PACKET_SEQUENCE_NO,                                     // 잘못된 패킷 시퀀스 번호
            CANNOT_SEARCH_SELF,                                             // 자기 자신을 찾음.
            EXPIRED_AUTH_KEY_UPDATE_TIME,                                   // 인증키 갱신 시간이 만료됨.
            TARGET_SANCTIONS,                                               // 기간제 제재중인 사용자.
            TARGET_PERMANENT_EXPULSION,                                     // 영구 제명 상태 사용자.
            TARGET_TERMINATE_MEMBERSHIP,                                    // 탈퇴 처리 요청 중인 상태의 사용자.
            SYSTEM_ERROR,									                // 시스템 에러.
            MAX,
        }

        /// <summary>
        /// 결과 코드.
        /// </summary>
        public eResultCode ResultCode
        {
            set { PacketResultCode = (int)value; }
            // A code that cannot be parsed comes back as MAX.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
        }

        /// <summary>
        /// 친구용 요약 데이터.
        /// </summary>
        public Packet.Data.FriendSummaryData FriendSummaryData
        {
            get;
            set;
        }

        /// <summary>
        /// 패킷 식별 번호를 반환 한다.
        /// </summary>
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTFriendFindByNicknameResult;
        }

        /// <summary>
        /// 전송 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// 수신 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTFriendFindByNicknameResult>(data);
        }

        /// <summary>
        /// 재시작분기.
        /// </summary>
        public override bool IsRestart()
        {
            // These four codes ask the client to restart its session. The sanction and membership
            // codes are not among them.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;
            return false;
        }

        /// <summary>
        /// 강제 종료.
        /// </summary>
        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY forces the client to close.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;
            return false;
        }

        /// <summary>
        /// 잘못된 인증키.
        /// </summary>
        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY) return false;
            return true;
        }

        /// <summary>
        /// 인증키 갱신 시간 만료.
        /// </summary>
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return false;
            return true;
        }

        /// <summary>
        /// 결과 코드를 DB 샤딩용 분배자 정보를 찾을 수 없음.
        /// </summary>
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        /// <summary>
        /// 결과 코드를 인증키 갱신 시간 만료로 설정.
        /// </summary>
        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        /// <summary>
        /// 결과 코드를 잘못된 인증키로 설정.
        /// </summary>
        public override void SetResultCodeToInvalidAuthKey()
        {
            ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        /// <summary>
        /// 결과 코드를 알 수 없음으로 설정.
        /// </summary>
        public override void SetResultCodeToUnknown()
        {
            ResultCode = eResultCode.UNKNOWN;
        }

        /// <summary>
        /// 결과 코드를 패킷 유효성 검사 레디스 데이터를 갱신 할 수 없음.
        /// </summary>
        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }

        /// <summary>
        /// 결과 코드를 잘못된 재전송 결과 패킷 아이디.
        /// </summary>
        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        /// <summary>
        /// 결과 코드를 잘못된 패킷 시퀀스 번호.
        /// </summary>
        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        /// <summary>
        /// 결과 코드를 시스템 오류로 설정.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
