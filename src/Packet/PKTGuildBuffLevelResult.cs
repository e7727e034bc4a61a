/*
 * Carries the reply to a guild buff level request: a result code and the guild point value. As in
 * the other result packets, ResultCode reads and writes the integer kept in the base class, JsonFx
 * handles the JSON in both directions, and the Is... and SetResultCodeTo... overrides map shared
 * error handling onto this packet's own enum.
 */
namespace Packet
{
	public class PKTGuildBuffLevelResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// 21 equals the integer value of MAX in this enum, the same pairing every result packet
		/// here keeps between its base argument and its MAX.
		/// </summary>
		public PKTGuildBuffLevelResult() : base(21)
		{
			GuildPoint = 0;
		}

		/// <summary>
		/// Numbering runs from SUCCEED = 0, so NOT_GUILD_MASTER = 8, NOT_ENOUGH_GUILD_POINT = 9 and
		/// SYSTEM_ERROR = 20; unlike the other result enums there is one DATABASE_ERROR rather than
		/// separate game and guild database codes.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
			CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			ACCOUNT_DATA_SAVE_FAILURE,
			CANNOT_GUILD_DATA_INFO,
			NOT_GUILD_MASTER,
			NOT_ENOUGH_GUILD_POINT,
			NOT_ENOUGH_GUILD_LEVEL,
			INVALID_GUILD_BUFF_LEVEL,
			CANNOT_UPDATE_GUILD_BUFF_LEVEL,
			NOT_DEFINED_DB_RESULT_CODE,
			INVALID_GUILD_BUFF_INFO,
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
			// MAX is the fallback handed to ParseEnum for the stored integer; the setter writes
			// the cast value straight back.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(this.PacketResultCode, eResultCode.MAX); }
			set { this.PacketResultCode = (int)value; }
		}

		public int GuildPoint	{ get; set; }

		#region IPacket implementation

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildBuffLevelResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildBuffLevelResult>(data);
		}

		#endregion

		#region IResultPacket implementation

		public override bool IsRestart()
		{
			// Restart is asked for only on the four session codes; guild-specific failures such as
			// NOT_ENOUGH_GUILD_POINT return false.
			if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
				this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
				this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
				this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
				return true;

			return false;
		}

		public override bool IsForceClose()
		{
			// Only INVALID_AUTH_KEY forces a close; the expired-key case goes through IsRestart
			// instead.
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
