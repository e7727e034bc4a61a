/*
 * Carries the server's answer to a raid start request, which holds nothing but the result code
 * stored as an integer in the base class. ResultCode converts that integer to and from the nested
 * enum, and the classification queries and result setters all work through it. Marshal and
 * Unmarshal convert the packet to and from JSON with JsonFx.
 */
using Packet.Base;
using Packet.Define;
using Packet.Data;
using Packet.DataType;

namespace Packet
{
    public class PKTRaidStartResult : JSONResultPacketBase
    {
        /// <summary>
        /// Implicit values run from SUCCEED 0 to MAX 13; this list matches the raid stop result's
        /// enum member for member, so the same number means the same code in both.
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
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,
            MAX,
        }

        /// <summary>
        /// Passes MAX, 13 here, to the base; there are no other properties to set up.
        /// </summary>
        public PKTRaidStartResult() : base( (int)eResultCode.MAX )
        {
        }

        /// <summary>
        /// SYSTEM_ERROR is written to the base as 12, and the getter turns the stored integer back
        /// into this enum through VELDANIA.EnumUtility.ParseEnum with MAX as the second argument.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); } set { PacketResultCode = (int)value; } }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTRaidStartResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTRaidStartResult>( data );
        }

        public override bool IsRestart()
        {
            // An expired auth key update time counts as a restart here, alongside the three
            // packet-validation codes 8, 9 and 10.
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
            // Only INVALID_AUTH_KEY, value 2, forces a close.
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
