/*
 * Reply to stopping the weekly maze, whose only payload is the outcome code. The typed ResultCode
 * reads and writes the integer PacketResultCode kept by JSONResultPacketBase. The overrides below
 * are how the base class asks whether a code means restart or close, and how it records generic
 * failures here. JsonFx carries the object as JSON.
 */
using VELDANIA;
using Packet.Base;

namespace Packet
{
	public class PKTWeeklyMazeStopResult : JSONResultPacketBase
	{
		/// <summary>
		/// Same list and numbering as the start reply, SUCCEED 0 through SYSTEM_ERROR 12 with MAX
		/// 13; each value follows the member's position.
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

		/// <summary>
		/// ParseEnum receives PacketResultCode, with MAX as its second argument; the setter stores
		/// the cast int.
		/// </summary>
		public PKTWeeklyMazeStopResult.eResultCode ResultCode
		{
			get
			{
				return EnumUtility.ParseEnum<PKTWeeklyMazeStopResult.eResultCode>(this.PacketResultCode, PKTWeeklyMazeStopResult.eResultCode.MAX);
			}
			set
			{
				this.PacketResultCode = (int)value;
			}
		}

		/// <summary>
		/// The base receives 13, MAX's present value, as a literal that will not track edits to the
		/// enum.
		/// </summary>
		public PKTWeeklyMazeStopResult() : base(13)
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTWeeklyMazeStopResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTWeeklyMazeStopResult>(data);
		}

		/// <summary>
		/// Sequence number (10), resend id (9), Redis validation (8) and expired auth key time (11)
		/// ask for a restart; SUCCEED and every other code do not.
		/// </summary>
		public override bool IsRestart()
		{
			return this.ResultCode == PKTWeeklyMazeStopResult.eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == PKTWeeklyMazeStopResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID || this.ResultCode == PKTWeeklyMazeStopResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == PKTWeeklyMazeStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// Only INVALID_AUTH_KEY (2) forces a close, and it is also the one code IsInvalidAuthKey
		/// accepts.
		/// </summary>
		public override bool IsForceClose()
		{
			return this.ResultCode == PKTWeeklyMazeStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsInvalidAuthKey()
		{
			return this.ResultCode == PKTWeeklyMazeStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return this.ResultCode == PKTWeeklyMazeStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			this.ResultCode = PKTWeeklyMazeStopResult.eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = PKTWeeklyMazeStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = PKTWeeklyMazeStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = PKTWeeklyMazeStopResult.eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = PKTWeeklyMazeStopResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = PKTWeeklyMazeStopResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = PKTWeeklyMazeStopResult.eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		public override void SetSystemError()
		{
			this.ResultCode = PKTWeeklyMazeStopResult.eResultCode.SYSTEM_ERROR;
		}
	}
}
