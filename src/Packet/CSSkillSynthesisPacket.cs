/*
 * Defines the request and response for synthesizing a skill from two skill storage slots,
 * serialized as JSON through JsonFx. The request names a source slot, a material slot, a skill
 * deck ID and a character SN. The response returns the new slot ID and SkillData, a Gold amount, a
 * MissionDataList and a Guid, plus a result code from the longest enum among these packets,
 * listing the checks a synthesis can fail. The overridden hooks map those codes to restart or
 * forced-close handling and let code that knows only the base type store common failures.
 */
using System;
using JsonFx.Json;
using Packet.Base;
using Packet.Data;
// #CURRENCY-TYPE
namespace Packet
{
	public class PKTSkillSynthesis : JSONWebPacketBase
    {
        public int SourceSkillStorageSlotId { get; set; }
        public int MaterialSkillStorageSlotId { get; set; }
        public int SelectSkillDeckId { get; set; }
        public long CharacterSN { get; set; }
        
        /// <summary>
        /// Every ID defaults to 0 and is sent as 0 if the caller leaves it unset. The result enum
        /// has separate codes for an invalid source slot, an invalid material slot and equal slot
        /// IDs.
        /// </summary>
        public PKTSkillSynthesis()
        {
            SourceSkillStorageSlotId = 0;
            MaterialSkillStorageSlotId = 0;
            SelectSkillDeckId = 0;
            CharacterSN = 0;
        }

        #region Overrtide Method
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillSynthesis;
        }

        public override string Marshal()
        {
            string sPacket = JsonWriter.Serialize( this );
            return sPacket;
        }

        public override IPacket Unmarshal( string data )
        {
            // Returns a new instance from the JSON rather than filling this one.
            PKTSkillSynthesis cPacket = JsonReader.Deserialize< PKTSkillSynthesis >( data );
            return cPacket;
        }
        #endregion
	}
	
	public class PKTSkillSynthesisResult : JSONResultPacketBase
    {
        /// <summary>
        /// Numbering runs 0 to 38: EQUAL_SKILL_STORAGE_SLOT_ID is 13, INVALID_SKILL_SYNTHESIS_INFO
        /// 16 (the blank line above it has no effect), NOT_DEFINED_DB_RESULT_CODE 28, UNKNOWN 29,
        /// SYSTEM_ERROR 35, MATERIAL_SKILL_LOCKED 36, SOURCE_SKILL_LOCKED 37 and MAX 38. The two
        /// lock codes come after SYSTEM_ERROR, so existing numbers stayed put.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,
            NOT_ENOUGH_GOLD,
            CANNOT_DELETE_SKILL,
            CANNOT_INSERT_SKILL,
            CANNOT_UPDATE_PROPERTY,
            INVALID_SOURCE_SKILL_FIND_KEY,
            INVALID_MATERIAL_SKILL_FIND_KEY,
            INVALID_SYNTHESIS_SKILL_FIND_KEY,
            EQUAL_SKILL_STORAGE_SLOT_ID,
            INVALID_SOURCE_SLOT_ID,
            INVALID_MATERIAL_SLOT_ID,

            INVALID_SKILL_SYNTHESIS_INFO,
            INVALID_SKILL_GRADE,
            NOT_SOURCE_SKILL_MAX_LEVEL,
            NOT_SOURCE_SKILL_REINFORCEMENT_MAX_LEVEL,
            SOURCE_SKILL_MAX_GRADE,
            CANNOT_USE_EQUIPPED_SOURCE_SKILL,
            NOT_MATERIAL_SKILL_MAX_LEVEL,
            NOT_MATERIAL_SKILL_REINFORCEMENT_MAX_LEVEL,
            MATERIAL_SKILL_MAX_GRADE,
            CANNOT_USE_EQUIPPED_MATERIAL_SKILL,
            NOT_EQUAL_SKILL_GRADE,
            NOT_EQUAL_SKILL_USE_TYPE,
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            CANNOT_UPDATE_SKILL_RECORD,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MATERIAL_SKILL_LOCKED,
			SOURCE_SKILL_LOCKED,
            MAX
        }

        public eResultCode ResultCode
        {
            // The integer from PacketResultCode is handed to ParseEnum with MAX on every read; the
            // setter stores the cast integer.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); }
            set { PacketResultCode = ( int )value; }
        }
        
        /// <summary>
        /// NewSkillStorageSlotId and NewSkillData describe the created skill; both keep their
        /// defaults, 0 and an empty SkillData, unless the result is filled in.
        /// </summary>
        public int NewSkillStorageSlotId { get; set; }        
        public SkillData NewSkillData { get; set; }
        
        // ***************************************
        // 게임 머특정 재화는 마이너스 값이다.
        // ***************************************
        public int Gold { get; set; }
        
        public MissionDataList MissionDataList { get; set; }
        
        public Guid ActiveConditionPopup { get; set; }

        /// <summary>
        /// MAX goes to the base constructor. Reference members get empty instances, so a result
        /// built here serializes objects rather than nulls for NewSkillData and MissionDataList.
        /// </summary>
        public PKTSkillSynthesisResult() : base( (int)eResultCode.MAX )
        {
            NewSkillStorageSlotId = 0;
            NewSkillData = new SkillData();
            MissionDataList = new MissionDataList();
            Gold = 0;
            ActiveConditionPopup = Guid.Empty;
        }

		#region Overrtide Method
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTSkillSynthesisResult;
		}

		public override string Marshal()
		{
			string sPacket = JsonWriter.Serialize( this );
			return sPacket;
		}

		public override IPacket Unmarshal( string data )
		{
			PKTSkillSynthesisResult cPacket = JsonReader.Deserialize< PKTSkillSynthesisResult >( data );
			return cPacket;
		}

		/// <summary>
		/// True for 32, 31, 30 and 34 (sequence number, resend ID, validation data, expired update
		/// time). Synthesis failures such as NOT_ENOUGH_GOLD (6) or SOURCE_SKILL_LOCKED (37) return
		/// false.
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
		/// A forced close comes only from INVALID_AUTH_KEY (2); SYSTEM_ERROR and UNKNOWN return
		/// false.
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
		/// Each setter stores the member named like the method, for example UNKNOWN as 29, so
		/// callers using the base type need not know this enum.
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
