/*
 * Result packet for a guild lookup by name. The outcome is kept as an int in the inherited
 * PacketResultCode and handled through the typed ResultCode property; the packet also carries the
 * guild's list data and skill slot data. Each Is... query and SetResultCodeTo... override works
 * only through ResultCode, and the packet goes to and from JSON with JsonFx.
 */
using VELDANIA;
using Packet.Base;
using UnityEngine;
using Packet;
using Packet.Data;

namespace Packet
{
    public class PKTGuildFindNameInfoResult : JSONResultPacketBase
    {
        /// <summary>
        /// Numbers follow implicitly from SUCCEED = 0, so adding a member in the middle renumbers
        /// all later ones. Here GUILD_NAME_MAX_LENGTH_OVER is 12, EXPIRED_AUTH_KEY_UPDATE_TIME is
        /// 18 and MAX is 20.
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED = 0,
            CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,                              // 게임 DB 분산 테이블 정보를 찾지 못했습니다.
            CANNOT_FIND_MASTER_GAME_DB_DISTRIBUTION_DATA,                       // 게임 DB 분산 테이블 정보를 찾지 못했습니다.
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,                             // 길드 DB 분산 테이블 정보를 찾지 못했습니다.
            INVALID_AUTH_KEY,                                                   // 인증키가 맞지 않습니다.
            GUILD_DATABASE_ERROR,                                               // 길드 DB 작업 실패 (redis or mysql)
            MASTER_GAME_DATABASE_ERROR,                                         // 유저 DB 작업 실패 (redis or mysql)
            CANNOT_LOAD_GAME_DATA,                                              // DB에서 길드 데이터를 로드하지 못했습니다.
            ACCOUNT_DATA_SAVE_FAILURE,                                          // 신청 정보 저장 실패
            CANNOT_FIND_MASTER_ACCOUNT_INFO,
            NOT_DEFINED_DB_RESULT_CODE,                                         // 정의되지않은 DB ResultCode
            CANNOT_FIND_GUILD_DATA_INFO,                                        // 길드정보를 찾을 수 없음
            GUILD_NAME_MAX_LENGTH_OVER,                                         // 요청 길드명이 최대글자수를 넘긴 길이입니다.
            GUILD_DATA_LOAD_FAILURE,                                            // 길드정보 얻기 실패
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

        public PKTGuildFindNameInfoResult() : base((int)eResultCode.MAX)
        {
            // Both payloads start as new objects, so a serialized result holds non-null objects
            // even when no guild data was filled in.
            GuildListData = new GuildListData();
            GuildSkillSlotData = new GuildSkillSlotData();
        }

        public eResultCode ResultCode
        {
            // The int is parsed on every read, so a direct write to PacketResultCode shows up at
            // once.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public GuildListData GuildListData { get; set; }
        public GuildSkillSlotData GuildSkillSlotData { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildFindNameInfoResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            // Deserialize builds a new packet and leaves the instance this is called on unchanged,
            // so callers must use the return value.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildFindNameInfoResult>(data);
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
            // The generic game-DB failure maps to CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA (1), not
            // to the master game-DB code at 2.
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
