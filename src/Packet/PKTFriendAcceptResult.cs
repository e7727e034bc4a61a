using System;
using VELDANIA;

namespace Packet
{
    /// <summary>
    /// 친구 수락 결과
    /// </summary>
    public class PKTFriendAcceptResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// MAX is passed as the initial result code, so a packet whose code was never set reads as
        /// MAX rather than as SUCCEED, which is 0.
        /// </summary>
        public PKTFriendAcceptResult()
            : base((int)eResultCode.MAX)
        {
            // Zero means no friend account has been filled in yet.
            FriendAccountSN = 0L;
            // DateTime.MinValue is the default when no earlier deletion time has been received.
            PrevDeleteDateTime = DateTime.MinValue;
        }

        /// <summary>
        /// 결과 코드
        /// </summary>
        public enum eResultCode
        {
            /// <summary>
            /// The numeric values are positional, counted from 0 in declaration order. Inserting or
            /// reordering a member shifts every later code and breaks agreement with the server's
            /// numbers.
            /// </summary>
            SUCCEED,                                                                    // 성공.
            CANNOT_FIND_DB_DISTRIBUTION_DATA,                                           // 샤딩용 DB Distribution 정보를 찾을 수 없음.
            INVALID_AUTH_KEY,                                                           // 잘못된 인증키.
            DATABASE_ERROR,                                                             // 데이터 베이스 에러.
            CANNOT_LOAD_GAME_DATA,                                                      // 게임 데이터 로드 실패.
            ACCOUNT_DATA_SAVE_FAILURE,                                                  // 계정 데이터 저장 실패.
            NOT_DEFINED_DB_RESULT_CODE,                                                 // DB 결과 코드 미정의.
            UNKNOWN,
            CANNOT_FIND_MY_FRIEND_DATA,                                                 // 친구가 보유한 나의 친구 데이터가 존재하지 않음.
            CANNOT_FIND_TARGET_FRIEND_DATA,                                             // 친구추가대기목록에 들어 있던 친구 데이터를 찾을 수 없음.
            MY_FRIEND_LIST_MAX,                                                         // 친구리스트 최대 수.
            TARGET_FRIEND_LIST_MAX,                                                     // 상대의 친구리스트 최대수
            TARGET_IS_A_FRIEND,                                                         // 이미 친구에 있던 사람임.
            CANNOT_FIND_INFO_FROM_ACCEPT_STANDBY_LIST,                                  // 나의 친구수락대기리스트에 친구 데이터가 존재하지 않음.
            FRIEND_DATA_SAVE_FAILURE,                                                   // 친구데이터  저장실패.
            CANNOT_ACCEPT,                                                              // 수락 실패.
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,                                 // 패킷유효성검사 레디스 데이터 갱신 실패.
            INVALID_RESEND_RESULT_PACKET_ID,                                            // 잘못된 재전송결과패킷검사 패킷 아이디
            INVALID_PACKET_SEQUENCE_NO,                                                 // 잘못된 패킷 시퀀스 번호
            EXPIRED_AUTH_KEY_UPDATE_TIME,                                               // 인증키 갱신 시간이 만료됨.
            TARGET_SANCTIONS,                                                           // 기간제 제재중인 사용자.
            TARGET_PERMANENT_EXPULSION,                                                 // 영구 제명 상태 사용자.
            TARGET_TERMINATE_MEMBERSHIP,                                                // 탈퇴 처리 요청 중인 상태의 사용자.
            SYSTEM_ERROR,											                    // 시스템 에러.
            /// <summary>
            /// MAX marks the end of the range. It also serves as the fallback when a received code
            /// cannot be parsed.
            /// </summary>
            MAX,
        }

        /// <summary>
        /// 결과 코드
        /// </summary>
        public eResultCode ResultCode
        {
            set { PacketResultCode = (int)value; }
            // PacketResultCode is stored as an int. Any value that EnumUtility.ParseEnum cannot
            // map comes back as MAX instead of throwing.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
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
        /// 이전의 삭제 시간.
        /// </summary>
        public DateTime PrevDeleteDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 패킷 아이디를 반환 한다.
        /// </summary>
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTFriendAcceptResult;
        }

        /// <summary>
        /// 전송 데이터를 패킷 형식으로 변경하는 함수
        /// </summary>
        public override string Marshal()
        {
            // JsonWriter serializes the public properties, so every property added to this class
            // becomes part of the wire format.
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// 수신 데이터를 패킷 형식으로 변경 하는 함수
        /// </summary>
        public override Base.IPacket Unmarshal(string data)
        {
            // This returns a new instance built from the JSON rather than filling in this one.
            return JsonFx.Json.JsonReader.Deserialize<PKTFriendAcceptResult>(data);
        }

        /// <summary>
        /// 재시작분기.
        /// </summary>
        public override bool IsRestart()
        {
            // These four codes concern packet sequencing, resend validation or auth key expiry,
            // and they ask the client to restart its session instead of closing.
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
            // Only an invalid auth key forces the client to close. Every other failure code
            // returns false here.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;
            return false;
        }

        /// <summary>
        /// 잘못된 인증키.
        /// </summary>
        public override bool IsInvalidAuthKey()
        {
            // The same code also makes IsForceClose true, so both checks succeed together.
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
