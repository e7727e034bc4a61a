/*
 * Builds the server's reply to a collecting dungeon start request. It carries a result code, stage
 * power, cash, guild buff and guild skill slot data, updated missions and a new-mail flag. The
 * code is stored as an int in the base class and read through the typed ResultCode property.
 * JsonFx handles JSON conversion, and the overrides translate this packet's numbering to generic
 * restart, forced-close and auth-key checks.
 */
namespace Packet
{
	public class PKTCollectingDungeonStartResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// This enum is numbered independently. Its SYSTEM_ERROR is 29, the same as the arena start
		/// result but not the adventure stop result's 23, so codes must not be copied between
		/// packets by value.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,
			DATABASE_ERROR = 3,
			CANNOT_LOAD_GAME_DATA = 4,
			ACCOUNT_DATA_SAVE_FAILURE = 5,
			INVALID_CHARACTER_SN = 6,
			INVALID_STAGE_INDEX = 7,
			INVALID_STAGE_TYPE = 8,
			INVALID_SKILL_DECK_ID = 9,
			NOT_ENOUGH_POWER = 10,
			CANNOT_UPDATE_ACCOUNT_INFO = 11,
			CANNOT_PROCEED_STAGE = 12,
			CANNOT_PROCEED_FOR_STAGE_CONSTRAINT = 13,
			CANNOT_UPDATE_STAGE_CONSTRAINT_DATA = 14,
			CANNOT_FIND_STAGE_CLAER_OPEN_DATA = 15,
			CANNOT_FIND_ZONE_INFO = 16,
			DISABLED_STAGE_INDEX = 17,
			DAY_OF_WEEK_IS_DIFFERENT = 18,
			NOT_DEFINED_DB_RESULT_CODE = 19,
			UNKNOWN = 20,
			CANNOT_UPDATE_FRIEND_USE_DATETIME = 21,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 22,
			INVALID_RESEND_RESULT_PACKET_ID = 23,
			INVALID_PACKET_SEQUENCE_NO = 24,
			CANNOT_UPDATE_PROPERTY = 25,
			CANNOT_UPDATE_LAST_PLAY_STAGE_INDEX = 26,
			NOT_ENOUGH_MONEY = 27,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 28,
			SYSTEM_ERROR = 29,
			MAX = 30
		}

		/// <summary>
		/// The setter casts the enum into PacketResultCode. The getter parses that int back through
		/// ParseEnum, with MAX as the second argument.
		/// </summary>
		public Packet.PKTCollectingDungeonStartResult.eResultCode ResultCode
		{
			get
			{
				return VELDANIA.EnumUtility.ParseEnum<Packet.PKTCollectingDungeonStartResult.eResultCode>(this.PacketResultCode, Packet.PKTCollectingDungeonStartResult.eResultCode.MAX);
			}
			set
			{
				this.PacketResultCode = (int)value;
			}
		}

		public Packet.Data.StagePowerData StagePowerData
		{
			get;
			set;
		}

		public int Cash
		{
			get;
			set;
		}

		public Packet.Data.GuildBuffDataMap GuildBuffDataMap
		{
			get;
			set;
		}

		public Packet.Data.GuildSkillSlotData GuildSkillSlotData
		{
			get;
			set;
		}

		public Packet.Data.MissionDataList MissionDataList
		{
			get;
			set;
		}

		public bool NewMailReceived
		{
			get;
			set;
		}

		/// <summary>
		/// 30 equals eResultCode.MAX and must change with it. Each Data member starts as a new
		/// object, Cash starts at 0 and NewMailReceived starts false.
		/// </summary>
		public PKTCollectingDungeonStartResult() : base(30)
		{
			this.StagePowerData = new Packet.Data.StagePowerData();
			this.Cash = 0;
			this.GuildBuffDataMap = new Packet.Data.GuildBuffDataMap();
			this.GuildSkillSlotData = new Packet.Data.GuildSkillSlotData();
			this.MissionDataList = new Packet.Data.MissionDataList();
			this.NewMailReceived = false;
		}

		public override Packet.ePacketId GetPacketId()
		{
			return Packet.ePacketId.PKTCollectingDungeonStartResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<Packet.PKTCollectingDungeonStartResult>(data);
		}

		/// <summary>
		/// True for 24, 23, 22 and 28. Code 28 is also reported by IsExpiredAuthKeyUpdateTime.
		/// </summary>
		public override bool IsRestart()
		{
			return this.ResultCode == Packet.PKTCollectingDungeonStartResult.eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == Packet.PKTCollectingDungeonStartResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID || this.ResultCode == Packet.PKTCollectingDungeonStartResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == Packet.PKTCollectingDungeonStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// Shares its condition with IsInvalidAuthKey: only code 2 forces a close.
		/// </summary>
		public override bool IsForceClose()
		{
			return this.ResultCode == Packet.PKTCollectingDungeonStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsInvalidAuthKey()
		{
			return this.ResultCode == Packet.PKTCollectingDungeonStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return this.ResultCode == Packet.PKTCollectingDungeonStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// Each setter stores this packet's number through ResultCode; for example, this call
		/// writes 1 into PacketResultCode.
		/// </summary>
		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			this.ResultCode = Packet.PKTCollectingDungeonStartResult.eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = Packet.PKTCollectingDungeonStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = Packet.PKTCollectingDungeonStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = Packet.PKTCollectingDungeonStartResult.eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = Packet.PKTCollectingDungeonStartResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = Packet.PKTCollectingDungeonStartResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = Packet.PKTCollectingDungeonStartResult.eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		/// <summary>
		/// Writes 29, this enum's SYSTEM_ERROR value.
		/// </summary>
		public override void SetSystemError()
		{
			this.ResultCode = Packet.PKTCollectingDungeonStartResult.eResultCode.SYSTEM_ERROR;
		}
	}
}
