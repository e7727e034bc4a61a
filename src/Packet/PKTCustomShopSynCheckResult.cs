/*
 * Defines the response to the custom shop sync check: a result code plus the last sync time,
 * carried as JSON. A handler sets the outcome through ResultCode or one of the SetResultCodeTo
 * methods, then calls Marshal to get JSON text. The receiving side calls Unmarshal to get a fresh
 * packet back. The Is methods then sort the code into restart, forced-close or auth-key cases for
 * whoever processes the reply.
 */
using JsonFx.Json;
using Packet.Base;

namespace Packet
{
    public class PKTCustomShopSynCheckResult : JSONResultPacketBase
    {
        /// <summary>
        /// Codes travel as plain ints, so the numbers here are the wire contract. The same name can
        /// carry a different number in another result packet: INVALID_AUTH_KEY is 3 here but 2 in
        /// the goods buy result.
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
            /// <summary>
            /// MAX closes the list and is handed to both ParseEnum and the base constructor, so a
            /// new code goes before it and MAX moves up by one.
            /// </summary>
            MAX = 12,
        }

        public eResultCode ResultCode
        {
            // Reads the stored int back through ParseEnum, with MAX as the second argument; the
            // setter stores the cast int, so SUCCEED round-trips as 0.
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public System.DateTime LastSyncDateTime { get; set; }

        public PKTCustomShopSynCheckResult() : base((int)eResultCode.MAX)
        {
            // MinValue stands until the handler assigns a real sync time.
            LastSyncDateTime = System.DateTime.MinValue;
        }
        
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCustomShopSynCheckResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            PKTCustomShopSynCheckResult packet = JsonReader.Deserialize<PKTCustomShopSynCheckResult>(data);

            return packet;
        }

        /// <summary>
        /// Four codes mark the reply as a restart case: the two packet-sequence checks, the
        /// packet-validation store failure and the expired auth-key update time.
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
