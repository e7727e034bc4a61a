/*
 * Result of a guild race stop request. It holds an outcome code, stored as an int in the base's
 * PacketResultCode and accessed through the typed ResultCode property. It also carries the
 * contribute point, stage power, guild serial, missions and stage constraint data. The constructor
 * fills each data object and zeroes the numbers, so a new packet has no null members. The Is… and
 * SetResultCodeTo… methods let shared handling code read and write outcomes without this packet's
 * numbering, and JsonFx turns the packet into JSON and back.
 */
using Packet.Base;
using JsonFx.Json;


namespace Packet
{    
    public class PKTGuildRaceStopResult : JSONResultPacketBase
    {
        public PKTGuildRaceStopResult() : base( (int)eResultCode.MAX ) 
        {
			// The result code starts at MAX (24) rather than 0, which would mean SUCCEED, until a
			// handler sets a real outcome.
			ResultCode				= eResultCode.MAX;
            ContributePoint         = 0;
            StagePowerData          = new Data.StagePowerData();
            MissionDataList         = new Data.MissionDataList();
            Guild_SN				= 0;
            StageConstraintData     = new Data.StageConstraintData();
        }

        /// <summary>
        /// GUILD_DATABASE_ERROR at 5 pushes every later shared code up by one compared with the
        /// start result: UNKNOWN is 8 here and 7 there.
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED												= 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA					= 1,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA				= 2,
            INVALID_AUTH_KEY									= 3,
            DATABASE_ERROR										= 4,
            GUILD_DATABASE_ERROR								= 5,
            CANNOT_LOAD_GAME_DATA								= 6,
            NOT_DEFINED_DB_RESULT_CODE							= 7,
            UNKNOWN												= 8,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA			= 9,
            INVALID_RESEND_RESULT_PACKET_ID						= 10,
            INVALID_PACKET_SEQUENCE_NO							= 11,
			NOW_TIME_GUILD_RACE_CALCULATE_TIME					= 12,
			CANNOT_FIND_GUILD_RACE_SCORE_INFO					= 13,
			INVALID_GUILD_RACE_SCORE							= 14,
			CANNOT_UPDATE_CONTRIBUTE_POINT						= 15,
			CANNOT_UPDATE_GUILD_RACE_POWER						= 16,
			CANNOT_UPDATE_STAGE_CONSTRAINT_DATA					= 17,
			CANNOT_FIND_STAGE_INFO								= 18,
			INVALID_STAGE_SECURITY_DATA							= 19,
			CANNOT_FIND_STAGE_CONSTRAINT_DATA					= 20,
			EXPIRED_AUTH_KEY_UPDATE_TIME						= 21,
			NOT_GUILD_MEMBER									= 22,
			SYSTEM_ERROR										= 23,

            /// <summary>
            /// MAX is 24, one past SYSTEM_ERROR; it is the bound handed to the base and to
            /// ParseEnum.
            /// </summary>
            MAX,
        }

        public eResultCode ResultCode
        {
            // Reads through ParseEnum with MAX as the second argument; writes store the member's
            // int directly.
            get { return ( eResultCode )VELDANIA.EnumUtility.ParseEnum( PacketResultCode, eResultCode.MAX ); }
            set { PacketResultCode = ( int )value; }
        }

        public int					ContributePoint			{ get; set; }
        public Data.StagePowerData  StagePowerData			{ get; set; }
        public long					Guild_SN				{ get; set; }
		public Data.MissionDataList MissionDataList			{ get; set; }
		public Data.StageConstraintData StageConstraintData { get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildRaceStopResult;
		}

        public override string Marshal()
        {
            return JsonWriter.Serialize( this );        
        }

		public override Packet.Base.IPacket Unmarshal( string data )
        {
            // Returns a new instance built from the JSON text; this packet is not changed.
            return JsonReader.Deserialize<PKTGuildRaceStopResult>( data );
        }

        // 패킷 Resend Logic 이 reset 되어야 하는가?
        public override bool IsRestart()
        {
            // The same four codes as the start result trigger a restart, matched here by name
            // because their numbers differ (11, 10, 9, 21).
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
            // Only INVALID_AUTH_KEY forces a close; EXPIRED_AUTH_KEY_UPDATE_TIME takes the restart
            // path.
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
        /// Each override writes one fixed member, so shared code can set
        /// CANNOT_FIND_DB_DISTRIBUTION_DATA and the others without knowing their values here.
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
