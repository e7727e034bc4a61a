/*
 * Reply to starting the weekly maze, carrying only an outcome code. ResultCode is a typed view of
 * the integer PacketResultCode in JSONResultPacketBase. The Is... overrides classify that code for
 * the base class, and the SetResultCode... overrides let the base class store generic failures in
 * this enum's terms. The whole packet is serialized with JsonFx.
 */
using VELDANIA;
using Packet.Base;

namespace Packet
{
	public class PKTWeeklyMazeStartResult : JSONResultPacketBase
	{
		/// <summary>
		/// Implicit values from 0 make SYSTEM_ERROR 12 and MAX 13. A member inserted earlier shifts
		/// every later integer.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			ACCOUNT_DATA_SAVE_FAILURE,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MAX
		}

		public PKTWeeklyMazeStartResult.eResultCode ResultCode
		{
			get
			{
				return EnumUtility.ParseEnum<PKTWeeklyMazeStartResult.eResultCode>(this.PacketResultCode, PKTWeeklyMazeStartResult.eResultCode.MAX);
			}
			set
			{
				this.PacketResultCode = (int)value;
			}
		}

		/// <summary>
		/// 13 is MAX's current value, given as a plain literal; no other state is set here.
		/// </summary>
		public PKTWeeklyMazeStartResult() : base(13)
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTWeeklyMazeStartResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		/// <summary>
		/// Returns a new object read from the JSON and leaves this one alone.
		/// </summary>
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTWeeklyMazeStartResult>(data);
		}

		/// <summary>
		/// Of the thirteen codes before MAX, four return true: 8, 9, 10 and 11.
		/// </summary>
		public override bool IsRestart()
		{
			return this.ResultCode == PKTWeeklyMazeStartResult.eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == PKTWeeklyMazeStartResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID || this.ResultCode == PKTWeeklyMazeStartResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == PKTWeeklyMazeStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// INVALID_AUTH_KEY (2) alone forces a close.
		/// </summary>
		public override bool IsForceClose()
		{
			return this.ResultCode == PKTWeeklyMazeStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsInvalidAuthKey()
		{
			return this.ResultCode == PKTWeeklyMazeStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return this.ResultCode == PKTWeeklyMazeStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			this.ResultCode = PKTWeeklyMazeStartResult.eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = PKTWeeklyMazeStartResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = PKTWeeklyMazeStartResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = PKTWeeklyMazeStartResult.eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = PKTWeeklyMazeStartResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = PKTWeeklyMazeStartResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = PKTWeeklyMazeStartResult.eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		public override void SetSystemError()
		{
			this.ResultCode = PKTWeeklyMazeStartResult.eResultCode.SYSTEM_ERROR;
		}
	}
}
