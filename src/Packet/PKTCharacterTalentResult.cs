/*
 * Carries the server's JSON reply to a character talent request: a result code, the user's cash,
 * both talent point totals and a talent index. The constructor zeroes all of these. As in the
 * other result packets, the typed ResultCode property reads and writes the integer
 * PacketResultCode kept by JSONResultPacketBase, and the Is... queries and SetResultCodeTo...
 * setters translate shared handling outcomes into this packet's own numbers. JsonFx does the
 * conversion to and from JSON text.
 */
using UnityEngine;
using JsonFx.Json;
using VELDANIA;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTCharacterTalentResult : JSONResultPacketBase
    {
        //-------------------------------------------------------------------------------------------------------
        public PKTCharacterTalentResult() :
            base((int)eResultCode.MAX)
        {
            // Everything starts at 0, so a packet built here reads 0 for cash, points and talent
            // index until a value is assigned or read from JSON.
            Cash = 0;
            CharacterTalentPoint = 0;
            CharacterTalentPointMatchUp = 0;
            CharacterTalentIndex = 0;
        }

        //-------------------------------------------------------------------------------------------------------
        public eResultCode ResultCode
        {
            // Parses the stored integer back into this packet's enum with MAX as the second
            // argument. Setting it stores the integer, so a value of 6 reads as NOT_ENOUGH_CASH.
            get => EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX);
            set => PacketResultCode = (int)value;
        }
        public int Cash { get; set; }                   // 유저의 캐시.
        public int CharacterTalentPoint { get; set; }   // 재능 포인트.
        public int CharacterTalentPointMatchUp { get; set; }    // 대전 재능 포인트.
        public int CharacterTalentIndex { get; set; }   // 성공 했을 경우만 유효하게 된다.

        //-------------------------------------------------------------------------------------------------------
        public enum eResultCode : int
        {
            // 기본적인 처리 결과 코드는 1번 부터 시작.
            SUCCEED = 0,
            /// <summary>
            /// The values are specific to this packet. NOT_ENOUGH_CASH is 6 here but 9 in
            /// PKTCharacterTalentResetResult, so the same integer must never be interpreted with
            /// another packet's enum.
            /// </summary>
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,

            NOT_ENOUGH_CASH = 6,
            NOT_ENOUGH_TALENT_POINT = 7,

            INVALID_CHARACTER_SN = 8,
            INVALID_TALENT_INDEX = 9,

            EQUAL_CHARACTER_TALENT_INDEX = 10,

            CANNOT_DECREASE_TALENT_POINT = 11,
            CANNOT_DECREASE_CASH = 12,

            NOT_DEFINED_DB_RESULT_CODE = 13,

            UNKNOWN = 14,

            /// <summary>
            /// This code sits after UNKNOWN, so the order of names carries no meaning. Only each
            /// explicit value matters, and MAX must stay one above the highest, 21.
            /// </summary>
            CANNOT_UPDATE_CHARACTER_TALENT_POINT = 15,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 16,
            INVALID_RESEND_RESULT_PACKET_ID = 17,
            INVALID_PACKET_SEQUENCE_NO = 18,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 19,

            SYSTEM_ERROR = 20,

            NOT_SETTING_TIME_GUILD_MATCHUP_TALENT = 21,

            MAX = 22         // 패킷 처리 결과 코드 범위 체크를 위하여, 항상 제일 아래에 위치 ( 맨 아래에 ',' 쉼표 붙이지 말것 )
        }

        //-------------------------------------------------------------------------------------------------------
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCharacterTalentResult;
        }
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a freshly deserialized packet rather than filling this one, so the caller
            // must keep the returned object.
            return JsonReader.Deserialize<PKTCharacterTalentResult>(data);
        }

        /// <summary>
        /// Four codes lead to a restart: the three packet-validation failures and an expired auth
        /// key update time. SUCCEED and every talent-specific failure return false.
        /// </summary>
        public override bool IsRestart()
        {
            // 무조건 초기 로그인 정보 요청으로 가도록 한다.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME
                )
            {
                return true;
            }
            return false;
        }
        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY returns true, which keeps the expired-key case on the restart
            // path rather than the close path.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            return false;
        }
        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }
            return true;
        }
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }
            return true;
        }

        //---------------------------------------------------------------------------------------------------
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Each setter assigns one fixed enum member. For example, SetResultCodeToUnknown
            // stores 14 in this packet, while the same method stores 15 in
            // PKTCharacterTalentResetResult.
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
