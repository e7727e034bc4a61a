using Packet.Base;
using JsonFx.Json;
using VELDANIA;
using Packet.Data;

namespace Packet
{
    public class PKTGuildVisitResult : JSONResultPacketBase
    {
        /// <summary>
        /// Positions are wire codes; add new members before MAX only.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,                                        // 성공
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,          // 게임 db 분산 정보를 찾을 수 없음
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,         // 길드 db 분산 정보를 찾을 수 없음
            INVALID_AUTH_KEY,                               // 유효하지 않은 인증 키
            GAME_DATABASE_ERROR,                            // 게임 데이터베이스 쿼리 실패
            GUILD_DATABASE_ERROR,                           // 길드 데이터베이스 쿼리 실패
            CANNOT_LOAD_GAME_DATA,                          // 게임 정보를 불러올 수 없음
            CANNOT_FIND_GUILD_DATA_INFO,                    // 길드 정보를 찾을 수 없음
            /// <summary>
            /// Returned when the requester is not a member of the guild concerned.
            /// </summary>
            NOT_GUILD_MEMBER,
            NOT_DEFINED_DB_RESULT_CODE,                     // 정의되지 않은 DB 결과코드
            // 서버에서 추가한 결과 코드
            UNKNOWN,                                        // 원인을 알 수 없음
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,     // 패킷 검증용 REDIS 데이터를 업데이트 할 수 없음
            INVALID_RESEND_RESULT_PACKET_ID,                // 재전송 결과 패킷 ID가 유효하지 않음
            INVALID_PACKET_SEQUENCE_NO,                     // 유효하지 않은 패킷 순서 번호
            EXPIRED_AUTH_KEY_UPDATE_TIME,                   // 인증 키의 업데이트 시간이 만료됨
            SYSTEM_ERROR,                                   // 시스템 에러

            /// <summary>
            /// MAX stays last as the count and fallback value.
            /// </summary>
            MAX,
        }

        public PKTGuildVisitResult() : base((int)eResultCode.MAX)
        {
            Guild_SN = 0L;
            // Sub-objects start non-null so the result can be read even when the server omits them
            // on failure.
            GuildInfoData = new GuildInfoData();
            GuildMemberDataMap = new GuildMemberDataMap();
            GuildBuffDataMap = new GuildBuffDataMap();
        }

        // JSONResultPacketBase에서 상속
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildVisitResult;
        }

        // JSONResultPacketBase에서 상속
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        // JSONResultPacketBase에서 상속
        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTGuildVisitResult>(data);
        }


        // JSONResultPacketBase에서 상속, 서버에 에러 알림을 보내고 패킷을 재생성하여 패킷처리를 다시 시도하는 조건
        public override bool IsRestart()
        {
            // Same retry set as PKTGuildSkillResult, including the expired auth key time.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        // JSONResultPacketBase에서 상속, 서버에 에러 알림을 보내고 클라이언트 강제 종료
        public override bool IsForceClose()
        {
            // Only an invalid auth key forces a close here.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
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
            ResultCode = eResultCode.CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA;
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

        public eResultCode ResultCode
        {
            // Out-of-range codes read back as MAX.
            get { return EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public long Guild_SN { get; set; }
        public GuildInfoData GuildInfoData { get; set; }
        public GuildMemberDataMap GuildMemberDataMap { get; set; }
        public GuildBuffDataMap GuildBuffDataMap { get; set; }
    }
}
