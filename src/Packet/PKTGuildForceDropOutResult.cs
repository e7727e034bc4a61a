using VELDANIA;
using Packet.Base;
using UnityEngine;
using Packet;

namespace Packet
{
    /// <summary>
    /// Reply to an expel request. It carries no payload besides the result code.
    /// </summary>
    public class PKTGuildForceDropOutResult : JSONResultPacketBase
    {
        /// <summary>
        /// Ordinal wire codes, so new members go only just before MAX.
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,                              // 게임 DB 분산 테이블 정보를 찾지 못했습니다.
            CANNOT_FIND_PEER_GAME_DB_DISTRIBUTION_DATA,                         // 게임 DB 분산 테이블 정보를 찾지 못했습니다.
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,                             // 길드 DB 분산 테이블 정보를 찾지 못했습니다.
            INVALID_AUTH_KEY,                                                   // 인증키가 맞지 않습니다.
            GAME_DATABASE_ERROR,                                                // 유저 DB 작업 실패 (redis or mysql)
            GUILD_DATABASE_ERROR,                                               // 길드 DB 작업 실패 (redis or mysql)
            MEMBER_GAME_DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,                                              // DB에서 길드 데이터를 로드하지 못했습니다.
            CANNOT_FIND_GUILD_DATA_INFO,                                        // DB에서 길드 데이터를 찾지 못했습니다.
            NOT_GUILD_MASTER_GRADE,                                             // 길드장 계급이 아님
            NOT_GUILD_MEMBER,                                                   // 강제추방 대상자가 이미 길드원이 아님 (이미 탈퇴해있음)
            /// <summary>
            /// OHTER_GUILD_MEMBER is a wire name, so correcting its spelling is a source-breaking
            /// rename for every place that uses it.
            /// </summary>
            OHTER_GUILD_MEMBER,                                                 // 강제추방 대상자가 다른길드의 길드원임 
            CANNOT_DELETE_GUILD_MEMEBER,                                        // 길드원 정보제거 실패
            CANNOT_UPDATE_ACCOUNT_GUILD_INFO,                                   // Account Guild 정보 Update 실패 (유저 DB 작업 실패)
            CANNOT_FIND_MEMBER_ACCOUNT_INFO,                                    // DB에서 강제추방 요청 대상자의 길드 dummy 정보를 찾지 못했습니다.
            NOT_DEFINED_DB_RESULT_CODE,                                         // 정의되지않은 DB ResultCode
            CANNOT_FOUND_GUILD_INFO,                                            // 길드정보를 찾을 수 없음
            CANNOT_FORCE_DROP_OUT_MYSELF,                                       // 스스로 추방할 수 없습니다.
            UNKNOWN,                                                            // 일반적인 에러

            /// <summary>
            /// The codes from here down trigger restart or force-close handling.
            /// </summary>
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,                         // REDIS에 서버간 통신을 위한 검증용 데이터를 갱신할 수 없음
            INVALID_RESEND_RESULT_PACKET_ID,                                    // 잘못된 ResultPacketId를 재전송
            INVALID_PACKET_SEQUENCE_NO,                                         // 잘못된 패킷 시퀀스 번호
            EXPIRED_AUTH_KEY_UPDATE_TIME,                                       // 인증키 유효 시간 만료
            SYSTEM_ERROR,
            /// <summary>
            /// MAX is the count given to the base and the fallback for unknown codes.
            /// </summary>
            MAX
        }

        public PKTGuildForceDropOutResult() : base((int)eResultCode.MAX)
        {
        }

        public eResultCode ResultCode
        {
            // Values outside the enum read as MAX.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildForceDropOutResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildForceDropOutResult>(data);
        }


        /// <summary>
        /// Protocol and session failures restart the session instead of being shown as errors.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        /// <summary>
        /// An auth-key mismatch closes the client.
        /// </summary>
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        /// <summary>
        /// The base's generic game-DB failure maps onto this packet's own member.
        /// </summary>
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA;
        }
        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }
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

        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
