/*
 * Carries the server's answer to a request that loads all record data: a record reward point, a
 * list of record reward data and two integer lists for skill and item records, plus a result code
 * stored as an integer in the base class. ResultCode maps that integer to the nested enum, and the
 * restart, close and auth queries and the result setters all go through it. Marshal and Unmarshal
 * convert the packet to and from JSON with JsonFx.
 */
using System.Collections.Generic;

using Packet.Base;
using Packet.Data;
using Packet.DataType;

namespace Packet
{
    public class PKTRecordAllDataLoadResult : JSONResultPacketBase
    {
        /// <summary>
        /// Numbered by position from SUCCEED 0 to MAX 12; the members up to SYSTEM_ERROR carry the
        /// same numbers as in the ordeal tower results, which add their stage-specific failures
        /// after 11.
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
        public int RecordRewardPoint { get; set; }

        public List<RecordRewardData> RecordRewardDataList { get; set; }

        public List<int> SkillRecordDataList { get; set; }
        public List<int> ItemRecordDataList { get; set; }

        /// <summary>
        /// Passes MAX, 12, to the base, sets the reward point to 0 and gives each list an empty
        /// instance so none of them serializes as null.
        /// </summary>
        public PKTRecordAllDataLoadResult() : base( (int)eResultCode.MAX )
        {
            RecordRewardPoint = 0;

            RecordRewardDataList = new List<RecordRewardData>();
            SkillRecordDataList = new List<int>();
            ItemRecordDataList = new List<int>();
        }

        /// <summary>
        /// Converts between the base's integer and this enum, so SYSTEM_ERROR is stored as 11.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); } set { PacketResultCode = (int)value; } }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTRecordAllDataLoadResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTRecordAllDataLoadResult>( data );
        }

        public override bool IsRestart()
        {
            // Restart here includes EXPIRED_AUTH_KEY_UPDATE_TIME (10) as well as the
            // packet-validation codes 7, 8 and 9.
            if ( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
            {
                return true;
            }

            return false;
        }

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY, value 3, forces a close.
            if ( ResultCode == eResultCode.INVALID_AUTH_KEY )
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if ( ResultCode != eResultCode.INVALID_AUTH_KEY )
            {
                return false;
            }

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if ( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each setter replaces the single stored code, so the last one called decides what the
        /// queries above return.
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
