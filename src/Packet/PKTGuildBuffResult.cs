/*
 * Carries the reply to a guild buff request: a result code, the guild serial, a gold amount, a
 * buff value and a start time. ResultCode converts the base class's integer code to this enum and
 * back, Marshal and Unmarshal move the whole object through JsonFx, and the IResultPacket
 * overrides sort codes into restart and forced-close cases and let shared code set common errors.
 */
namespace Packet
{
	public class PKTGuildBuffResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// 21 matches the integer value of MAX below, the same pairing kept by the other result
		/// packets here.
		/// </summary>
		public PKTGuildBuffResult() : base(21)
		{
			// Guild_SN is not assigned here, but as a long it already starts at 0.
			Gold		= 0;
			BuffValue	= 0;
			// new System.DateTime() is DateTime.MinValue, the value StartDateTime keeps until the
			// server sets it.
			StartDateTime = new System.DateTime();
		}

		/// <summary>
		/// Implicit numbering from SUCCEED = 0 gives NOT_GUILD_MEMBER = 8, NOT_ENOUGH_GOLD = 13,
		/// CANNOT_UPDATE_GOLD_TO_DATABASE = 18 and SYSTEM_ERROR = 20; inserting a member before MAX
		/// renumbers all later codes.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_GAME_DB_DISTRIBUTION_DATA,
			CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			GAME_DATABASE_ERROR,
			GUILD_DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			CANNOT_FIND_GUILD_DATA_INFO,
			NOT_GUILD_MEMBER,
			CANNOT_UPDATE_GUILD_BUFF,
			NOT_DEFINED_DB_RESULT_CODE,
			INVALID_GUILD_BUFF_INFO,
			INVALID_GUILD_BUFF_TYPE,
			NOT_ENOUGH_GOLD,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			CANNOT_UPDATE_GOLD_TO_DATABASE,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,

			MAX,
		}

		public eResultCode ResultCode
		{
			// The stored integer is parsed with MAX as the fallback value.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(this.PacketResultCode, eResultCode.MAX); }
			set { this.PacketResultCode = (int)value; }
		}

		public long Guild_SN			{ get; set; }
		public int Gold					{ get; set; }
		public int BuffValue			{ get; set; }
		public System.DateTime StartDateTime	{ get; set; }

		#region IPacket implementation
		
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildBuffResult;
		}
		
		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}
		
		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildBuffResult>(data);
		}

		#endregion

		#region IResultPacket implementation

		public override bool IsRestart()
		{
			// Only the sequence, resend, validation-store and expired-key codes return true; gold
			// and buff failures do not restart.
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
