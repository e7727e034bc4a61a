/*
 * Holds the server's reply to an item change request as one integer result code, which the typed
 * ResultCode property reads and writes. Marshal and Unmarshal convert the packet to and from JSON.
 * The Is* checks sort a received code into restart, force-close or auth-key cases. The
 * SetResultCodeTo* overrides let shared code record a failure without knowing this enum. The
 * numbering belongs to this packet alone: EXPIRED_AUTH_KEY_UPDATE_TIME is 28 here but 20 in the
 * equip result.
 */
using JsonFx.Json;
using Packet.Base;
using VELDANIA;

namespace Packet
{
	public class PKTItemChangeResult : JSONResultPacketBase
	{
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,
			DATABASE_ERROR = 3,
			CANNOT_LOAD_GAME_DATA = 4,
			ACCOUNT_DATA_SAVE_FAILURE = 5,
			CANNOT_UPDATE_ITEM_DECK = 6,
			CANNOT_UPDATE_PROPERTY = 7,
			NOT_ENOUGH_GOLD = 8,
			INVALID_CHARACTER_SN = 9,
			INVALID_ITEM_DECK_ID = 10,
			INVALID_ITEM_DECK_SLOT_ID = 11,
			INVALID_SOURCE_ITEM_STORAGE_SLOT_ID = 12,
			INVALID_TARGET_ITEM_STORAGE_SLOT_ID = 13,
			INVALID_SOURCE_ITEM_INDEX = 14,
			INVALID_TARGET_ITEM_INDEX = 15,
			CANNOT_FIND_ITEM_DECK_SLOT = 16,
			CANNOT_ITEM_CHNAGE_SLOT_EMPTY = 17,
			CANNOT_DECREASE_GOLD = 18,
			EQUAL_ITEM_STORAGE_SLOT_ID = 19,
			NOT_ENABLED_ITEM_DECK_SLOT = 20,
			OHTER_EQUIPPED_ITEM_DECK_SLOT = 21,
			EQUIPPED_ITEM_DECK_SLOT = 22,
			NOT_DEFINED_DB_RESULT_CODE = 23,
			UNKNOWN = 24,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 25,
			INVALID_RESEND_RESULT_PACKET_ID = 26,
			INVALID_PACKET_SEQUENCE_NO = 27,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 28,
			SYSTEM_ERROR = 29,
			NOT_SETTING_TIME_GUILD_MATCHUP_DECK = 30,
			/// <summary>
			/// MAX (31) is one past the highest real code, 30, and is passed both to the base
			/// constructor and to ParseEnum.
			/// </summary>
			MAX = 31
		}

		public eResultCode ResultCode
		{
			// The getter parses the stored integer back into this enum, handing MAX to ParseEnum
			// along with it; the setter stores the plain integer, so NOT_ENOUGH_GOLD becomes 8.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}

		public PKTItemChangeResult() : base((int) eResultCode.MAX)
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemChangeResult;
		}

		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			// This returns a new packet built from the text and leaves this instance unchanged, so
			// callers must use the return value.
			return JsonReader.Deserialize< PKTItemChangeResult >(data);
		}

		public override bool IsRestart()
		{
			// Exactly four codes mean restart. EXPIRED_AUTH_KEY_UPDATE_TIME is one of them;
			// INVALID_AUTH_KEY is not, because IsForceClose handles it.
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
			// This test is the same as IsInvalidAuthKey: only INVALID_AUTH_KEY forces a close.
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
