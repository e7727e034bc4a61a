/*
 * Carries the reply to a guild creation request: a result code, the new guild's serial, a gold
 * amount and the account's guild info. The integer code sits in the base class and ResultCode
 * converts it to and from eResultCode, whose member order is the wire numbering. JsonFx serializes
 * the whole object, and the IResultPacket overrides classify codes and set the shared error codes.
 */
namespace Packet
{
	public class PKTGuildCreateResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// 34 equals the integer value of MAX in this longer enum, the same pairing the other
		/// result packets keep.
		/// </summary>
		public PKTGuildCreateResult() : base(34)
		{
			Guild_SN			= 0;
			Gold				= 0;
			// The guild info object is created here, so a fresh reply, including a failed one,
			// never exposes null for it.
			AccountGuildInfoData	= new Packet.Data.AccountGuildInfoData();
		}

		/// <summary>
		/// Numbering runs from SUCCEED = 0 with a single CANNOT_FIND_DB_DISTRIBUTION_DATA = 1, so
		/// INVALID_AUTH_KEY = 2, EXISTED_GUILD_NAME = 8, NOT_ENOUGH_GOLD = 24 and SYSTEM_ERROR =
		/// 33.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			GAME_DATABASE_ERROR,
			GUILD_DATABASE_ERROR,
			NAME_COMPARE_DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			OHTER_GUILD_MEMBER,
			EXISTED_GUILD_NAME,
			CANNOT_INSERT_GUILD_NAME,
			CANNOT_INSERT_GUILD_DATA,
			CANNOT_INSERT_GUILD_MEMBER_DATA,
			CANNOT_INSERT_GUILD_SKILL_DATA,
			CANNOT_INSERT_GUILD_BUFF_DATA,
			CANNOT_INSERT_GUILD_LOCK_DATA,
			CANNOT_UPDATE_ACCOUNT_GUILD_INFO,
			GUILD_NAME_MAX_LENGTH_OVER,
			GUILD_NAME_MIN_LENGTH_UNDER,
			GUILD_NAME_PROFANITY,
			GUILD_NAME_SPECIAL_WORD,
			GUILD_INTRODUCTION_MAX_LENGTH_OVER,
			NOT_CLEAR_GUILD_DESTROY_DATE_TIME,
			CANNOT_ADD_GUILD_DATA,
			GUILD_DATA_LOAD_FAILURE,
			NOT_ENOUGH_GOLD,
			CANNOT_DECREASE_GOLD,
			CANNOT_FOUND_GUILD_INFO,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,

			MAX,
		}

		public eResultCode ResultCode
		{
			// MAX is the fallback passed to ParseEnum for the stored integer.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(this.PacketResultCode, eResultCode.MAX); }
			set { this.PacketResultCode = (int)value; }
		}

		public long Guild_SN			{ get; set; }
		public int Gold					{ get; set; }
		public Packet.Data.AccountGuildInfoData AccountGuildInfoData	{ get; set; }

		#region IPacket implementation

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildCreateResult;
		}

		public override string Marshal ()
		{
			return JsonFx.Json.JsonWriter.Serialize (this);
		}

		public override Packet.Base.IPacket Unmarshal (string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildCreateResult> (data);
		}

		#endregion

		#region IResultPacket implementation

		public override bool IsRestart()
		{
			// Only the four session codes ask for a restart; name, length and gold failures return
			// false.
			if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
				this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
				this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
				this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
				return true;

			return false;
		}

		public override bool IsForceClose()
		{
			// Only INVALID_AUTH_KEY forces a close.
			if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
				return true;

			return false;
		}

		public override bool IsInvalidAuthKey()
		{
			if (this.ResultCode != eResultCode.INVALID_AUTH_KEY)
				return false;

			return true;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if (this.ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
				return false;

			return true;
		}

		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			// This enum has no separate game database code, so the shared "game DB distribution"
			// setter stores the general CANNOT_FIND_DB_DISTRIBUTION_DATA (1).
			this.ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		public override void SetSystemError()
		{
			this.ResultCode = eResultCode.SYSTEM_ERROR;
		}

		#endregion
	}
}
