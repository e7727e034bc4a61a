using VELDANIA;
using System;
using Packet.Base;
using UnityEngine;
using Packet;
using Packet.Data;

namespace Packet
{
    /// <summary>
    /// Reply to a guild-disband request. The numeric value of each result code is its wire value,
    /// so codes keep their order and new ones go just before MAX.
    /// </summary>
    public class PKTGuildDestroyResult : JSONResultPacketBase
    {
        /// <summary>
        /// Values count up from SUCCEED = 0 with no explicit numbers, so inserting or removing a
        /// member shifts every later code and breaks agreement with the other end.
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,                                   // 게임 DB 분산 테이블 정보를 찾지 못했습니다.
            CANNOT_FIND_GUILD_DISTRIBUTION_DATA_TO_REDIS,                       // 해체할 길드 번호가 redis에 존재하지 않습니다.
            INVALID_AUTH_KEY,                                                   // 인증키가 맞지 않습니다.
            GAME_DATABASE_ERROR,                                                // 유저 DB 작업 실패 (redis or mysql)
            GUILD_DATABASE_ERROR,                                               // 길드 DB 작업 실패 (redis or mysql)
            NAME_COMPARE_DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,                                              // DB에서 길드 데이터를 로드하지 못했습니다.
            GUILD_DISTIBUTION_DATA_REMOVE_FAILURE,                              // 길드 분산 데이터 redis에서 제거 실패
            CANNOT_FIND_GUILD_DATA_INFO,                                        // DB에서 길드 데이터를 찾지 못했습니다.
            NOT_GUILD_MASTER_GRADE,                                             // 길드장 계급이 아님
            CANNOT_DELETE_GUILD_NAME,                                           // 길드이름 삭제 실패
            CANNOT_DELETE_GUILD_SKILL_DATA,                                     // 길드 스킬 데이터 삭제 실패
            CANNOT_DELETE_GUILD_BUFF_DATA,                                      // 길드 버프 데이터 삭제 실패
            CANNOT_DELETE_GUILD_MEMBER_DATA,                                    // 길드 회원 데이터 삭제 실패
            CANNOT_DELETE_GUILD_DATA,                                           // 길드 데이터 삭제 실패
            CANNOT_DELETE_GUILD_LOCK_DATA,                                      // 길드 잠금 데이터 삭제 실패
            CANNOT_UPDATE_ACCOUNT_GUILD_INFO,                                   // Account Guild 정보 Update 실패 (유저 DB 작업 실패)
            NOT_DEFINED_DB_RESULT_CODE,                                         // 정의되지않은 DB ResultCode
            ALREADY_GUILD_DESTROYED,                                            // 이미 길드원들이 해체되었음.
            UNKNOWN,                                                            // 일반적인 에러

            /// <summary>
            /// The codes from here to EXPIRED_AUTH_KEY_UPDATE_TIME drive IsRestart, and
            /// INVALID_AUTH_KEY drives IsForceClose, so renaming or removing them changes session
            /// handling.
            /// </summary>
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,                         // REDIS에 서버간 통신을 위한 검증용 데이터를 갱신할 수 없음
            INVALID_RESEND_RESULT_PACKET_ID,                                    // 잘못된 ResultPacketId를 재전송
            INVALID_PACKET_SEQUENCE_NO,                                         // 잘못된 패킷 시퀀스 번호
            EXPIRED_AUTH_KEY_UPDATE_TIME,                                       // 인증키 유효 시간 만료
            SYSTEM_ERROR,
            /// <summary>
            /// MAX is passed to the base as the code count and doubles as the fallback when a
            /// received code is out of range.
            /// </summary>
            MAX
        }

        /// <summary>
        /// The base receives the code count, so MAX must stay the last member.
        /// </summary>
        public PKTGuildDestroyResult() : base((int)eResultCode.MAX)
        {
            // new DateTime() is DateTime.MinValue, which stands for a time that has not been
            // filled in.
            GuildDestroyDateTime = new DateTime();
        }

        public eResultCode ResultCode
        {
            // A received integer that is not a member of the enum reads as MAX instead of
            // throwing, so callers must treat MAX as an unknown reply.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public DateTime GuildDestroyDateTime { get; set; }
        /// <summary>
        /// GuildDropOutDateTime is not set in the constructor and keeps the default DateTime value
        /// unless the payload carries it.
        /// </summary>
        public DateTime GuildDropOutDateTime { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildDestroyResult;
        }
        public override string Marshal()
        {
            // Every public property is serialized, including the derived ResultCode alongside the
            // base's PacketResultCode.
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildDestroyResult>(data);
        }

        /// <summary>
        /// True for sequence, resend-id, validation-data and auth-key-expiry failures, where the
        /// session is restarted instead of the reply being shown as an error.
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
        /// Only a mismatched auth key closes the client, and an expired key restarts it.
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
        /// The base's shared failure setters map onto this enum's own member, whose name differs
        /// per packet.
        /// </summary>
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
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
