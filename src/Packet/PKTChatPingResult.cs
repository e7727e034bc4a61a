/*
 * Answers a chat ping with a result code held in the base class's integer PacketResultCode and
 * read through this packet's own eResultCode enum. The base-level checks decide whether the client
 * restarts or is closed. The base-level setters let shared handling store auth, validation,
 * unknown and system failures by name.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTChatPingResult : JSONResultPacketBase
    {
        #region Inner Class

        /// <summary>
        /// The values and names match the chat member information change result one for one, 0
        /// through 12. They still differ from other packets' enums, so each integer is read only
        /// against this enum.
        /// </summary>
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
            MAX = 12,
        }

        #endregion Inner Class

        #region Method

        /// <summary>
        /// Passes MAX (12) to the base constructor.
        /// </summary>
        public PKTChatPingResult() : base((int)eResultCode.MAX)
        {
        }

        #endregion Method

        #region Property

        public eResultCode ResultCode
        {
            // Reading calls EnumUtility.ParseEnum with MAX as the fallback argument. Writing
            // stores the plain integer, so EXPIRED_AUTH_KEY_UPDATE_TIME becomes 10.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        #endregion Property

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTChatPingResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTChatPingResult>(data);
        }

        public override bool IsRestart()
        {
            // Sequence number, resend packet id and packet-validation Redis failures (9, 8 and 7)
            // return true. Any other code, including an expired auth-key update time, returns
            // false.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                        ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                        ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
                return true;
            return false;
        }

        public override bool IsForceClose()
        {
            // Both auth-key failures close the connection here: INVALID_AUTH_KEY (3) and
            // EXPIRED_AUTH_KEY_UPDATE_TIME (10).
            if (ResultCode == eResultCode.INVALID_AUTH_KEY || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;
            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            // A plain equality test against INVALID_AUTH_KEY, written as an early return of false.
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

        /// <summary>
        /// These overrides map the shared failure names onto this enum. For example, the DB
        /// distribution lookup failure stores 1 and the unknown case stores 6.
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
            // Stores 11.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }

        #endregion Override Method
    }
}
