/*
 * Response to a skill lock change, carrying only a result code as JSON. The handler sets the code
 * directly or through the SetResultCodeTo methods, and Marshal writes it out. Unmarshal returns a
 * fresh packet for the receiver, whose IsRestart, IsForceClose and auth-key checks decide what
 * follows.
 */
using Packet.Base;
using JsonFx.Json;

namespace Packet
{
    public class PKTSkillChangeLockResult : JSONResultPacketBase
    {
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS = 2,

            INVALID_AUTH_KEY = 3,
            DATABASE_ERROR = 4,
            NOT_DEFINED_DB_RESULT_CODE = 5,
            UNKNOWN = 6,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 7,
            INVALID_RESEND_RESULT_PACKET_ID = 8,
            INVALID_PACKET_SEQUENCE_NO = 9,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 10,
            SYSTEM_ERROR = 11,

            /// <summary>
            /// The two codes specific to this request come after SYSTEM_ERROR, at 12 and 13. The
            /// shared codes keep the same numbers as in the custom shop sync check result.
            /// </summary>
            INVALID_SKILL_SLOT_ID = 12,
            SAME_SKILL_LOCK_STATE = 13,

            /// <summary>
            /// MAX stays last because it is handed to ParseEnum and to the base constructor.
            /// </summary>
            MAX = 14,
        }

        public eResultCode ResultCode
        {
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        /// <summary>
        /// There is no data beyond the result code, so the constructor only passes MAX to the base.
        /// </summary>
        public PKTSkillChangeLockResult() : base((int)eResultCode.MAX)
        {

        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillChangeLockResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTSkillChangeLockResult>(data);
        }

        /// <summary>
        /// Restart covers codes 7, 8, 9 and 10. SAME_SKILL_LOCK_STATE and INVALID_SKILL_SLOT_ID
        /// return false both here and in IsForceClose.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only code 3, INVALID_AUTH_KEY, forces a close; the same code makes IsInvalidAuthKey
        /// true.
        /// </summary>
        public override bool IsForceClose()
        {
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

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        /// <summary>
        /// Each setter writes one fixed code; for example, SetResultCodeToExpiredAuthKeyUpdateTime
        /// stores 10, which both IsRestart and IsExpiredAuthKeyUpdateTime report.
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

        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
