/*
 * Result packet for the skill unequip request, carrying a CharacterGrade next to the outcome. The
 * outcome is stored as the base class's integer PacketResultCode and exposed as the typed
 * eResultCode. Predicates classify it for restart or force-close handling, and the setter
 * overrides write this enum's numbers for conditions that all result packets share.
 */
namespace Packet
{
	public class PKTSkillUnequipResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// Implicit values run from 0: INVALID_AUTH_KEY 2, EXPIRED_AUTH_KEY_UPDATE_TIME 21,
		/// SYSTEM_ERROR 22, NOT_SETTING_TIME_GUILD_MATCHUP_DECK 23, MAX 24. The integer, not the
		/// name, crosses the wire, so reordering members changes what the other side reads.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			SKILL_UNEQUIPMENT_FAILURE,
			INVALID_CHARACTER_SN,
			INVALID_SKILL_STORAGE_SLOT_ID,
			INVALID_SKILL_DECK_ID,
			INVALID_SKILL_TYPE,
			INVALID_SKILL_FIND_KEY,
			NOT_UNEQUIP_MATERIL_TYPE,
			SKILL_DECK_SLOT_IS_EMPTY,
			CANNOT_FIND_SKILL_DECK_SLOT,
			NOT_ENABLED_SKILL_DECK_SLOT,
			NOT_DEFINED_DB_RESULT_CODE,
			CANNOT_UPDATE_CHARACTER_GRADE,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			NOT_SETTING_TIME_GUILD_MATCHUP_DECK,
			MAX
		}

		public PKTSkillUnequipResult.eResultCode ResultCode
		{
			// ParseEnum receives the stored integer, with MAX as its default value.
			get { return VELDANIA.EnumUtility.ParseEnum<PKTSkillUnequipResult.eResultCode>( PacketResultCode, PKTSkillUnequipResult.eResultCode.MAX ); }
			set { PacketResultCode = ( int )value; }
		}


		public Packet.DataType.eCharacterGrade		CharacterGrade { get; set; }		

		/// <summary>
		/// The base constructor receives MAX (24); CharacterGrade starts at Max until a result sets
		/// it.
		/// </summary>
		public PKTSkillUnequipResult()
			: base( ( int )eResultCode.MAX )
		{
			CharacterGrade = Packet.DataType.eCharacterGrade.Max;
		}

		public override  ePacketId GetPacketId() { return ePacketId.PKTSkillUnequipResult; }
		public override string	Marshal()		{ return JsonFx.Json.JsonWriter.Serialize( this ); }
		public override Packet.Base.IPacket Unmarshal( string data ) { return JsonFx.Json.JsonReader.Deserialize< PKTSkillUnequipResult >( data ); }

		/// <summary>
		/// True for INVALID_PACKET_SEQUENCE_NO (20), INVALID_RESEND_RESULT_PACKET_ID (19),
		/// CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA (18) and EXPIRED_AUTH_KEY_UPDATE_TIME (21);
		/// every other code returns false.
		/// </summary>
		public override bool IsRestart()
		{
			if( ( ResultCode == PKTSkillUnequipResult.eResultCode.INVALID_PACKET_SEQUENCE_NO ) ||
				( ResultCode == PKTSkillUnequipResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID ) ||
				( ResultCode == PKTSkillUnequipResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ) ||
				( ResultCode == PKTSkillUnequipResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME ) )
				return true;

			return false;
		}

		public override bool IsForceClose()
		{
			if( ResultCode == PKTSkillUnequipResult.eResultCode.INVALID_AUTH_KEY )
				return true;

			return false;
		}

		public override bool IsInvalidAuthKey()
		{
			if( ResultCode != PKTSkillUnequipResult.eResultCode.INVALID_AUTH_KEY )
				return false;

			return true;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			if( ResultCode != PKTSkillUnequipResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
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

		/// <summary>
		/// SYSTEM_ERROR is 22 in this enum, which differs from the number the same name has in the
		/// other result packets.
		/// </summary>
		public override void SetSystemError()
		{
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
}
