/*
 * Result packet returning a list of UseSkillCountData entries and a MaxCount. The outcome is held
 * in the base class's integer PacketResultCode and read through the typed eResultCode. Unlike the
 * other result packets shown, this one treats an expired auth key update time as a forced close
 * rather than a restart.
 */
using System.Collections.Generic;

namespace Packet
{
	public class PKTSkillUseRankingResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS sits at 2, which pushes INVALID_AUTH_KEY to 3 and
		/// SYSTEM_ERROR to 11 (MAX 12). The same names therefore do not share numbers across
		/// packets.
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
			MAX
		}

		public PKTSkillUseRankingResult.eResultCode ResultCode
		{
			// ParseEnum gets MAX (12) as its default value for the stored integer.
			get { return VELDANIA.EnumUtility.ParseEnum<PKTSkillUseRankingResult.eResultCode>( PacketResultCode, PKTSkillUseRankingResult.eResultCode.MAX ); }
			set { PacketResultCode = ( int )value; }
		}

		public List<Packet.Data.UseSkillCountData> UseSkillCountDataList { get; set; }
		public int MaxCount { get; set; }

		/// <summary>
		/// Starts with an empty list and MaxCount 0, so a failed result marshals an empty list
		/// rather than null.
		/// </summary>
		public PKTSkillUseRankingResult()
			: base( ( int )eResultCode.MAX )
		{
			UseSkillCountDataList = new List<Data.UseSkillCountData>();
			MaxCount = 0;
		}

		public override  ePacketId GetPacketId() { return ePacketId.PKTSkillUseRankingResult; }
		public override string	Marshal()		{ return JsonFx.Json.JsonWriter.Serialize( this ); }
		public override Packet.Base.IPacket Unmarshal( string data ) { return JsonFx.Json.JsonReader.Deserialize< PKTSkillUseRankingResult >( data ); }

		/// <summary>
		/// Only the three packet-validation failures restart here; EXPIRED_AUTH_KEY_UPDATE_TIME is
		/// handled by IsForceClose.
		/// </summary>
		public override bool IsRestart()
		{
			if( ( ResultCode == PKTSkillUseRankingResult.eResultCode.INVALID_PACKET_SEQUENCE_NO ) ||
				( ResultCode == PKTSkillUseRankingResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID ) ||
				( ResultCode == PKTSkillUseRankingResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ) )
				return true;

			return false;
		}

		/// <summary>
		/// Closes on INVALID_AUTH_KEY (3) or EXPIRED_AUTH_KEY_UPDATE_TIME (10);
		/// IsExpiredAuthKeyUpdateTime still reports the latter on its own.
		/// </summary>
		public override bool IsForceClose()
		{
			if( ( ResultCode == PKTSkillUseRankingResult.eResultCode.INVALID_AUTH_KEY ) ||
				( ResultCode == PKTSkillUseRankingResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME ) )
				return true;

			return false;
		}

		public override bool IsInvalidAuthKey()
		{
			if( ResultCode != PKTSkillUseRankingResult.eResultCode.INVALID_AUTH_KEY )
				return false;

			return true;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if( ResultCode != PKTSkillUseRankingResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return false;

			return true;
		}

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
