/*
 * Result packet that returns a RewardMailList with the outcome code. The code lives in the base
 * class as the integer PacketResultCode and is exposed as the typed eResultCode. The Is...
 * predicates map it to restart or force-close handling, and the setter overrides store this enum's
 * numbers for conditions that every result packet shares.
 */
namespace Packet
{
	public class PKTTutorialDataUpdateResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// Values are implicit: SUCCEED 0, INVALID_AUTH_KEY 2, UNKNOWN 5,
		/// EXPIRED_AUTH_KEY_UPDATE_TIME 9, SYSTEM_ERROR 10, MAX 11. Inserting a member renumbers
		/// every later one.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MAX
		}

		public PKTTutorialDataUpdateResult.eResultCode ResultCode
		{
			get { return VELDANIA.EnumUtility.ParseEnum<PKTTutorialDataUpdateResult.eResultCode>( PacketResultCode, PKTTutorialDataUpdateResult.eResultCode.MAX ); }
			set { PacketResultCode = ( int )value; }
		}

		public Packet.Data.MailDataList RewardMailList { get; set; }

		/// <summary>
		/// MAX (11) goes to the base constructor, and RewardMailList starts as a new MailDataList.
		/// </summary>
		public PKTTutorialDataUpdateResult()
			: base( ( int )eResultCode.MAX )
		{
			RewardMailList = new Data.MailDataList();
		}

		public override  ePacketId GetPacketId() { return ePacketId.PKTTutorialDataUpdateResult; }
		public override string	Marshal()		{ return JsonFx.Json.JsonWriter.Serialize( this ); }
		public override Packet.Base.IPacket Unmarshal( string data ) { return JsonFx.Json.JsonReader.Deserialize< PKTTutorialDataUpdateResult >( data ); }

		/// <summary>
		/// Four codes restart: the three packet-validation failures and
		/// EXPIRED_AUTH_KEY_UPDATE_TIME (9).
		/// </summary>
		public override bool IsRestart()
		{
			if( ( ResultCode == PKTTutorialDataUpdateResult.eResultCode.INVALID_PACKET_SEQUENCE_NO ) ||
				( ResultCode == PKTTutorialDataUpdateResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID ) ||
				( ResultCode == PKTTutorialDataUpdateResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ) ||
				( ResultCode == PKTTutorialDataUpdateResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME ) )
				return true;

			return false;
		}

		public override bool IsForceClose()
		{
			if( ResultCode == PKTTutorialDataUpdateResult.eResultCode.INVALID_AUTH_KEY )
				return true;

			return false;
		}

		public override bool IsInvalidAuthKey()
		{
			if( ResultCode != PKTTutorialDataUpdateResult.eResultCode.INVALID_AUTH_KEY )
				return false;

			return true;
		}

		/// <summary>
		/// True only for EXPIRED_AUTH_KEY_UPDATE_TIME, a code that also makes IsRestart true.
		/// </summary>
		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if( ResultCode != PKTTutorialDataUpdateResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return false;

			return true;
		}

		/// <summary>
		/// Each setter writes through ResultCode, so the stored integer is this enum's value, for
		/// example 1 for CANNOT_FIND_DB_DISTRIBUTION_DATA.
		/// </summary>
		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			ResultCode = eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			ResultCode = eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		public override void SetSystemError()
		{
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
}
