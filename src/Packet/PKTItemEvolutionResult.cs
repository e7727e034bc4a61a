/*
 * Holds the server's reply to an item evolution. A typed result code sits over the base integer,
 * and the reply also carries the new item's slot, its data, a count, gold and mission data.
 * Marshal and Unmarshal convert the whole object to and from JSON. The Is* checks and
 * SetResultCodeTo* overrides follow the same pattern as the other result packets, but this enum
 * uses its own numbers.
 */
using JsonFx.Json;
using Packet.Base;
using VELDANIA;
using Packet.Data;

namespace Packet
{
	public class PKTItemEvolutionResult : JSONResultPacketBase
	{
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,
			DATABASE_ERROR = 3,
			CANNOT_LOAD_GAME_DATA = 4,
			INVALID_ITEM_EVOLUTION_INFO = 5,
			INVALID_SOURCE_ITEM_INDEX = 6,
			INVALID_MATERIAL_ITEM_INDEX = 7,
			INVALID_EVOLUTION_ITEM_INDEX = 8,
			NOT_ENOUGH_GOLD = 9,
			NOT_ENOUGH_MATERIAL_COUNT = 10,
			NOT_ITEM_TYPE_ARMOR = 11,
			NOT_ITEM_TYPE_MATERIAL = 12,
			NOT_ITEM_REINFORCEMENT_MAX_LEVEL = 13,
			CANNOT_USE_EQUIPED_SOURCE_ITEM = 14,
			ITEM_CREATE_FAILURE = 15,
			NOT_DEFINED_DB_RESULT_CODE = 16,
			UNKNOWN = 17,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 18,
			INVALID_RESEND_RESULT_PACKET_ID = 19,
			INVALID_PACKET_SEQUENCE_NO = 20,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 21,
			SYSTEM_ERROR = 22,
			MATERIAL_ITEM_LOCKED = 23,
			/// <summary>
			/// MAX (24) comes right after MATERIAL_ITEM_LOCKED (23), so a new code must go before
			/// MAX and MAX must move up by one.
			/// </summary>
			MAX = 24,
		}

		public eResultCode ResultCode
		{
			// The getter parses the stored integer with MAX passed in as well. The setter stores
			// the integer, so NOT_ENOUGH_MATERIAL_COUNT is sent as 10.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
		/// <summary>
		/// This payload is filled in only by callers; here it keeps the constructor's defaults.
		/// </summary>
		public int NewItemStorageSlotId { get; set; }
		public ItemData NewItemData { get; set; }
		public int Count { get; set; }
		public int Gold { get; set; }
		public MissionDataList MissionDataList { get; set; }

		public PKTItemEvolutionResult() : base((int) eResultCode.MAX)
		{
			NewItemStorageSlotId = 0;
			// Both objects are created empty, so the fields are not null on a new result, even
			// when a failure result never fills them.
			NewItemData = new ItemData();
			MissionDataList = new MissionDataList();
			Count = 0;
			Gold = 0;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemEvolutionResult;
		}

		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			// The result is a new object and this instance is left unchanged.
			return JsonReader.Deserialize< PKTItemEvolutionResult >(data);
		}

		public override bool IsRestart()
		{
			// These four codes mean restart, with EXPIRED_AUTH_KEY_UPDATE_TIME counted here rather
			// than in IsForceClose.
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
			// Only INVALID_AUTH_KEY, code 2 here, forces a close.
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
