/*
 * Defines the event attendance request, which has no fields of its own, and its result, which
 * carries a list of attendance entries along with a result code. Both use JsonFx to turn public
 * properties into JSON and back, and Unmarshal returns a new instance instead of filling the
 * current one. On the result, the Is predicates classify the code. The SetResultCodeTo overrides
 * write this packet's own member for each shared outcome.
 */
using VELDANIA;

using System.Collections.Generic;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTEventAttendance : JSONWebPacketBase
    {
        public PKTEventAttendance()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTEventAttendance;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Deserializes into PKTEventAttendance and returns that new object; this instance keeps
        /// its values.
        /// </summary>
        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTEventAttendance>(data);
        }
    }

    public class PKTEventAttendanceResult : JSONResultPacketBase
    {
        /// <summary>
        /// Numbered from SUCCEED = 0, so MAX is 16. The event codes come after SYSTEM_ERROR here,
        /// so RECEIVED_TODAY is 14, while the daily reward result numbers it 10.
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
            SYSTEM_ERROR,

            INACTIVE_EVENT,
            MAILBOX_FULL,
            RECEIVED_TODAY,
            COMPLETE_ALL,

            MAX
        }

        /// <summary>
        /// Passes 16 to the base and starts with an empty list, so the list is not null on a
        /// freshly built result.
        /// </summary>
        public PKTEventAttendanceResult()
            : base((int)eResultCode.MAX)
        {
            AttendanceDateList = new List<AttendanceData>();
        }

        public eResultCode ResultCode
        {
            // The getter and setter both go through the int PacketResultCode, so setting either
            // one changes what the other reads.
            get { return EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public List<AttendanceData> AttendanceDateList { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTEventAttendanceResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTEventAttendanceResult>(data);
        }

        /// <summary>
        /// True for the sequence, resend, validation-data and expired-key codes; INVALID_AUTH_KEY
        /// is not among them and is handled by IsForceClose instead.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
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

        /// <summary>
        /// This is the same test as IsForceClose.
        /// </summary>
        public override bool IsInvalidAuthKey()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return false;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each override stores one fixed member and replaces whatever code was set before.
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
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
