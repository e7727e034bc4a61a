/*
 * Carries the server's answer to an unequip request, which holds only a result code. The code is
 * stored as an integer in the base class and accessed through ResultCode, which every predicate
 * and setter uses. IsRestart, IsForceClose and the auth-key checks classify it for the caller. The
 * SetResultCodeTo... methods let shared handling store the common failures. JsonFx does the JSON
 * conversion.
 */
using Packet.Base;
using Packet.Data;

namespace Packet
{
	//----------------------------------------------
	public class PKTItemUnequipResult : JSONResultPacketBase
	{
		// message PKTItemUnequipResult : IPacket, IResult
		//{
	    //     optional eResultCode resultCode = 1 [default = SUCCEED];	// default 값이 중요하다.
		//
	    //     enum eResultCode
	    //     {
	    //         SUCCEED                                     = 0;
		//         CANNOT_FIND_DB_DISTRIBUTION_DATA            = 1;
		//         INVALID_AUTH_KEY                            = 2;
		//         DATABASE_ERROR                              = 3;
		//         CANNOT_LOAD_GAME_DATA                       = 4;
		//         INVALID_ITEM_DECK_ID                        = 5;
		//         INVALID_ITEM_DECK_SLOT_ID                   = 6;
		//         INVALID_ITEM_INDEX                          = 7;
		//         NOT_ENABLED_ITEM_DECK_SLOT                  = 8;
		//         ITEM_DECK_SLOT_IS_EMPTY                     = 9;
		//         INVALID_CHARACTER_SN                        = 10;
		//         INVALID_STORAGE_SLOT_ID                     = 11;
		//         CANNOT_UNEQUIPMENT_ITEM                     = 12;
		//         CANNOT_UPDATE_PROPERTY                      = 13;
		//         NOT_DEFINED_DB_RESULT_CODE                  = 14;
		//         UNKNOWN                                     = 15;
	    //         CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA  = 16;
	    //         INVALID_RESEND_RESULT_PACKET_ID             = 17;
	    //
		//         INVALID_PACKET_SEQUENCE_NO                  = 18;
		//         EXPIRED_AUTH_KEY_UPDATE_TIME                = 19;
		//         SYSTEM_ERROR                                = 20;
		//         NOT_SETTING_TIME_GUILD_MATCHUP_DECK         = 21;
	    //     }
		//}

		//----------------------------------------------
		public enum eResultCode
		{
		    /// <summary>
		    /// Numbers mirror the message definition and travel as integers, so each code's number
		    /// is what the peer interprets.
		    /// </summary>
		    SUCCEED                                     = 0,
		    CANNOT_FIND_DB_DISTRIBUTION_DATA            = 1,
		    INVALID_AUTH_KEY                            = 2,
		    DATABASE_ERROR                              = 3,
		    CANNOT_LOAD_GAME_DATA                       = 4,
		    INVALID_ITEM_DECK_ID                        = 5,
		    INVALID_ITEM_DECK_SLOT_ID                   = 6,
		    INVALID_ITEM_INDEX                          = 7,
		    NOT_ENABLED_ITEM_DECK_SLOT                  = 8,
		    ITEM_DECK_SLOT_IS_EMPTY                     = 9,
		    INVALID_CHARACTER_SN                        = 10,
		    INVALID_STORAGE_SLOT_ID                     = 11,
		    CANNOT_UNEQUIPMENT_ITEM                     = 12,
		    CANNOT_UPDATE_PROPERTY                      = 13,
		    NOT_DEFINED_DB_RESULT_CODE                  = 14,
		    UNKNOWN                                     = 15,
		    CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA  = 16,
		    /// <summary>
		    /// Codes 16 and 17, with 18 and 19 below, are the four codes IsRestart treats as
		    /// restart cases.
		    /// </summary>
		    INVALID_RESEND_RESULT_PACKET_ID             = 17,

		    INVALID_PACKET_SEQUENCE_NO                  = 18,
		    EXPIRED_AUTH_KEY_UPDATE_TIME                = 19,
			SYSTEM_ERROR                                = 20,
			/// <summary>
			/// NOT_SETTING_TIME_GUILD_MATCHUP_DECK (21) comes after SYSTEM_ERROR and is outside the
			/// restart and force-close sets.
			/// </summary>
			NOT_SETTING_TIME_GUILD_MATCHUP_DECK         = 21,

			/// <summary>
			/// One past the last code, so it equals the code count, 22 (0 through 21). It goes to
			/// the base constructor and to ParseEnum in the ResultCode getter.
			/// </summary>
			MAX = 22
		};

		//----------------------------------------------
		public PKTItemUnequipResult() : base((int)eResultCode.MAX)
		{
        }
        
		//----------------------------------------------
		public eResultCode ResultCode
		{
			// Reads the integer back through ParseEnum with MAX supplied; the setter stores the
			// cast, so ITEM_DECK_SLOT_IS_EMPTY becomes 9.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}

		//----------------------------------------------
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemUnequipResult;
		}

		//----------------------------------------------
		public override string Marshal()
		{
			// Since the packet declares only ResultCode, the JSON holds that property plus
			// whatever the serializer finds on the base type.
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		//----------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Returns a new instance parsed from the JSON; this object is not changed.
			return JsonFx.Json.JsonReader.Deserialize<PKTItemUnequipResult>(data);
		}

		//----------------------------------------------
		public override bool IsRestart()
		{
			// Worked case: 18 (INVALID_PACKET_SEQUENCE_NO) returns true, while 9
			// (ITEM_DECK_SLOT_IS_EMPTY) or 21 (NOT_SETTING_TIME_GUILD_MATCHUP_DECK) returns false.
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
			// Tests the same single code as IsInvalidAuthKey, so the two never disagree.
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
			// This setter and the next two store codes that IsRestart counts as restart cases.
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
			// SYSTEM_ERROR (20) triggers neither IsRestart nor IsForceClose.
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
}
