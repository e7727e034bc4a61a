/*
 * Result packet for the record-reward request, carrying a result code, the remaining record
 * points, the reward data and a mail list. The base class holds the code as an integer in
 * PacketResultCode, and the typed ResultCode property reads and writes it. Every Set* method and
 * Is* check goes through that conversion. These overrides let shared code set and query this
 * packet's codes without knowing its enum.
 */
namespace Packet
{
    using JsonFx.Json;
    using Packet.Data;
    using VELDANIA;
    using Packet.Base;

    public class PKTRecordRewardReceiveResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Members take implicit values in order (SUCCEED 0, INVALID_AUTH_KEY 3,
        /// EXPIRED_AUTH_KEY_UPDATE_TIME 10, MAX 15), so inserting or reordering one shifts the
        /// integer sent for every later code. The same name can have a different integer in another
        /// packet's enum.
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
            MAILBOX_FULL,
            ENOUGH_RECORD_POINT,
            ALREADY_RECEIVED,
            MAX,
        }

        /// <summary>
        /// Passes MAX's integer, 15, to the base; the reward data and mail list start as new empty
        /// instances rather than null.
        /// </summary>
        public PKTRecordRewardReceiveResult() : base((int)(eResultCode.MAX))
        {
            RecordRewardPoint = 0;
            RecordRewardData = new RecordRewardData();
            MailDataList = new MailDataList();
        }

        public eResultCode ResultCode
        {
            // Converts the stored integer back to the enum, with MAX given as the default; for
            // example, a stored 12 reads as MAILBOX_FULL.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public int RecordRewardPoint { get; set; }
        public RecordRewardData RecordRewardData { get; set; }
        public MailDataList MailDataList { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTRecordRewardReceiveResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTRecordRewardReceiveResult>(data);
        }


        public override bool IsRestart()
        {
            // The sequence, resend, validation-store and expired auth key time codes all count as
            // restart cases here; INVALID_AUTH_KEY goes to IsForceClose instead.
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
            // Only INVALID_AUTH_KEY forces a close for this packet, so this returns the same
            // answer as IsInvalidAuthKey.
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
            // Stores 11 in PacketResultCode through the ResultCode setter.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
