/*
 * Defines the result message for selling a skill, serialized as JSON through JsonFx. It holds a
 * Gold amount and a result code kept in the inherited integer field and read through this type's
 * enum. As in the other result packets, the overrides classify codes for restart or forced close
 * and let code that knows only the base type store common failures without this enum's numbers.
 */
using JsonFx.Json;
using Packet.Base;
using Packet.Data;
// #CURRENCY-TYPE
namespace Packet
{
	public class PKTSkillSellResult : JSONResultPacketBase
	{
		/// <summary>
		/// Values: CANNOT_UPDATE_GOLD is 6, SKILL_STORAGE_SLOT_IS_EMPTY 8, GOLD_IS_MAX 9,
		/// CANNOT_SELL_EQUIPPED_SKILL 12, UNKNOWN 14, SYSTEM_ERROR 19, SOURCE_SKILL_LOCKED 20 and
		/// MAX 21. New members keep existing numbers only if added just before MAX.
		/// </summary>
		public enum eResultCode
	    {
	        SUCCEED,
	        CANNOT_FIND_DB_DISTRIBUTION_DATA,
	        INVALID_AUTH_KEY,
	        DATABASE_ERROR,
	        CANNOT_LOAD_GAME_DATA,
	        ACCOUNT_DATA_SAVE_FAILURE,
	        CANNOT_UPDATE_GOLD,
	        CANNOT_DELETE_SKILL,
	        SKILL_STORAGE_SLOT_IS_EMPTY,
	        GOLD_IS_MAX,
	        INVALID_SKILL_INDEX,
			INVALID_SKILL_STORAGE_SLOT_ID,
			CANNOT_SELL_EQUIPPED_SKILL,
	        NOT_DEFINED_DB_RESULT_CODE,
	        UNKNOWN,
	        CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
	        INVALID_RESEND_RESULT_PACKET_ID,
	        INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			SOURCE_SKILL_LOCKED,
	        MAX
	    }
	
	    public eResultCode ResultCode
	    {
	        // ParseEnum is given the stored integer and MAX on every read; writing stores the cast
	        // integer in PacketResultCode.
	        get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); }
	        set { PacketResultCode = ( int )value; }
	    }
		
		// ***************************************
		// 획득한 게임 머니.
		// ***************************************		
		 public int Gold { get; set; }
        
        /// <summary>
        /// Gold starts at 0, and the base receives MAX, the same member the ResultCode getter
        /// passes to ParseEnum.
        /// </summary>
        public PKTSkillSellResult() : base( (int)eResultCode.MAX )
        {
            Gold = 0;
        }

        #region Overrtide Method
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillSellResult;
        }

        public override string Marshal()
        {
            // Serializes every public property of the instance, including Gold.
            string sPacket = JsonWriter.Serialize( this );
            return sPacket;
        }

        public override IPacket Unmarshal( string data )
        {
            PKTSkillSellResult cPacket = JsonReader.Deserialize< PKTSkillSellResult >( data );
            return cPacket;
        }

        /// <summary>
        /// True for 15, 16, 17 and 18 (validation data, resend ID, sequence number, expired update
        /// time). GOLD_IS_MAX (9), SOURCE_SKILL_LOCKED (20) and the other sell failures return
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
        /// Only INVALID_AUTH_KEY (2) forces a close.
        /// </summary>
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

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return false;

			return true;
		}
		
		/// <summary>
		/// Each setter stores the member named like the method, for example 1 here and 19 for
		/// SetSystemError.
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
