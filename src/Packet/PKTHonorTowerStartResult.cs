/*
 * Result of an honor tower start request, carrying an outcome code and a new-mail flag. The code
 * is an int in the base's PacketResultCode, reached through the typed ResultCode property. The Is…
 * predicates classify it for shared handling code, and the SetResultCodeTo… methods map common
 * failures onto this enum. An expired auth key update time forces a close here instead of a
 * restart. JsonFx turns the packet into JSON and back.
 */
using Packet.Base;
using JsonFx.Json;


namespace Packet
{    
    public class PKTHonorTowerStartResult : JSONResultPacketBase
    {
        /// <summary>
        /// The base gets MAX (12); unlike the guild race results, this constructor does not also
        /// store MAX as the result code.
        /// </summary>
        public PKTHonorTowerStartResult() : base( (int)eResultCode.MAX ) 
        {
			NewMailReceived		= ( bool )false;
        }

        /// <summary>
        /// INVALID_AUTH_KEY is 3 and UNKNOWN is 6 here, so codes must be read through this enum and
        /// not another packet's.
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED												= 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA					= 1,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS					= 2,
            INVALID_AUTH_KEY									= 3,
            DATABASE_ERROR										= 4,
            NOT_DEFINED_DB_RESULT_CODE							= 5,
            UNKNOWN												= 6, 
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA			= 7,
            INVALID_RESEND_RESULT_PACKET_ID						= 8,
            INVALID_PACKET_SEQUENCE_NO							= 9,
			EXPIRED_AUTH_KEY_UPDATE_TIME						= 10,
			SYSTEM_ERROR										= 11,
            
            /// <summary>
            /// MAX is 12, one past SYSTEM_ERROR, and marks the end of the defined outcomes.
            /// </summary>
            MAX,
        }

        public eResultCode ResultCode
        {
            get { return ( eResultCode )VELDANIA.EnumUtility.ParseEnum( PacketResultCode, eResultCode.MAX ); }
            set { PacketResultCode = ( int )value; }
        }

		public bool					NewMailReceived		{ get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTHonorTowerStartResult;
		}

        public override string Marshal()
        {
            return JsonWriter.Serialize( this );        
        }

		public override Packet.Base.IPacket Unmarshal( string data )
        {
            // Builds and returns a new packet from the JSON text.
            return JsonReader.Deserialize<PKTHonorTowerStartResult>( data );
        }

        // 패킷 Resend Logic 이 reset 되어야 하는가?
        public override bool IsRestart()
        {
            // Only the three sequence and validation failures restart here;
            // EXPIRED_AUTH_KEY_UPDATE_TIME is left out and is covered by IsForceClose.
            if( this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA )
                return true;

            return false;
        }

        // 강제로 접속을 종료하는가? 
        public override bool IsForceClose()
        {
            // Both auth key failures close the connection here, whereas the guild race results
            // close only on INVALID_AUTH_KEY.
            if( this.ResultCode == eResultCode.INVALID_AUTH_KEY ||
				this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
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
        /// Each override stores one fixed member, so shared code needs no knowledge of this
        /// numbering.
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
