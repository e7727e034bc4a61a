/*
 * Carries the server's answer to a skill-equip request: a numeric result code plus a character
 * grade, sent as JSON through JsonFx. The typed ResultCode property is a view over the integer
 * PacketResultCode kept by JSONResultPacketBase, so every query and setter here reads or writes
 * that one integer. The Is* overrides sort codes into restart, forced-close and auth-key cases.
 * The SetResultCodeTo* overrides let shared code stamp a common failure without knowing this
 * packet's own numbering.
 */
namespace Packet
{
    using VELDANIA;
    using Packet.Base;
    using Packet.DataType;
    using JsonFx.Json;

    public class PKTSkillEquipResult : JSONResultPacketBase
    {
        /// <summary>
        /// The setter casts to int, so these explicit numbers are exactly what PacketResultCode
        /// carries. Renumbering or reordering a member changes what an already-encoded integer
        /// means. MAX is 28, one past SYSTEM_ERROR and the other real codes.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED                                     = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA            = 1,
            INVALID_AUTH_KEY                            = 2,
            DATABASE_ERROR                              = 3,
            CANNOT_LOAD_GAME_DATA                       = 4,
            SKILL_EQUIPMENT_FAILURE                     = 5,
            INVALID_CHARACTER_SN                        = 6,
            INVALID_FIND_SKILL_STORAGE_SLOT_ID          = 7,
            INVALID_SKILL_DECK_ID                       = 8,
            INVALID_SKILL_TYPE                          = 9,
            INVALID_SOURCE_SKILL_FIND_KEY               = 10,
            INVALID_FIND_SKILL_FIND_KEY                 = 11,
            NOT_EQUIP_MATERIAL_TYPE                     = 12,
            CANNOT_FIND_SKILL_DECK_SLOT                 = 13,
            NOT_ENABLED_SKILL_DECK_SLOT                 = 14,
            OHTER_CHARCTER_EQUIPPED_SKILL_DECK_SLOT     = 15,
            EQUIPPED_OHTER_SKILL_DECK_SLOT              = 16,
            EQUIPPED_SKILL_DECK_SLOT                    = 17,
            CANNOT_EQUIP_SKILL_SAME_SKILL_GROUP         = 18,
            NOT_DEFINED_DB_RESULT_CODE                  = 19,
            CANNOT_UPDATE_CHARACTER_GRADE               = 20,
            UNKNOWN                                     = 21,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA  = 22,
            INVALID_RESEND_RESULT_PACKET_ID             = 23,
            INVALID_PACKET_SEQUENCE_NO                  = 24,
            EXPIRED_AUTH_KEY_UPDATE_TIME                = 25,
            SYSTEM_ERROR                                = 26,
            NOT_SETTING_TIME_GUILD_MATCHUP_DECK         = 27,
            MAX                                         = 28,
        };

        public eResultCode ResultCode
        {
            // Reads PacketResultCode through EnumUtility.ParseEnum, passing MAX as the second
            // argument. Setting SUCCEED stores 0, and reading it back goes through the same
            // conversion.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// Passes MAX's integer value, 28, to the base constructor. CharacterGrade starts at
        /// eCharacterGrade.Max until a result assigns it.
        /// </summary>
        public PKTSkillEquipResult() : base((int)eResultCode.MAX) 
        { 
            CharacterGrade = eCharacterGrade.Max;
        }
        public eCharacterGrade CharacterGrade { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTSkillEquipResult; }
        public override string Marshal() { return JsonWriter.Serialize(this); }
        /// <summary>
        /// Returns a new PKTSkillEquipResult built from the JSON text and leaves this instance
        /// unchanged, so callers must use the returned packet.
        /// </summary>
        public override IPacket Unmarshal(string data) { return JsonReader.Deserialize<PKTSkillEquipResult>(data); }

        /// <summary>
        /// True for the sequence, resend, validation-data and expired-key codes (24, 23, 22, 25).
        /// Of these, only EXPIRED_AUTH_KEY_UPDATE_TIME also makes IsExpiredAuthKeyUpdateTime true.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true;
            return false;
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY forces a close, so this test matches IsInvalidAuthKey exactly. An
        /// expired key leads to a restart instead.
        /// </summary>
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY) return true;
            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY) return false;
            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return false;
            return true;
        }

        /// <summary>
        /// Each SetResultCodeTo* override writes one fixed member, so the integer left in
        /// PacketResultCode depends on this packet's enum. Here CANNOT_FIND_DB_DISTRIBUTION_DATA
        /// stores 1.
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

        /// <summary>
        /// UNKNOWN stores 21, which answers false to every Is* query above.
        /// </summary>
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

        /// <summary>
        /// SYSTEM_ERROR stores 26, which also makes none of the Is* queries true.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    } /* end of class PKTSkillEquipResult */

} /* end of namespace Packet */
