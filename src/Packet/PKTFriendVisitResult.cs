namespace Packet
{
	public class PKTFriendVisitResult : Base.JSONResultPacketBase
	{
		/// <summary>
		/// Codes number from SUCCEED = 0 in declaration order and are sent as integers, so add new
		/// ones directly above MAX; SYSTEM_ERROR is 21 and MAX is 22.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			CANNOT_FIND_FRIEND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			ACCOUNT_DATA_SAVE_FAILURE,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			CANNOT_FIND_FRIEND_DATA,
			CANNOT_FIND_FRIEND_ACCOUNT_DATA,
			INVALID_FRIEND_ACCOUNT_DATA_TO_REDIS,
			CANNOT_FIND_FRIEND_CHARACTER_DATA,
			TARGET_IS_NOT_FRIEND,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			TARGET_SANCTIONS,
			TARGET_PERMANENT_EXPULSION,
			TARGET_TERMINATE_MEMBERSHIP,
			SYSTEM_ERROR,

			MAX, // 이 위로 추가
		}


		public PKTFriendVisitResult() : base((int)eResultCode.MAX)
		{
			// The two enum fields start at their Max member, the level at 1 rather than 0, and the
			// costume index at 0. Every deck, storage and talent object is created empty.
			CharacterTarget = DataType.eCharacterTarget.Max;
			CharacterGrade = DataType.eCharacterGrade.Max;
			CharacterLevel = 1;
			CostumeIndex = 0;
			SkillDeckData = new Data.SkillDeckData();
			SkillStorageData = new Data.SkillStorageData();
			ItemDeckData = new Data.ItemDeckData();
			ItemStorageData = new Data.ItemStorageData();
			CharacterTalentDataMap = new Data.CharacterTalentDataMap();
		}

		public eResultCode ResultCode
		{
			get	{ return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set	{ PacketResultCode = (int)value;	}
		}

		public DataType.eCharacterTarget CharacterTarget { get; set; }
		public DataType.eCharacterGrade CharacterGrade { get; set; }
		public int CharacterLevel { get; set; }
		public int CostumeIndex { get; set; }
		public Data.SkillDeckData SkillDeckData { get; set; }
		public Data.SkillStorageData SkillStorageData { get; set; }
		public Data.ItemDeckData ItemDeckData { get; set; }
		public Data.ItemStorageData ItemStorageData { get; set; }
		public Data.CharacterTalentDataMap CharacterTalentDataMap { get; set; }

		override public ePacketId GetPacketId()
		{
			return ePacketId.PKTFriendVisitResult;
		}

		override public string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		override public Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTFriendVisitResult>(data);
		}

		/// <summary>
		/// Restart applies to codes 16, 15, 14 and 17 here: packet sequence, resend id, validation
		/// write and expired auth time.
		/// </summary>
		override public bool IsRestart()
		{
			if(eResultCode.INVALID_PACKET_SEQUENCE_NO == ResultCode ||
				eResultCode.INVALID_RESEND_RESULT_PACKET_ID == ResultCode ||
				eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA == ResultCode ||
				eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME == ResultCode)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only INVALID_AUTH_KEY, value 3 in this enum, forces a close.
		/// </summary>
		override public bool IsForceClose()
		{
			if(eResultCode.INVALID_AUTH_KEY == ResultCode)
			{
				return true;
			}
			return false;
		}
		
		override public bool IsInvalidAuthKey()
		{
			return eResultCode.INVALID_AUTH_KEY == ResultCode;
		}

		override public bool IsExpiredAuthKeyUpdateTime()
		{
			return eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME == ResultCode;
		}

		/// <summary>
		/// Writes the general CANNOT_FIND_DB_DISTRIBUTION_DATA, value 1, not the friend-specific
		/// code 2 declared beside it.
		/// </summary>
		override public void SetResultCodeToCannotFindGameDBDistributionData()
		{
			ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		override public void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		override public void SetResultCodeToInvalidAuthKey()
		{
			ResultCode = eResultCode.INVALID_AUTH_KEY;
		}

		override public void SetResultCodeToUnknown()
		{
			ResultCode = eResultCode.UNKNOWN;
		}

		override public void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		override public void SetResultCodeToInvalidResendResultPacketId()
		{
			ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		override public void SetResultCodeToInvalidPacketSequenceNo()
		{
			ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		override public void SetSystemError()
		{
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
}
