/*
 * Builds the server's reply to an arena start request. It carries a result code, stage power, the
 * chosen opponent, updated missions, money and a new-mail flag. The code is stored as an int in
 * the base class and exposed through the typed ResultCode property. JsonFx handles Marshal and
 * Unmarshal, and the overrides translate this packet's numbers to generic restart, forced-close
 * and auth-key checks.
 */
namespace Packet
{
	public class PKTArenaStartResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// These values differ from the other result packets; for example,
		/// INVALID_PACKET_SEQUENCE_NO is 24 here but 21 in the adventure stop result. Generic
		/// errors should therefore be set only through the override methods below.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,
			DATABASE_ERROR = 3,
			CANNOT_LOAD_GAME_DATA = 4,
			ACCOUNT_DATA_SAVE_FAILURE = 5,
			NOT_DEFINED_DB_RESULT_CODE = 6,
			UNKNOWN = 7,
			CANNOT_FIND_OPPONENTS = 8,
			CANNOT_FIND_OPPONENT = 9,
			INVALID_SKILL_DECK_ID = 10,
			INVALID_STAGE_INDEX = 11,
			INVALID_STAGE_TYPE = 12,
			INVALID_LEVEL = 13,
			NOT_ENOUGH_POWER = 14,
			CANNOT_UPDATE_ACCOUNT_INFO = 15,
			CANNOT_FIND_ARENA_SEASON_INFO = 16,
			CANNOT_FIND_MY_BATTLE_INFO = 17,
			CANNOT_FIND_SEASON_PLAYERS_LENGTH = 18,
			CANNOT_FIND_BATTLE_RANKING = 19,
			CLOSE_TIME = 20,
			CANNOT_FIND_BATTLE_SCORE = 21,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 22,
			INVALID_RESEND_RESULT_PACKET_ID = 23,
			INVALID_PACKET_SEQUENCE_NO = 24,
			CANNOT_UPDATE_LAST_PLAY_STAGE_INDEX = 25,
			NOT_ENOUGH_CASH = 26,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 27,
			INACTIVE_SERVICE = 28,
			SYSTEM_ERROR = 29,
			MAX = 30
		}

		/// <summary>
		/// The setter casts the enum into the base class's int PacketResultCode. The getter parses
		/// it back with ParseEnum, passing MAX as the second argument.
		/// </summary>
		public Packet.PKTArenaStartResult.eResultCode ResultCode
		{
			get
			{
				return VELDANIA.EnumUtility.ParseEnum<Packet.PKTArenaStartResult.eResultCode>(this.PacketResultCode, Packet.PKTArenaStartResult.eResultCode.MAX);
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

		/// <summary>
		/// JsonFx writes the property name as the JSON key, so this lower-case name is part of the
		/// wire format and cannot be renamed on one side only.
		/// </summary>
		public Packet.Data.ArenaOpponentData opponentData
		{
			get;
			set;
		}

		public Packet.Data.MissionDataList UpdateMissionDataList
		{
			get;
			set;
		}

		public Packet.Data.MoneyData MoneyData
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
		/// 30 matches eResultCode.MAX and must move with it. Each Data member starts as a new
		/// object, and NewMailReceived starts false.
		/// </summary>
		public PKTArenaStartResult() : base(30)
		{
			this.StagePowerData = new Packet.Data.StagePowerData();
			this.opponentData = new Packet.Data.ArenaOpponentData();
			this.UpdateMissionDataList = new Packet.Data.MissionDataList();
			this.MoneyData = new Packet.Data.MoneyData();
			this.NewMailReceived = false;
		}

		public override Packet.ePacketId GetPacketId()
		{
			return Packet.ePacketId.PKTArenaStartResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<Packet.PKTArenaStartResult>(data);
		}

		/// <summary>
		/// True for 24, 23, 22 and 27. The last of these, EXPIRED_AUTH_KEY_UPDATE_TIME, is also
		/// reported by IsExpiredAuthKeyUpdateTime.
		/// </summary>
		public override bool IsRestart()
		{
			return this.ResultCode == Packet.PKTArenaStartResult.eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == Packet.PKTArenaStartResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID || this.ResultCode == Packet.PKTArenaStartResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == Packet.PKTArenaStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// Has the same condition as IsInvalidAuthKey, so both report code 2 together.
		/// </summary>
		public override bool IsForceClose()
		{
			return this.ResultCode == Packet.PKTArenaStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsInvalidAuthKey()
		{
			return this.ResultCode == Packet.PKTArenaStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return this.ResultCode == Packet.PKTArenaStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			this.ResultCode = Packet.PKTArenaStartResult.eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = Packet.PKTArenaStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = Packet.PKTArenaStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = Packet.PKTArenaStartResult.eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = Packet.PKTArenaStartResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = Packet.PKTArenaStartResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = Packet.PKTArenaStartResult.eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		/// <summary>
		/// Stores 29, this enum's SYSTEM_ERROR value, in PacketResultCode.
		/// </summary>
		public override void SetSystemError()
		{
			this.ResultCode = Packet.PKTArenaStartResult.eResultCode.SYSTEM_ERROR;
		}
	}
}
