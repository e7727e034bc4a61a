/*
 * Builds the server's reply to an adventure stop request. It carries a result code plus character
 * level, missions, exp and gold totals, rewards, storage slots, grade, talent points and unlocked
 * decks. The code is kept as a plain int in the base class and read or written through the typed
 * ResultCode property. Marshal and Unmarshal round-trip the object as JSON through JsonFx. The
 * Is... and SetResultCodeTo... overrides map generic outcomes such as restart or forced close onto
 * this packet's own numbering.
 */
using System;

namespace Packet
{
	public class PKTAdventureStopResult : Packet.Base.JSONResultPacketBase
	{
		/// <summary>
		/// The numbers are local to this packet, and the same meaning can have a different number
		/// elsewhere. SYSTEM_ERROR is 23 here but 29 in the arena start result, and
		/// INVALID_STAGE_INDEX is 7 here but 11 there.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
			INVALID_AUTH_KEY = 2,
			DATABASE_ERROR = 3,
			CANNOT_LOAD_GAME_DATA = 4,
			ACCOUNT_DATA_SAVE_FAILURE = 5,
			INVALID_CHARACTER_SN = 6,
			INVALID_STAGE_INDEX = 7,
			INVALID_STAGE_TYPE = 8,
			CANNOT_UPDATE_CHARACTER_EXP = 9,
			CANNOT_EXTEND_DECK_SLOT = 10,
			CANNOT_UPDATE_SKILL_EXP = 11,
			CANNOT_PROCEED_STAGE_STOP = 12,
			CANNOT_FIND_STAGE_CLEAR_OPEN_DATA = 13,
			CANNOT_ACQUIRE_REWARD = 14,
			INVALID_SELECTED_DECK_ID = 15,
			PLAY_TIME_IS_TOO_SHORT = 16,
			NOT_DEFINED_DB_RESULT_CODE = 17,
			UNKNOWN = 18,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 19,
			INVALID_RESEND_RESULT_PACKET_ID = 20,
			INVALID_PACKET_SEQUENCE_NO = 21,
			EXPIRED_AUTH_KEY_UPDATE_TIME = 22,
			SYSTEM_ERROR = 23,
			MAX = 24
		}

		/// <summary>
		/// The setter stores the enum as an int in PacketResultCode, so the wire form is a number.
		/// The getter converts it back through ParseEnum, passing MAX as the second argument.
		/// </summary>
		public Packet.PKTAdventureStopResult.eResultCode ResultCode
		{
			get
			{
				return VELDANIA.EnumUtility.ParseEnum<Packet.PKTAdventureStopResult.eResultCode>(this.PacketResultCode, Packet.PKTAdventureStopResult.eResultCode.MAX);
			}
			set
			{
				this.PacketResultCode = (int)value;
			}
		}

		public Packet.Data.CharacterLevelData CharacterLevelData
		{
			get;
			set;
		}

		public int StageClearTimeGrade
		{
			get;
			set;
		}

		public Packet.Data.MissionDataList MissionDataList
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

		public Packet.Data.RewardData RewardData
		{
			get;
			set;
		}

		public Packet.Data.PropertyData PropertyData
		{
			get;
			set;
		}

		public Packet.Data.ItemStorageSlotDataList ItemStorageSlotDataList
		{
			get;
			set;
		}

		public Packet.Data.SkillStorageSlotDataList SkillStorageSlotDataList
		{
			get;
			set;
		}

		public Packet.DataType.eCharacterGrade CharacterGrade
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

		public Packet.Data.OpenSkillDeckDataList OpenSkillDeckDataList
		{
			get;
			set;
		}

		public Packet.Data.OpenItemDeckDataList OpenItemDeckDataList
		{
			get;
			set;
		}

		public System.Guid ActiveConditionPopup
		{
			get;
			set;
		}

		/// <summary>
		/// 24 equals the value of eResultCode.MAX; adding a code before MAX shifts MAX, so both
		/// must be changed together. Each Data member is created with new, so a fresh packet can be
		/// filled without null checks. StageClearTimeGrade starts at 3, and CharacterGrade starts
		/// at the enum's Max member rather than its zero value.
		/// </summary>
		public PKTAdventureStopResult() : base(24)
		{
			this.CharacterLevelData = new Packet.Data.CharacterLevelData();
			this.StageClearTimeGrade = 3;
			this.MissionDataList = new Packet.Data.MissionDataList();
			this.AcquiredTotalExp = 0;
			this.AcquiredTotalGold = 0;
			this.RewardData = new Packet.Data.RewardData();
			this.PropertyData = new Packet.Data.PropertyData();
			this.CharacterGrade = Packet.DataType.eCharacterGrade.Max;
			this.CharacterTalentPoint = 0;
			this.TalentPointGuildMatchUp = 0;
			this.ItemStorageSlotDataList = new Packet.Data.ItemStorageSlotDataList();
			this.SkillStorageSlotDataList = new Packet.Data.SkillStorageSlotDataList();
			this.OpenSkillDeckDataList = new Packet.Data.OpenSkillDeckDataList();
			this.OpenItemDeckDataList = new Packet.Data.OpenItemDeckDataList();
			this.ActiveConditionPopup = System.Guid.Empty;
		}

		public override Packet.ePacketId GetPacketId()
		{
			return Packet.ePacketId.PKTAdventureStopResult;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			// Deserialize returns a new packet built from the JSON and leaves this instance
			// untouched, so callers must use the returned object.
			return JsonFx.Json.JsonReader.Deserialize<Packet.PKTAdventureStopResult>(data);
		}

		/// <summary>
		/// True for four codes: 21, 20, 19 and 22. Code 22, EXPIRED_AUTH_KEY_UPDATE_TIME, also
		/// makes IsExpiredAuthKeyUpdateTime true, so a caller testing both sees two hits.
		/// </summary>
		public override bool IsRestart()
		{
			return this.ResultCode == Packet.PKTAdventureStopResult.eResultCode.INVALID_PACKET_SEQUENCE_NO || this.ResultCode == Packet.PKTAdventureStopResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID || this.ResultCode == Packet.PKTAdventureStopResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA || this.ResultCode == Packet.PKTAdventureStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// Uses the same test as IsInvalidAuthKey: INVALID_AUTH_KEY, value 2, is the only code that
		/// forces a close here.
		/// </summary>
		public override bool IsForceClose()
		{
			return this.ResultCode == Packet.PKTAdventureStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsInvalidAuthKey()
		{
			return this.ResultCode == Packet.PKTAdventureStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override bool IsExpiredAuthKeyUpdateTime()
		{
			return this.ResultCode == Packet.PKTAdventureStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		/// <summary>
		/// Each setter writes through ResultCode, so code holding only the base type gets this
		/// packet's number. For example, this call stores 1 in PacketResultCode.
		/// </summary>
		public override void SetResultCodeToCannotFindGameDBDistributionData()
		{
			this.ResultCode = Packet.PKTAdventureStopResult.eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
		}

		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			this.ResultCode = Packet.PKTAdventureStopResult.eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}

		public override void SetResultCodeToInvalidAuthKey()
		{
			this.ResultCode = Packet.PKTAdventureStopResult.eResultCode.INVALID_AUTH_KEY;
		}

		public override void SetResultCodeToUnknown()
		{
			this.ResultCode = Packet.PKTAdventureStopResult.eResultCode.UNKNOWN;
		}

		public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
		{
			this.ResultCode = Packet.PKTAdventureStopResult.eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
		}

		public override void SetResultCodeToInvalidResendResultPacketId()
		{
			this.ResultCode = Packet.PKTAdventureStopResult.eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
		}

		public override void SetResultCodeToInvalidPacketSequenceNo()
		{
			this.ResultCode = Packet.PKTAdventureStopResult.eResultCode.INVALID_PACKET_SEQUENCE_NO;
		}

		public override void SetSystemError()
		{
			this.ResultCode = Packet.PKTAdventureStopResult.eResultCode.SYSTEM_ERROR;
		}
	}
}
