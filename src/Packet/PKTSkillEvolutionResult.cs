/*
 * Reports the outcome of a skill evolution: a result code, the new skill's storage slot and data,
 * a gold amount, mission data and an ActiveConditionPopup Guid, all serialized to JSON with
 * JsonFx. ResultCode is a typed view over the base class's integer PacketResultCode. Reading it,
 * the Is* queries and the SetResultCodeTo* setters all work on that one stored integer. The
 * restart and forced-close rules match the other result packets, but the number behind each code
 * belongs to this packet alone.
 */
namespace Packet
{
    using VELDANIA;
    using System;
    using Packet.Base;
    using Packet.Data;
    using JsonFx.Json;

    public class PKTSkillEvolutionResult : JSONResultPacketBase
    {
        /// <summary>
        /// These values travel as the integer in PacketResultCode, so they must stay fixed. Shared
        /// codes sit at different numbers than in PKTSkillEquipResult: EXPIRED_AUTH_KEY_UPDATE_TIME
        /// is 30 here and 25 there. An integer therefore only has meaning together with its packet
        /// type.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED                                     =  0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA            =  1,
            INVALID_AUTH_KEY                            =  2,
            DATABASE_ERROR                              =  3,
            CANNOT_LOAD_GAME_DATA                       =  4,
            CANNOT_DELETE_SKILL                         =  5,
            CANNOT_INSERT_SKILL                         =  6,
            CANNOT_UPDATE_PROPERTY                      =  7,
            NOT_ENOUGH_GOLD                             =  8,
            EQUAL_SKILL_STORAGE_SLOT_ID                 = 9,
            INVALID_SOURCE_SKILL_FIND_KEY               = 10,
            INVALID_MATERIAL_SKILL_FIND_KEY             = 11,
            INVALID_EVOLUTION_SKILL_FIND_KEY            = 12,
            CANNOT_FIND_SKILL_EVOLUTION_PRICE_INFO      = 13,
            SOURCE_SKILL_MAX_GRADE                      = 14,
            NOT_SOURCE_SKILL_MAX_LEVEL                  = 15,
            NOT_SOURCE_SKILL_REINFORCEMENT_MAX_LEVEL    = 16,
            NOT_MATERIAL_SKILL_MAX_LEVEL                = 17,
            NOT_MATERIAL_SKILL_REINFORCEMENT_MAX_LEVEL  = 18,
            CANNOT_USE_EQUIPPED_SOURCE_SKILL            = 19,
            NOT_MATERIAL_SKILL_OF_MATERIAL_TYPE         = 20,
            NOT_EQUAL_WEAPON_GROUP_OF_SOURCE_SKILL      = 21,
            NOT_EQUAL_SOURCE_SKILL_GRADE                = 22,
            CANNOT_USE_EQUIPPED_MATERIAL_SKILL          = 23,
            NOT_DEFINED_DB_RESULT_CODE                  = 24,
            UNKNOWN                                     = 25,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA  = 26,
            INVALID_RESEND_RESULT_PACKET_ID             = 27,
            INVALID_PACKET_SEQUENCE_NO                  = 28,
            CANNOT_UPDATE_SKILL_RECORD                  = 29,
            EXPIRED_AUTH_KEY_UPDATE_TIME                = 30,
            SYSTEM_ERROR                                = 31,
            MATERIAL_SKILL_LOCKED                       = 32,
            MAX                                         = 33
        };

        public eResultCode ResultCode
        {
            // Converts the stored integer with EnumUtility.ParseEnum, passing MAX as the second
            // argument. Writing MATERIAL_SKILL_LOCKED stores 32.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// Gives the base constructor 33, MAX's value. It also creates empty SkillData and
        /// MissionDataList objects, so those properties are non-null right after construction.
        /// </summary>
        public PKTSkillEvolutionResult() : base((int)eResultCode.MAX) 
        { 
            NewSkillStorageSlotId   = 0; 
            NewSkillData            = new SkillData();
            MissionDataList         = new MissionDataList();
            Gold                    = 0;

            ActiveConditionPopup    = Guid.Empty;
        }
        public int      NewSkillStorageSlotId { get; set; }
        public SkillData NewSkillData { get; set; }
        public int                    Gold { get; set; }
        public MissionDataList        MissionDataList { get; set; }

        public Guid ActiveConditionPopup { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTSkillEvolutionResult; }
        public override string Marshal() { return JsonWriter.Serialize(this); }
        /// <summary>
        /// Returns a fresh deserialized instance; this packet's properties are not touched.
        /// </summary>
        public override IPacket Unmarshal(string data) { return JsonReader.Deserialize<PKTSkillEvolutionResult>(data); }

        /// <summary>
        /// True for INVALID_PACKET_SEQUENCE_NO (28), INVALID_RESEND_RESULT_PACKET_ID (27),
        /// CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA (26) and EXPIRED_AUTH_KEY_UPDATE_TIME (30).
        /// All other codes, including DATABASE_ERROR and NOT_ENOUGH_GOLD, return false.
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
        /// Only INVALID_AUTH_KEY (2) closes the connection, the same single code IsInvalidAuthKey
        /// tests.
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

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        /// <summary>
        /// Leaves 30 in PacketResultCode, after which both IsRestart and IsExpiredAuthKeyUpdateTime
        /// return true.
        /// </summary>
        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        /// <summary>
        /// Leaves 2, which makes IsForceClose and IsInvalidAuthKey true while IsRestart stays
        /// false.
        /// </summary>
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

        /// <summary>
        /// SYSTEM_ERROR is 31 in this enum and triggers neither a restart nor a forced close.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    } /* end of class PKTSkillEvolutionResult */

} /* end of namespace Packet */
