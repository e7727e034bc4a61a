//=================================================================================================
//!	@file		:	PKTGameDropOutResult.cs
//!	@date		:	2013/07/20
//!	@brief		:	회원 탈퇴 결과 패킷
//=================================================================================================

// 시스템

// 유니티
using UnityEngine;

// 사용자 정의
using VELDANIA;
using Packet.Base;

namespace Packet
{
	//=================================================================================================
	//!	@brief	:	서버에서 클라이언트로 보내는 회원 탈퇴 결과 패킷
	//=================================================================================================
	public class PKTGameDropOutResult : JSONResultPacketBase
	{
		/// <summary>
		/// Result codes carry explicit numbers, so the integer for each name stays fixed even if
		/// members are reordered. MAX (16) is one past the last real code and is the value the
		/// constructor passes to the base class. The same names have other numbers in the sibling
		/// result packets: INVALID_AUTH_KEY is 2 here but 8 in the login result, so a raw code must
		/// be read through this packet's own enum.
		/// </summary>
		public enum eResultCode : int
		{
			SUCCEED								= 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA	= 1,
			INVALID_AUTH_KEY					= 2,
			DATABASE_ERROR						= 3,
			CANNOT_LOAD_GAME_DATA				= 4,
			NOT_DEFINED_DB_RESULT_CODE			= 5,
			UNKNOWN								= 6,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA	= 7,
			INVALID_RESEND_RESULT_PACKET_ID		= 8,
			INVALID_PACKET_SEQUENCE_NO			= 9,
			EXPIRED_AUTH_KEY_UPDATE_TIME		= 10,
			GUILD_MASTER						= 11,
			GUILD_MEMBER						= 12,
			REDIS_ERROR							= 13,
			SYSTEM_ERROR						= 14,
			ALREADY_DROP_OUT					= 15,
			MAX,
		}

		public eResultCode	ResultCode	
		{
			// Typed view over the integer PacketResultCode held by the base class. The getter
			// converts that integer, passing MAX as the second argument. The setter stores the
			// cast value, so SYSTEM_ERROR is stored as 14.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}

		public PKTGameDropOutResult() : base((int)(eResultCode.MAX))
		{
			
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGameDropOutResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize( this);
		}

		public override IPacket Unmarshal( string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGameDropOutResult>(data);
		}

		/// <summary>
		/// True for exactly four codes: the sequence-number, resend-id, validation-data and
		/// expired-key-update-time failures. Every other code gives false here, including
		/// INVALID_AUTH_KEY, which IsForceClose handles.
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
		/// Written as an early return on mismatch, but in this class it gives the same answer as
		/// IsForceClose, because both are true only for INVALID_AUTH_KEY.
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
			if( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Each SetResultCodeTo override writes one generic failure in this packet's own numbering
		/// through the ResultCode setter, so a caller holding only the base type can set it; here
		/// CANNOT_FIND_DB_DISTRIBUTION_DATA becomes 1. There is no such method for the guild codes
		/// or ALREADY_DROP_OUT; those must be set through ResultCode directly.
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
