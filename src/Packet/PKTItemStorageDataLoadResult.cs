/*
 * Carries the server's reply to an item storage load: a result code, TotalIndex and LastIndex
 * counters, and the storage data itself. The code is kept as an integer in the base class and
 * exposed through ResultCode, which all predicates and setters use. IsRestart, IsForceClose and
 * the auth-key checks turn the code into caller actions. The SetResultCodeTo... methods let shared
 * handling store the common failures. JsonFx handles the JSON conversion.
 */
using Packet.Base;
using Packet.Data;

namespace Packet
{
	//----------------------------------------------
	public class PKTItemStorageDataLoadResult : JSONResultPacketBase
	{
		// message PKTItemStorageDataLoadResult : IPacket
		//{
	    //     optional eResultCode result                      = 1 [default = SUCCEED];	// default 값이 중요하다.
	    //     optional int totalIndex             = 2 [default = 0];
	    //     optional int lastIndex              = 3 [default = 0];
	    //     optional ItemStorageData ItemStorageData = 4;
		//
	    //     enum eResultCode
	    //     {
	    //         SUCCEED                                         = 0;
		//         CANNOT_FIND_DB_DISTRIBUTION_DATA                = 1;
		//         INVALID_AUTH_KEY                                = 2;
		//         DATABASE_ERROR                                  = 3;
		//         CANNOT_LOAD_GAME_DATA                           = 4;
		//         ACCOUNT_DATA_SAVE_FAILURE                       = 5;
		//         NOT_DEFINED_DB_RESULT_CODE                      = 6;		// the result contains result code which has not been defined in the protocol
		//         INVALID_LAST_INDEX                              = 7;
	    //         UNKNOWN                                         = 8;
	    //         CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA      = 9;
	    //         INVALID_RESEND_RESULT_PACKET_ID                 = 10;
		//
		//
	    //         INVALID_PACKET_SEQUENCE_NO                      = 11;
	    //         EXPIRED_AUTH_KEY_UPDATE_TIME                    = 12;
	    //         SYSTEM_ERROR                                    = 13;
	    //     };
		//}

		//----------------------------------------------
		public enum eResultCode
		{
		    /// <summary>
		    /// Numbers match the message definition and travel as integers, so the number, not the
		    /// name, carries the meaning between peers.
		    /// </summary>
		    SUCCEED                                         = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA                = 1,
			INVALID_AUTH_KEY                                = 2,
			DATABASE_ERROR                                  = 3,
			CANNOT_LOAD_GAME_DATA                           = 4,
			ACCOUNT_DATA_SAVE_FAILURE                       = 5,
			NOT_DEFINED_DB_RESULT_CODE                      = 6,
			INVALID_LAST_INDEX                              = 7,
		    UNKNOWN                                         = 8,
		    CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA      = 9,
		    /// <summary>
		    /// Codes 9 and 10, together with 11 and 12 below, are the four that IsRestart reports
		    /// as restart cases.
		    /// </summary>
		    INVALID_RESEND_RESULT_PACKET_ID                 = 10,

		    INVALID_PACKET_SEQUENCE_NO                      = 11,
		    EXPIRED_AUTH_KEY_UPDATE_TIME                    = 12,
		    SYSTEM_ERROR                                    = 13,

			/// <summary>
			/// MAX is one past the last code, so it equals the count, 14 (0 through 13). It goes to
			/// the base constructor and to ParseEnum in the ResultCode getter.
			/// </summary>
			MAX = 14
		}

		//----------------------------------------------
		public PKTItemStorageDataLoadResult() : base((int)eResultCode.MAX)
		{
			// Both counters start at 0 as in the message definition, and ItemStorageData starts as
			// an empty object, so a new result never carries null storage data.
			TotalIndex = 0;
			LastIndex = 0;
			ItemStorageData = new ItemStorageData();
        }
        
		//----------------------------------------------
		public eResultCode ResultCode
		{
			// Reads the base's integer back through ParseEnum with MAX supplied; the setter writes
			// the cast, so INVALID_LAST_INDEX stores 7.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
 
		//----------------------------------------------
		public int TotalIndex
		{
			get; set;
		}
 
		//----------------------------------------------
		public int LastIndex
		{
			get; set;
		}

		//----------------------------------------------
		public ItemStorageData ItemStorageData
		{
			get; set;
		}

		//----------------------------------------------
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemStorageDataLoadResult;
		}

		//----------------------------------------------
		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		//----------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Produces a new instance from the JSON instead of filling this one, so the caller
			// must keep the return value.
			return JsonFx.Json.JsonReader.Deserialize<PKTItemStorageDataLoadResult>(data);
		}

		//----------------------------------------------
		public override bool IsRestart()
		{
			// Worked case: 11 (INVALID_PACKET_SEQUENCE_NO) returns true, while 7
			// (INVALID_LAST_INDEX) or 13 (SYSTEM_ERROR) returns false.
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
			// Checks the same code as IsInvalidAuthKey, so the two always agree.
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
			// Afterwards IsRestart and IsExpiredAuthKeyUpdateTime both return true.
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		//----------------------------------------------
		public override void SetResultCodeToInvalidAuthKey()
		{
			// Afterwards IsForceClose and IsInvalidAuthKey both return true.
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
			// This setter and the following two store codes that IsRestart counts as restart
			// cases.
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
			// SYSTEM_ERROR (13) is neither a restart nor a force-close code, so both predicates
			// return false after this call.
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
}
