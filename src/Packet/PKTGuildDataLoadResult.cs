/*
 * Carries the reply to a guild data load: a result code, the guild serial, the guild's info,
 * member, skill and buff maps, the account's guild info and a flag for a guild master change.
 * ResultCode converts the base class's integer code to and from eResultCode, Marshal and Unmarshal
 * move the whole object through JsonFx, and the IResultPacket overrides classify codes and let
 * shared code set common errors.
 */
namespace Packet
{
	public class PKTGuildDataLoadResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// 20 equals the integer value of MAX below, matching the pairing in the other result
		/// packets.
		/// </summary>
		public PKTGuildDataLoadResult() : base(20)
		{
			// All containers are created empty, so a fresh or failed reply gives callers empty
			// maps and info objects rather than null.
			GuildInfoData				= new Packet.Data.GuildInfoData();
			GuildMemberDataMap			= new Packet.Data.GuildMemberDataMap();
			GuildSkillDataMap			= new Packet.Data.GuildSkillDataMap();
			GuildBuffDataMap			= new Packet.Data.GuildBuffDataMap();
			AccountGuildInfoData		= new Packet.Data.AccountGuildInfoData();
			IsGuildMasterChange			= false;
		}

		/// <summary>
		/// Numbering runs from SUCCEED = 0, so INVALID_AUTH_KEY = 3, NOT_GUILD_MEMBER = 9,
		/// CANNOT_RESET_ATTENDANCE = 10 and SYSTEM_ERROR = 19; inserting a member before MAX
		/// renumbers every later code.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			GUILD_DATABASE_ERROR,
			MEMBER_GAME_DATABASE_ERROR,
			GAME_DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			CANNOT_FIND_GUILD_DATA_INFO,
			NOT_GUILD_MEMBER,
			CANNOT_RESET_ATTENDANCE,
			CANNOT_UPDATE_ACCOUNT_GUILD_INFO,
			CANNOT_FIND_MEMBER_ACCOUNT_INFO,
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
			// MAX is the fallback handed to ParseEnum for the stored integer.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(this.PacketResultCode, eResultCode.MAX); }
			set { this.PacketResultCode = (int)value; }
		}

		/// <summary>
		/// Guild_SN is not set in the constructor, but as a long it already starts at 0.
		/// </summary>
		public long Guild_SN									{ get; set; }
		public Packet.Data.GuildInfoData GuildInfoData			{ get; set; }
		public Packet.Data.GuildMemberDataMap GuildMemberDataMap	{ get; set; }
		public Packet.Data.GuildSkillDataMap GuildSkillDataMap	{ get; set; }
		public Packet.Data.GuildBuffDataMap GuildBuffDataMap	{ get; set; }
		public Packet.Data.AccountGuildInfoData AccountGuildInfoData	{ get; set; }
		public bool IsGuildMasterChange							{ get; set; }

		#region IPacket implementation

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildDataLoadResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildDataLoadResult>(data);
		}

		#endregion

		#region IResultPacket implementation

		public override bool IsRestart()
		{
			// Only the four session codes return true; NOT_GUILD_MEMBER and the other load
			// failures do not restart.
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
			// The shared "game DB distribution" setter stores the general
			// CANNOT_FIND_DB_DISTRIBUTION_DATA (1), not the guild-specific code 2.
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
