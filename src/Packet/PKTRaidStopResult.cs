/*
 * Carries the server's answer to a raid stop request, holding only a result code kept as an
 * integer in the base class. ResultCode converts that integer to and from the nested enum, and the
 * restart, close and auth queries and the result setters all go through it. Marshal and Unmarshal
 * convert the packet to and from JSON with JsonFx.
 */
using Packet.Base;
using Packet.Define;
using Packet.Data;

namespace Packet
{
    public class PKTRaidStopResult : JSONResultPacketBase
    {
        /// <summary>
        /// Implicit values run from SUCCEED 0 to MAX 13 in the same order as the raid start result,
        /// so inserting a member here shifts every later code's number.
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
        /// Passes MAX, 13, to the base; the packet has no other properties to set up.
        /// </summary>
        public PKTRaidStopResult() : base( (int)eResultCode.MAX )
        {
        }

        /// <summary>
        /// Setting EXPIRED_AUTH_KEY_UPDATE_TIME stores 11 in the base, and the getter turns that
        /// integer back into this enum through VELDANIA.EnumUtility.ParseEnum with MAX as the
        /// second argument.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); } set { PacketResultCode = (int)value; } }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTRaidStopResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTRaidStopResult>( data );
        }

        public override bool IsRestart()
        {
            // Treats an expired auth key update time as a restart, together with the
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
            // Only INVALID_AUTH_KEY, value 2, forces a close, so an expired auth key update time
            // reports true from IsRestart and IsExpiredAuthKeyUpdateTime but false here.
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
