//=================================================================================================
//! @file		: PKTPlatformLinkingResult.cs
//! @date		: 2013/07/20
//! @brief		: 플랫폼 연동 요청의 결과 패킷
//!				  <- C2S_LINKING
//!				  -> S2C_LINKING_RESULT
//=================================================================================================


using Packet.Base;

using VELDANIA;
using Packet.DataType;

namespace Packet
{
	//=================================================================================================
	//! @brief	: 플랫폼 연동 요청의 결과 패킷
	//=================================================================================================
	public class PKTPlatformLinkingResult : JSONResultPacketBase
	{
		/// <summary>
		/// Implicit numbering: INVALID_AUTH_KEY is 2, EXPIRED_AUTH_KEY_UPDATE_TIME 10,
		/// PLATFORM_AUTHENTICATION_FAILURE 11, ALREADY_LINKED_PLATFORM 12, SYSTEM_ERROR 13 and MAX
		/// 14. Adding a member before any of these renumbers it.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED,

			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,

			EXPIRED_AUTH_KEY_UPDATE_TIME,			// 서버에서 미치 인증키 갱신을 하지 못했다.
			PLATFORM_AUTHENTICATION_FAILURE,		// 페이스북 인증 실패.
			ALREADY_LINKED_PLATFORM,				// 페이스북 계정이 연동되어 있다.
			SYSTEM_ERROR,
			MAX
		}

		/// <summary>
		/// Passes MAX (14) to the base constructor. It starts the three extra fields at false,
		/// empty and zero, so a failure reply still serializes them without nulls.
		/// </summary>
		public PKTPlatformLinkingResult() : base((int)(eResultCode.MAX))
		{
            IsAlreadyCreate = false;
            Nickname = string.Empty;
            CharacterLevel = 0;
		}

        public bool IsAlreadyCreate { get; set; }
        public string Nickname { get; set; }
        public int CharacterLevel { get; set; }

		public eResultCode ResultCode		
		{
			// Converts the base integer, passing MAX as the second argument; setting
			// ALREADY_LINKED_PLATFORM stores 12.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTPlatformLinkingResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize( this);
		}

		public override IPacket Unmarshal( string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTPlatformLinkingResult>(data);
		}

		/// <summary>
		/// ALREADY_LINKED_PLATFORM and PLATFORM_AUTHENTICATION_FAILURE match neither this set nor
		/// IsForceClose, so both return false for them.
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

		/// <summary>
		/// Gives the same answer as IsForceClose here: true only for INVALID_AUTH_KEY.
		/// </summary>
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
		/// Stores 1; the other overrides below store this enum's values, such as 8 for the
		/// invalid-resend code and 13 for SetSystemError.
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
