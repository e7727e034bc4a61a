/*
 * Defines the real-time event sync check request, which sends the last sync time, and its result,
 * which returns a sync time and a list of event data with a result code. Both start their times at
 * DateTime.MinValue. Both round-trip through JsonFx, and Unmarshal produces a new object. The
 * result adds SYNCHRONIZATION_IS_REQUIRED, a code that none of its Is predicates match.
 */
using VELDANIA;

using System;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTRealTimeEventSyncCheck : JSONWebPacketBase
    {
        public PKTRealTimeEventSyncCheck()
        {
            // MinValue is the earliest DateTime, so any real sync time compares later than this
            // starting value.
            LastSyncDateTime = DateTime.MinValue;
        }

        public System.DateTime LastSyncDateTime { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTRealTimeEventSyncCheck;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTRealTimeEventSyncCheck>(data);
        }
    }

    public class PKTRealTimeEventSyncCheckResult : JSONResultPacketBase
    {
        /// <summary>
        /// Numbered from SUCCEED = 0, so MAX is 13. SYNCHRONIZATION_IS_REQUIRED is 11, which moves
        /// SYSTEM_ERROR to 12, unlike 11 in the event attendance result.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,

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
            SYNCHRONIZATION_IS_REQUIRED,
            SYSTEM_ERROR,

            MAX
        }

        /// <summary>
        /// Passes 13 to the base; the list is created here so that it is not null on a new result.
        /// </summary>
        public PKTRealTimeEventSyncCheckResult()
            : base((int)eResultCode.MAX)
        {
            LastSyncDateTime = DateTime.MinValue;
            RealTimeEventSystemDataList = new RealTimeEventSystemDataList();
        }

        public eResultCode ResultCode
        {
            get { return EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public DateTime LastSyncDateTime { get; set; }
        public RealTimeEventSystemDataList RealTimeEventSystemDataList { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTRealTimeEventSyncCheckResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Returns the deserialized copy; the receiver keeps its own fields.
        /// </summary>
        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTRealTimeEventSyncCheckResult>(data);
        }

        /// <summary>
        /// Returns true only for the four listed codes; SUCCEED and SYNCHRONIZATION_IS_REQUIRED
        /// give false here and in each predicate below.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// INVALID_AUTH_KEY is the only code that forces a close.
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
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is matched both here and in IsRestart.
        /// </summary>
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each override stores one fixed member through ResultCode and replaces any code set
        /// before; none of them sets SYNCHRONIZATION_IS_REQUIRED.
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

        /// <summary>
        /// SYSTEM_ERROR is stored as 12 in PacketResultCode.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
