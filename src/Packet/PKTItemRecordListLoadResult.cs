/*
 * Holds the server's reply to an item record list request: a typed result code over the base
 * integer, plus an ItemRecordDataMap. Marshal and Unmarshal convert the packet to and from JSON.
 * The Is* checks and SetResultCodeTo* overrides work as in the other result packets. This enum has
 * the fewest codes of these results and numbers them its own way.
 */
using JsonFx.Json;
using Packet.Base;
using VELDANIA;
using Packet.Data;

namespace Packet
{
	public class PKTItemRecordListLoadResult : JSONResultPacketBase
	{
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,
			DATABASE_ERROR = 3,
			CANNOT_LOAD_GAME_DATA = 4,
			ACCOUNT_DATA_SAVE_FAILURE = 5,
			NOT_DEFINED_DB_RESULT_CODE = 6,
			UNKNOWN = 7,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 8,
			INVALID_RESEND_RESULT_PACKET_ID = 9,
			INVALID_PACKET_SEQUENCE_NO = 10,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 11,
			SYSTEM_ERROR = 12,
			/// <summary>
			/// MAX (13) is one past SYSTEM_ERROR (12) and is passed to the base constructor and to
			/// ParseEnum.
			/// </summary>
			MAX = 13,
		}

		public eResultCode ResultCode
		{
			// The getter parses the stored integer back into this enum; the setter writes the
			// integer, so ACCOUNT_DATA_SAVE_FAILURE is sent as 5.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
		public ItemRecordDataMap ItemRecordDataMap { get; set; }

		public PKTItemRecordListLoadResult() : base((int) eResultCode.MAX)
		{
			// The map starts empty rather than null, so a failure reply still carries an empty
			// map.
			ItemRecordDataMap = new ItemRecordDataMap();
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemRecordListLoadResult;
		}

		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			// This returns a new result object; the caller has to use it, since this instance is
			// not filled in.
			return JsonReader.Deserialize< PKTItemRecordListLoadResult >(data);
		}

		public override bool IsRestart()
		{
			// The restart codes here are 10, 9, 8 and 11.
			if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
			    ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
			    ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
			    ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
			{
				return true;
			}

			return false;
		}

		public override bool IsForceClose()
		{
			// Only INVALID_AUTH_KEY (2) forces a close; all other codes return false.
			if (ResultCode == eResultCode.INVALID_AUTH_KEY)
			{
				return true;
			}

			return false;
		}

		public override bool IsInvalidAuthKey()
		{
			return ResultCode == eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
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
