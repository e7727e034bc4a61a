/*
 * Carries the server's answer to a storage slot extension: a result code and money data. The code
 * is stored as an integer in the base class and exposed through ResultCode, which every predicate
 * and setter uses. IsRestart, IsForceClose and the auth-key checks classify the code. The
 * SetResultCodeTo... methods let shared handling store the common failures. JSON conversion goes
 * through JsonFx.
 */
using Packet.Base;
using Packet.Data;

namespace Packet
{
	//------------------------------------------------
	public class PKTItemStorageSlotCountExtendResult : JSONResultPacketBase
	{
		// message PKTItemStorageSlotCountExtendResult : IPacket, IResult
		//{
	    //     optional eResultCode resultCode      = 1 [default = SUCCEED];	// default 값이 중요하다.
	    //     optional MoneyData moneyData                = 2;				// null 값이 허용된다.
		//
	    //     enum eResultCode
	    //     {
	    //         SUCCEED                                       = 0;
		//         CANNOT_FIND_DB_DISTRIBUTION_DATA              = 1;
		//         INVALID_AUTH_KEY                              = 2;
		//         DATABASE_ERROR                                = 3;
		//         CANNOT_LOAD_GAME_DATA                         = 4;
		//         INVALID_MAX_STORAGE_COUNT_KEY                 = 5;
	    //         NOT_ENOUGH_MONEY                              = 6;
		//         CANNOT_DECREASE_MONEY                         = 7;
		//         NOT_DEFINED_DB_RESULT_CODE                    = 8;
		//         UNKNOWN                                       = 9;
	    //         CANNOT_UPDATE_STORAGE_SLOT_COUNT              = 10;
	    //         CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA    = 11;
	    //         INVALID_RESEND_RESULT_PACKET_ID               = 12;
	    //
		//         INVALID_PACKET_SEQUENCE_NO                    = 13;
		//         EXPIRED_AUTH_KEY_UPDATE_TIME                  = 14;
		//         SYSTEM_ERROR                                  = 15;
	    //     }
		//
		//}

		//----------------------------------------------
		public enum eResultCode
		{
		    /// <summary>
		    /// Values mirror the message definition and are exchanged as integers, so renumbering
		    /// one changes what the peer reads.
		    /// </summary>
		    SUCCEED                                       = 0,
		    CANNOT_FIND_DB_DISTRIBUTION_DATA              = 1,
		    INVALID_AUTH_KEY                              = 2,
		    DATABASE_ERROR                                = 3,
		    CANNOT_LOAD_GAME_DATA                         = 4,
		    INVALID_MAX_STORAGE_COUNT_KEY                 = 5,
		    NOT_ENOUGH_MONEY                              = 6,
		    CANNOT_DECREASE_MONEY                         = 7,
		    NOT_DEFINED_DB_RESULT_CODE                    = 8,
		    UNKNOWN                                       = 9,
		    CANNOT_UPDATE_STORAGE_SLOT_COUNT              = 10,
		    CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA    = 11,
		    /// <summary>
		    /// Codes 11 and 12, with 13 and 14 below, make up the set IsRestart answers true for.
		    /// </summary>
		    INVALID_RESEND_RESULT_PACKET_ID               = 12,

		    INVALID_PACKET_SEQUENCE_NO                    = 13,
		    EXPIRED_AUTH_KEY_UPDATE_TIME                  = 14,
			SYSTEM_ERROR                                  = 15,

			/// <summary>
			/// One past the last code, so it equals the code count, 16 (0 through 15). It is passed
			/// to the base constructor and to ParseEnum when ResultCode is read.
			/// </summary>
			MAX = 16
		};

		//----------------------------------------------
		public PKTItemStorageSlotCountExtendResult() : base((int)eResultCode.MAX)
		{
			// MoneyData starts as an empty object, so a freshly built result holds a non-null
			// value even though the message definition allows null.
			MoneyData = new MoneyData();
        }
        
		//----------------------------------------------
		public eResultCode ResultCode
		{
			// Converts the stored integer through ParseEnum with MAX supplied; the setter stores
			// the cast, so NOT_ENOUGH_MONEY becomes 6.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}

		//----------------------------------------------
		public MoneyData MoneyData
		{
			get; set;
		}

		//----------------------------------------------
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemStorageSlotCountExtendResult;
		}

		//----------------------------------------------
		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		//----------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Returns a fresh packet parsed from the JSON and leaves this one as it was.
			return JsonFx.Json.JsonReader.Deserialize<PKTItemStorageSlotCountExtendResult>(data);
		}

		//----------------------------------------------
		public override bool IsRestart()
		{
			// Worked case: 13 (INVALID_PACKET_SEQUENCE_NO) returns true, while 6
			// (NOT_ENOUGH_MONEY) or 15 (SYSTEM_ERROR) returns false.
			if( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
				ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
				ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
				ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
			{
				return true;
			}

			return false;
		}

		//----------------------------------------------
		public override bool IsForceClose()
		{
			// Matches IsInvalidAuthKey exactly, since both test only INVALID_AUTH_KEY.
			if(ResultCode == eResultCode.INVALID_AUTH_KEY)
			{
				return true;
			}

			return false;
		}

		//----------------------------------------------
		public override bool IsInvalidAuthKey()
		{
			if(ResultCode != eResultCode.INVALID_AUTH_KEY)
			{
				return false;
			}

			return true;
		}

		//----------------------------------------------
		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if(ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
			{
				return false;
			}

			return true;
		}		

		//----------------------------------------------
		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		//----------------------------------------------
		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			// Afterwards both IsRestart and IsExpiredAuthKeyUpdateTime return true.
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		//----------------------------------------------
		public override void SetResultCodeToInvalidAuthKey()
		{
			// Afterwards both IsForceClose and IsInvalidAuthKey return true.
			ResultCode = eResultCode.INVALID_AUTH_KEY;
		}

		//----------------------------------------------
		public override void SetResultCodeToUnknown()
		{
			ResultCode = eResultCode.UNKNOWN;
		}
		
		//----------------------------------------------
		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			// This setter and the next two each store a code inside the IsRestart set.
			ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		//----------------------------------------------
		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		//----------------------------------------------
		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		//----------------------------------------------
		public override void SetSystemError()
		{
			// SYSTEM_ERROR (15) triggers neither IsRestart nor IsForceClose.
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
    }
}
