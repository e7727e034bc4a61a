/*
 * Reply to an account withdrawal request. It carries only a result code, kept in the base-class
 * int and exposed through this class's eResultCode. This reply differs from the others in one
 * respect: EXPIRED_AUTH_KEY_UPDATE_TIME forces a close instead of a restart, so callers see the
 * two cases sorted differently. The base setters store this enum's numbers; for example,
 * INVALID_AUTH_KEY is 3.
 */
using VELDANIA;
using Packet.Base;

namespace Packet
{
	public class PKTWithdrawSecessionResult : JSONResultPacketBase
	{
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS = 2,
			INVALID_AUTH_KEY = 3,
			DATABASE_ERROR = 4,
			NOT_DEFINED_DB_RESULT_CODE = 5,
			UNKNOWN = 6,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 7,
			INVALID_RESEND_RESULT_PACKET_ID = 8,
			INVALID_PACKET_SEQUENCE_NO = 9,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 10,
			CANNOT_FIND_ACCOUNT_INFO_FROM_DATABASE = 11,
			INVALID_WITHDRAW_SECESSION = 12,
			SYSTEM_ERROR = 13,
			MAX = 14
		}

		/// <summary>
		/// ParseEnum gets the stored int and MAX. The setter writes the member's number back into
		/// the shared int.
		/// </summary>
		public eResultCode ResultCode
		{
			get
			{
				return EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX);
			}
			set
			{
				PacketResultCode = (int)value;
			}
		}

		/// <summary>
		/// 14 equals eResultCode.MAX, so a new reply reads as MAX, not SUCCEED (0).
		/// </summary>
		public PKTWithdrawSecessionResult()
			: base(14)
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTWithdrawSecessionResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTWithdrawSecessionResult>(data);
		}

		/// <summary>
		/// Only three codes restart here: INVALID_PACKET_SEQUENCE_NO (9),
		/// INVALID_RESEND_RESULT_PACKET_ID (8) and CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA (7).
		/// The expired key time (10) returns false.
		/// </summary>
		public override bool IsRestart()
		{
			if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Both INVALID_AUTH_KEY (3) and EXPIRED_AUTH_KEY_UPDATE_TIME (10) force a close. For
		/// example, code 10 returns true here but false from IsRestart.
		/// </summary>
		public override bool IsForceClose()
		{
			if (ResultCode == eResultCode.INVALID_AUTH_KEY || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
			{
				return true;
			}
			return false;
		}

		public override bool IsInvalidAuthKey()
		{
			if (ResultCode != eResultCode.INVALID_AUTH_KEY)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Unlike in the other replies, a true result here also means IsForceClose is true.
		/// </summary>
		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Stores 1. The setters below pick this enum's members; for example, SetSystemError stores
		/// 13.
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
