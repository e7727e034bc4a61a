/*
 * Reply to a character revival: a result code plus the resulting money data. The code lives in the
 * base-class int and is exposed through this class's own eResultCode. The base setters therefore
 * store this enum's numbers; for example, INVALID_AUTH_KEY is 2 here, not 3 as in the create
 * reply. The restart and close checks follow the same split as the character-create reply.
 */
using VELDANIA;
using Packet.Base;
using Packet.Data;

namespace Packet
{
	public class PKTCharacterRevivalResult : JSONResultPacketBase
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
			MISMATCH_SECURITY_DATA = 7,
			CANNOT_FIND_REVIVAL_PRICE_INFO = 8,
			NOT_ENOUGH_CASH = 9,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 10,
			INVALID_RESEND_RESULT_PACKET_ID = 11,
			INVALID_PACKET_SEQUENCE_NO = 12,
			CANNOT_STAGE_REVIVAL = 13,
			CANNOT_UPADTE_CASH_TO_DATABASE = 14,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 15,
			SYSTEM_ERROR = 16,
			MAX = 17
		}

		/// <summary>
		/// ParseEnum is given the stored int and MAX. The setter writes the member's number into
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

		public MoneyData MoneyData
		{
			get;
			set;
		}

		/// <summary>
		/// 17 equals eResultCode.MAX, so a new reply holds no real result and is not SUCCEED (0).
		/// </summary>
		public PKTCharacterRevivalResult()
			: base(17)
		{
			// MoneyData starts non-null, so a failure reply can still be read without a null
			// check.
			MoneyData = new MoneyData();
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTCharacterRevivalResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTCharacterRevivalResult>(data);
		}

		/// <summary>
		/// True for INVALID_PACKET_SEQUENCE_NO (12), INVALID_RESEND_RESULT_PACKET_ID (11),
		/// CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA (10) and EXPIRED_AUTH_KEY_UPDATE_TIME (15).
		/// Codes such as NOT_ENOUGH_CASH (9) return false.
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
		/// Only INVALID_AUTH_KEY (2) forces a close. An expired key time counts as a restart here.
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
		/// Stores 1. The other setters below likewise pick this enum's members; for example,
		/// SetResultCodeToInvalidPacketSequenceNo stores 12.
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
		/// Stores 16.
		/// </summary>
		public override void SetSystemError()
		{
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
}
