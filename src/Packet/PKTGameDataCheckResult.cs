/*
 * Reply to the game data check, carrying only a result code. The code is stored in the base
 * class's integer PacketResultCode and read back through the typed ResultCode property. This class
 * differs from the other result packets: an expired auth key update time is treated as a force
 * close rather than a restart. So a caller branching on IsRestart and IsForceClose handles that
 * code differently here.
 */
using System.Xml.Serialization;

using VELDANIA;

using Packet.Base;
using JsonFx.Json;

namespace Packet
{
	public class PKTGameDataCheckResult : JSONResultPacketBase 
	{
		/// <summary>
		/// Sequential from SUCCEED = 0, so INVALID_AUTH_KEY is 3, EXPIRED_AUTH_KEY_UPDATE_TIME is
		/// 10 and MAX is 12.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MAX,
		}
		
		public eResultCode ResultCode { 
			// Parses the shared int with EnumUtility.ParseEnum, passing MAX as the second
			// argument; the setter casts, so SYSTEM_ERROR is stored as 11.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
		
		public PKTGameDataCheckResult()  : base( (int)eResultCode.MAX )
        {
		}
		
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGameDataCheckResult;
		}
		
		public override string Marshal()
		{
			return JsonWriter.Serialize( this );
		}
		
		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize<PKTGameDataCheckResult> ( data );
		}
		
		public override bool IsRestart()
		{
			// Only three codes restart here; EXPIRED_AUTH_KEY_UPDATE_TIME is missing from this
			// list on purpose of the branch below, which closes instead.
			if( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || 
			    ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
			    ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA )
				return true;
			return false;
		}
		
		public override bool IsForceClose()
		{
			// Closes for both an invalid auth key and an expired key update time, so IsForceClose
			// is true in two cases while IsInvalidAuthKey is true only in the first.
			if( ResultCode == eResultCode.INVALID_AUTH_KEY || 
			    ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return true;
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
			// Returns true for exactly the code that IsForceClose also accepts as its second case.
			if( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return false;
			return true;
		}
		
		/// <summary>
		/// Each setter override replaces the stored code, so only the last call counts.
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
