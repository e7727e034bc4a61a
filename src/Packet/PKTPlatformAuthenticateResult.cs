/*
 * Describes the server's answer to a platform authentication request as a result code only, with
 * no extra data. A typed enum sits over the base class's integer code, and JsonFx turns the object
 * into JSON and back. The Is overrides classify the current code, and the SetResultCodeTo
 * overrides store a generic failure in this enum's numbering. Both groups go through the
 * ResultCode property, so they always agree with the stored integer.
 */
using Packet.Base;

using VELDANIA;

namespace Packet
{
	//=================================================================================================
	//! @brief	: 클라이언트에서 플랫폼 인증에 사용하는 패킷
	//=================================================================================================
	public class PKTPlatformAuthenticateResult : JSONResultPacketBase
	{
		/// <summary>
		/// Implicit numbering: INVALID_AUTH_KEY is 2, PLATFORM_AUTHENTICATION_FAILURE 10,
		/// EXPIRED_AUTH_KEY_UPDATE_TIME 11, SYSTEM_ERROR 12 and MAX 13. Inserting a member shifts
		/// every later value.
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

			PLATFORM_AUTHENTICATION_FAILURE,		// 페이스북 인증 실패
			EXPIRED_AUTH_KEY_UPDATE_TIME,			// 서버에서 미치 인증키 갱신을 하지 못했다.
			SYSTEM_ERROR,
			MAX
		}

		public eResultCode ResultCode		
		{
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}

		/// <summary>
		/// Passes MAX (13) to the base constructor; the class adds no fields, so nothing else needs
		/// a default.
		/// </summary>
		public PKTPlatformAuthenticateResult() : base((int)(eResultCode.MAX))
		{
			
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTPlatformAuthenticateResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize( this);
		}

		public override IPacket Unmarshal( string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTPlatformAuthenticateResult>(data);
		}

		/// <summary>
		/// PLATFORM_AUTHENTICATION_FAILURE is in neither this set nor IsForceClose, so it returns
		/// false from both.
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
			if( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// For example, this stores 1, and SetSystemError below stores 12.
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
