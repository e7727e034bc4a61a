/*
 * Reply to character creation: a result code plus the created character's data, item storage and
 * skill storage. Reading and writing ResultCode goes through the int kept in the base class. The
 * base setters therefore land on this enum's numbers; for example, SetResultCodeToInvalidAuthKey
 * stores 3 here but 2 in the revival reply. Callers then use IsRestart, IsForceClose and the
 * auth-key checks to decide how to react.
 */
using VELDANIA;
using Packet.Base;
using Packet.Data;

namespace Packet
{
	public class PKTCharacterCreateResult : JSONResultPacketBase
	{
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			CANNOT_LOAD_GAME_DATA = 2,
			INVALID_AUTH_KEY = 3,
			CANNOT_ADD_CHARACTER = 4,
			CANNOT_ADD_ITEM_STORAGE_DATA = 5,
			CANNOT_ADD_SKILL_STORAGE_DATA = 6,
			CHARACTER_MAX_COUNT = 7,
			CHARACTER_INDEX_ALREADY_EXISTS = 8,
			INVALID_CHARACTER_INDEX = 9,
			NOT_DEFINED_DB_RESULT_CODE = 10,
			DATABASE_ERROR = 11,
			UNKNOWN = 12,
			CANNOT_ADD_ITEM_TO_ITEM_DECK = 13,
			CANNOT_ADD_SKILL_TO_SKILL_DECK = 14,
			CANNOT_UPDATE_APPEARANCE = 15,
			INVALID_COSTUME_INDEX = 16,
			CANNOT_INSERT_COSTUME_STORAGE = 17,
			CANNOT_INSERT_ITEM_RECORD = 18,
			CANNOT_INSERT_SKILL_RECORD = 19,
			ACCOUNT_DATA_SAVE_FAILURE = 20,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 21,
			INVALID_RESEND_RESULT_PACKET_ID = 22,
			INVALID_PACKET_SEQUENCE_NO = 23,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 24,
			SYSTEM_ERROR = 25,
			MAX = 26
		}

		/// <summary>
		/// The getter passes the stored int and MAX to EnumUtility.ParseEnum. The setter stores the
		/// member's number, so ResultCode and PacketResultCode always describe the same value.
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

		public CharacterData CharacterData
		{
			get;
			set;
		}

		public ItemStorageData ItemStorageData
		{
			get;
			set;
		}

		public SkillStorageData SkillStorageData
		{
			get;
			set;
		}

		/// <summary>
		/// The base receives 26, which is eResultCode.MAX, so a new reply does not read as SUCCEED
		/// (0) until a code is set.
		/// </summary>
		public PKTCharacterCreateResult()
			: base(26)
		{
			// All three data objects start non-null, so a reader can use them even on a failure
			// reply.
			CharacterData = new CharacterData();
			ItemStorageData = new ItemStorageData();
			SkillStorageData = new SkillStorageData();
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTCharacterCreateResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTCharacterCreateResult>(data);
		}

		/// <summary>
		/// Four codes ask for a restart: INVALID_PACKET_SEQUENCE_NO (23),
		/// INVALID_RESEND_RESULT_PACKET_ID (22), CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA (21)
		/// and EXPIRED_AUTH_KEY_UPDATE_TIME (24). For example, 24 returns true and 3 returns false.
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
		/// Only INVALID_AUTH_KEY (3) forces a close. The expired-key case goes to IsRestart instead
		/// in this class.
		/// </summary>
		public override bool IsForceClose()
		{
			if (ResultCode == eResultCode.INVALID_AUTH_KEY)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// In this class, this is the same condition as IsForceClose.
		/// </summary>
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
		/// Each setter from here down stores this class's own member, for example 1 here.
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
		/// Stores 25.
		/// </summary>
		public override void SetSystemError()
		{
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
}
