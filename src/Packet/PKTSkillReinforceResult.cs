/*
 * Reports the outcome of a skill reinforcement: a result code, a map from string keys to
 * ReinforceResultData, a gold amount and mission data, all serialized to JSON through JsonFx.
 * ResultCode exposes the base class's integer PacketResultCode as this packet's enum. Each Is*
 * query and SetResultCodeTo* setter goes through that property, so they all share one stored
 * integer. The restart set holds the same four codes, and forced close the same single code, as
 * the other skill result packets, at this packet's own numbers.
 */
namespace Packet
{
    using System.Collections.Generic;
    using VELDANIA;
    using Packet.Base;
    using Packet.Data;
    using JsonFx.Json;

    public class PKTSkillReinforceResult : JSONResultPacketBase
    {
        /// <summary>
        /// Each member's number is what goes into PacketResultCode, so reordering breaks decoding
        /// of integers already produced. MATERIAL_SKILL_NONE (23) and INVALID_MATERIAL_SKILL_COUNT
        /// (29) sit among the protocol codes rather than with the other skill failures.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED                                     = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA            = 1,
            INVALID_AUTH_KEY                            = 2,
            DATABASE_ERROR                              = 3,
            CANNOT_LOAD_GAME_DATA                       = 4,
            ACCOUNT_DATA_SAVE_FAILURE                   = 5,
            CANNOT_UPDATE_SKILL                         = 6,
            CANNOT_DELETE_SKILL                         = 7,
            CANNOT_UPDATE_GOLD                          = 8,
            INVALID_SOURCE_SLOT_ID                      = 9,
            INAVLID_MATERIAL_SLOT_ID                    = 10,
            INVALID_SOURCE_SKILL_KEY                    = 11,
            INVALID_MATERIAL_SKILL_KEY                  = 12,
            INVALID_REINFORCE_RATE_INFO                 = 13,
            INVALID_REINFORCE_ADD_RATE_INFO             = 14,
            REINFORCEMENT_MAX_LEVEL                     = 15,
            INVALID_REINFORCEMENT_LEVEL                 = 16,
            CANNOT_FIND_PRICE_INFO                      = 17,
            NOT_ENOUGH_GOLD                             = 18,
            CANNOT_USE_EQUIPPED_SKILL_TO_MATERIAL       = 19,
            CANNOT_REINFORCEMENT_SKILL                  = 20,
            SAME_SOURCE_AND_TARGET_STORAGE_SLOT_ID      = 21,
            NOT_DEFINED_DB_RESULT_CODE                  = 22,
            MATERIAL_SKILL_NONE                         = 23,
            UNKNOWN                                     = 24,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA  = 25,
            INVALID_RESEND_RESULT_PACKET_ID             = 26,
            INVALID_PACKET_SEQUENCE_NO                  = 27,
            EXPIRED_AUTH_KEY_UPDATE_TIME                = 28,
            INVALID_MATERIAL_SKILL_COUNT                = 29,
            SYSTEM_ERROR                                = 30,
            MATERIAL_SKILL_LOCKED                       = 31,
            MAX                                         = 32
        };

        public eResultCode ResultCode
        {
            // Converts PacketResultCode through EnumUtility.ParseEnum with MAX as the second
            // argument; setting MATERIAL_SKILL_LOCKED stores 31.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// Passes MAX (32) to the base and starts with an empty material result map, zero gold and
        /// an empty MissionDataList.
        /// </summary>
        public PKTSkillReinforceResult() : base((int)eResultCode.MAX) 
        { 
            MaterialSkillReinforceResultMap = new Dictionary<string, ReinforceResultData>();
            Gold                            = 0;
            MissionDataList                 = new MissionDataList();
        }
        /// <summary>
        /// Keyed by string and empty after construction.
        /// </summary>
        public Dictionary<string, ReinforceResultData>      MaterialSkillReinforceResultMap { get; set; }
        public int                                          Gold { get; set; }
        public MissionDataList                              MissionDataList { get; set; }

        public override ePacketId GetPacketId() { return ePacketId.PKTSkillReinforceResult; }
        public override string Marshal() { return JsonWriter.Serialize(this); }
        /// <summary>
        /// Returns a new deserialized instance; this one keeps its current values.
        /// </summary>
        public override IPacket Unmarshal(string data) { return JsonReader.Deserialize<PKTSkillReinforceResult>(data); }

        /// <summary>
        /// True for INVALID_PACKET_SEQUENCE_NO (27), INVALID_RESEND_RESULT_PACKET_ID (26),
        /// CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA (25) and EXPIRED_AUTH_KEY_UPDATE_TIME (28).
        /// NOT_ENOUGH_GOLD (18) and the other skill failures return false.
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
        /// Only INVALID_AUTH_KEY (2) forces a close, matching IsInvalidAuthKey.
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
        /// Stores 28, after which IsRestart and IsExpiredAuthKeyUpdateTime return true.
        /// </summary>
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

        /// <summary>
        /// SYSTEM_ERROR is 30 here, between INVALID_MATERIAL_SKILL_COUNT and MATERIAL_SKILL_LOCKED,
        /// and trips no Is* query.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    } /* end of class PKTSkillReinforceResult */

} /* end of namespace Packet */
