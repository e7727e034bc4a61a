/*
 * Reply to starting a taboo tower stage: outcome codes plus the stage power, missions, guild
 * buffs, money and a new-mail flag. ResultCode is a typed view of the base class's integer
 * PacketResultCode. The Is... queries and SetResultCode... setters map the base class's generic
 * cases onto this enum. The whole object travels as JSON through JsonFx.
 */
using VELDANIA;
using Packet.Base;
using Packet.Data;

namespace Packet
{
	public class PKTTabooTowerStartResult : JSONResultPacketBase
	{
		/// <summary>
		/// Values are written out explicitly, so reordering members keeps each code's integer on
		/// the wire. A new code must take an unused number, and MAX is 25.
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
			CANNOT_FIND_STAGE_CLAER_OPEN_DATA = 13,
			NOT_DEFINED_DB_RESULT_CODE = 14,
			UNKNOWN = 15,
			CANNOT_UPDATE_FRIEND_USE_DATETIME = 16,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 17,
			INVALID_RESEND_RESULT_PACKET_ID = 18,
			INVALID_PACKET_SEQUENCE_NO = 19,
			CANNOT_UPDATE_LAST_PLAY_STAGE_INDEX = 20,
			NOT_ENOUGH_MONEY = 21,
			CANNOT_UPDATE_PROPERTY = 22,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 23,
			SYSTEM_ERROR = 24,
			MAX = 25
		}

		/// <summary>
		/// Reading parses PacketResultCode through EnumUtility.ParseEnum with MAX given as the
		/// second argument; writing casts the enum to int.
		/// </summary>
		public PKTTabooTowerStartResult.eResultCode ResultCode
		{
			get
			{
				return EnumUtility.ParseEnum<PKTTabooTowerStartResult.eResultCode>(this.PacketResultCode, PKTTabooTowerStartResult.eResultCode.MAX);
			}
			set
			{
				this.PacketResultCode = (int)value;
			}
		}

		public StagePowerData StagePowerData
		{
			get;
			set;
		}

		public MissionDataList MissionDataList
		{
			get;
			set;
		}

		public GuildBuffDataMap GuildBuffDataMap
		{
			get;
			set;
		}

		public MoneyData MoneyData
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
		/// 25 is MAX's explicit value, passed as a literal. Each nested data object is allocated
		/// here, so a result built in code can be filled in without null checks, and
		/// NewMailReceived starts false.
		/// </summary>
		public PKTTabooTowerStartResult() : base(25)
		{
			this.StagePowerData = new StagePowerData();
			this.MissionDataList = new MissionDataList();
			this.GuildBuffDataMap = new GuildBuffDataMap();
			this.MoneyData = new MoneyData();
			this.NewMailReceived = false;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTTabooTowerStartResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		/// <summary>
		/// Deserialize returns a fresh object; this instance is not filled in.
		/// </summary>
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTTabooTowerStartResult>(data);
		}

		/// <summary>
		/// The restart codes are 19, 18, 17 and 23: invalid sequence number, invalid resend id,
		/// failed Redis validation update and expired auth key time. Every other code gives false.
		/// </summary>
		public override bool IsRestart()
		{
			return this.ResultCode == PKTTabooTowerStartResult.eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == PKTTabooTowerStartResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID || this.ResultCode == PKTTabooTowerStartResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == PKTTabooTowerStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// INVALID_AUTH_KEY (2) is the only code that forces a close. An expired key time restarts
		/// instead.
		/// </summary>
		public override bool IsForceClose()
		{
			return this.ResultCode == PKTTabooTowerStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsInvalidAuthKey()
		{
			return this.ResultCode == PKTTabooTowerStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return this.ResultCode == PKTTabooTowerStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// The method name mentions a game DB, but this enum has a single distribution-data code,
		/// CANNOT_FIND_DB_DISTRIBUTION_DATA (1), and that is what gets set.
		/// </summary>
		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			this.ResultCode = PKTTabooTowerStartResult.eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = PKTTabooTowerStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = PKTTabooTowerStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = PKTTabooTowerStartResult.eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = PKTTabooTowerStartResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = PKTTabooTowerStartResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = PKTTabooTowerStartResult.eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		public override void SetSystemError()
		{
			this.ResultCode = PKTTabooTowerStartResult.eResultCode.SYSTEM_ERROR;
		}
	}
}
