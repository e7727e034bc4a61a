/*
 * Describes the reply that lists the platforms linked to an account. It holds a typed result code
 * over the base integer and a list of platform types, and converts to and from JSON through
 * JsonFx. It classifies codes differently from the other result packets:
 * EXPIRED_AUTH_KEY_UPDATE_TIME counts as a forced close, not a restart. The SetResultCodeTo
 * overrides map generic failures into this enum's numbering.
 */
using System.Collections.Generic;

using Packet.Base;
using Packet.DataType;

using VELDANIA;

namespace Packet
{
	//=================================================================================================
	//! @brief	: 클라이언트에서 플랫폼 연동 정보를 요청하는 패킷.
	//=================================================================================================
	public class PKTPlatformLinkedCheckResult : JSONResultPacketBase
	{
		/// <summary>
		/// Implicit numbering puts INVALID_AUTH_KEY at 3, EXPIRED_AUTH_KEY_UPDATE_TIME at 10,
		/// SYSTEM_ERROR at 11, ALREADY_TERMINATE_MEMBERSHIP at 12 and MAX at 13. These values
		/// differ from the other result enums.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED,

			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,

			EXPIRED_AUTH_KEY_UPDATE_TIME,			// 서버에서 미치 인증키 갱신을 하지 못했다.
			SYSTEM_ERROR,
			ALREADY_TERMINATE_MEMBERSHIP,
			MAX
		}
		
		public eResultCode ResultCode		
		{
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}

		public List<ePlatformType>	LinkedPlatformList { get; set; }
		
		public PKTPlatformLinkedCheckResult() : base((int)(eResultCode.MAX))
		{
			// The list is created here, so a reply with no linked platforms, or a failure reply,
			// serializes an empty array rather than null.
			LinkedPlatformList	=	new List<ePlatformType>();
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTPlatformLinkedCheckResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize( this);
		}

		public override IPacket Unmarshal( string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTPlatformLinkedCheckResult>(data);
		}

		/// <summary>
		/// Only three codes trigger a restart here; the expired-key case moves to IsForceClose.
		/// </summary>
		public override bool IsRestart()
		{
			if( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
				|| ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
				|| ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// For EXPIRED_AUTH_KEY_UPDATE_TIME this returns true while IsInvalidAuthKey returns false
		/// and IsExpiredAuthKeyUpdateTime returns true.
		/// </summary>
		public override bool IsForceClose()
		{
			if( ResultCode == eResultCode.INVALID_AUTH_KEY
				|| ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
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
		/// Stores 1 in this enum's numbering; SetResultCodeToInvalidAuthKey stores 3.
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
