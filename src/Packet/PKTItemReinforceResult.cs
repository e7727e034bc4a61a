/*
 * Carries the server's answer to an item reinforcement request: a result code plus the material
 * slot ids, gold, reinforcement experience and level, and mission data. The code is kept as an
 * integer in the base class and read or written through the typed ResultCode property, which every
 * predicate and setter here goes through. IsRestart, IsForceClose and the two auth-key checks sort
 * the code into the outcomes a caller reacts to. The SetResultCodeTo... methods let shared
 * handling write the common failure codes without knowing this enum. Marshal and Unmarshal turn
 * the packet into JSON and back with JsonFx.
 */
using System.Collections.Generic;

using Packet.Base;
using Packet.Data;

namespace Packet
{
	//----------------------------------------------
	public class PKTItemReinforceResult : JSONResultPacketBase
	{
		// message PKTItemReinforceResult : IPacket, IResult
		//{
	    //     optional eResultCode resultCode = 1 [default = SUCCEED];	// default 값이 중요하다.
		//     repeated int                       materialItemStorageSlotIds = 2;
		//     optional int                       gold = 3 [default = 0];
		//     optional int                       rainforceExp = 4 [default = 0];
		//     optional int                       rainforcementLevel = 5 [default = 0];
		//     optional MissionDataList missionDataList = 6;
		//
	    //     enum eResultCode
	    //     {
	    //         SUCCEED                                   = 0;
	    //         CANNOT_FIND_DB_DISTRIBUTION_DATA          = 1;
	    //         INVALID_AUTH_KEY                          = 2;
	    //         DATABASE_ERROR                            = 3;
	    //         CANNOT_LOAD_GAME_DATA                     = 4;
	    //         ACCOUNT_DATA_SAVE_FAILURE                 = 5;
	    //         INVALID_SOURCE_SLOT_ID                    = 6;
	    //         INVALID_MATERIAL_SLOT_ID                  = 7;
	    //         INVALID_SOURCE_ITEM_INDEX                 = 8;
	    //         INVALID_MATERIAL_ITEM_INDEX               = 9;
	    //         REINFORCEMENT_MAX_LEVEL                   = 10;
	    //         INVALID_REINFORCEMENT_LEVEL               = 11;
	    //         INVALID_SOURCE_ITEM_TYPE                  = 12;
	    //         CANNOT_REINFORCEMENT_ITEM                 = 13;
	    //         CANNOT_FIND_SOURCE_ITEM_CONTENTS_INFO     = 14;
	    //         CANNOT_FIND_MATERIAL_ITEM_REINFORCE_EXP_INFO = 15;
	    //         NOT_ENOUGH_GOLD                           = 16;
	    //         CANNOT_USE_EQUIPPED_ITEM_TO_MATERIAL      = 17;
	    //         SAME_SOURCE_AND_TARGET_STORAGE_SLOT_ID    = 18;
	    //         NOT_EQUAL_ITEM_TYPE                       = 19;
	    //         NOT_DEFINED_DB_RESULT_CODE                = 20;
	    //         UNKNOWN                                   = 21;
	    //         CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 22;
	    //         INVALID_RESEND_RESULT_PACKET_ID           = 23;
	    //
	    //         INVALID_PACKET_SEQUENCE_NO                = 24;
	    //         EXPIRED_AUTH_KEY_UPDATE_TIME              = 25;
	    //         MATERIAL_ITEM_NONE                        = 26;
	    //         INVALID_MATERIAL_ITEM_COUNT               = 27;
	    //         SYSTEM_ERROR                              = 28;
	    //         MATERIAL_ITEM_LOCKED                      = 29;
	    //     };
		// }
		//----------------------------------------------
		public enum eResultCode
		{
		    /// <summary>
		    /// The numbers mirror the message definition above and travel as plain integers through
		    /// PacketResultCode, so both sides compare the number, not the name; renumbering or
		    /// reusing a value changes what the peer reads.
		    /// </summary>
		    SUCCEED                                   = 0,
		    CANNOT_FIND_DB_DISTRIBUTION_DATA          = 1,
		    INVALID_AUTH_KEY                          = 2,
		    DATABASE_ERROR                            = 3,
		    CANNOT_LOAD_GAME_DATA                     = 4,
		    ACCOUNT_DATA_SAVE_FAILURE                 = 5,
		    INVALID_SOURCE_SLOT_ID                    = 6,
		    INVALID_MATERIAL_SLOT_ID                  = 7,
		    INVALID_SOURCE_ITEM_INDEX                 = 8,
		    INVALID_MATERIAL_ITEM_INDEX               = 9,
		    REINFORCEMENT_MAX_LEVEL                   = 10,
		    INVALID_REINFORCEMENT_LEVEL               = 11,
		    INVALID_SOURCE_ITEM_TYPE                  = 12,
		    CANNOT_REINFORCEMENT_ITEM                 = 13,
		    CANNOT_FIND_SOURCE_ITEM_CONTENTS_INFO     = 14,
		    CANNOT_FIND_MATERIAL_ITEM_REINFORCE_EXP_INFO = 15,
		    NOT_ENOUGH_GOLD                           = 16,
		    CANNOT_USE_EQUIPPED_ITEM_TO_MATERIAL      = 17,
		    SAME_SOURCE_AND_TARGET_STORAGE_SLOT_ID    = 18,
		    NOT_EQUAL_ITEM_TYPE                       = 19,
		    NOT_DEFINED_DB_RESULT_CODE                = 20,
		    UNKNOWN                                   = 21,
		    CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 22,
		    /// <summary>
		    /// Codes 22 and 23, together with 24 and 25 below, are exactly the four that IsRestart
		    /// answers true for.
		    /// </summary>
		    INVALID_RESEND_RESULT_PACKET_ID           = 23,

		    INVALID_PACKET_SEQUENCE_NO                = 24,
		    EXPIRED_AUTH_KEY_UPDATE_TIME              = 25,
		    MATERIAL_ITEM_NONE                        = 26,
		    INVALID_MATERIAL_ITEM_COUNT               = 27,
		    SYSTEM_ERROR                              = 28,
		    MATERIAL_ITEM_LOCKED                      = 29,

			/// <summary>
			/// MAX sits one past the last real code, so it equals the number of codes, 30 (0
			/// through 29). The constructor hands it to the base, and the ResultCode getter
			/// supplies it to ParseEnum; a new code must go below it, with MAX raised to match.
			/// </summary>
			MAX = 30
		};

		//----------------------------------------------
		public PKTItemReinforceResult() : base((int)eResultCode.MAX)
		{
			// These defaults follow the message definition: numeric fields start at 0, and the
			// list and mission data start as empty objects, so a freshly built result holds no
			// null there.
			Gold = 0;
			MaterialItemStorageSlotIdList = new List<int>();
			MissionDataList = new MissionDataList();
			RainforcementExp = 0;
			RainforcementLevel = 0;
        }
        
		//----------------------------------------------
		public eResultCode ResultCode
		{
			// The getter converts the base's integer back to eResultCode through ParseEnum, with
			// MAX passed alongside the value. The setter stores the plain cast, so writing
			// NOT_ENOUGH_GOLD stores 16.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}

		//----------------------------------------------
		public List<int> MaterialItemStorageSlotIdList
		{
			get; set;
		}

		//----------------------------------------------
		public int Gold
		{
			get; set;
		}

		//----------------------------------------------
		public int RainforcementExp
		{
			get; set;
		}

		//----------------------------------------------
		public int RainforcementLevel
		{
			get; set;
		}

		//----------------------------------------------
		public MissionDataList MissionDataList
		{
			get; set;
		}

		//----------------------------------------------
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemReinforceResult;
		}

		//----------------------------------------------
		public override string Marshal()
		{
			// JsonFx writes public properties by name, so renaming a property here also renames
			// its JSON key.
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		//----------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Builds and returns a new instance from the JSON and leaves this object untouched, so
			// callers must use the returned packet.
			return JsonFx.Json.JsonReader.Deserialize<PKTItemReinforceResult>(data);
		}

		//----------------------------------------------
		public override bool IsRestart()
		{
			// Worked case: code 24 (INVALID_PACKET_SEQUENCE_NO) gives true, while 16
			// (NOT_ENOUGH_GOLD) or 28 (SYSTEM_ERROR) gives false. EXPIRED_AUTH_KEY_UPDATE_TIME is
			// in this set and also answers IsExpiredAuthKeyUpdateTime.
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
			// Tests the same single code as IsInvalidAuthKey, so the two always agree for a given
			// result.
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
			// Each setter writes through ResultCode into the base's integer, so Marshal and the
			// predicates above see the new code at once.
			ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		//----------------------------------------------
		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			// After this call both IsRestart and IsExpiredAuthKeyUpdateTime return true.
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		//----------------------------------------------
		public override void SetResultCodeToInvalidAuthKey()
		{
			// After this call both IsForceClose and IsInvalidAuthKey return true.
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
			// This setter and the next two each store a code that IsRestart treats as a restart
			// case.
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
			// SYSTEM_ERROR (28) is in neither the restart set nor the force-close set, so both
			// predicates return false after this call.
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
    }
}
