/*
 * Carries the server's reply to a guild attendance reward request: a result code plus the guild
 * serial number, a mail list and the reward time. The integer code is stored in the base class's
 * PacketResultCode, and ResultCode converts it to and from eResultCode, so the order of the enum
 * members fixes the numbers that travel in the JSON. Marshal writes the whole object through
 * JsonFx, and Unmarshal builds a fresh instance from a string. The Is... and SetResultCodeTo...
 * overrides let code that only knows the base type classify or set a result without knowing this
 * enum.
 */
namespace Packet
{
	public class PKTGuildAttendanceRewardResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// The 22 passed to the base equals the integer value of MAX below, just as each other
		/// result packet here passes its own MAX value; adding or removing a code moves MAX away
		/// from this number.
		/// </summary>
		public PKTGuildAttendanceRewardResult() : base(22)
		{
			Guild_SN						= 0;
			// The mail list and time are created up front, so a freshly built reply, including a
			// failed one, exposes an empty list rather than null.
			MailDataList					= new Packet.Data.MailDataList();
			GuildAttendanceRewardDateTime	= new System.DateTime();
		}

		/// <summary>
		/// Values are implicit and sequential from SUCCEED = 0, for example INVALID_AUTH_KEY = 3,
		/// NOT_GUILD_MEMBER = 19 and SYSTEM_ERROR = 21; inserting a member anywhere but before MAX
		/// renumbers every later code on the wire.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
			CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			GAME_DATABASE_ERROR,
			GUILD_DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			CANNOT_UPDATE_ACCOUNT_GUILD_INFO,
			CANNOT_FIND_GUILD_DATA_INFO,
			NOT_DEFINED_DB_RESULT_CODE,
			CANNOT_FIND_GUILD_SET_INFO,
			CANNOT_INSERT_MAIL,
			MAIL_DATA_IS_NULL,
			NOT_PASS_ATTENDANCE_REWARD_DATETIME,
			INVALID_ATTENDANCE_REWARD_INFO,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			NOT_GUILD_MEMBER,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,

			MAX,
		}

		public eResultCode ResultCode
		{
			// The stored integer is parsed with MAX given as the fallback value, and the setter
			// simply casts back, so reading and writing go through PacketResultCode only.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(this.PacketResultCode, eResultCode.MAX); }
			set { this.PacketResultCode = (int)value; }
		}

		public long Guild_SN { get; set; }
		public Packet.Data.MailDataList	MailDataList					{ get; set; }
		public System.DateTime			GuildAttendanceRewardDateTime	{ get; set; }

		#region IPacket implementation

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildAttendanceRewardResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildAttendanceRewardResult>(data);
		}

		#endregion

		#region IResultPacket implementation

		public override bool IsRestart()
		{
			// Only the sequence, resend, validation-store and expired-key codes ask for a restart;
			// every other code, INVALID_AUTH_KEY and MAX included, returns false here.
			if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
				this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
				this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
				this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
				return true;

			return false;
		}

		public override bool IsForceClose()
		{
			// An invalid key closes the connection instead, while an expired key update time
			// restarts it through IsRestart above.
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
			this.ResultCode = eResultCode.CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA;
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
