/*
 * Reply to the cookie seed request. It carries the seed string and a result code kept in the
 * base-class int, exposed through this class's eResultCode. In this enum SYSTEM_ERROR (10) comes
 * before EXPIRED_AUTH_KEY_UPDATE_TIME (11), so the shared setters store those numbers rather than
 * the order seen in other replies. Restart and close follow the common split, with the expired key
 * time counted as a restart.
 */
using VELDANIA;
using Packet.Base;

namespace Packet
{
	public class PKTXignCodeCookieSeedCreateResult : JSONResultPacketBase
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
			SYSTEM_ERROR = 10,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 11,
			MAX = 12
		}

		/// <summary>
		/// Starts empty and is set only by whoever fills the reply.
		/// </summary>
		public string XignCodeCookieSeed
		{
			get;
			set;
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
		/// 12 equals eResultCode.MAX, so a new reply does not read as SUCCEED (0).
		/// </summary>
		public PKTXignCodeCookieSeedCreateResult()
			: base(12)
		{
			XignCodeCookieSeed = string.Empty;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTXignCodeCookieSeedCreateResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTXignCodeCookieSeedCreateResult>(data);
		}

		/// <summary>
		/// True for codes 9, 8, 7 and 11: sequence number, resend id, validation store update and
		/// expired auth key time.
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
		/// Stores 1. The setters below also use this enum's numbers; for example,
		/// SetResultCodeToExpiredAuthKeyUpdateTime stores 11.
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

		/// <summary>
		/// Stores 10, which here is lower than the expired-key code.
		/// </summary>
		public override void SetSystemError()
		{
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
}
