/*
 * Defines the request and response for transcending a skill, exchanged as JSON through JsonFx. The
 * request carries a source slot, a material slot, a skill deck ID, a character SN and a character
 * grade. The response returns Gold, a MissionDataList and a character grade. The result code lives
 * in the inherited integer field and is read through this packet's own enum, whose numbers differ
 * from the synthesis enum even where the member names match.
 */
using JsonFx.Json;
using Packet.Base;
using Packet.Data;
// #CURRENCY-TYPE
namespace Packet
{
	public class PKTSkillTranscend : JSONWebPacketBase
    {
        public int SourceSkillStorageSlotId { get; set; }
        public int MaterialSkillStorageSlotId { get; set; }
        public int SelectSkillDeckId { get; set; }
        public long CharacterSN { get; set; }
        public DataType.eCharacterGrade CharacterGrade { get; set; }

        public PKTSkillTranscend()
        {
            SourceSkillStorageSlotId = 0;
            MaterialSkillStorageSlotId = 0;
            SelectSkillDeckId = 0;
            CharacterSN = 0;
            // The grade starts at the enum's Max member rather than its zero value, and the
            // result's CharacterGrade uses the same default.
            CharacterGrade = DataType.eCharacterGrade.Max;
        }
       
        #region Overrtide Method
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillTranscend;
        }

        public override string Marshal()
        {
            string sPacket = JsonWriter.Serialize( this );
            return sPacket;
        }

        public override IPacket Unmarshal( string data )
        {
            // A new object is produced; the receiver keeps its own field values.
            PKTSkillTranscend cPacket = JsonReader.Deserialize< PKTSkillTranscend >( data );
            return cPacket;
        }
        #endregion
	}
	
	public class PKTSkillTranscendResult : JSONResultPacketBase
    {
        /// <summary>
        /// Numbering: NOT_ENOUGH_GOLD is 8 here but 6 in the synthesis result, UNKNOWN 20,
        /// CANNOT_UPDATE_CHARACTER_GRADE 21, EXPIRED_AUTH_KEY_UPDATE_TIME 25, SYSTEM_ERROR 26,
        /// MATERIAL_SKILL_LOCKED 27 and MAX 28. This enum has a material lock code but no source
        /// lock code.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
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
			INVALID_SKILL_TRANSCEND_INFO,
			NOT_SOURCE_SKILL_MAX_GRADE,
			SOURCE_SKILL_MAX_TRANSCENDENCE,
			DIFFERENT_SKILL_INDEX_OF_SOURCE_SKILL,
			DIFFERENT_GRADE_OF_SOURCE_SKILL,
			CANNOT_USE_EQUIPPED_MATERIAL_SKILL,
			NOT_EQUAL_SKILL_USE_TYPE,
			NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,
            CANNOT_UPDATE_CHARACTER_GRADE,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MATERIAL_SKILL_LOCKED,
            MAX
        }

        public eResultCode ResultCode
        {
            // Each read parses the stored integer again with MAX supplied to ParseEnum; each write
            // casts the member back to int.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); }
            set { PacketResultCode = ( int )value; }
        }

		// ***************************************
		// 획득한 게임 머니.
		// ***************************************
		public int Gold { get; set; }

		public MissionDataList MissionDataList { get; set; }
        
        /// <summary>
        /// Defaults to Max, the same starting value as the request's CharacterGrade.
        /// </summary>
        public DataType.eCharacterGrade CharacterGrade { get; set; }

        /// <summary>
        /// MissionDataList starts as an empty object so a result built here does not carry null
        /// there.
        /// </summary>
        public PKTSkillTranscendResult() : base( (int)eResultCode.MAX )
        {
            Gold = 0;
            MissionDataList = new MissionDataList();
            CharacterGrade = DataType.eCharacterGrade.Max;
        }

		#region Overrtide Method
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTSkillTranscendResult;
		}

		public override string Marshal()
		{
			string sPacket = JsonWriter.Serialize( this );
			return sPacket;
		}

		public override IPacket Unmarshal( string data )
		{
			PKTSkillTranscendResult cPacket = JsonReader.Deserialize< PKTSkillTranscendResult >( data );
			return cPacket;
		}

		/// <summary>
		/// Trace: a stored 22 reads as CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA and returns true.
		/// A stored 21 (CANNOT_UPDATE_CHARACTER_GRADE) or 27 (MATERIAL_SKILL_LOCKED) returns false.
		/// </summary>
		public override bool IsRestart()
		{
			if( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
				ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
				ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
				ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only INVALID_AUTH_KEY (2) returns true; the expired update time code restarts instead of
		/// closing.
		/// </summary>
		public override bool IsForceClose()
		{
			if( ResultCode == eResultCode.INVALID_AUTH_KEY )
			{
				return true;
			}

			return false;
		}

		public override bool IsInvalidAuthKey()
		{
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
		/// These setters let callers that know only the base type record common failures; for
		/// example, SetSystemError stores 26 here.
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
		#endregion
	}
}
