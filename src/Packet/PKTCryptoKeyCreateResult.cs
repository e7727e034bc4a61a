/*
 * Reply to the crypto key request. It returns the key string, an account serial number, the
 * account id and a list of linked platforms along with a result code, all serialized with JsonFx.
 * ResultCode is a typed view over the base class's integer PacketResultCode, and the classifiers
 * and SetResultCodeTo... overrides act on that single stored value. The constructor leaves every
 * field set to an empty or zero value, so a new instance has no null members.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Packet.Base;
using Packet.DataType;
using Packet.Data;

using VELDANIA;
using JsonFx.Json;

namespace Packet
{
	public class PKTCryptoKeyCreateResult : JSONResultPacketBase 
	{
		/// <summary>
		/// Counts from SUCCEED = 0: INVALID_AUTH_KEY is 2, EXPIRED_AUTH_KEY_UPDATE_TIME is 11 and
		/// MAX is 13. The numbers are specific to this packet and change if members are inserted.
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
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MAX,
		}
		
		public eResultCode ResultCode { 
			// Converts the stored int through EnumUtility.ParseEnum with MAX as the second
			// argument; the setter casts, so INVALID_RESEND_RESULT_PACKET_ID is stored as 9.
			get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
			set { PacketResultCode = (int)value; }
		}
		
		public string CryptoKey {
			get;
			set;
		}
		
		public Int64 AccountSN {
			get;
			set;
		}
		
		public string AccountId {
			get; 
            set;
		}
		
		/// <summary>
		/// Starts as an empty list rather than null, so it can be enumerated or appended to without
		/// a null check.
		/// </summary>
		public List<ePlatformType> LinkedPlatformList {
			get;
			set;
		}
		
		/// <summary>
		/// Hands (int)MAX, 13, to the base constructor, then sets every property to an empty or
		/// zero starting value.
		/// </summary>
		public PKTCryptoKeyCreateResult()  : base( (int)eResultCode.MAX )
        {
			CryptoKey = string.Empty;
			
			AccountSN = 0;
			
			AccountId = string.Empty;
			
			LinkedPlatformList = new List<ePlatformType>();
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTCryptoKeyCreateResult;
		}
		
		public override string Marshal()
		{
			return JsonWriter.Serialize( this );
		}
		
		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize<PKTCryptoKeyCreateResult> ( data );
		}
		
		public override bool IsRestart()
		{
			// True for the sequence, resend, validation-data and expired-key codes;
			// INVALID_AUTH_KEY is left to IsForceClose.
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
			// Matches IsForceClose in this class, as both accept only INVALID_AUTH_KEY.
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
		/// Setter overrides replace the stored code, so the last one called determines the reply.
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
