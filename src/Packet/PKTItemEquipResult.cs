/*
 * Holds the server's reply to an item equip request as one integer result code, read and written
 * through the typed ResultCode property. The Is* checks classify that code, and the
 * SetResultCodeTo* overrides let shared code set common failures. Its numbering differs from other
 * result packets: SYSTEM_ERROR is 21 here and 29 in the change result, so raw integers do not
 * carry over between them.
 */
using JsonFx.Json;
using Packet.Base;
using VELDANIA;
using Packet.Data;

namespace Packet
{
	public class PKTItemEquipResult : JSONResultPacketBase
	{
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,
			DATABASE_ERROR = 3,
			CANNOT_LOAD_GAME_DATA = 4,
			INVALID_CHARACTER_SN = 5,
			INVALID_ITEM_STORAGE_SLOT_ID = 6,
			INVALID_ITEM_DECK_ID = 7,
			INVALID_ITEM_DECK_SLOT_ID = 8,
			CANNOT_FIND_ITEM_DECK_SLOT = 9,
			NOT_ENABLED_ITEM_DECK_SLOT = 10,
			EQUIPPED_ITEM_DECK_SLOT = 11,
			OHTER_CHARACTER_EQUIPPED_ITEM_DECK_SLOT = 12,
			OHTER_ITEM_EQUIPPED_DECK_SLOT = 13,
			NOT_DEFINED_DB_RESULT_CODE = 14,
			UNKNOWN = 15,
			CANNOT_UPDATE_ITEM_DECK = 16,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 17,
			INVALID_RESEND_RESULT_PACKET_ID = 18,
			INVALID_PACKET_SEQUENCE_NO = 19,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 20,
			SYSTEM_ERROR = 21,
			NOT_SETTING_TIME_GUILD_MATCHUP_DECK = 22,
			/// <summary>
			/// MAX (23) is one past the highest real code, 22, and is passed both to the base
			/// constructor and to ParseEnum.
			/// </summary>
			MAX = 23
		}

		public eResultCode ResultCode
		{
			// The setter stores the enum's integer, so INVALID_ITEM_DECK_ID is sent as 7; the
			// getter turns that integer back into this enum through ParseEnum.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}

		public PKTItemEquipResult() : base((int) eResultCode.MAX)
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemEquipResult;
		}

		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			// The deserialized packet is a fresh object; nothing is copied into this one.
			return JsonReader.Deserialize< PKTItemEquipResult >(data);
		}

		public override bool IsRestart()
		{
			// Any of these four codes means restart; for every other code, including SUCCEED, this
			// returns false.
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
			// Only INVALID_AUTH_KEY forces a close; EXPIRED_AUTH_KEY_UPDATE_TIME leads to a
			// restart instead.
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
