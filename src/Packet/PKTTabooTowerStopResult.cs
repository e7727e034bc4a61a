/*
 * Reply to ending a taboo tower stage: outcome codes plus what the run changed. That covers level
 * data, clear-time grade, experience and gold totals, rewards, property, missions, character
 * grade, talent points, storage slots, opened decks and a popup id. ResultCode wraps the base
 * class's integer PacketResultCode. The overrides below let generic result handling classify or
 * set codes in this enum's terms, and the object is written and read whole as JSON.
 */
using VELDANIA;
using Packet.Base;
using Packet.Data;
using Packet.DataType;
using System;

namespace Packet
{
	public class PKTTabooTowerStopResult : JSONResultPacketBase
	{
		/// <summary>
		/// Numbering is implicit from 0: INVALID_AUTH_KEY is 2, SYSTEM_ERROR is 23 and MAX is 24.
		/// Inserting a member renumbers all later codes, so both ends of the connection must share
		/// the same list.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			ACCOUNT_DATA_SAVE_FAILURE,
			INVALID_CHARACTER_SN,
			INVALID_STAGE_INDEX,
			INVALID_STAGE_TYPE,
			NOT_DEFINED_DB_RESULT_CODE,
			CANNOT_PROCEED_STAGE_STOP,
			CANNOT_UPDATE_CHARACTER_EXP,
			CANNOT_EXTEND_DECK_SLOT,
			CANNOT_UPDATE_SKILL_EXP,
			CANNOT_FIND_STAGE_CLEAR_OPEN_DATA,
			CANNOT_ACQUIRE_REWARD,
			INVALID_SELECTED_DECK_ID,
			PLAY_TIME_IS_TOO_SHORT,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MAX
		}

		/// <summary>
		/// The getter hands PacketResultCode to EnumUtility.ParseEnum with MAX as the second
		/// argument; the setter writes the raw int.
		/// </summary>
		public PKTTabooTowerStopResult.eResultCode ResultCode
		{
			get
			{
				return EnumUtility.ParseEnum<PKTTabooTowerStopResult.eResultCode>(this.PacketResultCode, PKTTabooTowerStopResult.eResultCode.MAX);
			}
			set
			{
				this.PacketResultCode = (int)value;
			}
		}

		public CharacterLevelData CharacterLevelData
		{
			get;
			set;
		}

		public int StageClearTimeGrade
		{
			get;
			set;
		}

		public int AcquiredTotalExp
		{
			get;
			set;
		}

		public int AcquiredTotalGold
		{
			get;
			set;
		}

		public RewardData RewardData
		{
			get;
			set;
		}

		public PropertyData PropertyData
		{
			get;
			set;
		}

		public MissionDataList MissionDataList
		{
			get;
			set;
		}

		public eCharacterGrade CharacterGrade
		{
			get;
			set;
		}

		public int CharacterTalentPoint
		{
			get;
			set;
		}

		public int TalentPointGuildMatchUp
		{
			get;
			set;
		}

		public ItemStorageSlotDataList ItemStorageSlotDataList
		{
			get;
			set;
		}

		public SkillStorageSlotDataList SkillStorageSlotDataList
		{
			get;
			set;
		}

		public OpenSkillDeckDataList OpenSkillDeckDataList
		{
			get;
			set;
		}

		public OpenItemDeckDataList OpenItemDeckDataList
		{
			get;
			set;
		}

		public Guid ActiveConditionPopup
		{
			get;
			set;
		}

		/// <summary>
		/// 24 matches MAX but is written as a literal, so it does not follow changes to the enum.
		/// StageClearTimeGrade starts at 3 rather than 0, CharacterGrade at its Max member and
		/// ActiveConditionPopup at Guid.Empty. Every list and data object is allocated here.
		/// </summary>
		public PKTTabooTowerStopResult() : base(24)
		{
			this.CharacterLevelData = new CharacterLevelData();
			this.StageClearTimeGrade = 3;
			this.AcquiredTotalExp = 0;
			this.AcquiredTotalGold = 0;
			this.RewardData = new RewardData();
			this.PropertyData = new PropertyData();
			this.MissionDataList = new MissionDataList();
			this.CharacterGrade = eCharacterGrade.Max;
			this.CharacterTalentPoint = 0;
			this.TalentPointGuildMatchUp = 0;
			this.ItemStorageSlotDataList = new ItemStorageSlotDataList();
			this.SkillStorageSlotDataList = new SkillStorageSlotDataList();
			this.OpenSkillDeckDataList = new OpenSkillDeckDataList();
			this.OpenItemDeckDataList = new OpenItemDeckDataList();
			this.ActiveConditionPopup = Guid.Empty;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTTabooTowerStopResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		/// <summary>
		/// Builds and returns a separate object; the fields of this instance stay as they were.
		/// </summary>
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTTabooTowerStopResult>(data);
		}

		/// <summary>
		/// True for INVALID_PACKET_SEQUENCE_NO (21), INVALID_RESEND_RESULT_PACKET_ID (20),
		/// CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA (19) and EXPIRED_AUTH_KEY_UPDATE_TIME (22).
		/// Any other code, including SYSTEM_ERROR (23), gives false.
		/// </summary>
		public override bool IsRestart()
		{
			return this.ResultCode == PKTTabooTowerStopResult.eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == PKTTabooTowerStopResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID || this.ResultCode == PKTTabooTowerStopResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == PKTTabooTowerStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// IsForceClose and IsInvalidAuthKey test the same single code, so an expired key time
		/// leads to a restart rather than a close.
		/// </summary>
		public override bool IsForceClose()
		{
			return this.ResultCode == PKTTabooTowerStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsInvalidAuthKey()
		{
			return this.ResultCode == PKTTabooTowerStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return this.ResultCode == PKTTabooTowerStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// This enum has only CANNOT_FIND_DB_DISTRIBUTION_DATA for distribution failures, so that
		/// code (1) is what gets stored.
		/// </summary>
		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			this.ResultCode = PKTTabooTowerStopResult.eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = PKTTabooTowerStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = PKTTabooTowerStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = PKTTabooTowerStopResult.eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = PKTTabooTowerStopResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = PKTTabooTowerStopResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = PKTTabooTowerStopResult.eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		public override void SetSystemError()
		{
			this.ResultCode = PKTTabooTowerStopResult.eResultCode.SYSTEM_ERROR;
		}
	}
}
