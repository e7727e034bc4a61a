namespace Packet
{
	public class PKTFriendRequestResult : Base.JSONResultPacketBase
	{
		/// <summary>
		/// Members count up implicitly from SUCCEED = 0 and travel as integers, so new codes go
		/// just above MAX to keep existing numbers. Here SYSTEM_ERROR is 24 and MAX is 25, and
		/// INVALID_AUTH_KEY is 2 where the adventure start reply uses 3, so the same integer means
		/// different things in different result packets.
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
			MY_FRIEND_LIST_MAX,
			TARGET_FRIEND_LIST_MAX,
			TARGET_IS_A_FRIEND,
			TARGET_ACCEPT_STANDBYLIST_MAX,
			FIND_IN_ACCEPT_STANDBYLIST,
			CANNOT_FIND_MY_FRIEND_DATA,
			CANNOT_FIND_TARGET_FRIEND_DATA,
			CANNOT_INSERT_TO_TARGET_ACCEPT_STANDBYLIST,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			FIND_IN_MY_ACCEPT_STANDBYLIST,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			TARGET_SANCTIONS,
			TARGET_PERMANENT_EXPULSION,
			TARGET_TERMINATE_MEMBERSHIP,
			SYSTEM_ERROR,

			MAX, // 이 위로 추가
		}


		/// <summary>
		/// There is no nested data to build; the base constructor gets MAX as an int, which is 25.
		/// </summary>
		public PKTFriendRequestResult() : base((int)eResultCode.MAX)
		{

		}

		public eResultCode ResultCode
		{
			get	{ return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set	{ PacketResultCode = (int)value;	}
		}

		override public ePacketId GetPacketId()
		{
			return ePacketId.PKTFriendRequestResult;
		}

		override public string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		override public Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTFriendRequestResult>(data);
		}

		/// <summary>
		/// Restart applies to the four packet validation and auth-time codes, numbered 18, 17, 16
		/// and 20 here. These differ from other result packets, so each check has to go through
		/// this class's own enum.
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
		/// Force close happens only on INVALID_AUTH_KEY, stored as 2 in this packet.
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
