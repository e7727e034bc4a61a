/*
 * Builds the server's reply to a collecting dungeon list request. It carries a result code and the
 * dungeon list. The code is kept as an int in the base class and exposed through the typed
 * ResultCode property. JsonFx serialises the packet, and the overrides map its numbers onto
 * generic restart, forced-close and auth-key checks.
 */
namespace Packet
{
	public class PKTCollectingDungeonListResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// This enum holds only the shared codes, so its numbers are smaller than in the other
		/// result packets. INVALID_PACKET_SEQUENCE_NO, for instance, is 10 here.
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
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 8,
			INVALID_RESEND_RESULT_PACKET_ID = 9,
			INVALID_PACKET_SEQUENCE_NO = 10,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 11,
			SYSTEM_ERROR = 12,
			MAX = 13
		}

		/// <summary>
		/// The setter stores the cast int in PacketResultCode. The getter parses it back through
		/// ParseEnum, passing MAX as the second argument.
		/// </summary>
		public Packet.PKTCollectingDungeonListResult.eResultCode ResultCode
		{
			get
			{
				return VELDANIA.EnumUtility.ParseEnum<Packet.PKTCollectingDungeonListResult.eResultCode>(this.PacketResultCode, Packet.PKTCollectingDungeonListResult.eResultCode.MAX);
			}
			set
			{
				this.PacketResultCode = (int)value;
			}
		}

		public Packet.Data.CollectingDungeonDataList CollectingDungeonDataList
		{
			get;
			set;
		}

		/// <summary>
		/// 13 equals eResultCode.MAX, and the two must stay equal when codes are added. The dungeon
		/// list starts as a new, non-null object.
		/// </summary>
		public PKTCollectingDungeonListResult() : base(13)
		{
			this.CollectingDungeonDataList = new Packet.Data.CollectingDungeonDataList();
		}

		public override Packet.ePacketId GetPacketId()
		{
			return Packet.ePacketId.PKTCollectingDungeonListResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<Packet.PKTCollectingDungeonListResult>(data);
		}

		/// <summary>
		/// True for 10, 9, 8 and 11. Code 11 is also what IsExpiredAuthKeyUpdateTime tests for.
		/// </summary>
		public override bool IsRestart()
		{
			return this.ResultCode == Packet.PKTCollectingDungeonListResult.eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == Packet.PKTCollectingDungeonListResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID || this.ResultCode == Packet.PKTCollectingDungeonListResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == Packet.PKTCollectingDungeonListResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override bool IsForceClose()
		{
			return this.ResultCode == Packet.PKTCollectingDungeonListResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsInvalidAuthKey()
		{
			return this.ResultCode == Packet.PKTCollectingDungeonListResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return this.ResultCode == Packet.PKTCollectingDungeonListResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// These setters let code that only knows the base type record a generic outcome with this
		/// packet's number; for example, SetSystemError stores 12.
		/// </summary>
		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			this.ResultCode = Packet.PKTCollectingDungeonListResult.eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = Packet.PKTCollectingDungeonListResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = Packet.PKTCollectingDungeonListResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = Packet.PKTCollectingDungeonListResult.eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = Packet.PKTCollectingDungeonListResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = Packet.PKTCollectingDungeonListResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = Packet.PKTCollectingDungeonListResult.eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		public override void SetSystemError()
		{
			this.ResultCode = Packet.PKTCollectingDungeonListResult.eResultCode.SYSTEM_ERROR;
		}
	}
}
