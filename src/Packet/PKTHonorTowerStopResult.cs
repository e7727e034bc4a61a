/*
 * Result of an honor tower stop request, carrying nothing beyond its outcome code. The code is an
 * int in the base's PacketResultCode, typed through ResultCode. It uses the same numbering and the
 * same close and restart rules as the honor tower start result, so an expired auth key update time
 * forces a close rather than a restart. JsonFx turns the packet into JSON and back.
 */
using Packet.Base;
using JsonFx.Json;


namespace Packet
{    
    public class PKTHonorTowerStopResult : JSONResultPacketBase
    {
        /// <summary>
        /// The base receives MAX, which is 12; no result code is set here.
        /// </summary>
        public PKTHonorTowerStopResult() : base( (int)eResultCode.MAX ) 
        {
        }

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
            /// MAX is 12, one past SYSTEM_ERROR; it is a bound, not an outcome.
            /// </summary>
            MAX,
        }

        public eResultCode ResultCode
        {
            // Reads via ParseEnum with MAX as the second argument; writes store the plain int.
            get { return ( eResultCode )VELDANIA.EnumUtility.ParseEnum( PacketResultCode, eResultCode.MAX ); }
            set { PacketResultCode = ( int )value; }
        }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTHonorTowerStopResult;
		}

        public override string Marshal()
        {
            return JsonWriter.Serialize( this );        
        }

		public override Packet.Base.IPacket Unmarshal( string data )
        {
            // Returns a new packet built from the text; this one is unchanged.
            return JsonReader.Deserialize<PKTHonorTowerStopResult>( data );
        }

        // 패킷 Resend Logic 이 reset 되어야 하는가?
        public override bool IsRestart()
        {
            // Three codes restart: sequence number, resend packet id and validation data update
            // failures.
            if( this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA )
                return true;

            return false;
        }

        // 강제로 접속을 종료하는가? 
        public override bool IsForceClose()
        {
            // An expired auth key update time closes the connection here, just as an invalid key
            // does.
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
        /// These overrides just write fixed members, so shared code can set common failures in this
        /// packet's numbering.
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
