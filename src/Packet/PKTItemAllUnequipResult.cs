using Packet.Base;
using JsonFx.Json;
using VELDANIA;
using Packet.DataType;

namespace Packet
{
    public class PKTItemAllUnequipResult : JSONResultPacketBase
    {
        /// <summary>
        /// Positions are wire codes shared with the server; append before MAX only.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,                                        // 성공
            CANNOT_FIND_DB_DISTRIBUTION_DATA,               // db 분산 정보를 찾을 수 없음
            INVALID_AUTH_KEY,                               // 유효하지 않은 인증 키
            DATABASE_ERROR,                                 // 데이터베이스 쿼리 실패
            NOT_DEFINED_DB_RESULT_CODE,                     // 정의되지 않은 DB 결과코드
            // 서버에서 추가한 결과 코드
            UNKNOWN,                                        // 원인을 알 수 없음
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,     // 패킷 검증용 REDIS 데이터를 업데이트 할 수 없음
            INVALID_RESEND_RESULT_PACKET_ID,                // 재전송 결과 패킷 ID가 유효하지 않음
            INVALID_PACKET_SEQUENCE_NO,                     // 유효하지 않은 패킷 순서 번호
            EXPIRED_AUTH_KEY_UPDATE_TIME,                   // 인증 키의 업데이트 시간이 만료됨
            CANNOT_LOAD_GAME_DATA,                          // 게임 데이터를 불러올 수 없음
            /// <summary>
            /// The codes from here to INVALID_CHARACTER_SN have no comments, and their meaning is
            /// decided by the server.
            /// </summary>
            NOT_EQUIPED_ITEM,
            INVALID_ITEM_INDEX,
            CANNOT_FIND_MATCHUP_CONFIG,
            NOT_SETTING_TIME_GUILD_MATCHUP_DECK,
            INVALID_CHARACTER_SN,
            SYSTEM_ERROR,                                   // 시스템 에러

            /// <summary>
            /// MAX stays last as the count and fallback value.
            /// </summary>
            MAX,
        }

        /// <summary>
        /// No payload beyond the result code.
        /// </summary>
        public PKTItemAllUnequipResult() : base((int)eResultCode.MAX)
        {            
        }

        public eResultCode ResultCode
        {
            get { return EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        // JSONResultPacketBase에서 상속
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTItemAllUnequipResult;
        }

        // JSONResultPacketBase에서 상속
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        // JSONResultPacketBase에서 상속
        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTItemAllUnequipResult>(data);
        }

        // JSONResultPacketBase에서 상속, 서버에 에러 알림을 보내고 패킷을 재생성하여 패킷처리를 다시 시도하는 조건
        public override bool IsRestart()
        {
            // An expired auth key time is not retried here but falls under force-close.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
                return true;

            return false;
        }

        // JSONResultPacketBase에서 상속, 서버에 에러 알림을 보내고 클라이언트 강제 종료
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        // result code 항상 유지
        public override bool IsInvalidAuthKey()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        // result code 항상 유지
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        //result code 항상 유지
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        // result code 항상 유지
        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        // result code 항상 유지
        public override void SetResultCodeToInvalidAuthKey()
        {
            ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        public override void SetResultCodeToUnknown()
        {
            ResultCode = eResultCode.UNKNOWN;
        }

        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }

        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        // result code 항상 유지
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
