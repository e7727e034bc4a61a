/*
 * Result of a guild race start request. It holds an outcome code, kept as an int in the base's
 * PacketResultCode and read through the typed ResultCode property. On top of that it carries stage
 * power, money, guild buffs, the guild serial, missions and a new-mail flag. The constructor
 * builds every data object, so a new packet holds no null data members. The Is… predicates and
 * SetResultCodeTo… methods let shared handling code query and set outcomes in this packet's own
 * numbering, and JsonFx turns the packet into JSON and back.
 */
using Packet.Base;
using JsonFx.Json;


namespace Packet
{    
    public class PKTGuildRaceStartResult : JSONResultPacketBase
    {
        public PKTGuildRaceStartResult() : base( (int)eResultCode.MAX ) 
        {
			// The constructor stores MAX (25) as the result code, so an outcome that no handler
			// has set is not left at 0, which would read as SUCCEED.
			ResultCode			= eResultCode.MAX;

            StagePowerData      = new Data.StagePowerData();
            MoneyData           = new Data.MoneyData();
            GuildBuffDataMap    = new Data.GuildBuffDataMap();
            MissionDataList		= new Data.MissionDataList();

			NewMailReceived		= ( bool )false;
        }

        /// <summary>
        /// The numbering differs from the match-up result: INVALID_AUTH_KEY is 3 here and 2 there,
        /// so raw ints from one packet must not be read with another packet's enum.
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED												= 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA					= 1,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA				= 2,
            INVALID_AUTH_KEY									= 3,
            DATABASE_ERROR										= 4,
            CANNOT_LOAD_GAME_DATA								= 5,
            NOT_DEFINED_DB_RESULT_CODE							= 6,
            UNKNOWN												= 7,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA			= 8,
            INVALID_RESEND_RESULT_PACKET_ID						= 9,
            INVALID_PACKET_SEQUENCE_NO							= 10,
			NOW_TIME_GUILD_RACE_CALCULATE_TIME					= 11,
			CANNOT_FIND_STAGE_INFO								= 12,
			NOT_ENOUGH_CASH										= 13,
			NOT_GUILD_MEMBER									= 14,
			CANNOT_DECREASE_GUILD_RACE_POWER_COUNT				= 15,
			INVALID_CHARACTER_SN								= 16,
			CANNOT_UPDATE_GUILD_RACE_POWER_POINT				= 17,
			INVALID_STAGE_TYPE									= 18,
			CANNOT_FIND_ZONE_INFO								= 19,
			INVALID_GUILD_RACE_ZONE_INFO						= 20,
			CANNOT_PROCEED_FOR_STAGE_CONSTRAINT					= 21,
			CANNOT_UPDATE_STAGE_CONSTRAINT_DATA					= 22,
			EXPIRED_AUTH_KEY_UPDATE_TIME						= 23,
			SYSTEM_ERROR										= 24,
            
            /// <summary>
            /// MAX is 25, one past SYSTEM_ERROR; it bounds the enum for the base and for ParseEnum
            /// and is not an outcome.
            /// </summary>
            MAX,
        }

        public eResultCode ResultCode
        {
            // The int goes through ParseEnum with MAX as the second argument; the setter stores
            // the member's number unchanged.
            get { return ( eResultCode )VELDANIA.EnumUtility.ParseEnum( PacketResultCode, eResultCode.MAX ); }
            set { PacketResultCode = ( int )value; }
        }

        public Data.StagePowerData	StagePowerData		{ get; set; }
        public Data.MoneyData		MoneyData			{ get; set; }
        public Data.GuildBuffDataMap GuildBuffDataMap	{ get; set; }
        /// <summary>
        /// Guild_SN is not set by the constructor, so it starts at 0 like any long.
        /// </summary>
        public long					Guild_SN			{ get; set; }
		public Data.MissionDataList MissionDataList		{ get; set; }
		public bool					NewMailReceived		{ get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildRaceStartResult;
		}

        public override string Marshal()
        {
            return JsonWriter.Serialize( this );        
        }

		public override Packet.Base.IPacket Unmarshal( string data )
        {
            // Returns a new deserialized packet and leaves this one untouched.
            return JsonReader.Deserialize<PKTGuildRaceStartResult>( data );
        }

        // 패킷 Resend Logic 이 reset 되어야 하는가?
        public override bool IsRestart()
        {
            // A restart is requested for sequence errors, resend-id errors, validation store
            // update failures and an expired auth key update time.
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
            // Only INVALID_AUTH_KEY forces a close; an expired update time restarts instead.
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
        /// These overrides only store the matching member, so shared code can set common failures
        /// without knowing that, for example, UNKNOWN is 7 here.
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
