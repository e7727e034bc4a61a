/*
 * Reply to the XignCode cookie check. It carries only a result code, stored as the base-class int
 * and read through this class's eResultCode. The base setters store this enum's numbers, such as 2
 * for an invalid auth key. XIGNCODE_COOKIE_CHECK_FAILURE (10) is neither a restart nor a forced
 * close, so the caller handles it like other plain failures.
 */
using VELDANIA;
using Packet.Base;

namespace Packet
{
	public class PKTXignCodeCookieCheckResult : JSONResultPacketBase
	{
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,
			DATABASE_ERROR = 3,
			CANNOT_LOAD_GAME_DATA = 4,
			NOT_DEFINED_DB_RESULT_CODE = 5,
			UNKNOWN = 6,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 7,
			INVALID_RESEND_RESULT_PACKET_ID = 8,
			INVALID_PACKET_SEQUENCE_NO = 9,
			XIGNCODE_COOKIE_CHECK_FAILURE = 10,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 11,
			SYSTEM_ERROR = 12,
			MAX = 13
		}

		/// <summary>
		/// ParseEnum receives the stored int and MAX. The setter writes the member's number into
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
		/// 13 equals eResultCode.MAX, so a new reply is not SUCCEED (0) until a code is set.
		/// </summary>
		public PKTXignCodeCookieCheckResult()
			: base(13)
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTXignCodeCookieCheckResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTXignCodeCookieCheckResult>(data);
		}

		/// <summary>
		/// True for INVALID_PACKET_SEQUENCE_NO (9), INVALID_RESEND_RESULT_PACKET_ID (8),
		/// CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA (7) and EXPIRED_AUTH_KEY_UPDATE_TIME (11).
		/// XIGNCODE_COOKIE_CHECK_FAILURE (10) returns false.
		/// </summary>
		public override bool IsRestart()
		{
			if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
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
			if (ResultCode == eResultCode.INVALID_AUTH_KEY)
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

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Stores 1. The setters below use this enum's numbers; for example, SetSystemError stores
		/// 12.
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
