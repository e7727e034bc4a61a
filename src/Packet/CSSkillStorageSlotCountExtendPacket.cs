/*
 * Defines the request and response for extending the skill storage slot count, both exchanged as
 * JSON through JsonFx. The request declares no fields of its own, so its JSON holds whatever
 * public properties the base type declares. The response returns a MoneyData object with a result
 * code whose numbering belongs to this packet alone. That code is classified for restart or forced
 * close, and common failures are stored through the setter overrides, in the same way as in the
 * other result packets.
 */
using JsonFx.Json;
using Packet.Base;
using Packet.Data;
// #CURRENCY-TYPE
namespace Packet
{
	public class PKTSkillStorageSlotCountExtend : JSONWebPacketBase
    {
        public PKTSkillStorageSlotCountExtend()
        {

        }

        #region Overrtide Method
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillStorageSlotCountExtend;
        }

        public override string Marshal()
        {
            string sPacket = JsonWriter.Serialize( this );
            return sPacket;
        }

        public override IPacket Unmarshal( string data )
        {
            // Deserialize creates a fresh object, so state on the instance this is called on is
            // not touched.
            PKTSkillStorageSlotCountExtend cPacket = JsonReader.Deserialize< PKTSkillStorageSlotCountExtend >( data );
            return cPacket;
        }
        #endregion
	}
	
	public class PKTSkillStorageSlotCountExtendResult : JSONResultPacketBase
    {
        /// <summary>
        /// Values here: INVALID_MAX_STORAGE_COUNT_KEY is 5, NOT_ENOUGH_MONEY 6, UNKNOWN 9,
        /// CANNOT_UPDATE_STORAGE_SLOT_COUNT 10, INVALID_PACKET_SEQUENCE_NO 13 and MAX 16. Adding a
        /// member anywhere but just before MAX renumbers the codes after it.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
	        INVALID_MAX_STORAGE_COUNT_KEY,
	        NOT_ENOUGH_MONEY,
            NOT_DEFINED_DB_RESULT_CODE,
            CANNOT_DECREASE_MONEY,
            UNKNOWN,
            CANNOT_UPDATE_STORAGE_SLOT_COUNT,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
            MAX
        }
        
        public eResultCode ResultCode
        {
            // ParseEnum runs on every read with no cached value, so a change written straight to
            // PacketResultCode shows up here at once.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); }
            set { PacketResultCode = ( int )value; }
        }
        
        public MoneyData MoneyData { get; set; }
        
        /// <summary>
        /// MoneyData starts as an empty object, so serializing a result that was never filled
        /// yields an object there, not null.
        /// </summary>
        public PKTSkillStorageSlotCountExtendResult() : base( (int)eResultCode.MAX )
        {
            MoneyData = new MoneyData();
        }

        #region Overrtide Method
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillStorageSlotCountExtendResult;
        }

        public override string Marshal()
        {
            string sPacket = JsonWriter.Serialize( this );
            return sPacket;
        }

        public override IPacket Unmarshal( string data )
        {
            PKTSkillStorageSlotCountExtendResult cPacket = JsonReader.Deserialize< PKTSkillStorageSlotCountExtendResult >( data );
            return cPacket;
        }

        /// <summary>
        /// Example: a stored 14 (EXPIRED_AUTH_KEY_UPDATE_TIME) returns true here and also from
        /// IsExpiredAuthKeyUpdateTime. A stored 2 (INVALID_AUTH_KEY) returns false here but true
        /// from IsForceClose, and NOT_ENOUGH_MONEY (6) returns false from both.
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

        public override bool IsForceClose()
        {
            if( ResultCode == eResultCode.INVALID_AUTH_KEY )
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if( ResultCode != eResultCode.INVALID_AUTH_KEY )
                return false;

            return true;
        }

		/// <summary>
		/// Matches one code only; that code also makes IsRestart return true, so the two checks
		/// overlap.
		/// </summary>
		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return false;

			return true;
		}
		
		/// <summary>
		/// Because the property setter casts to int, this stores 1. SetSystemError below stores 15
		/// and SetResultCodeToUnknown stores 9 for this packet.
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
