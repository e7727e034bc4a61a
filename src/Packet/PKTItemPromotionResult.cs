/*
 * Holds the server's reply to an item promotion. The typed result code maps onto the base integer,
 * and the reply also carries the promoted item's data and slot, gold and mission data. Marshal and
 * Unmarshal convert the packet to and from JSON. The Is* checks decide between restart and
 * force-close, and the SetResultCodeTo* overrides let shared code set common failures using this
 * packet's own numbering.
 */
using JsonFx.Json;
using Packet.Base;
using VELDANIA;
using Packet.Data;

namespace Packet
{
	public class PKTItemPromotionResult : JSONResultPacketBase
	{
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,
			DATABASE_ERROR = 3,
			CANNOT_LOAD_GAME_DATA = 4,
			NOT_ENOUGH_GOLD = 5,
			INVALID_ITEM_SLOT_ID = 6,
			INVALID_SOURCE_ITEM_INDEX = 7,
			INVALID_PROMOTION_ITEM_INDEX = 8,
			INVALID_ITEM_CONTENTS_INFO = 9,
			INVALID_ITEM_PROMOTION_INFO = 10,
			ITEM_MAX_GRADE = 11,
			NOT_ITEM_REINFORCEMENT_MAX_LEVEL = 12,
			CANNOT_PROMOTION_ITEM_TYPE = 13,
			CANNOT_EQUIPPED_ITEM_PROMOTION = 14,
			NOT_DEFINED_DB_RESULT_CODE = 15,
			UNKNOWN = 16,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 17,
			INVALID_RESEND_RESULT_PACKET_ID = 18,
			INVALID_PACKET_SEQUENCE_NO = 19,
			CANNOT_FIND_ITEM_PROMOTION_RESULT_INFO = 20,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 21,
			SYSTEM_ERROR = 22,
			SOURCE_ITEM_LOCKED = 23,
			/// <summary>
			/// MAX (24) is one past SOURCE_ITEM_LOCKED (23) and is passed to the base constructor
			/// and to ParseEnum.
			/// </summary>
			MAX = 24,
		}

		public eResultCode ResultCode
		{
			// The setter stores the integer, so ITEM_MAX_GRADE becomes 11; the getter parses it
			// back with MAX alongside.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
		public ItemData NewItemData { get; set; }
		public int NewItemStorageSlotId { get; set; }
		public int Gold { get; set; }
		public MissionDataList MissionDataList { get; set; }

		public PKTItemPromotionResult() : base((int) eResultCode.MAX)
		{
			// The constructor creates an empty ItemData and MissionDataList, so both are non-null
			// before any result is filled in.
			NewItemData = new ItemData();
			NewItemStorageSlotId = 0;
			Gold = 0;
			MissionDataList = new MissionDataList();
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemPromotionResult;
		}

		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			// This builds a separate packet from the text and does not change this instance.
			return JsonReader.Deserialize< PKTItemPromotionResult >(data);
		}

		public override bool IsRestart()
		{
			// The same four restart codes as the other results; here they are numbers 19, 18, 17
			// and 21.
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
			// Only INVALID_AUTH_KEY forces a close.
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
