/*
 * Returns the outcome of a skill re-synthesis: a result code, the new skill's slot and data, a
 * cash amount, mission data and an ActiveConditionPopup Guid, serialized with JsonFx. As in the
 * other result packets, ResultCode reads and writes the integer PacketResultCode kept by
 * JSONResultPacketBase. The Is* and SetResultCodeTo* overrides classify or stamp that integer. Its
 * enum numbers the protocol codes before the skill-specific ones, unlike its siblings.
 */
namespace Packet
{
    using VELDANIA;
    using System;
    using Packet.Base;
    using Packet.Data;
    using JsonFx.Json;

    public class PKTSkillReSynthesisResult : JSONResultPacketBase
    {
        /// <summary>
        /// Numbers here belong to this packet alone. INVALID_AUTH_KEY is 3 rather than the 2 used
        /// in PKTSkillEvolutionResult, and codes 11 to 18 follow SYSTEM_ERROR. Code that compares
        /// raw integers must know which packet it holds.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED                                     = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA            = 1,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS         = 2,
            INVALID_AUTH_KEY                            = 3,
            DATABASE_ERROR                              = 4,
            UNKNOWN                                     = 5,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA  = 6,
            INVALID_RESEND_RESULT_PACKET_ID             = 7,
            INVALID_PACKET_SEQUENCE_NO                  = 8,
            EXPIRED_AUTH_KEY_UPDATE_TIME                = 9,
            SYSTEM_ERROR                                = 10,
            INVALID_SOURCE_SKILL_SLOT_ID                = 11,
            INVALID_SOURCE_SKILL_INFO_FIND_KEY          = 12,
            CANNOT_USE_EQUIPPED_SOURCE_SKILL            = 13,
            INVALID_SKILL_SYNTHESIS_PRICE               = 14,
            NOT_ENOUGH_CASH                             = 15,
            INVALID_RESYNTHESIS_SKILL_RESULT_LIST       = 16,
            INVALID_RESYNTHESIS_SKILL_SELECT            = 17,
            INVALID_RESYNTHESIS_SKILL_INFO_FIND_KEY     = 18,
            MAX                                         = 19
        };

        public eResultCode ResultCode
        {
            // Reads the integer through EnumUtility.ParseEnum, passing MAX (19) as the second
            // argument.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// Starts with MAX's value 19 in the base, empty SkillData and MissionDataList objects, and
        /// zero cash and slot id.
        /// </summary>
        public PKTSkillReSynthesisResult() : base((int)eResultCode.MAX) 
        { 
            NewSkillStorageSlotId = 0; 
            NewSkillData          = new SkillData();
            MissionDataList       = new MissionDataList();
            Cash                  = 0;

            ActiveConditionPopup  = Guid.Empty;
        }

        public int       NewSkillStorageSlotId { get; set; }
        public SkillData NewSkillData { get; set; }
        public int                     Cash { get; set; }
        public MissionDataList         MissionDataList { get; set; }

        public Guid ActiveConditionPopup { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTSkillReSynthesisResult; }
        public override string Marshal() { return JsonWriter.Serialize(this); }
        public override IPacket Unmarshal(string data) { return JsonReader.Deserialize<PKTSkillReSynthesisResult>(data); }

        /// <summary>
        /// True for codes 8, 7, 6 and 9 (sequence, resend, validation data, expired key).
        /// NOT_ENOUGH_CASH (15) and the other skill failures return false.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO    ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID   ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME
                ) return true;
            return false;
        }

        /// <summary>
        /// Only code 3, INVALID_AUTH_KEY, forces a close.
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
        /// Stores 9, after which IsRestart and IsExpiredAuthKeyUpdateTime both report true.
        /// </summary>
        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        public override void SetResultCodeToInvalidAuthKey()
        {
            ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        /// <summary>
        /// UNKNOWN is 5 in this enum and trips none of the Is* queries.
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

        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    } /* end of class PKTSkillReSynthesisResult */

} /* end of namespace Packet */
