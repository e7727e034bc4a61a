/*
 * Result packet for the stage constraint load, holding a result code, TotalIndex, LastIndex and a
 * StageConstraintDataMap that the constructor creates empty. The base class stores the result code
 * as an integer, and the typed ResultCode property handles it; every Set* and Is* override uses
 * that property. Its enum has one member more than the stage and skill record results,
 * CANNOT_UPDATE_STAGE_CONSTRAINT_DATA, which moves SYSTEM_ERROR and MAX up by one.
 */
namespace Packet
{
    using JsonFx.Json;
    using Packet.Data;
    using VELDANIA;
    using Packet.Base;

    public class PKTStageConstraintDataLoadResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Values follow declaration order: INVALID_AUTH_KEY 2, INVALID_LAST_INDEX 7,
        /// EXPIRED_AUTH_KEY_UPDATE_TIME 12, CANNOT_UPDATE_STAGE_CONSTRAINT_DATA 13, SYSTEM_ERROR
        /// 14, MAX 15. The constraint code can only be set through ResultCode directly, since no
        /// Set* method writes it.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,
            NOT_DEFINED_DB_RESULT_CODE,
            INVALID_LAST_INDEX,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            CANNOT_UPDATE_STAGE_CONSTRAINT_DATA,
            SYSTEM_ERROR,
            MAX,
        }

        /// <summary>
        /// Passes 15, MAX's integer, to the base; the indices start at 0.
        /// </summary>
        public PKTStageConstraintDataLoadResult() : base((int)(eResultCode.MAX))
        {
            TotalIndex = 0;
            LastIndex = 0;
            StageConstraintDataMap = new StageConstraintDataMap();
        }

        public eResultCode ResultCode
        {
            // Reads PacketResultCode as the enum, with MAX as the default; a stored 13 reads as
            // CANNOT_UPDATE_STAGE_CONSTRAINT_DATA.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public int TotalIndex { get; set; }
        public int LastIndex { get; set; }
        public StageConstraintDataMap StageConstraintDataMap { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTStageConstraintDataLoadResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTStageConstraintDataLoadResult>(data);
        }


        public override bool IsRestart()
        {
            // Restart covers the sequence, resend, validation-store and expired auth key time
            // codes.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            return false;
        }

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY forces a close here.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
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
            // Stores 12, which IsRestart then reports as true.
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
            // Stores 14 here, because the extra constraint code sits before SYSTEM_ERROR.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
