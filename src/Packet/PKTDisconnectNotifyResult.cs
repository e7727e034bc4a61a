/*
 * Carries the result of a disconnect notification as a JSON result packet with no payload beyond
 * its code. The code sits in the base class's integer PacketResultCode and is read through this
 * packet's own enum. The Is checks decide between restart and forced close, and the named setters
 * let shared code record common failures.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTDisconnectNotifyResult : JSONResultPacketBase
    {
        #region Inner Class

        /// <summary>
        /// This enum adds ACCOUNT_DATA_SAVE_FAILURE and CANNOT_LOAD_GAME_DATA, so INVALID_AUTH_KEY
        /// is 2 and SYSTEM_ERROR is 12. MAX (13) ends the range.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,
            NOT_DEFINED_DB_RESULT_CODE = 6,
            UNKNOWN = 7,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 8,
            INVALID_RESEND_RESULT_PACKET_ID = 9,
            INVALID_PACKET_SEQUENCE_NO = 10,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 11,
            SYSTEM_ERROR = 12,
            MAX = 13,
        }

        #endregion Inner Class

        #region Method

        /// <summary>
        /// Passes MAX (13) to the base constructor.
        /// </summary>
        public PKTDisconnectNotifyResult() : base((int)eResultCode.MAX)
        {
        }

        #endregion Method

        #region Property

        public eResultCode ResultCode
        {
            // The getter hands the stored integer and MAX to EnumUtility.ParseEnum. The setter
            // casts, so ACCOUNT_DATA_SAVE_FAILURE stores 5.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        #endregion Property

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTDisconnectNotifyResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTDisconnectNotifyResult>(data);
        }

        public override bool IsRestart()
        {
            // Restart covers codes 10, 9, 8 and 11: sequence number, resend packet id,
            // packet-validation Redis failure and expired auth-key update time.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                        ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                        ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                        ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;
            return false;
        }

        public override bool IsForceClose()
        {
            // Forced close only for INVALID_AUTH_KEY, stored as 2.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;
            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            // True exactly when the code equals INVALID_AUTH_KEY.
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
                return false;
            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return false;
            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Stores 1 for a failed DB distribution lookup; the unknown setter below stores 7.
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
            // Stores 12.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }

        #endregion Override Method
    }
}
