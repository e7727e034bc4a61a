/*
 * Result packet for a guild match-up weekend stop request. It carries only an outcome code, stored
 * as an int in the base class's PacketResultCode and read or written through the typed ResultCode
 * property. The Is… predicates let shared packet-handling code ask what the code means without
 * knowing this packet's numbering. The SetResultCodeTo… methods let that same code record a common
 * failure in this enum. Marshal and Unmarshal turn the packet into JSON text and back with JsonFx.
 */
using Packet.Base;
using JsonFx.Json;


namespace Packet
{
    public class PKTGuildMatchUpWeekendStopResult : JSONResultPacketBase
    {        
        /// <summary>
        /// The base receives (int)MAX, which is 13 here because SYSTEM_ERROR is 12; this
        /// constructor sets no result code of its own.
        /// </summary>
        public PKTGuildMatchUpWeekendStopResult() : base( (int)eResultCode.MAX ) 
        {
        }

        /// <summary>
        /// These numbers belong to this packet only: INVALID_AUTH_KEY is 2 here but 3 in the guild
        /// race results, so a raw int must be read through the enum of the packet it came from.
        /// </summary>
        public enum eResultCode : int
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
            
            /// <summary>
            /// MAX follows SYSTEM_ERROR and so equals 13; it is a bound passed to the base and to
            /// ParseEnum, not an outcome, so new codes go above it.
            /// </summary>
            MAX,
        }

        public eResultCode ResultCode
        {
            // The getter converts the stored int through EnumUtility.ParseEnum with MAX as the
            // second argument; the setter stores the plain int cast, so writing a defined member
            // and reading it back gives the same member.
            get { return ( eResultCode )VELDANIA.EnumUtility.ParseEnum( PacketResultCode, eResultCode.MAX ); }
            set { PacketResultCode = ( int )value; }
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpWeekendStopResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize( this );   
        }

        public override Packet.Base.IPacket Unmarshal( string data )
        {
            // Deserializes into a new instance and returns it; this object is left unchanged, so
            // callers must use the returned packet.
            return JsonReader.Deserialize<PKTGuildMatchUpWeekendStopResult>( data );
        }

        // 패킷 Resend Logic 이 reset 되어야 하는가?
        public override bool IsRestart()
        {
            // Four codes ask for a restart: the three sequence and validation failures, plus an
            // expired auth key update time.
            if( this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
                return true;

            return false;
        }

        // 강제로 접속을 종료하는가? 
        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY closes the connection; EXPIRED_AUTH_KEY_UPDATE_TIME is handled
            // through IsRestart instead.
            if( this.ResultCode == eResultCode.INVALID_AUTH_KEY )
                return true;

            return false;
        }

        // 인증 키 오류인가?
        public override bool IsInvalidAuthKey()
        {
            if( this.ResultCode != eResultCode.INVALID_AUTH_KEY )
                return false;

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if( this.ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
                return false;

            return true;
        }

        /// <summary>
        /// Each SetResultCodeTo… override just stores the matching member of this enum, so shared
        /// code can record a common failure without knowing that it is 1 here and another number
        /// elsewhere.
        /// </summary>
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            this.ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            this.ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        public override void SetResultCodeToInvalidAuthKey()
        {
            this.ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        public override void SetResultCodeToUnknown()
        {
            this.ResultCode = eResultCode.UNKNOWN;
        }

        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            this.ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }

        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            this.ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            this.ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        public override void SetSystemError()
        {
            this.ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
