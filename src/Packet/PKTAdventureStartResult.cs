namespace Packet
{
	public class PKTAdventureStartResult : Base.JSONResultPacketBase
	{
		/// <summary>
		/// Members take implicit values counting up from SUCCEED = 0, and the setter below sends
		/// them as plain integers. Inserting a member anywhere but just above MAX therefore shifts
		/// the number of every later code; here SYSTEM_ERROR is 32 and MAX is 33.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			DATABASE_ERROR,
			ACCOUNT_DATA_SAVE_FAILURE,
			INVALID_AUTH_KEY,
			INVALID_ACCOUNT_DATA_IN_REDIS,
			INVALID_CHARACTER_SN,
			INVALID_STAGE_INDEX,
			INVALID_STAGE_TYPE,
			INVALID_SKILL_DECK_ID,
			NOT_ENOUGH_POWER,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			CANNOT_LOAD_GAME_DATA,
			CANNOT_UPDATE_ACCOUNT_INFO,
			CANNOT_PROCEED_STAGE,
			CANNOT_FIND_STAGE_CLAER_OPEN_DATA,
			NOT_DEFINED_DB_RESULT_CODE,
			CANNOT_FIND_FRIEND_DATA,
			TARGET_IS_NOT_FRIEND,
			ALREADY_BEEN_USED_FRIEND,
			FRIEND_DATA_SAVE_FAILURE,
			CANNOT_FIND_FRIEND_BATTLE_INFO,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			CANNOT_UPDATE_LAST_PLAY_STAGE_INDEX,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			TARGET_SANCTIONS,
			TARGET_PERMANENT_EXPULSION,
			TARGET_TERMINATE_MEMBERSHIP,
			CANNOT_CLEAR_STAGE_FOR_CONTINUOUS_ADVENTURE_MODE,
			NOT_ENOUGH_GOLD,
			SYSTEM_ERROR,
			
			MAX, // 이 위로 추가
		}


		/// <summary>
		/// The base constructor receives MAX cast to int, 33 here, which is one past the last real
		/// code.
		/// </summary>
		public PKTAdventureStartResult() : base((int)eResultCode.MAX)
		{
			StagePowerData = new Data.StagePowerData();
			MissionDataList = new Data.MissionDataList();
			FriendSkillDeckData = new Data.SkillDeckData();
			FriendSkillStorageData = new Data.SkillStorageData();
			FriendItemDeckData = new Data.ItemDeckData();
			FriendItemStorageData = new Data.ItemStorageData();
			FriendCharacterTalentDataMap = new Data.CharacterTalentDataMap();

			GuildBuffDataMap = new Packet.Data.GuildBuffDataMap();
			GuildSkillSlotData = new Packet.Data.GuildSkillSlotData();

			Gold = 0;
			NewMailReceived = false;
		}

		public eResultCode ResultCode
		{
			// Reads the stored integer back through EnumUtility.ParseEnum, passing MAX as the
			// second argument. The setter stores the plain cast, so SYSTEM_ERROR is written as 32.
			get	{ return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set	{ PacketResultCode = (int)value;	}
		}

		public Data.StagePowerData StagePowerData { get; set; }

		public Data.MissionDataList MissionDataList { get; set; }

		public Data.SkillDeckData FriendSkillDeckData { get; set; }
		public Data.SkillStorageData FriendSkillStorageData { get; set; }
		public Data.ItemDeckData FriendItemDeckData { get; set; }
		public Data.ItemStorageData FriendItemStorageData { get; set; }
		public Data.CharacterTalentDataMap FriendCharacterTalentDataMap { get; set; }

		public Data.GuildBuffDataMap GuildBuffDataMap { get; set; }
		public Data.GuildSkillSlotData GuildSkillSlotData { get; set; }

		public int Gold { get; set; }
		public bool NewMailReceived { get; set; }

		override public ePacketId GetPacketId()
		{
			return ePacketId.PKTAdventureStartResult;
		}

		override public string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		override public Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTAdventureStartResult>(data);
		}

		/// <summary>
		/// Four codes count as restart: a bad packet sequence number, a bad resend packet id, a
		/// failed packet validation write, and an expired auth key update time, which
		/// IsExpiredAuthKeyUpdateTime also reports.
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
		/// Only INVALID_AUTH_KEY forces a close, the same single code IsInvalidAuthKey tests.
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
