using System.Collections.Generic;
using VELDANIA;

namespace Packet
{
    /// <summary>
    /// 친구 수락 대기 목록 결과.
    /// </summary>
    public class PKTFriendAcceptStandbyListResult : Base.JSONResultPacketBase
    {
        /// <summary>
        /// MAX marks a result code that has not been set yet, because 0 would already mean SUCCEED.
        /// </summary>
        public PKTFriendAcceptStandbyListResult()
            : base((int)eResultCode.MAX)
        {
            // The list starts empty, not null, so callers can iterate it before a response
            // arrives. Deserialization may still replace it with whatever the JSON holds.
            AcceptStandbyList = new List<Packet.Data.FriendSummaryData>();
        }

        /// <summary>
        /// 결과 코드.
        /// </summary>
        public enum eResultCode
        {
            /// <summary>
            /// Codes are positional and must stay in step with the server. Do not insert or reorder
            /// members.
            /// </summary>
            SUCCEED,                                                        // 성공.
            CANNOT_FIND_DB_DISTRIBUTION_DATA,                               // 샤딩용 DB Distribution 정보를 찾을 수 없음.
            INVALID_AUTH_KEY,                                               // 잘못된 인증키.
            DATABASE_ERROR,                                                 // 데이터 베이스 에러.
            CANNOT_LOAD_GAME_DATA,                                          // 게임 데이터 로드 실패.
            ACCOUNT_DATA_SAVE_FAILURE,                                      // 계정 데이터 저장 실패.
            UNKNOWN,                                                        // 알 수 없음.
            CANNOT_FIND_FRIEND_DATA,                                        // 친구 데이터가 존재하지 않음.
            /// <summary>
            /// A failure code is used for an empty standby list, so callers should not count on an
            /// empty AcceptStandbyList alone to signal that case.
            /// </summary>
            EMPTY_ACCEPT_STANDBYLIST,                                       // 수락 대기리스트가 비어있다.
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,                     // 패킷유효성검사 레디스 데이터 갱신 실패.
            INVALID_RESEND_RESULT_PACKET_ID,                                // 잘못된 재전송결과패킷검사 패킷 아이디
            INVALID_PACKET_SEQUENCE_NO,                                     // 잘못된 패킷 시퀀스 번호
            EXPIRED_AUTH_KEY_UPDATE_TIME,                                   // 인증키 갱신 시간이 만료됨.
            SYSTEM_ERROR,                                                   // 시스템 에러.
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
        /// 친구 수락 대기 목록.
        /// </summary>
        public List<Packet.Data.FriendSummaryData> AcceptStandbyList
        {
            get;
            set;
        }

        /// <summary>
        /// 패킷 식별 번호를 반환 한다.
        /// </summary>
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTFriendAcceptStandbyListResult;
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
            return JsonFx.Json.JsonReader.Deserialize<PKTFriendAcceptStandbyListResult>(data);
        }

        /// <summary>
        /// 재시작분기.
        /// </summary>
        public override bool IsRestart()
        {
            // These four codes ask the client to restart its session.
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
