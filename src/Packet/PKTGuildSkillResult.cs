using Packet.Base;
using JsonFx.Json;
using VELDANIA;
using Packet.Data;
using Packet.DataType;

namespace Packet
{    
    public class PKTGuildSkillResult : JSONResultPacketBase
    {
        /// <summary>
        /// Enum values travel as integers in PacketResultCode, so each member's position is its
        /// wire code and must match the server. Add new codes before MAX, never reorder or insert
        /// in the middle.
        /// </summary>
        public enum eResultCode
        {       
            SUCCEED,                                        // 성공
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,          // 게임 db 분산 정보를 찾을 수 없음
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,         // 길드 db 분산 정보를 찾을 수 없음
            INVALID_AUTH_KEY,                               // 유효하지 않은 인증 키
            DATABASE_ERROR,                                 // 데이터베이스 에러
            CANNOT_LOAD_GAME_DATA,                          // 게임 정보를 불러올 수 없음
            CANNOT_FIND_GUILD_DATA_INFO,                    // 길드 정보를 찾을 수 없음
            NOT_GUILD_MASTER,                               // 길드 마스터가 아님
            NOT_ENOUGH_GUILD_POINT,                         // 길드 포인트가 충분하지 않음
            NOT_ENOUGH_GUILD_LEVEL,                         // 길드 레벨이 충분하지 않음
            INVALID_GUILD_SKILL_LEVEL,                      // 올바르지 않은 스킬 레벨
            CANNOT_UPDATE_GUILD_SKILL,                      // 길드 스킬을 업데이트 할 수 없음
            NOT_DEFINED_DB_RESULT_CODE,                     // 정의되지 않은 DB 결과코드
            INVALID_GUILD_SKILL_INFO,                       // 길드 스킬 정보가 유효하지 않음
            // 서버에서 추가한 결과 코드
            UNKNOWN,                                        // 원인을 알 수 없음
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,     // 패킷 검증용 REDIS 데이터를 업데이트 할 수 없음
            INVALID_RESEND_RESULT_PACKET_ID,                // 재전송 결과 패킷 ID가 유효하지 않음
            INVALID_PACKET_SEQUENCE_NO,                     // 유효하지 않은 패킷 순서 번호
            EXPIRED_AUTH_KEY_UPDATE_TIME,                   // 인증 키의 업데이트 시간이 만료됨
            SYSTEM_ERROR,                                   // 시스템 에러

            /// <summary>
            /// MAX is both the code count passed to the base constructor and the fallback when a
            /// received code is out of range, so it must stay last.
            /// </summary>
            MAX,
        }

        /// <summary>
        /// The base receives the number of defined result codes, taken from MAX.
        /// </summary>
        public PKTGuildSkillResult() : base((int)eResultCode.MAX)
        {
            GuildPoint = 0;
        }

        public eResultCode ResultCode
        {
            // Any integer outside the enum range reads back as MAX rather than as an undefined
            // enum value.
            get { return EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// Starts at 0 so a failed result carries no guild point value.
        /// </summary>
        public int GuildPoint { get; set; }
        
        // JSONResultPacketBase에서 상속
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildSkillResult;
        }

        // JSONResultPacketBase에서 상속
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        // JSONResultPacketBase에서 상속
        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTGuildSkillResult>(data);
        }
        
        // JSONResultPacketBase에서 상속, 서버에 에러 알림을 보내고 패킷을 재생성하여 패킷처리를 다시 시도하는 조건
        public override bool IsRestart()
        {
            // Retry covers the sequence, resend-id and validation-data failures plus an expired
            // auth key time; here an expired key is retried, not a forced close.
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
            // Only an invalid auth key closes the client for this packet.
            if(ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        // result code 항상 유지
        public override bool IsInvalidAuthKey()
        {
            // This check is by code value alone and does not depend on IsForceClose, so both can
            // be true together.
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
            // Maps the shared game-distribution failure onto this packet's own code, since each
            // packet's enum numbers it differently.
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
    }
}
