/*
 * Result packet for changing a guild's free-join mode. It carries only the outcome, kept as an int
 * in the inherited PacketResultCode and handled through the typed ResultCode property. Each Is...
 * query and SetResultCodeTo... override works only through ResultCode, and the packet goes to and
 * from JSON with JsonFx.
 */
using VELDANIA;
using Packet.Base;
using UnityEngine;
using Packet;

namespace Packet
{
    public class PKTGuildFreeJoinModeResult : JSONResultPacketBase
    {
        /// <summary>
        /// Numbers follow implicitly from SUCCEED = 0, so inserting a member renumbers every later
        /// one. Here DATABASE_ERROR is 4, EXPIRED_AUTH_KEY_UPDATE_TIME is 14 and MAX is 16.
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,                              // 게임 DB 분산 테이블 정보를 찾지 못했습니다.
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,                             // 길드 DB 분산 테이블 정보를 찾지 못했습니다.
            INVALID_AUTH_KEY,                                                   // 인증키가 맞지 않습니다.
            DATABASE_ERROR,                                                     // 유저 DB 작업 실패 (redis or mysql)
            CANNOT_LOAD_GAME_DATA,                                              // DB에서 길드 데이터를 로드하지 못했습니다.
            CANNOT_FIND_GUILD_DATA,                                             // DB에서 길드 데이터를 찾지 못했습니다.
            NOT_GUILD_MASTER,                                                   // 가입허용모드를 변경하려는 캐릭터가 길드장이 아님
            CANNOT_UPDATE_GUILD_FREE_JOIN,                                      // 길드 가입허용모드 변경 실패
            NOT_DEFINED_DB_RESULT_CODE,                                         // 정의되지않은 DB ResultCode
            UNKNOWN,                                                            // 일반적인 에러

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,                         // REDIS에 서버간 통신을 위한 검증용 데이터를 갱신할 수 없음
            INVALID_RESEND_RESULT_PACKET_ID,                                    // 잘못된 ResultPacketId를 재전송
            INVALID_PACKET_SEQUENCE_NO,                                         // 잘못된 패킷 시퀀스 번호
            EXPIRED_AUTH_KEY_UPDATE_TIME,                                       // 인증키 유효 시간 만료
            SYSTEM_ERROR,
            /// <summary>
            /// MAX is not a real outcome: its int goes to the base constructor, and it is the
            /// second argument to ParseEnum in the ResultCode getter.
            /// </summary>
            MAX
        }

        /// <summary>
        /// There are no payload fields, so the constructor only passes MAX to the base.
        /// </summary>
        public PKTGuildFreeJoinModeResult() : base((int)eResultCode.MAX)
        {
        }

        public eResultCode ResultCode
        {
            // The int is parsed on every read, so a direct write to PacketResultCode shows up at
            // once.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildFreeJoinModeResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            // Deserialize builds a new packet and leaves the instance this is called on unchanged,
            // so callers must use the return value.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildFreeJoinModeResult>(data);
        }


        public override bool IsRestart()
        {
            // True only for the sequence, resend, validation-data and key-expiry codes.
            // EXPIRED_AUTH_KEY_UPDATE_TIME also makes IsExpiredAuthKeyUpdateTime true, while
            // IsForceClose stays false for it.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override bool IsForceClose()
        {
            // Makes the same single test as IsInvalidAuthKey, so the two results always match.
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

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // The generic game-DB distribution failure maps to value 1; the guild-DB variant at 2
            // has no generic setter.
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
