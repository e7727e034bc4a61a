/*
 * Builds the server's reply to an arena stop request. It holds a result code, the score before the
 * match, the score gained and updated missions. The code lives as an int in the base class behind
 * the typed ResultCode property. JSON conversion goes through JsonFx, and the overrides map this
 * packet's numbers onto generic restart, forced-close and auth-key checks.
 */
namespace Packet
{
	public class PKTArenaStopResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// This enum has its own numbering; for example, PLAY_TIME_IS_TOO_SHORT is 10 here but 16
		/// in the adventure stop result.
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
			INVALID_STAGE_INDEX = 8,
			INVALID_STAGE_TYPE = 9,
			PLAY_TIME_IS_TOO_SHORT = 10,
			BATTLE_RANK_DATA_SAVE_FAILURE = 11,
			PLAY_RANK_DATA_SAVE_FAILURE = 12,
			CANNOT_FIND_ARENA_SEASON_INFO = 13,
			CANNOT_SAVE_BATTLE_RANKING = 14,
			CANNOT_SAVE_PLAY_RANKING = 15,
			CLOSE_TIME = 16,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 17,
			INVALID_RESEND_RESULT_PACKET_ID = 18,
			INVALID_PACKET_SEQUENCE_NO = 19,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 20,
			INACTIVE_SERVICE = 21,
			SYSTEM_ERROR = 22,
			MAX = 23
		}

		/// <summary>
		/// Written as an int into PacketResultCode and read back through ParseEnum, with MAX as the
		/// second argument.
		/// </summary>
		public Packet.PKTArenaStopResult.eResultCode ResultCode
		{
			get
			{
				return VELDANIA.EnumUtility.ParseEnum<Packet.PKTArenaStopResult.eResultCode>(this.PacketResultCode, Packet.PKTArenaStopResult.eResultCode.MAX);
			}
			set
			{
				this.PacketResultCode = (int)value;
			}
		}

		public int BeforeScore
		{
			get;
			set;
		}

		public int AcquiredScore
		{
			get;
			set;
		}

		public Packet.Data.MissionDataList MissionDataList
		{
			get;
			set;
		}

		/// <summary>
		/// 23 equals eResultCode.MAX, so both change together. Both scores start at 0, and the
		/// mission list starts as a new object.
		/// </summary>
		public PKTArenaStopResult() : base(23)
		{
			this.BeforeScore = 0;
			this.AcquiredScore = 0;
			this.MissionDataList = new Packet.Data.MissionDataList();
		}

		public override Packet.ePacketId GetPacketId()
		{
			return Packet.ePacketId.PKTArenaStopResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<Packet.PKTArenaStopResult>(data);
		}

		/// <summary>
		/// True for 19, 18, 17 and 20. Code 20 also satisfies IsExpiredAuthKeyUpdateTime.
		/// </summary>
		public override bool IsRestart()
		{
			return this.ResultCode == Packet.PKTArenaStopResult.eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == Packet.PKTArenaStopResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID || this.ResultCode == Packet.PKTArenaStopResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == Packet.PKTArenaStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override bool IsForceClose()
		{
			return this.ResultCode == Packet.PKTArenaStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsInvalidAuthKey()
		{
			return this.ResultCode == Packet.PKTArenaStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return this.ResultCode == Packet.PKTArenaStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// Each setter writes this packet's own number through ResultCode; for example, this call
		/// stores 1 and SetSystemError stores 22.
		/// </summary>
		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			this.ResultCode = Packet.PKTArenaStopResult.eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = Packet.PKTArenaStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = Packet.PKTArenaStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = Packet.PKTArenaStopResult.eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = Packet.PKTArenaStopResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = Packet.PKTArenaStopResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = Packet.PKTArenaStopResult.eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		public override void SetSystemError()
		{
			this.ResultCode = Packet.PKTArenaStopResult.eResultCode.SYSTEM_ERROR;
		}
	}
}
