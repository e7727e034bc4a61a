using Packet.Base;
using JsonFx.Json;
using VELDANIA;
using Packet.Data;

namespace Packet
{
    public class PKTGuildVisitGuildSkillDataLoadResult : JSONResultPacketBase
    {
        /// <summary>
        /// Each member's position is its wire code; order differs from other packets, so codes are
        /// not interchangeable across result types.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,                                        // 성공
            /// <summary>
            /// This packet has a single DB distribution code, which the game-distribution setter
            /// also maps to.
            /// </summary>
            CANNOT_FIND_DB_DISTRIBUTION_DATA,               // 게임 db 분산 정보를 찾을 수 없음
            INVALID_AUTH_KEY,                               // 유효하지 않은 인증 키
            GUILD_DATABASE_ERROR,                           // 길드 데이터베이스 에러
            NOT_DEFINED_DB_RESULT_CODE,                     // 정의되지 않은 DB 결과코드
            // 서버에서 추가한 결과 코드
            UNKNOWN,                                        // 원인을 알 수 없음
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,     // 패킷 검증용 REDIS 데이터를 업데이트 할 수 없음
            INVALID_RESEND_RESULT_PACKET_ID,                // 재전송 결과 패킷 ID가 유효하지 않음
            INVALID_PACKET_SEQUENCE_NO,                     // 유효하지 않은 패킷 순서 번호
            EXPIRED_AUTH_KEY_UPDATE_TIME,                   // 인증 키의 업데이트 시간이 만료됨
            /// <summary>
            /// Returned when the LastIndex sent in the request is not acceptable to the server.
            /// </summary>
            INVALID_LAST_INDEX,                             // recv매개변수의 LastIndex가 유효하지 않음
            CANNOT_LOAD_GUILD_SKILL_DATA,                   // 길드 스킬 데이터를 읽어올 수 없음
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,         // 길드 db 분산 정보를 찾을 수 없음
            CANNOT_FIND_GUILD_DATA_INFO,                    // 길드 데이터 정보를 찾을 수 없음
            SYSTEM_ERROR,                                   // 시스템 에러

            /// <summary>
            /// Keep MAX last: it sizes the base and is the fallback for unknown codes.
            /// </summary>
            MAX,
        }

        public PKTGuildVisitGuildSkillDataLoadResult() : base((int)eResultCode.MAX)
        {
            // Paging starts at zero; TotalIndex comes from the server reply.
            LastIndex = 0;
            TotalIndex = 0;
            // Collections start non-null so a failed or partial reply can still be read without
            // null checks.
            GuildSkillDataMap = new GuildSkillDataMap();
            GuildSkillSlotData = new GuildSkillSlotData();
        }

        // JSONResultPacketBase에서 상속
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildVisitGuildSkillDataLoadResult;
        }

        // JSONResultPacketBase에서 상속
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        // JSONResultPacketBase에서 상속
        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTGuildVisitGuildSkillDataLoadResult>(data);
        }


        // JSONResultPacketBase에서 상속, 서버에 에러 알림을 보내고 패킷을 재생성하여 패킷처리를 다시 시도하는 조건
        public override bool IsRestart()
        {
            // Unlike the guild visit result, an expired auth key time is not retried here.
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

        public eResultCode ResultCode
        {
            // Out-of-range codes read back as MAX.
            get { return EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// Echoes paging progress; the client compares it with TotalIndex to decide whether to
        /// request the next page.
        /// </summary>
        public int LastIndex { get; set; }
        public int TotalIndex { get; set; }
        public GuildSkillDataMap GuildSkillDataMap { get; set; }
        public GuildSkillSlotData GuildSkillSlotData { get; set; }
    }
}
