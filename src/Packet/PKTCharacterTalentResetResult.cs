/*
 * Carries the server's JSON reply to a character talent reset: a result code plus money data, the
 * two talent point totals and a reset count. The constructor zeroes these fields. The typed
 * ResultCode property reads and writes the integer PacketResultCode held by JSONResultPacketBase,
 * so every Is... query and SetResultCodeTo... method below works on that one stored integer.
 * Marshal and Unmarshal convert the packet to and from JSON with JsonFx.
 */
using UnityEngine;
using JsonFx.Json;
using VELDANIA;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTCharacterTalentResetResult : JSONResultPacketBase
    {
        //-------------------------------------------------------------------------------------------------------
        public PKTCharacterTalentResetResult() :
            base((int)eResultCode.MAX)
        {
            // The base constructor receives MAX, which is 22 here, one past the highest real code,
            // 21. The body zeroes the counters and creates a fresh MoneyData, so a packet built
            // with this constructor never starts with a null MoneyData.
            MoneyData = new MoneyData();
            CharacterTalentPoint = 0;
            CharacterTalentPointMatchUp = 0;
            TalentResetCount = 0;
        }

        //-------------------------------------------------------------------------------------------------------
        public eResultCode ResultCode
        {
            // The getter converts the stored integer with EnumUtility.ParseEnum, passing MAX as
            // the second argument. The setter stores the enum's integer value, so writing either
            // property changes the same code.
            get => EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX);
            set => PacketResultCode = (int)value;
        }
        public MoneyData MoneyData { get; set; }                // 재화 데이터
        public int CharacterTalentPoint { get; set; }           // 캐릭터의 재능 포인트
        public int CharacterTalentPointMatchUp { get; set; }    // 캐릭터의 대전 재능 포인트
        public int TalentResetCount { get; set; }

        //-------------------------------------------------------------------------------------------------------
        public enum eResultCode : int
        {
            // 기본적인 처리 결과 코드는 1번 부터 시작.
            SUCCEED = 0,
            /// <summary>
            /// These numbers are what PacketResultCode holds, and the same name has different
            /// numbers in other result packets. For example, INVALID_TALENT_INDEX is 11 here but 9
            /// in PKTCharacterTalentResult. Compare codes only within this enum, and keep existing
            /// values unchanged so both ends read a number the same way.
            /// </summary>
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,

            CANNOT_DELETE_CHARACTER_TALENT = 6,
            CANNOT_UPDATE_CHARACTER_TALENT_POINT = 7,

            NOT_ENOUGH_GOLD = 8,
            NOT_ENOUGH_CASH = 9,

            ALREADY_CHARACTER_TALENT_RESET = 10,
            INVALID_TALENT_INDEX = 11,

            CANNOT_DECREASE_MONEY = 12,
            INVALID_CHARACTER_TALENT_RESET_INFO = 13,

            NOT_DEFINED_DB_RESULT_CODE = 14,

            UNKNOWN = 15,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 16,
            INVALID_RESEND_RESULT_PACKET_ID = 17,
            INVALID_PACKET_SEQUENCE_NO = 18,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 19,

            SYSTEM_ERROR = 20,

            /// <summary>
            /// None of the SetResultCodeTo... methods in this class assigns this code. It only
            /// appears when set through ResultCode or read from JSON.
            /// </summary>
            NOT_SETTING_TIME_GUILD_MATCHUP_TALENT = 21,

            MAX = 22         // 패킷 처리 결과 코드 범위 체크를 위하여, 항상 제일 아래에 위치 ( 맨 아래에 ',' 쉼표 붙이지 말것 )
        }

        //-------------------------------------------------------------------------------------------------------
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCharacterTalentResetResult;
        }
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Builds and returns a new instance from the JSON text and leaves this object
            // untouched, so callers must use the returned packet.
            return JsonReader.Deserialize<PKTCharacterTalentResetResult>(data);
        }

        /// <summary>
        /// Returns true for exactly four codes: the three packet-validation failures and
        /// EXPIRED_AUTH_KEY_UPDATE_TIME. Every other value, including SUCCEED and MAX, gives false.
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
            // Only INVALID_AUTH_KEY forces a close here. EXPIRED_AUTH_KEY_UPDATE_TIME is handled
            // by IsRestart instead, so no code makes both methods return true.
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
            // Each setter writes one fixed code through ResultCode, so shared code can mark an
            // outcome without knowing this packet's numbering. For example, SetSystemError stores
            // 20 and SetResultCodeToUnknown stores 15.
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
