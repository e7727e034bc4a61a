/*
 * Reply to the account check request. It carries a result code plus a CharacterEnabled flag and a
 * NickName, and is written to and read from JSON with JsonFx. The typed ResultCode property is
 * only a view over the base class's integer PacketResultCode, so every classifier and setter below
 * works on that one shared value. IsRestart, IsForceClose and the auth-key tests read the code,
 * and the SetResultCodeTo... overrides let code holding only the base type store a specific
 * failure.
 */
using System.Xml.Serialization;

using Packet.Base;
using Packet.DataType;
using Packet.Data;

using VELDANIA;
using JsonFx.Json;

namespace Packet
{
	public class PKTAccountCheckResult : JSONResultPacketBase 
	{
		/// <summary>
		/// Members count up from SUCCEED = 0, so INVALID_AUTH_KEY is 6 and MAX is 21. The value
		/// travels as a plain int, so inserting or reordering members changes what codes already
		/// sent mean. The numbers also differ from same-named codes in the other result packets.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			CANNOT_LOAD_GAME_DATA,
			ITEM_STORAGE_ALREADY_EXISTS,
			SKILL_STORAGE_ALREADY_EXISTS,
			CHARACTER_ALREADY_EXISTS,
			INVALID_AUTH_KEY,
			INVALID_ACCOUNT_SET_INFO,
			PLAYER_DATA_LOAD_FAILURE,
			NOT_DEFINED_DB_RESULT_CODE,
			DATABASE_ERROR,
			CANNOT_CREATE_ACCOUNT_INFO,
			CANNOT_FIND_GAME_PLAYER,
			UNKNOWN,
			CANNOT_UPDATE_LOGIN_TIME,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			MISSION_REDIS_DATA_LOAD_FAILURE,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MAX,
		}
		
		public eResultCode ResultCode { 
			// Converts the stored int back through EnumUtility.ParseEnum, passing MAX as the
			// second argument; the setter stores the plain cast, so INVALID_PACKET_SEQUENCE_NO is
			// written as 17.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
		
		public bool CharacterEnabled { 
			get;
			set;
		}
		
    	public string NickName {
			get;
			set;
    	}

		/// <summary>
		/// Hands (int)MAX, here 21, to the base constructor before any real code is set.
		/// </summary>
		public PKTAccountCheckResult()  : base( (int)eResultCode.MAX )
        {
			CharacterEnabled = false;
        }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTAccountCheckResult;
		}
		
		public override string Marshal()
		{
			return JsonWriter.Serialize( this );
		}
		
		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize<PKTAccountCheckResult> ( data );
		}
		
		/// <summary>
		/// True for the sequence, resend, validation-data and expired-key codes; INVALID_AUTH_KEY
		/// is not in this set and is routed to IsForceClose instead.
		/// </summary>
		public override bool IsRestart()
		{
			if( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || 
			    ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
			    ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
			    ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return true;
			return false;
		}
		
		public override bool IsForceClose()
		{
			if( ResultCode == eResultCode.INVALID_AUTH_KEY )
				return true;
			return false;
		}
		
		/// <summary>
		/// Gives the same answer as IsForceClose here, because INVALID_AUTH_KEY is the only
		/// force-close code in this class.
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
		/// Every setter writes through ResultCode, replacing whatever code was stored before, so
		/// the last call wins.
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
	}
}
