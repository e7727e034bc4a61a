/*
 * Reply carrying the outcome of an arena reward request. It holds a mail list and the previous
 * season's play ranking, and is serialized with JsonFx. ResultCode maps this class's own enum onto
 * the base class's integer PacketResultCode. The restart and force-close tests and the
 * SetResultCodeTo... overrides all go through that one value. Unlike the other files, the enum
 * helper is called by its full VELDANIA namespace because no using directive imports it.
 */
using Packet.Base;
using JsonFx.Json;
using Packet.Data;

namespace Packet
{
	public class PKTArenaPlayRewardResult : JSONResultPacketBase
	{
		/// <summary>
		/// Sequential from SUCCEED = 0, so INVALID_AUTH_KEY is 2, EXPIRED_AUTH_KEY_UPDATE_TIME is
		/// 20, CLOSE_TIME is 23 and MAX is 24. Adding a member anywhere but before MAX shifts later
		/// codes.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			ACCOUNT_DATA_SAVE_FAILURE,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			CANNOT_FIND_SEASON_DATA,
			CANNOT_FIND_BEFORE_SEASON_PLAY_DATA,
			ALREADY_RECEIVED_REWARD,
			CANNOT_FIND_REWARD_INFO,
			FAILED_ADD_MAIL,
			MAIL_DATA_SAVE_FAILURE,
			CANNOT_SAVE_ARENA_DATA_TE_REDIS,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			MAILBOX_FULL,
			CANNOT_FIND_RANING,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			INACTIVE_SERVICE,
			SYSTEM_ERROR,
			CLOSE_TIME,
			MAX,
		}
		
		public eResultCode ResultCode { 
			// Parses the shared int via EnumUtility.ParseEnum, passing MAX as the second argument;
			// the setter writes the int cast, so MAILBOX_FULL becomes 18.
			get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
		
		public MailDataList MailDataList { 
			get;
			set;
		}
		
		public long prevSeasonPlayRanking { 
			get;
			set;
		}
		
		/// <summary>
		/// Passes (int)MAX, 24, to the base constructor. It creates an empty MailDataList so the
		/// property is never null on a new instance.
		/// </summary>
		public PKTArenaPlayRewardResult() : base((int) eResultCode.MAX)
		{
			MailDataList = new MailDataList();
			// Starts at -1 rather than the numeric default of 0.
			prevSeasonPlayRanking = -1;
		}
		
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTArenaPlayRewardResult;
		}
		
		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}
		
		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize<PKTArenaPlayRewardResult>(data);
		}
		
		public override bool IsRestart()
		{
			// Only these four codes ask for a restart; codes such as MAILBOX_FULL or CLOSE_TIME
			// give false from both this test and IsForceClose.
			if( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO || 
			    ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
			    ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
			    ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return true;
			return false;
		}
		
		public override bool IsForceClose()
		{
			if( ResultCode == eResultCode.INVALID_AUTH_KEY )
				return true;
			return false;
		}

		public override bool IsInvalidAuthKey()
		{
			// Same result as IsForceClose here, because INVALID_AUTH_KEY is the only code that
			// test accepts.
			if( ResultCode != eResultCode.INVALID_AUTH_KEY )
				return false;
			return true;
		}
		
		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return false;
			return true;
		}
		
		/// <summary>
		/// Each setter override writes through ResultCode and overwrites any earlier code.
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
