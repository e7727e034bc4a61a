//=================================================================================================
//! @file		: PKTGameLoginResult.cs
//! @date		: 2013/07/20
//! @brief		: 클라이언트가 로그인 하는 패킷
//!				  <- C2S_LOGIN
//!			      -> S2C_LOGIN_RESULT
//=================================================================================================


using Packet.Base;

using VELDANIA;
using System;

namespace Packet
{
	//=================================================================================================
	//! @brief	: 클라이언트가 로그인 하는 패킷
	//=================================================================================================
	public class PKTGameLoginResult : JSONResultPacketBase
	{
		/// <summary>
		/// The members have no explicit values, so each name's number is its position: SUCCEED is
		/// 0, INVALID_AUTH_KEY 8, EXPIRED_AUTH_KEY_UPDATE_TIME 15, SYSTEM_ERROR 17 and MAX 18.
		/// Inserting or moving a member renumbers everything after it, which changes what is sent
		/// and how received codes are read.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED,

			INVALID_ACCOUNT_ID,
			BANNED_ACCOUNT,
			NOT_DEFINED_DB_RESULT_CODE,
			DATABASE_ERROR,
			UNKNOWN,
			CANNOT_LOAD_GAME_DATA,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			TERMINATE_MEMBERSHIP,
			PERMANENT_EXPULSION,
			SANCTIONS,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SERVER_CHECK,
			SYSTEM_ERROR,
			MAX
		}
		
		public eResultCode ResultCode		
		{
			// Converts the base class's integer code, passing MAX as the second argument; setting
			// BANNED_ACCOUNT stores 2.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}

		public string	AuthKey	{ get; set; } // 최초 로그인일 때에만 클라이언트에게 보내준다 //total핸들러에서 처리됨  
		public long		accountSN { get; set; }
		/// <summary>
		/// Both dates start at DateTime.MinValue and keep that value unless the server assigns
		/// them.
		/// </summary>
		public DateTime PlaySanctionDateTime { get; set; }
		public DateTime DropOutDateTime { get; set; }
		public String RestrictMsg { get; set; }

		
		/// <summary>
		/// Passes MAX (18) to the base constructor and gives every extra field a non-null default.
		/// A result serialized with a failure code therefore still carries an empty AuthKey and
		/// RestrictMsg, a zero accountSN and MinValue dates.
		/// </summary>
		public PKTGameLoginResult() : base((int)(eResultCode.MAX))
		{
			AuthKey		= string.Empty;
			accountSN	= 0;
			PlaySanctionDateTime = DateTime.MinValue;
			DropOutDateTime	= DateTime.MinValue;
			RestrictMsg = string.Empty;

		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGameLoginResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize( this);
		}

		public override IPacket Unmarshal( string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGameLoginResult>(data);
		}

		/// <summary>
		/// Uses the same four restart codes as the other results, with EXPIRED_AUTH_KEY_UPDATE_TIME
		/// counted as a restart rather than a forced close. Login-only failures such as
		/// BANNED_ACCOUNT, SANCTIONS or SERVER_CHECK return false from both this method and
		/// IsForceClose.
		/// </summary>
		public override bool IsRestart()
		{
			if( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
				|| ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
				|| ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
				|| ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
			{
				return true;
			}

			return false;
		}

		public override bool IsForceClose()
		{
			if( ResultCode == eResultCode.INVALID_AUTH_KEY)
			{
				return true;
			}

			return false;
		}

		public override bool IsInvalidAuthKey()
		{
			if( ResultCode != eResultCode.INVALID_AUTH_KEY)
			{
				return false;
			}

			return true;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The mapping follows this enum's positions, so the same call stores 7 here but 1 in the
		/// drop-out result.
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
