/*
 * Response to the unequip-all-skills request: a result code and the character grade, carried as
 * JSON. The handler sets the code through ResultCode or the SetResultCodeTo methods, Marshal
 * writes the object out, and Unmarshal returns a fresh packet. Its split between restart and
 * forced close differs from the other result packets: an expired auth-key update time closes
 * rather than restarts.
 */
using JsonFx.Json;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTSkillAllUnequipResult : JSONResultPacketBase
    {
        /// <summary>
        /// Wire values follow this packet's own numbering; for example, SYSTEM_ERROR is 18 here but
        /// 11 in the receipt check result. The blank lines only group codes and carry no meaning.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,

            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            NOT_DEFINED_DB_RESULT_CODE = 4,
            UNKNOWN = 5,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 6,

            INVALID_RESEND_RESULT_PACKET_ID = 7,
            INVALID_PACKET_SEQUENCE_NO = 8,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 9,

            CANNOT_LOAD_GAME_DATA = 10,
            NOT_UNEQUIP_MATERIL_TYPE = 11,
            NOT_EQUIPED_SKILL = 12,

            INVALID_SKILL_FIND_KEY = 13,
            INVALID_SKILL_DECK_ID = 14,

            CANNOT_FIND_MATCHUP_CONFIG = 15,
            NOT_SETTING_TIME_GUILD_MATCHUP_DECK = 16,

            INVALID_CHARACTER_SN = 17,

            SYSTEM_ERROR = 18,
            
            /// <summary>
            /// MAX is last and has no trailing comma. It is passed to ParseEnum and the base
            /// constructor, so new codes belong above it.
            /// </summary>
            MAX = 19
        }

        public eResultCode ResultCode
        {
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public DataType.eCharacterGrade CharacterGrade { get; set; }

        public PKTSkillAllUnequipResult() : base((int)eResultCode.MAX)
        {
            // Grade starts at Max and stays so unless the handler writes the character's grade.
            CharacterGrade = DataType.eCharacterGrade.Max;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillAllUnequipResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            PKTSkillAllUnequipResult packet = JsonReader.Deserialize<PKTSkillAllUnequipResult>(data);

            return packet;
        }

        /// <summary>
        /// Only the two packet-sequence codes and the packet-validation store failure restart.
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is left out here and handled by IsForceClose.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both INVALID_AUTH_KEY and EXPIRED_AUTH_KEY_UPDATE_TIME force a close, so for code 9 this
        /// returns true while IsRestart returns false.
        /// </summary>
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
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

        /// <summary>
        /// Each setter writes one fixed code, so calling SetResultCodeToExpiredAuthKeyUpdateTime
        /// here leads to a forced close, not a restart.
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
