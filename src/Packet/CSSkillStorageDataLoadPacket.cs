/*
 * Defines the request and response for loading skill storage data, both written to and read from
 * JSON with JsonFx. The request sends LastIndex. The response returns TotalIndex, LastIndex and a
 * SkillStorageData object with a result code. That code is stored as an int in the inherited
 * PacketResultCode and read through the typed ResultCode property. The overridden hooks use it to
 * classify a result for restart or forced close, and the setter hooks let code that knows only the
 * base type store common failures without this packet's enum.
 */
using JsonFx.Json;
using Packet.Base;
using Packet.Data;
// #CURRENCY-TYPE #ITEM-STORAGE-COUNT #SKILL-STORAGE-COUNT
namespace Packet
{
	public class PKTSkillStorageDataLoad : JSONWebPacketBase
    {
        public int LastIndex { get; set; }

        public PKTSkillStorageDataLoad()
        {
            LastIndex = 0;
        }

        #region Overrtide Method
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillStorageDataLoad;
        }

        public override string Marshal()
        {
            // Serializes the whole instance, so every public property becomes part of the JSON;
            // adding a property changes what is sent.
            string sPacket = JsonWriter.Serialize( this );
            return sPacket;
        }

        public override IPacket Unmarshal( string data )
        {
            // Returns a new instance built from the JSON and leaves the object it is called on
            // unchanged, so callers must use the return value.
            PKTSkillStorageDataLoad cPacket = JsonReader.Deserialize< PKTSkillStorageDataLoad >( data );
            return cPacket;
        }
        #endregion
	}
	
	public class PKTSkillStorageDataLoadResult : JSONResultPacketBase
    {
        /// <summary>
        /// Member order is the wire contract because the setter casts to int: here SUCCEED is 0,
        /// INVALID_LAST_INDEX 7, UNKNOWN 8 and MAX 14. Inserting a member shifts every later
        /// number, and the same names carry other numbers in the other result packets.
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
	        INVALID_LAST_INDEX,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
            MAX
        }
        
        /// <summary>
        /// The getter passes the stored int and MAX to ParseEnum on every read; the setter writes
        /// the member's integer value into PacketResultCode.
        /// </summary>
        public eResultCode ResultCode
        {
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); }
            set { PacketResultCode = ( int )value; }
        }
        
        public int TotalIndex { get; set; }
        public int LastIndex { get; set; }
        public SkillStorageData SkillStorageData { get; set; }
        
        /// <summary>
        /// Hands MAX to the base constructor and gives SkillStorageData an empty instance, so a
        /// freshly built result does not hold null there.
        /// </summary>
        public PKTSkillStorageDataLoadResult() : base( (int)eResultCode.MAX )
        {
            TotalIndex = 0;
            LastIndex = 0;
            SkillStorageData = new SkillStorageData();
        }

        #region Overrtide Method
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillStorageDataLoadResult;
        }

        public override string Marshal()
        {
            string sPacket = JsonWriter.Serialize( this );
            return sPacket;
        }

        public override IPacket Unmarshal( string data )
        {
            PKTSkillStorageDataLoadResult cPacket = JsonReader.Deserialize< PKTSkillStorageDataLoadResult >( data );
            return cPacket;
        }

        /// <summary>
        /// True for the sequence number, resend ID, validation data and expired update time
        /// failures (11, 10, 9 and 12 here); UNKNOWN, SYSTEM_ERROR and the loading errors return
        /// false.
        /// </summary>
        public override bool IsRestart()
        {
            if( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY forces a close; the expired update time code goes through
        /// IsRestart instead.
        /// </summary>
        public override bool IsForceClose()
        {
            if( ResultCode == eResultCode.INVALID_AUTH_KEY )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies the same single-code test as IsForceClose; changing one of them without the
        /// other makes the two disagree.
        /// </summary>
        public override bool IsInvalidAuthKey()
        {
            if( ResultCode != eResultCode.INVALID_AUTH_KEY )
                return false;

            return true;
        }
        
		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return false;

			return true;
		}
		
		/// <summary>
		/// Each setter stores the member whose name matches the method, so the same call yields a
		/// different integer in each packet type.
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
        #endregion
	}
}
