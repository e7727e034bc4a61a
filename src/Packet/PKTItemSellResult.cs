/*
 * Carries the server's answer to an item sale: a result code and a gold value. The code lives as
 * an integer in the base class and is read and written through ResultCode, which the predicates
 * and setters all use. IsRestart, IsForceClose and the auth-key checks classify the code for the
 * caller. The SetResultCodeTo... methods let shared handling store the common failures without
 * this enum. JSON conversion goes through JsonFx.
 */
using Packet.Base;
using Packet.Data;

namespace Packet
{
	//----------------------------------------------
	public class PKTItemSellResult : JSONResultPacketBase
	{
		// message PKTItemSellResult
		//{
	    //     optional eResultCode resultCode = 1 [default = SUCCEED];	// default 값이 중요하다.
	    //     optional int gold = 2 [default = 0];
		//
	    //     enum eResultCode
	    //     {
	    //         SUCCEED                                        = 0;
	    //         CANNOT_FIND_DB_DISTRIBUTION_DATA               = 1;
	    //         INVALID_AUTH_KEY                               = 2;
	    //         DATABASE_ERROR                                 = 3;
	    //         CANNOT_LOAD_GAME_DATA                          = 4;
	    //         ACCOUNT_DATA_SAVE_FAILURE                      = 5;
	    //         ITEM_STORAGE_SLOT_IS_EMPTY                     = 6;
	    //         GOLD_IS_MAX                                    = 7;
	    //         INVALID_ITEM_INDEX                             = 8;
		//         INVALID_ITEM_STORAGE_SLOT_ID                   = 9;
		//         CANNOT_SELL_ITEM                               = 10;
		//         CANNOT_SELL_EQUIPPED_ITEM                      = 11;
		//         NOT_DEFINED_DB_RESULT_CODE                     = 12;
		//         UNKNOWN                                        = 13;
		//         CANNOT_UPDATE_GOLD                             = 14;
		//         CANNOT_DELETE_ITEM_STORAGE                     = 15;
	    //         CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA     = 16;
	    //         INVALID_RESEND_RESULT_PACKET_ID                = 17;
		//
	    //         INVALID_PACKET_SEQUENCE_NO                     = 18;
	    //         EXPIRED_AUTH_KEY_UPDATE_TIME                   = 19;
		//         SYSTEM_ERROR                                   = 20;
		//         SOURCE_ITEM_LOCKED                             = 21;
	    //     }
		//}
		//----------------------------------------------
		public enum eResultCode
		{
		    /// <summary>
		    /// Values match the message definition above and cross the wire as integers, so
		    /// renumbering a code changes its meaning for the peer.
		    /// </summary>
		    SUCCEED                                        = 0,
		    CANNOT_FIND_DB_DISTRIBUTION_DATA               = 1,
		    INVALID_AUTH_KEY                               = 2,
		    DATABASE_ERROR                                 = 3,
		    CANNOT_LOAD_GAME_DATA                          = 4,
		    ACCOUNT_DATA_SAVE_FAILURE                      = 5,
		    ITEM_STORAGE_SLOT_IS_EMPTY                     = 6,
		    GOLD_IS_MAX                                    = 7,
		    INVALID_ITEM_INDEX                             = 8,
		    INVALID_ITEM_STORAGE_SLOT_ID                   = 9,
		    CANNOT_SELL_ITEM                               = 10,
		    CANNOT_SELL_EQUIPPED_ITEM                      = 11,
		    NOT_DEFINED_DB_RESULT_CODE                     = 12,
		    UNKNOWN                                        = 13,
		    CANNOT_UPDATE_GOLD                             = 14,
		    CANNOT_DELETE_ITEM_STORAGE                     = 15,
		    CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA     = 16,
		    /// <summary>
		    /// Codes 16 and 17, with 18 and 19 below, form the set that IsRestart returns true for.
		    /// </summary>
		    INVALID_RESEND_RESULT_PACKET_ID                = 17,

		    INVALID_PACKET_SEQUENCE_NO                     = 18,
		    EXPIRED_AUTH_KEY_UPDATE_TIME                   = 19,
			SYSTEM_ERROR                                   = 20,
			SOURCE_ITEM_LOCKED                             = 21,

			/// <summary>
			/// One past the highest code, so it equals the code count, 22 (0 through 21). It is
			/// passed to the base constructor and given to ParseEnum when ResultCode is read.
			/// </summary>
			MAX = 22
		};

		//----------------------------------------------
		public PKTItemSellResult() : base((int)eResultCode.MAX)
		{
			// Gold starts at 0, matching the default in the message definition.
			Gold = 0;
        }
        
		//----------------------------------------------
		public eResultCode ResultCode
		{
			// Converts the stored integer back to the enum through ParseEnum with MAX supplied;
			// the setter stores the cast value, so CANNOT_SELL_EQUIPPED_ITEM becomes 11.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
 
		//----------------------------------------------
		public int Gold
		{
			get; set;
		}

		//----------------------------------------------
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemSellResult;
		}

		//----------------------------------------------
		public override string Marshal()
		{
			// Serializes the public properties by name, so a property rename changes the JSON key.
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		//----------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Returns a separate instance parsed from the JSON; the current object keeps its old
			// values.
			return JsonFx.Json.JsonReader.Deserialize<PKTItemSellResult>(data);
		}

		//----------------------------------------------
		public override bool IsRestart()
		{
			// Worked case: 18 (INVALID_PACKET_SEQUENCE_NO) gives true, while 7 (GOLD_IS_MAX) or 21
			// (SOURCE_ITEM_LOCKED) gives false.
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
			// Same single-code test as IsInvalidAuthKey, so the two results always match.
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
			// Makes IsRestart and IsExpiredAuthKeyUpdateTime both return true.
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		//----------------------------------------------
		public override void SetResultCodeToInvalidAuthKey()
		{
			// Makes IsForceClose and IsInvalidAuthKey both return true.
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
			// This setter and the two after it store codes inside the IsRestart set.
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
			// SYSTEM_ERROR (20) sits outside the restart and force-close sets, so neither
			// predicate fires after this call.
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
    }
}
