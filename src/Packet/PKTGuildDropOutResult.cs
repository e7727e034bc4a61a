/*
 * Result packet for a guild drop-out request. The outcome is kept as an int in the inherited
 * PacketResultCode and is read and written through the typed ResultCode property; the packet also
 * carries the guild serial number and two timestamps. Every Is... query and SetResultCodeTo...
 * override works only through ResultCode, and the whole object goes to and from JSON with JsonFx.
 */
using VELDANIA;
using System;
using Packet.Base;
using UnityEngine;
using Packet;
using Packet.Data;

namespace Packet
{
    public class PKTGuildDropOutResult : JSONResultPacketBase
    {
        /// <summary>
        /// Values run on implicitly from SUCCEED = 0, so inserting a member renumbers every later
        /// one. Here EXPIRED_AUTH_KEY_UPDATE_TIME is 17 and MAX is 19, and any stored int would
        /// then name a different code.
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,                              // 게임 DB 분산 테이블 정보를 찾지 못했습니다.
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,                             // 길드 DB 분산 테이블 정보를 찾지 못했습니다.
            INVALID_AUTH_KEY,                                                   // 인증키가 맞지 않습니다.
            GAME_DATABASE_ERROR,                                                // 유저 DB 작업 실패 (redis or mysql)
            GUILD_DATABASE_ERROR,                                               // 길드 DB 작업 실패 (redis or mysql)
            CANNOT_LOAD_GAME_DATA,                                              // DB에서 길드 데이터를 로드하지 못했습니다.
            GUILD_MASTER_GRADE,                                                 // 길드탈퇴요청자가 길드장 계급임 (길드장은 길드 탈퇴가 불가능함)
            NOT_GUILD_MEMBER,                                                   // 길드 탈퇴 요청자가 길드원이 아님 (이미 탈퇴해있음)
            CANNOT_DELETE_GUILD_MEMEBER,                                        // 길드원 정보제거 실패
            CANNOT_UPDATE_ACCOUNT_GUILD_INFO,                                   // Account Guild 정보 Update 실패 (유저 DB 작업 실패)
            NOT_DEFINED_DB_RESULT_CODE,                                         // 정의되지않은 DB ResultCode
            CANNOT_FOUND_GUILD_INFO,                                            // 길드정보를 찾을 수 없음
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

        public PKTGuildDropOutResult() : base((int)eResultCode.MAX)
        {
            // A zero serial and the default DateTime are sent unless a handler sets them.
            // GuildDestroyDateTime is not assigned here but, being a struct, already holds the
            // same default.
            Guild_SN = 0;
            GuildDropOutDateTime = new DateTime();
        }

        public eResultCode ResultCode
        {
            // The int is parsed on every read, so a direct write to PacketResultCode shows up at
            // once.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public long Guild_SN { get; set; }
        public DateTime GuildDropOutDateTime { get; set; }
        public DateTime GuildDestroyDateTime { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildDropOutResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            // Deserialize builds a new packet and leaves the instance this is called on unchanged,
            // so callers must use the return value.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildDropOutResult>(data);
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
            // Maps the generic game-DB distribution failure to value 1; the guild-DB variant at 2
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
