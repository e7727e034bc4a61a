/*
 * Defines the JSON request and result packets for starting and stopping a story dungeon, loading
 * story grid data, claiming a story grid reward, and starting the taboo tower. Each request class
 * derives from JSONWebPacketBase and only carries data fields. Each result class derives from
 * JSONResultPacketBase, keeps its outcome as the integer PacketResultCode held by the base, and
 * exposes it through its own nested eResultCode enum. Every class turns itself into text with
 * JsonFx's JsonWriter, rebuilds a fresh instance from text with JsonReader, and reports a fixed
 * ePacketId. The result classes also answer the base's restart, forced-close and auth-key
 * questions, and take its shared error setters, by mapping each onto members of their own enum.
 */
namespace Packet
{
	using System;
	using Packet.Base;
    using Packet.Define;
    using Packet.Data;
    using Packet.DataType;
    //===============================================================================
    public class PKTStoryDungeonStartResult : JSONResultPacketBase
	{
        /// <summary>
        /// Result codes travel as plain ints numbered from SUCCEED = 0 in declaration order.
        /// Inserting, removing or reordering a member shifts every later number: INVALID_AUTH_KEY
        /// is 2 and EXPIRED_AUTH_KEY_UPDATE_TIME is 29 here only because of where they sit.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            /// <summary>
            /// Value 1; SetResultCodeToCannotFindGameDBDistributionData writes this member.
            /// </summary>
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            /// <summary>
            /// Value 2. This is the only code for which IsForceClose and IsInvalidAuthKey return
            /// true.
            /// </summary>
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,
            INVALID_CHARACTER_SN,
            INVALID_STAGE_INDEX,
            INVALID_STAGE_TYPE,
            INVALID_SKILL_DECK_ID,
			NOT_ENOUGH_POWER,
            CANNOT_UPDATE_ACCOUNT_INFO,
            CANNOT_PROCEED_STAGE,
			CANNOT_PROCEED_FOR_STAGE_CONSTRAINT,
			CANNOT_UPDATE_STAGE_CONSTRAINT_DATA,
			CANNOT_FIND_STAGE_CLAER_OPEN_DATA,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			CANNOT_FIND_FRIEND_DATA,
			TARGET_IS_NOT_FRIEND,
			ALREADY_BEEN_USED_FRIEND,
			CANNOT_FIND_FRIEND_BATTLE_INFO,
			CANNOT_UPDATE_FRIEND_USE_DATETIME,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			CANNOT_UPDATE_PROPERTY,
			CANNOT_UPDATE_LAST_PLAY_STAGE_INDEX,
			NOT_ENOUGH_MONEY,
			/// <summary>
			/// Value 29. It makes both IsRestart and IsExpiredAuthKeyUpdateTime return true.
			/// </summary>
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			TARGET_SANCTIONS,
			TARGET_PERMANENT_EXPULSION,
			TARGET_TERMINATE_MEMBERSHIP,
            /// <summary>
            /// Value 33, written by SetSystemError. It sits directly before MAX.
            /// </summary>
            SYSTEM_ERROR,
            /// <summary>
            /// Not an outcome. With 34 real codes numbered 0 to 33, MAX equals 34, the count passed
            /// to the base constructor and the bound handed to ParseEnum.
            /// </summary>
            MAX
        }
        /// <summary>
        /// This is a public field rather than a property, and it gets a new instance both here and
        /// in the constructor body. The body runs after the initializer, so the object a new packet
        /// ends up holding is the one created in the constructor.
        /// </summary>
        public GuildBuffDataMap GuildBuffDataMap = new GuildBuffDataMap();
        public GuildSkillSlotData GuildSkillSlotData = new GuildSkillSlotData();
        /// <summary>
        /// Passes 34 (eResultCode.MAX) to the base. Every nested object is created up front, so a
        /// freshly built result has no null members, and the scalar defaults are Cash = 0 and
        /// NewMailReceived = false.
        /// </summary>
        public PKTStoryDungeonStartResult() : base((int)eResultCode.MAX) 
		{ 
			StagePowerData = new StagePowerData();
			MissionDataList = new MissionDataList();
			// The Friend-prefixed members each get their own empty instance, so they are never
			// shared with another packet or with each other.
			FriendSkillDeckData = new SkillDeckData();
			FriendSkillStorageData = new SkillStorageData();
			FriendItemDeckData = new ItemDeckData();
			FriendItemStorageData = new ItemStorageData();
			FriendCharacterTalentDataMap = new CharacterTalentDataMap();
			Cash = 0;
			GuildBuffDataMap = new GuildBuffDataMap();
			GuildSkillSlotData = new GuildSkillSlotData();
			NewMailReceived = false;
		}
        //===========================================================================
		//	PROPERTY
        //===========================================================================
        public eResultCode ResultCode
        {
            // Reads the stored int back through ParseEnum, passing MAX as its second argument. The
            // setter writes the enum's int straight into PacketResultCode, so ResultCode =
            // TARGET_SANCTIONS stores 30.
            get { return (eResultCode)VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }
        public StagePowerData StagePowerData { get; set; }
        public MissionDataList MissionDataList { get; set; }
        public SkillDeckData FriendSkillDeckData { get; set; }
        public SkillStorageData FriendSkillStorageData { get; set; }
        public ItemDeckData FriendItemDeckData { get; set; }
        public ItemStorageData FriendItemStorageData { get; set; }
        public CharacterTalentDataMap FriendCharacterTalentDataMap { get; set; }
		public int Cash { get; set; }
		public bool NewMailReceived { get; set; }
		//===========================================================================
		//	METHOD : INTERFACE IPacket
		//===========================================================================
		public override ePacketId GetPacketId()
		{
			// Returns the same id for every instance, whatever the packet's content.
			return ePacketId.PKTStoryDungeonStartResult;
		}
        //---------------------------------------------------------------------------
        public override string Marshal()
        {
            // Serializes this whole object through JsonFx, nested data objects included. The JSON
            // keys follow the member names, so renaming a public member changes the text this
            // produces.
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        //---------------------------------------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Builds and returns a new PKTStoryDungeonStartResult from the text and leaves this
			// instance untouched, so callers must use the returned object.
			return JsonFx.Json.JsonReader.Deserialize<PKTStoryDungeonStartResult>(data);
		}
        //===========================================================================
	    //	METHOD : INTERFACE IPacketResult
	    //===========================================================================
	    public override bool IsRestart()
	    {
	        // Four codes ask for a restart: CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA (23),
	        // INVALID_RESEND_RESULT_PACKET_ID (24), INVALID_PACKET_SEQUENCE_NO (25) and
	        // EXPIRED_AUTH_KEY_UPDATE_TIME (29). Any other code, SUCCEED included, gives false.
	        if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
	            || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
	            || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
				|| ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true;

	        return false;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsForceClose()
	    {
	        // Only INVALID_AUTH_KEY forces a close. That code is not in the restart set, so no
	        // result code makes both IsRestart and IsForceClose true.
	        if (ResultCode == eResultCode.INVALID_AUTH_KEY) return true;

	        return false;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsInvalidAuthKey()
	    {
	        // Written as a negative test, but it gives the same answer as IsForceClose for every
	        // code in this class.
	        if (ResultCode != eResultCode.INVALID_AUTH_KEY) return false;
	        
	        return true;
	    }
        //---------------------------------------------------------------------------
        public override bool IsExpiredAuthKeyUpdateTime()
        {
			// True only for code 29, which IsRestart also accepts, so an expired key reports true
			// from both methods.
			if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return false;
            
            return true;
        }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToCannotFindGameDBDistributionData()
	    {
	        // Each setter below maps a condition named by the base onto this class's own enum. The
	        // int that ends up stored differs per packet type; here it is 1.
	        ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
	    }
	    //---------------------------------------------------------------------------
		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			// Stores 29 here, while the stop result's setter of the same name stores 23.
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToInvalidAuthKey()
	    {
	        // Stores 2, which makes IsForceClose and IsInvalidAuthKey return true afterwards.
	        ResultCode = eResultCode.INVALID_AUTH_KEY;
	    }
        //---------------------------------------------------------------------------
        public override void SetResultCodeToUnknown()
        {
            // Stores 17 for this class. UNKNOWN is not a value shared by all the result classes.
            ResultCode = eResultCode.UNKNOWN;
        }
        //---------------------------------------------------------------------------
        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            // This setter and the next two store 23, 24 and 25, all codes for which IsRestart then
            // returns true.
            ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }
        //---------------------------------------------------------------------------
        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }
        //---------------------------------------------------------------------------
        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }
		//---------------------------------------------------------------------------
		public override void SetSystemError()
		{
			// Writes 33, a code for which IsRestart, IsForceClose and both auth-key checks return
			// false.
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
	//===============================================================================
	public class PKTStoryDungeonStop : JSONWebPacketBase
	{
		/// <summary>
		/// Counts and amounts start at 0, KillDataList starts empty, IsUsedFriend starts false, and
		/// both enum members start at Max.
		/// </summary>
		public PKTStoryDungeonStop()
		{
			// Max, the enum's last member, is the starting value, so a sender that never assigns
			// StageStopType transmits Max. MarketType below behaves the same way.
			StageStopType				= eStageStopType.Max;
			AcquiredExp					= 0;
			AcquiredGold				= 0;
			KillDataList				= new KillDataList();
			StageClearTime				= 0;
			DeadCount					= 0;
			ReviveCount					= 0;
			IsUsedFriend				= false;
			MarketType					= eMarketType.Max;
		}
		//===========================================================================
		//	PROPERTY
		//===========================================================================
		public eStageStopType  StageStopType { get; set; }
		public int			   AcquiredExp { get; set; }
		public int			   AcquiredGold { get; set; }
		public KillDataList	   KillDataList { get; set; }
		public int			   StageClearTime { get; set; }
		/// <summary>
		/// DeadCount and ReviveCount are short, so each holds at most 32767.
		/// </summary>
		public short		   DeadCount { get; set; }
		public short		   ReviveCount { get; set; }
		public bool			   IsUsedFriend { get; set; }
		public eMarketType	   MarketType { get; set; }
		//===========================================================================
		//	METHOD : INTERFACE IPacket
		//===========================================================================
		public override ePacketId GetPacketId()
		{
			// A request packet has a fixed id like the results, but it has no result code and no
			// restart or auth-key checks.
			return ePacketId.PKTStoryDungeonStop;
		}
		//---------------------------------------------------------------------------
		public override string Marshal()
		{
			// Uses the same JsonFx serialization as the result classes, with keys taken from the
			// property names.
			return JsonFx.Json.JsonWriter.Serialize(this);
		}
		//---------------------------------------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Returns a new PKTStoryDungeonStop parsed from the text; this instance is not
			// modified.
			return JsonFx.Json.JsonReader.Deserialize<PKTStoryDungeonStop>(data);
		}
	}
	//===============================================================================
	public class PKTStoryDungeonStopResult : JSONResultPacketBase
	{
		/// <summary>
		/// Numbered independently of the start result's enum, so the same names carry different
		/// ints: UNKNOWN is 19 and EXPIRED_AUTH_KEY_UPDATE_TIME is 23 here. Codes cannot be
		/// compared as numbers across packet types.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			ACCOUNT_DATA_SAVE_FAILURE,
			INVALID_CHARACTER_SN,
			INVALID_STAGE_INDEX,
			INVALID_STAGE_TYPE,
			/// <summary>
			/// Value 9. The start result's slot 9 is named INVALID_SKILL_DECK_ID instead.
			/// </summary>
			INVALID_SELECTED_DECK_ID,
			NOT_DEFINED_DB_RESULT_CODE,
			CANNOT_PROCEED_STAGE_STOP,
			CANNOT_UPDATE_CHARACTER_EXP,
			CANNOT_EXTEND_DECK_SLOT,
			CANNOT_UPDATE_STAGE,
			CANNOT_UPDATE_SKILL_EXP,
			CANNOT_FIND_STAGE_CONSTRAINT_DATA,
			CANNOT_ACQUIRE_REWARD,
			/// <summary>
			/// Value 18.
			/// </summary>
			PLAY_TIME_IS_TOO_SHORT,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			/// <summary>
			/// There are 25 real codes numbered 0 to 24, so MAX is 25, the count passed to the
			/// base.
			/// </summary>
			MAX
		}
		/// <summary>
		/// Creates every nested list and data object, so none of them is null on a fresh result.
		/// The counters and totals start at 0, with the exception noted for StageClearTimeGrade.
		/// </summary>
		public PKTStoryDungeonStopResult() : base((int)eResultCode.MAX) 
		{
			CharacterLevelData				= new CharacterLevelData();
			// Starts at 3 rather than 0, so a result sent without setting it carries 3.
			StageClearTimeGrade				= 3;
			StagePlayCount					= 0;
			AcquiredTotalExp				= 0;
			AcquiredTotalGold				= 0;
			RewardData						= new RewardData();
			PropertyData					= new PropertyData();
			MissionDataList					= new MissionDataList();
			// Starts at the enum's Max member, in the same way as the enum fields of the stop
			// request.
			CharacterGrade					= eCharacterGrade.Max;
			CharacterTalentPoint			= 0;
			TalentPointGuildMatchUp			= 0;
			ItemStorageSlotDataList			= new ItemStorageSlotDataList();
			SkillStorageSlotDataList		= new SkillStorageSlotDataList();
			OpenSkillDeckDataList			= new OpenSkillDeckDataList();
			OpenItemDeckDataList			= new OpenItemDeckDataList();
			ActiveConditionPopup			= Guid.Empty;
		} 
		//===========================================================================
		//	PROPERTY
		//===========================================================================
		public eResultCode					ResultCode { get { return (eResultCode)VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); } set { PacketResultCode = (int)value; } }
		public CharacterLevelData			CharacterLevelData { get; set; }
		public int                          StageClearTimeGrade { get; set; }
        public int							StagePlayCount { get; set; }
		public int							AcquiredTotalExp { get; set; }
		public int							AcquiredTotalGold { get; set; }
		public RewardData					RewardData { get; set; }
		public PropertyData					PropertyData { get; set; }
        public MissionDataList				MissionDataList { get; set; }
        public eCharacterGrade				CharacterGrade { get; set; }
        public int							CharacterTalentPoint { get; set; }
        public int							TalentPointGuildMatchUp { get; set; }
		public ItemStorageSlotDataList		ItemStorageSlotDataList { get; set; }
		public SkillStorageSlotDataList		SkillStorageSlotDataList { get; set; }
		public OpenSkillDeckDataList		OpenSkillDeckDataList { get; set; }
		public OpenItemDeckDataList			OpenItemDeckDataList { get; set; }
		public Guid							ActiveConditionPopup { get; set; }
		//===========================================================================
		//	METHOD : INTERFACE IPacket
		//===========================================================================
		public override ePacketId GetPacketId()
		{
			// Returns the stop result's own id, distinct from the id of the stop request above.
			return ePacketId.PKTStoryDungeonStopResult;
		}
		//---------------------------------------------------------------------------
		public override string Marshal()
		{
			// Serializes every public property, including the five nested lists and the Guid.
			return JsonFx.Json.JsonWriter.Serialize(this);
		}
		//---------------------------------------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Returns a new PKTStoryDungeonStopResult and leaves this one unchanged.
			return JsonFx.Json.JsonReader.Deserialize<PKTStoryDungeonStopResult>(data);
		}
		//===========================================================================
		//	METHOD : INTERFACE IPacketResult
		//===========================================================================
	    public override bool IsRestart()
	    {
	        // Uses the same four names as the start result, but compares against this enum, so the
	        // ints are 22, 21, 20 and 23.
	        if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
	            || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
	            || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
				|| ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true;

	        return false;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsForceClose()
	    {
	        // Only code 2 forces a close here.
	        if (ResultCode == eResultCode.INVALID_AUTH_KEY) return true;

	        return false;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsInvalidAuthKey()
	    {
	        // Agrees with IsForceClose for every code in this class.
	        if (ResultCode != eResultCode.INVALID_AUTH_KEY) return false;

	        return true;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsExpiredAuthKeyUpdateTime()
	    {
			// True only for code 23, which IsRestart also returns true for.
			if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return false;
            
            return true;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToCannotFindGameDBDistributionData()
	    {
	        // Stores 1, the same int as in the start result, because the first members of both
	        // enums line up.
	        ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
	    }
	    //---------------------------------------------------------------------------
		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			// Stores 23 in this class.
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToInvalidAuthKey()
	    {
	        // Stores 2.
	        ResultCode = eResultCode.INVALID_AUTH_KEY;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToUnknown()
	    {
	        // Stores 19.
	        ResultCode = eResultCode.UNKNOWN;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
	    {
	        // Stores 20, a restart code.
	        ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToInvalidResendResultPacketId()
	    {
	        // Stores 21, a restart code.
	        ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToInvalidPacketSequenceNo()
	    {
	        // Stores 22, a restart code.
	        ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
	    }
		//---------------------------------------------------------------------------
		public override void SetSystemError()
		{
			// Writes 24, for which no check in this class returns true.
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
	//===============================================================================
	public class PKTStoryGridDataLoad : JSONWebPacketBase
	{
        /// <summary>
        /// The only request field is LastIndex, which starts at 0.
        /// </summary>
        public PKTStoryGridDataLoad()
		{
			LastIndex = 0;
		}
		//===========================================================================
		//	PROPERTY
		//===========================================================================
		public int LastIndex { get; set; }
		//===========================================================================
		//	METHOD : INTERFACE IPacket
		//===========================================================================
		public override ePacketId GetPacketId()
		{
			// Returns the grid-load request id; the result below reports its own, separate id.
			return ePacketId.PKTStoryGridDataLoad;
		}
        //---------------------------------------------------------------------------
        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        //---------------------------------------------------------------------------
        public override IPacket Unmarshal(string data)
        {
            // Returns a new PKTStoryGridDataLoad parsed from the text.
            return JsonFx.Json.JsonReader.Deserialize<PKTStoryGridDataLoad>(data);
        }
	}
	//===============================================================================
	public class PKTStoryGridDataLoadResult : JSONResultPacketBase
	{
		/// <summary>
		/// A shorter enum. INVALID_AUTH_KEY is still 2, but UNKNOWN is 8, the restart codes run
		/// from 9 to 12, SYSTEM_ERROR is 13 and MAX is 14.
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
            /// <summary>
            /// Value 7. It sits between NOT_DEFINED_DB_RESULT_CODE and UNKNOWN, so moving it would
            /// renumber every later code.
            /// </summary>
            INVALID_LAST_INDEX,
			UNKNOWN,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MAX
		}
        /// <summary>
        /// Hands 14 to the base. TotalIndex and LastIndex start at 0 and StoryGridDataMap starts
        /// empty.
        /// </summary>
        public PKTStoryGridDataLoadResult() : base((int)eResultCode.MAX)
        {
            TotalIndex					= 0;
            LastIndex					= 0;
            StoryGridDataMap			= new StoryGridDataMap();
        }
		//===========================================================================
		//	PROPERTY
		//===========================================================================
		public eResultCode			ResultCode { get { return (eResultCode)VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); } set { PacketResultCode = (int)value; } }
        public int					TotalIndex { get; set; }
        public int					LastIndex { get; set; }
        public StoryGridDataMap		StoryGridDataMap { get; set; }
		//===========================================================================
		//	METHOD : INTERFACE IPacket
		//===========================================================================
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTStoryGridDataLoadResult;
		}
		//---------------------------------------------------------------------------
		public override string Marshal()
		{
			// Serializes TotalIndex, LastIndex and the map along with the base's members.
			return JsonFx.Json.JsonWriter.Serialize(this);
		}
		//---------------------------------------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Returns a new PKTStoryGridDataLoadResult and leaves this one unchanged.
			return JsonFx.Json.JsonReader.Deserialize<PKTStoryGridDataLoadResult>(data);
		}
		//===========================================================================
		//	METHOD : INTERFACE IPacketResult
		//===========================================================================
	    public override bool IsRestart()
	    {
	        // The restart codes are 11, 10, 9 and 12, which are contiguous in this enum, unlike in
	        // the start result.
	        if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
	            || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
	            || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
				|| ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true;

	        return false;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsForceClose()
	    {
	        // Only code 2 forces a close.
	        if (ResultCode == eResultCode.INVALID_AUTH_KEY) return true;

	        return false;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsInvalidAuthKey()
	    {
	        // Returns the same answer as IsForceClose for every code here.
	        if (ResultCode != eResultCode.INVALID_AUTH_KEY) return false;

	        return true;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsExpiredAuthKeyUpdateTime()
	    {
			// True only for code 12.
			if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return false;
            
            return true;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToCannotFindGameDBDistributionData()
	    {
	        // Stores 1.
	        ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
	    }
	    //---------------------------------------------------------------------------
		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			// Stores 12.
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToInvalidAuthKey()
	    {
	        // Stores 2.
	        ResultCode = eResultCode.INVALID_AUTH_KEY;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToUnknown()
	    {
	        // Stores 8.
	        ResultCode = eResultCode.UNKNOWN;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
	    {
	        // Stores 9.
	        ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToInvalidResendResultPacketId()
	    {
	        // Stores 10.
	        ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToInvalidPacketSequenceNo()
	    {
	        // Stores 11.
	        ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
	    }
	    //---------------------------------------------------------------------------
		public override void SetSystemError()
		{
			// Writes 13.
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}
	//===============================================================================
	public class PKTStoryGridRewardReceive : JSONWebPacketBase
	{
		/// <summary>
		/// StoryIndex starts at 0 and is the only field this request sends.
		/// </summary>
		public PKTStoryGridRewardReceive()
		{
			StoryIndex = 0;
		}
		//===========================================================================
		//	PROPERTY
		//===========================================================================
		public int StoryIndex { get; set; }
		//===========================================================================
		//	METHOD : INTERFACE IPacket
		//===========================================================================
		public override ePacketId GetPacketId()
		{
			// Returns the reward-claim request id.
			return ePacketId.PKTStoryGridRewardReceive;
		}
		//---------------------------------------------------------------------------
		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}
		//---------------------------------------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Returns a new PKTStoryGridRewardReceive parsed from the text.
			return JsonFx.Json.JsonReader.Deserialize<PKTStoryGridRewardReceive>(data);
		}
	}
	//===============================================================================
	public class PKTStoryGridRewardReceiveResult : JSONResultPacketBase
	{
		/// <summary>
		/// ACCOUNT_DATA_SAVE_FAILURE is absent here, so NOT_DEFINED_DB_RESULT_CODE drops to 5 and
		/// UNKNOWN to 6. The restart codes are 16 to 19, SYSTEM_ERROR is 20 and MAX is 21.
		/// </summary>
		public enum eResultCode
		{
			SUCCEED = 0,
			CANNOT_FIND_DB_DISTRIBUTION_DATA,
			INVALID_AUTH_KEY,
			DATABASE_ERROR,
			CANNOT_LOAD_GAME_DATA,
			NOT_DEFINED_DB_RESULT_CODE,
			UNKNOWN,
			INVALID_STORY_INDEX,
			INVALID_STAGE_CLEAR_INFO,
			/// <summary>
			/// Value 9.
			/// </summary>
			DUPLICATE_COMPLETE,
			INVALID_REWARD_MAIL_INDEX,
			CANNOT_FIND_MAIL_DATA_TO_REDIS,
			CANNOT_INSERT_STORY_GRID,
			CANNOT_INSERT_RESULT_MAIL,
			/// <summary>
			/// Value 14.
			/// </summary>
			MAIL_BOX_FULL,
			CANNOT_UPDATE_STORY_GRID,
			CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
			INVALID_RESEND_RESULT_PACKET_ID,
			INVALID_PACKET_SEQUENCE_NO,
			EXPIRED_AUTH_KEY_UPDATE_TIME,
			SYSTEM_ERROR,
			MAX
		}
        /// <summary>
        /// Passes 21 to the base and creates StoryGridComplete, the mail list and the mission list
        /// empty, so a fresh result has no null members.
        /// </summary>
        public PKTStoryGridRewardReceiveResult() : base((int)eResultCode.MAX)
		{
			StoryGridComplete			= new StoryGridComplete();
			addMailDataList				= new MailDataList();
			MissionDataList				= new MissionDataList();
		}
		//===========================================================================
		//	PROPERTY
		//===========================================================================
		public eResultCode			ResultCode { get { return (eResultCode)VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); } set { PacketResultCode = (int)value; } }
		public StoryGridComplete	StoryGridComplete { get; set; }
        /// <summary>
        /// This is the only property in the document whose name starts with a lower-case letter.
        /// Its JSON key follows this spelling, so changing the case changes the serialized text.
        /// </summary>
        public MailDataList			addMailDataList { get; set; }
		public MissionDataList		MissionDataList { get; set; }
		//===========================================================================
		//	METHOD : INTERFACE IPacket
		//===========================================================================
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTStoryGridRewardReceiveResult;
		}
		//---------------------------------------------------------------------------
		public override string Marshal()
		{
			// Serializes the grid completion data, the mail list and the mission list.
			return JsonFx.Json.JsonWriter.Serialize(this);
		}
		//---------------------------------------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Returns a new PKTStoryGridRewardReceiveResult and leaves this one unchanged.
			return JsonFx.Json.JsonReader.Deserialize<PKTStoryGridRewardReceiveResult>(data);
		}
		//===========================================================================
		//	METHOD : INTERFACE IPacketResult
		//===========================================================================
	    public override bool IsRestart()
	    {
	        // The restart codes are 18, 17, 16 and 19 in this enum.
	        if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
	            || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
	            || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
				|| ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return true;

	        return false;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsForceClose()
	    {
	        // Only code 2 forces a close.
	        if (ResultCode == eResultCode.INVALID_AUTH_KEY) return true;

	        return false;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsInvalidAuthKey()
	    {
	        // Agrees with IsForceClose for every code here.
	        if (ResultCode != eResultCode.INVALID_AUTH_KEY) return false;

	        return true;
	    }
	    //---------------------------------------------------------------------------
	    public override bool IsExpiredAuthKeyUpdateTime()
	    {
			// True only for code 19.
			if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME) return false;
            
            return true;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToCannotFindGameDBDistributionData()
	    {
	        // Stores 1.
	        ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
	    }
	    //---------------------------------------------------------------------------
		public override void SetResultCodeToExpiredAuthKeyUpdateTime()
		{
			// Stores 19.
			ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
		}
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToInvalidAuthKey()
	    {
	        // Stores 2.
	        ResultCode = eResultCode.INVALID_AUTH_KEY;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToUnknown()
	    {
	        // Stores 6.
	        ResultCode = eResultCode.UNKNOWN;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
	    {
	        // Stores 16.
	        ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToInvalidResendResultPacketId()
	    {
	        // Stores 17.
	        ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
	    }
	    //---------------------------------------------------------------------------
	    public override void SetResultCodeToInvalidPacketSequenceNo()
	    {
	        // Stores 18.
	        ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
	    }
	    //---------------------------------------------------------------------------
		public override void SetSystemError()
		{
			// Writes 20.
			ResultCode = eResultCode.SYSTEM_ERROR;
		}
	}

	//===============================================================================
	public class PKTTabooTowerStart : JSONWebPacketBase
	{
		/// <summary>
		/// CharacterSN and StageIndex start at 0. SelectedSkillDeckId starts at -1, the only
		/// negative default in the document, so a sender that never assigns it transmits -1.
		/// </summary>
		public PKTTabooTowerStart()
		{
			CharacterSN = 0;
			StageIndex = 0;
			SelectedSkillDeckId = -1;
		}
		//===========================================================================
		//	PROPERTY
		//===========================================================================
		public long CharacterSN { get; set; }
		public int StageIndex { get; set; }
		/// <summary>
		/// An int. Its -1 starting value is set in the constructor.
		/// </summary>
		public int SelectedSkillDeckId { get; set; }

		//===========================================================================
		//	METHOD : INTERFACE IPacket
		//===========================================================================
		public override ePacketId GetPacketId()
		{
			// Returns the taboo-tower start request id.
			return ePacketId.PKTTabooTowerStart;
		}
		//---------------------------------------------------------------------------
		public override string Marshal()
		{
			// Serializes CharacterSN, StageIndex and SelectedSkillDeckId along with the base's
			// members.
			return JsonFx.Json.JsonWriter.Serialize(this);
		}
		//---------------------------------------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			// Returns a new PKTTabooTowerStart parsed from the text, leaving this instance as it
			// was.
			return JsonFx.Json.JsonReader.Deserialize<PKTTabooTowerStart>(data);
		}
	}
}
