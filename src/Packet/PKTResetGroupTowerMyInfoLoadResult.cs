/*
 * Result packet for the reset-group tower info request, returning cleared-and-opened zone and
 * stage indices for two towers and a reset group value, all zero until set. The base class keeps
 * the result code as an integer, which the typed ResultCode property exposes. The Set* overrides
 * write the code and the Is* overrides classify it. Unlike the other result packets here, this one
 * treats an expired auth key update time as a force close, not a restart.
 */
namespace Packet
{
    using JsonFx.Json;
    using Packet.Data;
    using VELDANIA;
    using Packet.Base;

    public class PKTResetGroupTowerMyInfoLoadResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Implicit values run from SUCCEED 0 through SYSTEM_ERROR 11, with MAX at 12; the order
        /// fixes the integer sent, so inserting a member earlier shifts every later code.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,
            MAX,
        }

        /// <summary>
        /// Passes 12, MAX's integer, to the base and sets all five tower values to zero.
        /// </summary>
        public PKTResetGroupTowerMyInfoLoadResult() : base((int)(eResultCode.MAX))
        {
            ClearOpenOrdealTowerZoneIndex = 0;
            ClearOpenOrdealTowerStageIndex = 0;
            ClearOpenHonorTowerZoneIndex = 0;
            ClearOpenHonorTowerStageIndex = 0;
            OrdealTowerResetGroup = 0;
        }

        public eResultCode ResultCode
        {
            // Reads PacketResultCode back as the enum, with MAX as the default; a stored 10 reads
            // as EXPIRED_AUTH_KEY_UPDATE_TIME.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public int ClearOpenOrdealTowerZoneIndex { get; set; }
        public int ClearOpenOrdealTowerStageIndex { get; set; }
        public int ClearOpenHonorTowerZoneIndex { get; set; }
        public int ClearOpenHonorTowerStageIndex { get; set; }
        public int OrdealTowerResetGroup { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTResetGroupTowerMyInfoLoadResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTResetGroupTowerMyInfoLoadResult>(data);
        }

        public override bool IsRestart()
        {
            // Only the sequence, resend and validation-store codes restart here;
            // EXPIRED_AUTH_KEY_UPDATE_TIME is left out and handled by IsForceClose.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
            {
                return true;
            }
            return false;
        }

        public override bool IsForceClose()
        {
            // Both auth key failures force a close for this packet, so an expired update time
            // returns true both here and from IsExpiredAuthKeyUpdateTime.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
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

        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            // Stores 10, after which IsForceClose on this packet returns true.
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
            // Stores 11 in PacketResultCode.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
