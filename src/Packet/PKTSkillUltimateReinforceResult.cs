/*
 * Result packet for an ultimate skill reinforcement, carrying a Gold value and a MissionDataList
 * with the outcome. The outcome is kept as the base class's integer PacketResultCode and read or
 * written through the typed eResultCode. Marshal and Unmarshal convert the whole object to and
 * from JSON; Unmarshal returns a new instance and leaves this one unchanged. The predicates sort
 * codes into restart or force-close handling, and the setter overrides store this enum's numbers
 * for the shared conditions.
 */
namespace Packet
{
	public class PKTSkillUltimateReinforceResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// Values are implicit and sequential from 0: INVALID_AUTH_KEY is 2, SYSTEM_ERROR 27,
		/// MATERIAL_SKILL_LOCKED 28 and MAX 29. Because MATERIAL_SKILL_LOCKED sits after
		/// SYSTEM_ERROR, the shared codes keep their numbers. A new code belongs just before MAX
		/// for the same reason.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			CANNOT_UPDATE_SKILL,
			CANNOT_UPDATE_PROPERTY,
			CANNOT_DELETE_SKILL,
			NOT_ENOUGH_GOLD,
			EQUAL_SKILL_STORAGE_SLOT_ID,
			INVALID_SOURCE_SKILL_FIND_KEY,
			INVALID_MATERIAL_SKILL_FIND_KEY,
			NOT_SOURCE_SKILL_MAX_GRADE,
			NOT_SOURCE_SKILL_ULTIMATE_REINFORCEMENT_MIN_LEVEL,
			SOURCE_SKILL_ULTIMATE_REINFORCEMENT_MAX_LEVEL,
			NOT_ULITMATE_REINFORCE_TYPE,
			NOT_EQUAL_GRADE_SOURCE_SKILL,
			DIFFERENT_TYPE_OF_SOURCE_SKILL,
			NOT_EQUAL_SKILL_USE_TYPE,
			CANNOT_USE_EQUIPPED_MATERIAL_SKILL,
			CANNOT_FIND_ULTIMATE_REINFORCE_PRICE_INFO,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MATERIAL_SKILL_LOCKED,
			MAX
		}

		public PKTSkillUltimateReinforceResult.eResultCode ResultCode
		{
			// MAX, the last member, is passed to ParseEnum as the default value for the stored
			// integer.
			get { return VELDANIA.EnumUtility.ParseEnum<PKTSkillUltimateReinforceResult.eResultCode>( PacketResultCode, PKTSkillUltimateReinforceResult.eResultCode.MAX ); }
			set { PacketResultCode = ( int )value; }
		}

		public int Gold { get; set; }
		public Packet.Data.MissionDataList MissionDataList { get; set; }

		/// <summary>
		/// Gold starts at 0 and MissionDataList as a new object, so neither field is null when the
		/// packet is marshaled.
		/// </summary>
		public PKTSkillUltimateReinforceResult()
			: base( ( int )eResultCode.MAX )
		{
			Gold = 0;
			MissionDataList = new Packet.Data.MissionDataList();
		}

		public override  ePacketId GetPacketId() { return ePacketId.PKTSkillUltimateReinforceResult; }
		public override string	Marshal()		{ return JsonFx.Json.JsonWriter.Serialize( this ); }
		public override Packet.Base.IPacket Unmarshal( string data ) { return JsonFx.Json.JsonReader.Deserialize< PKTSkillUltimateReinforceResult >( data ); }

		public override bool IsRestart()
		{
			if( ( ResultCode == PKTSkillUltimateReinforceResult.eResultCode.INVALID_PACKET_SEQUENCE_NO ) ||
				( ResultCode == PKTSkillUltimateReinforceResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID ) ||
				( ResultCode == PKTSkillUltimateReinforceResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ) ||
				( ResultCode == PKTSkillUltimateReinforceResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME ) )
				return true;

			return false;
		}

		/// <summary>
		/// Only INVALID_AUTH_KEY forces a close; an expired auth key update time goes through
		/// IsRestart instead.
		/// </summary>
		public override bool IsForceClose()
		{
			if( ResultCode == PKTSkillUltimateReinforceResult.eResultCode.INVALID_AUTH_KEY )
				return true;

			return false;
		}

		public override bool IsInvalidAuthKey()
		{
			if( ResultCode != PKTSkillUltimateReinforceResult.eResultCode.INVALID_AUTH_KEY )
				return false;

			return true;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if( ResultCode != PKTSkillUltimateReinforceResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
				return false;

			return true;
		}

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
