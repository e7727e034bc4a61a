namespace Packet
{
	public class PKTFriendSkillListResult : Base.JSONResultPacketBase
	{
		/// <summary>
		/// The implicit numbering from SUCCEED = 0 is what goes on the wire, so append new members
		/// just above MAX; SYSTEM_ERROR is 21 and MAX is 22 here.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			ACCOUNT_DATA_SAVE_FAILURE,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			TARGET_IS_NOT_FRIEND,
			INVALID_FRIEND_ACCOUNT_DATA_TO_REDIS,
			CANNOT_FIND_FRIEND_ACCOUNT_DATA,
			CANNOT_FIND_FRIEND_DATA,
			CANNOT_FIND_FRIEND_DB_DISTRIBUTION_DATA,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			CANNOT_FIND_FRIEND_SKILL_STORAGE_DATA,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			TARGET_SANCTIONS,
			TARGET_PERMANENT_EXPULSION,
			TARGET_TERMINATE_MEMBERSHIP,
			SYSTEM_ERROR,

			MAX, // 이 위로 추가
		}


		/// <summary>
		/// SkillStorageData is created here so a new reply starts with an empty storage object
		/// rather than null.
		/// </summary>
		public PKTFriendSkillListResult() : base((int)eResultCode.MAX)
		{
			SkillStorageData = new Data.SkillStorageData();
		}

		public eResultCode ResultCode
		{
			// The getter passes MAX to ParseEnum as its second argument. The setter stores the raw
			// cast, so EXPIRED_AUTH_KEY_UPDATE_TIME is written as 17.
			get	{ return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set	{ PacketResultCode = (int)value;	}
		}

		public Data.SkillStorageData SkillStorageData { get; set; }
	
		override public ePacketId GetPacketId()
		{
			return ePacketId.PKTFriendSkillListResult;
		}

		override public string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		override public Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTFriendSkillListResult>(data);
		}

		/// <summary>
		/// Returns true for the packet sequence, resend id, validation write and expired auth-time
		/// codes, which are 15, 14, 13 and 17 in this enum. Every other code, including SUCCEED,
		/// gives false.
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
		/// Only INVALID_AUTH_KEY, value 2, leads to a forced close.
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
