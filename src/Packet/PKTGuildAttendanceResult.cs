/*
 * Reply to the guild attendance request: an enum of outcome codes, the guild serial and the
 * attendance time, plus the result-packet hooks. The typed ResultCode reads and writes the integer
 * PacketResultCode held by JSONResultPacketBase, and every query and setter below goes through it.
 * This lets the base class classify or stamp a failure without knowing this enum. Marshal and
 * Unmarshal carry the whole object as JSON.
 */
using VELDANIA;
using Packet.Base;
using System;

namespace Packet
{
	public class PKTGuildAttendanceResult : JSONResultPacketBase
	{
		/// <summary>
		/// Members take implicit values from 0 in declaration order, so SUCCEED is 0,
		/// INVALID_AUTH_KEY is 4 and MAX is 23. Inserting a member shifts the integer sent for
		/// every later code.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED,
			CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			GAME_DATABASE_ERROR,
			GUILD_DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			CANNOT_FIND_GUILD_DATA_INFO,
			NOT_GUILD_MEMBER,
			CANNOT_RESET_ATTENDANCE,
			CANNOT_UPDATE_ATTENDANCE,
			CANNOT_UPDATE_ATTENDANCE_COUNT,
			CANNOT_UPDATE_ACCOUNT_GUILD_INFO,
			NOT_DEFINED_DB_RESULT_CODE,
			CANNOT_FIND_GUILD_SET_INFO,
			NOT_PASS_ATTENDANCE_DATETIME,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MAX
		}

		/// <summary>
		/// The getter passes the stored integer to EnumUtility.ParseEnum with MAX as the second
		/// argument. The setter stores the cast integer unchanged.
		/// </summary>
		public PKTGuildAttendanceResult.eResultCode ResultCode
		{
			get
			{
				return EnumUtility.ParseEnum<PKTGuildAttendanceResult.eResultCode>(this.PacketResultCode, PKTGuildAttendanceResult.eResultCode.MAX);
			}
			set
			{
				this.PacketResultCode = (int)value;
			}
		}

		public long Guild_SN
		{
			get;
			set;
		}

		public DateTime GuildAttendanceDateTime
		{
			get;
			set;
		}

		/// <summary>
		/// The literal 23 equals MAX's value but is not derived from it, so adding a code before
		/// MAX makes MAX 24 while this stays 23. Guild_SN starts at 0 and the time at
		/// DateTime.MinValue.
		/// </summary>
		public PKTGuildAttendanceResult() : base(23)
		{
			this.Guild_SN = 0L;
			this.GuildAttendanceDateTime = default(DateTime);
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildAttendanceResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		/// <summary>
		/// Returns a new instance built from the JSON; the object it is called on is left
		/// unchanged.
		/// </summary>
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildAttendanceResult>(data);
		}

		/// <summary>
		/// True for the sequence-number, resend-id, Redis-validation and expired-auth-key codes.
		/// For example, EXPIRED_AUTH_KEY_UPDATE_TIME (21) gives true here but false from
		/// IsForceClose.
		/// </summary>
		public override bool IsRestart()
		{
			return this.ResultCode == PKTGuildAttendanceResult.eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == PKTGuildAttendanceResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID || this.ResultCode == PKTGuildAttendanceResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == PKTGuildAttendanceResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// Only INVALID_AUTH_KEY forces a close, which is the same test IsInvalidAuthKey makes.
		/// </summary>
		public override bool IsForceClose()
		{
			return this.ResultCode == PKTGuildAttendanceResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsInvalidAuthKey()
		{
			return this.ResultCode == PKTGuildAttendanceResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return this.ResultCode == PKTGuildAttendanceResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			this.ResultCode = PKTGuildAttendanceResult.eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = PKTGuildAttendanceResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = PKTGuildAttendanceResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = PKTGuildAttendanceResult.eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = PKTGuildAttendanceResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = PKTGuildAttendanceResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = PKTGuildAttendanceResult.eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		public override void SetSystemError()
		{
			this.ResultCode = PKTGuildAttendanceResult.eResultCode.SYSTEM_ERROR;
		}
	}
}
