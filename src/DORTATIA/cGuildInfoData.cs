/*
 * Client-side records for guild data from the server: the guild's level, points and buff level; a
 * guild member; a guild this account asked to join; a guild list entry; a history entry; another
 * account's join request; and guild race screen state. Most classes copy a packet data object into
 * private fields in SetUp, which ignores a null argument. They expose those fields through
 * read-only properties whose private setters do nothing. Some add Apply methods that overwrite
 * single fields or copy every field from another instance of the same class. cGuildInfoData clamps
 * incoming values to fixed ranges, and cGuildRaceData is a bag of public get/set properties over
 * preinitialized fields.
 */
using System;
using System.Collections.Generic;

using Packet;
using DataType = Packet.DataType;
using Packet.Data;

namespace DORTATIA
{
    [Serializable]
    public class cGuildInfoData
    {
		/// <summary>
		/// Lower bound for guild points; Apply_Point raises anything below it to this value.
		/// </summary>
		private static readonly int	EMPTY_POINT				= 0;

		/// <summary>
		/// Each of these starts at 0 and changes only through the clamping Apply methods. Until
		/// Apply_Level runs, CUR_GUILD_LEVEL reads 0, although Apply_Level itself never stores less
		/// than 1.
		/// </summary>
		private int 		_CurGuildLevel;
		private int 		_CurGuildPoint;
		private int 		_CurGuildBuffLevel;

		#region Properties
        public int CUR_GUILD_LEVEL		{ get { return _CurGuildLevel;		} private set{} }
        public int CUR_GUILD_POINT		{ get { return _CurGuildPoint;		} private set{} }
        public int CUR_GUILD_BUFF_LEVEL	{ get { return _CurGuildBuffLevel;	} private set{} }
		#endregion // Properties

		#region SetUp
		/// <summary>
		/// Floor of 1 and no upper limit: Apply_Level(-3) and Apply_Level(0) store 1, and
		/// Apply_Level(7) stores 7.
		/// </summary>
		public void Apply_Level( int Level_ )
		{
			if( Level_ < 1 )
			    Level_  = 1;

		    _CurGuildLevel = Level_;
		}

		/// <summary>
		/// Clamps into the range from EMPTY_POINT (0) to 1,000,000,000 inclusive: -5 becomes 0,
		/// 1,500,000,000 becomes 1,000,000,000, and 42 is kept.
		/// </summary>
		public void Apply_Point( int Point_ )
		{
			if( Point_ < EMPTY_POINT )
			    Point_  = EMPTY_POINT;
			else if( Point_ > 1000000000 )
			    Point_  = 1000000000;

		    _CurGuildPoint = Point_;
		}

		/// <summary>
		/// Floor of 0 rather than the 1 used by Apply_Level, so 0 is a valid stored buff level; -2
		/// is stored as 0.
		/// </summary>
		public void Apply_BuffLevel( int BuffLevel_ )
		{
			if( BuffLevel_ < 0 )
			    BuffLevel_  = 0;

		    _CurGuildBuffLevel = BuffLevel_;
		}
		#endregion // SetUp
	}

    /// <summary>
    /// One guild member as the server reports it; grade and attendance are the only fields with
    /// setters after SetUp.
    /// </summary>
    [Serializable]
    public class cGuildMemberData
    {
	    private long					_AccountSN;
		private string					_NickName;
		private int						_CostumeIndex;
		private int						_Level;
		private bool					_Attendance;
		private DataType.eGuildGrade	_Grade;
		private DataType.eCharacterGrade _CharGrade;
		private DateTime				_LastLoginDateTime;

		#region Properties
		public	long					ACCOUNT_SN				{ get { return _AccountSN;				} private set{} }
		public	string					NICKNAME				{ get { return _NickName;				} private set{} }
		public	int						COSTUME_INDEX			{ get { return _CostumeIndex;			} private set{} }
		public	int						LEVEL					{ get { return _Level;					} private set{} }
		public	bool					ATTENDANCE				{ get { return _Attendance;				} private set{} }
		public	DataType.eGuildGrade	GRADE					{ get { return _Grade;					} private set{} }
		public	DataType.eCharacterGrade CHAR_GRADE				{ get { return _CharGrade;				} private set{} }
		public	System.DateTime			LAST_LOGIN_DATE_TIME	{ get { return _LastLoginDateTime;		} private set{} }
		#endregion // Properties

		#region SetUp
		/// <summary>
		/// Copies every field from the packet member record. A null record leaves the previous
		/// values, or the defaults on a fresh instance, in place.
		/// </summary>
		public void SetUp( Packet.Data.GuildMemberData GuildMemberData_ )
		{
			if( GuildMemberData_ == null )
				return;

		    _AccountSN			= GuildMemberData_.Account_SN;
			_NickName			= GuildMemberData_.NickName;
			_CostumeIndex		= GuildMemberData_.CostumeIndex;
			_Level				= GuildMemberData_.Level;
			_Attendance			= GuildMemberData_.Attendance;
			_Grade				= GuildMemberData_.Grade;
			_CharGrade			= GuildMemberData_.CharacterGrade;

		    _LastLoginDateTime	= GuildMemberData_.LastLoginDateTime;
	    }

		/// <summary>
		/// Changes only the grade; every other field keeps what the last SetUp stored.
		/// </summary>
		public void Apply_Grade( DataType.eGuildGrade eGuildGrade_ )
		{
			_Grade = eGuildGrade_;
		}

		/// <summary>
		/// Changes only the attendance flag, for example after a member checks in, without a full
		/// SetUp.
		/// </summary>
		public void Apply_Attendance( bool IsAttendance_ )
		{
			_Attendance = IsAttendance_;
		}
		#endregion // SetUp
    }

	/// <summary>
	/// A guild this account has sent a join request to, together with that guild's skill slot data.
	/// </summary>
	[Serializable]
    public class cGuildRequestData
    {
	    private long	_GuildSN;
		private string	_GuildName;
		private string	_GuildMasterName;
		private int		_GuildLevel;
		private int		_GuildBuffLevel;
		private int		_GuildEmblem;
		private int		_GuildMemberCount;
		private DateTime _RequestDateTime;

	    private GuildSkillSlotData _SkillData;

		#region Properties
		/// <summary>
		/// GUILD_SN is the only value with its own setter method, Apply_GuildSN; the rest change
		/// only through SetUp or Apply.
		/// </summary>
		public	long	GUILD_SN			{ get { return _GuildSN;			} private set{} }
		public	string	GUILD_NAME			{ get { return _GuildName;			} private set{} }
		public	string	GUILD_MASTER_NAME	{ get { return _GuildMasterName;	} private set{} }
		public	int		GUILD_LEVEL			{ get { return _GuildLevel;			} private set{} }
		public	int		GUILD_BUFF_LEVEL	{ get { return _GuildBuffLevel;		} private set{} }
		public	int		GUILD_EMBLEM		{ get { return _GuildEmblem;		} private set{} }
		public	int		GUILD_MEMBER_COUNT	{ get { return _GuildMemberCount;	} private set{} }
		public	DateTime REQUEST_DATE_TIME	{ get { return _RequestDateTime;	} private set{} }
		#endregion // Properties

		#region SetUp
		/// <summary>
		/// The serial comes from a separate argument because it is not read from the request
		/// record. When the record is null, the serial is not stored either.
		/// </summary>
		public void SetUp( long GuildSN_, GuildRequestData GuildRequestData_ )
		{
			if( GuildRequestData_ == null )
				return;

			_GuildSN			= GuildSN_;
			_GuildName			= GuildRequestData_.GuildName;
			_GuildMasterName	= GuildRequestData_.GuildMasterName;
			_GuildLevel			= GuildRequestData_.Level;
			_GuildBuffLevel		= GuildRequestData_.GuildBuffLevel;
			_GuildEmblem		= GuildRequestData_.GuildEmblem;
			_GuildMemberCount	= GuildRequestData_.GuildMemberCount;

			_RequestDateTime	= GuildRequestData_.RequestDateTime;
			_SkillData			= GuildRequestData_.GuildSkillSlotData;
		}

		/// <summary>
		/// Copies every field, skill slot data included, from another instance; it can read that
		/// instance's private fields because both are the same class. A null source changes
		/// nothing.
		/// </summary>
		public void Apply( cGuildRequestData GuildRequestData_ )
		{
			if( GuildRequestData_ == null )
				return;

			_GuildSN			= GuildRequestData_._GuildSN;
			_GuildName			= GuildRequestData_._GuildName;
			_GuildMasterName	= GuildRequestData_._GuildMasterName;
			_GuildLevel			= GuildRequestData_._GuildLevel;
			_GuildBuffLevel		= GuildRequestData_._GuildBuffLevel;
			_GuildEmblem		= GuildRequestData_._GuildEmblem;
			_GuildMemberCount	= GuildRequestData_._GuildMemberCount;
			_RequestDateTime	= GuildRequestData_._RequestDateTime;
			_SkillData			= GuildRequestData_._SkillData;
		}

		/// <summary>
		/// Changes only the serial, leaving every other field as SetUp or Apply left it.
		/// </summary>
		public void Apply_GuildSN( long GuildSN_ )
		{
		    _GuildSN = GuildSN_;
		}
		#endregion // SetUp

		#region GetInfo
		/// <summary>
		/// Skill slot data has no property and is read only here. It holds its default value until
		/// SetUp or Apply stores one.
		/// </summary>
		public GuildSkillSlotData GetGuildSkillSlotData()
		{
			return _SkillData;
		}
		#endregion // GetInfo
    }

	/// <summary>
	/// One entry of the guild list, whose skill slot data is supplied separately from the list
	/// record.
	/// </summary>
	[Serializable]
    public class cGuildListData
    {
	    private long	_GuildSN;
		private string	_GuildName;
		private string	_GuildMasterName;
		private long	_GuildMasterAccountSN;
		private bool	_IsFreeJoin;
		private int		_Emblem;
		private int		_GuildLevel;
		private int		_GuildBuffLevel;
		private int		_GuildMemberCount;

		private GuildSkillSlotData	_SkillData;

		#region Properties
		public	long	GUILD_SN				{ get { return _GuildSN;				} private set{} }
		public	string	GUILD_NAME				{ get { return _GuildName;				} private set{} }
		public	string	GUILD_MASTER_NAME		{ get { return _GuildMasterName;		} private set{} }
		public	long	GUILD_MASTER_ACCOUNT_SN	{ get { return _GuildMasterAccountSN;	} private set{} }
		public	bool	FREE_JOIN				{ get { return _IsFreeJoin;				} private set{} }
		public	int		EMBLEM					{ get { return _Emblem;					} private set{} }
		public	int		GUILD_LEVEL				{ get { return _GuildLevel;				} private set{} }
		public	int		GUILD_BUFF_LEVEL		{ get { return _GuildBuffLevel;			} private set{} }
		public	int		GUILD_MEMBER_COUNT		{ get { return _GuildMemberCount;		} private set{} }
		#endregion // Properties

		#region SetUp
		/// <summary>
		/// The skill slot argument is stored without a null check of its own. It is skipped, along
		/// with every other field, when the list record is null.
		/// </summary>
		public void SetUp( GuildListData GuildListData_, GuildSkillSlotData GuildSkillSlotData_ )
		{
			if( GuildListData_ == null )
				return;

			_GuildSN					= GuildListData_.Guild_SN;
			_GuildName					= GuildListData_.GuildName;
			_GuildMasterName			= GuildListData_.GuildMasterName;
			_GuildMasterAccountSN		= GuildListData_.GuildMasterAccountSN;
			_IsFreeJoin					= GuildListData_.FreeJoin;
			_Emblem						= GuildListData_.Emblem;
			_GuildLevel					= GuildListData_.Level;
			_GuildBuffLevel				= GuildListData_.GuildBuffLevel;
			_GuildMemberCount			= GuildListData_.GuildMemberCount;

			_SkillData					= GuildSkillSlotData_;
		}

		/// <summary>
		/// Copies all fields, skill slot data included, from another list entry. Reading its
		/// private fields works because both are the same class, and a null source changes nothing.
		/// </summary>
		public void Apply( cGuildListData GuildListData_ )
		{
			if( GuildListData_ == null )
				return;

			_GuildSN					= GuildListData_._GuildSN;
			_GuildName					= GuildListData_._GuildName;
			_GuildMasterName			= GuildListData_._GuildMasterName;
			_GuildMasterAccountSN		= GuildListData_._GuildMasterAccountSN;
			_IsFreeJoin					= GuildListData_._IsFreeJoin;
			_Emblem						= GuildListData_._Emblem;
			_GuildLevel					= GuildListData_._GuildLevel;
			_GuildBuffLevel				= GuildListData_._GuildBuffLevel;
			_GuildMemberCount			= GuildListData_._GuildMemberCount;

			_SkillData					= GuildListData_._SkillData;
		}

		/// <summary>
		/// Changes only the serial; name, master, join mode, emblem, level, buff level, member
		/// count and skill data stay as they were.
		/// </summary>
		public void Apply_GuildSN( long GuildSN_ )
		{
		    _GuildSN = GuildSN_;
		}
		#endregion // SetUp

		#region GetInfo
		/// <summary>
		/// The only way to read the stored skill slot data, since no property exposes it.
		/// </summary>
		public GuildSkillSlotData GetGuildSkillSlotData()
		{
			return _SkillData;
		}
		#endregion // GetInfo
    }

	/// <summary>
	/// One guild history entry. It is filled by SetUp, and no method changes it afterwards.
	/// </summary>
	[Serializable]
    public class cGuildHistoryData
    {
		private long			_AccountSN;
		private string			_NickName;
		private string			_Content;
		private int				_CostumeIndex;
		private int				_CharacterLevel;
		private DateTime		_dtRegTime;
		private DateTime		_dtLoginTime;
		private DataType.eGuildHistory		_eHistory;
		private DataType.eCharacterGrade	_CharGrade;

		#region Properties
		public	long				ACCOUNT_SN				{ get { return _AccountSN;				} private set{} }
		public	string				NICKNAME				{ get { return _NickName;				} private set{} }
		public	string				CONTENT					{ get { return _Content;				} private set{} }
		public	int					COSTUME_INDEX			{ get { return _CostumeIndex;			} private set{} }
		public	int					CHARACTER_LEVEL			{ get { return _CharacterLevel;			} private set{} }
		public	System.DateTime		REG_TIME				{ get { return _dtRegTime;				} private set{} }
		public	System.DateTime		LOGIN_TIME				{ get { return _dtLoginTime;			} private set{} }
		public	DataType.eGuildHistory	HISTORY_TYPE			{ get { return _eHistory;				} private set{} }
		public	DataType.eCharacterGrade CHAR_GRADE				{ get { return _CharGrade;				} private set{} }
		#endregion // Properties

		#region SetUp
		/// <summary>
		/// The record's Level maps to _CharacterLevel and GuildHistory to _eHistory, which
		/// HISTORY_TYPE exposes. A null record leaves every field unchanged.
		/// </summary>
		public void SetUp( GuildHistoryData GuildHistoryData_ )
		{
			if( GuildHistoryData_ == null )
				return;

			_AccountSN				= GuildHistoryData_.Account_SN;
			_NickName				= GuildHistoryData_.NickName;
			_Content				= GuildHistoryData_.Content;
			_CostumeIndex			= GuildHistoryData_.CostumeIndex;
			_CharacterLevel			= GuildHistoryData_.Level;
			_dtRegTime				= GuildHistoryData_.RegDateTime;
			_dtLoginTime			= GuildHistoryData_.LoginDateTime;
			_eHistory				= GuildHistoryData_.GuildHistory;
			_CharGrade				= GuildHistoryData_.CharacterGrade;
		}
		#endregion // SetUp
    }

	/// <summary>
	/// A pending request by another account to join a guild. Like cGuildHistoryData, only SetUp
	/// writes it.
	/// </summary>
	[Serializable]
    public class cGuildJoinData
    {
		private long		_GuildSN;
		private long		_AccountSN;
		private string		_NickName;
		private int			_Level;
		private int			_CostumeIndex;
		private System.DateTime _dtRequestTime;
		private DataType.eCharacterGrade _CharGrade;

		#region Properties
		public	long	GUILD_SN			{ get { return _GuildSN;			} private set{} }
		public	long	ACCOUNT_SN			{ get { return _AccountSN;			} private set{} }
		public	string	NICKNAME			{ get { return _NickName;			} private set{} }
		public	int		LEVEL				{ get { return _Level;				} private set{} }
		public	int		COSTUME_INDEX		{ get { return _CostumeIndex;		} private set{} }
		public	System.DateTime	REQUEST_TIME		{ get { return _dtRequestTime;		} private set{} }
		public	DataType.eCharacterGrade CHAR_GRADE			{ get { return _CharGrade;			} private set{} }
		#endregion // Properties

		#region SetUp
		/// <summary>
		/// Copies every field from the join record, including its own guild serial. A null record
		/// leaves all fields at their previous values.
		/// </summary>
		public void SetUp( GuildJoinData GuildJoinData_ )
		{
			if( GuildJoinData_ == null )
				return;

			_GuildSN			= GuildJoinData_.Guild_SN;
			_AccountSN			= GuildJoinData_.Account_SN;
			_NickName			= GuildJoinData_.NickName;
			_Level				= GuildJoinData_.Level;
			_CostumeIndex		= GuildJoinData_.CostumeIndex;
			_dtRequestTime		= GuildJoinData_.RequestDateTime;
			_CharGrade			= GuildJoinData_.CharacterGrade;
		}
		#endregion // SetUp
    }

    /// <summary>
    /// Guild race screen state held as public read-write properties. Unlike the classes above it
    /// has no SetUp, and every setter really assigns its field.
    /// </summary>
    [Serializable]
    public class cGuildRaceData
    {
        Packet.Data.StagePowerData guildRacePower;                              //병력 정보
        float fRecieveTime = 0f;                                                //보상 받을 시간
        System.DayOfWeek dayRecieveTime = System.DayOfWeek.Sunday;              //보상 받을 요일 시간
        /// <summary>
        /// Lists and packet objects start as fresh empty instances, so the getters return non-null
        /// values until a caller assigns null.
        /// </summary>
        List<Packet.Data.GuildRaceCastellanData> guildRaceData = new List<Packet.Data.GuildRaceCastellanData>();                //성벽 정보..
        Packet.Data.GuildRaceCastellanData select_Castellan_Data = new Packet.Data.GuildRaceCastellanData();
        Packet.PKTGuildRaceMyGuildDataLoadResult myGuildDatainfo=new Packet.PKTGuildRaceMyGuildDataLoadResult();//내 패킷 결과정보..
        GUILDRACE_READY_UIFORM guildRace_ReadyUIForm= GUILDRACE_READY_UIFORM.NONE;
        GUILDRACE_TOPTOGGLE guildRace_Toggle=GUILDRACE_TOPTOGGLE.ENTIRE_GUILDRANK;                              //탑토글 enum값
        List<Packet.Data.GuildSummaryData> entireGuildRankInfo=new List<Packet.Data.GuildSummaryData>();         //길드전 전체 순위
        /// <summary>
        /// The backup is a separate List from entireGuildRankInfo, so replacing or editing one does
        /// not change the other.
        /// </summary>
        List<Packet.Data.GuildSummaryData> entireGuildRankInfo_BackUp = new List<Packet.Data.GuildSummaryData>();//길드전 전체 순위
        List<Packet.Data.GuildMemberSummaryData> myguildScoreData= new List<Packet.Data.GuildMemberSummaryData>();//내 길드에 길보점수
        List<Packet.Data.GuildSummaryData> lastSeasonGuildRankInfo = new List<Packet.Data.GuildSummaryData>();    //길드전 지난시즌 순위

        #region Getter,Setter
        public Packet.Data.StagePowerData GUILDRACE_POWER
        {
            get { return guildRacePower; }
            set { guildRacePower = value; }
        }
        /// <summary>
        /// Starts at 0, and the day starts at Sunday. Nothing here links the two values or checks
        /// their ranges.
        /// </summary>
        public float GUILDRACE_RECIEVETIME
        {
            get { return fRecieveTime; }
            set { fRecieveTime = value; }
        }
        public System.DayOfWeek GUILDRACE_RECIEVEDAY
        {
            get { return dayRecieveTime; }
            set { dayRecieveTime = value; }
        }
        /// <summary>
        /// Getters return the stored List itself, so a caller that adds or removes items changes
        /// this object's state without using the setter.
        /// </summary>
        public List<Packet.Data.GuildRaceCastellanData> GUILDRACE_CASTLLAN
        {
            get
            {
                return guildRaceData;
            }
            // The setter replaces the stored reference with the list passed in; the list is kept
            // as given and not copied.
            set
            {
                guildRaceData = value;
            }
        }
        public Packet.Data.GuildRaceCastellanData SELECT_CASTELLAN_DATA
        {
            get
            {
                return select_Castellan_Data;
            }
            set
            {
                select_Castellan_Data = value;
            }
        }
        public Packet.PKTGuildRaceMyGuildDataLoadResult MYGUILDREACEINFO
        {
            get
            {
                return myGuildDatainfo;
            }
            set
            {
                myGuildDatainfo = value;
            }
        }
        /// <summary>
        /// Starts at GUILDRACE_READY_UIFORM.NONE, and GUILDRACE_TOGGLE starts at ENTIRE_GUILDRANK.
        /// </summary>
        public GUILDRACE_READY_UIFORM GUILDRACE_UIFORM
        {
            get
            {
                return guildRace_ReadyUIForm;
            }
            set
            {
                guildRace_ReadyUIForm = value;
            }
        }
        public GUILDRACE_TOPTOGGLE GUILDRACE_TOGGLE
        {
            get
            {
                return guildRace_Toggle;
            }
            set
            {
                guildRace_Toggle = value;
            }
        }
        public List<Packet.Data.GuildSummaryData> ENTIRE_GUILDRACE_RANK
        {
            get
            {
                return entireGuildRankInfo;
            }
            set
            {
                entireGuildRankInfo = value;
            }
        }
        public List<Packet.Data.GuildSummaryData> ENTIRE_GUILDRACE_RANK_BACKUP
        {
            get
            {
                return entireGuildRankInfo_BackUp;
            }
            set
            {
                entireGuildRankInfo_BackUp = value;
            }
        }
        public List<Packet.Data.GuildMemberSummaryData> MYGUILD_GUILDRACE_RANK
        {
            get
            {
                return myguildScoreData;
            }
            set
            {
                myguildScoreData = value;
            }
        }
        public List<Packet.Data.GuildSummaryData> LASTSEASON_GUILDRACE_RANK
        {
            get
            {
                return lastSeasonGuildRankInfo;
            }
            set
            {
                lastSeasonGuildRankInfo = value;
            }
        }
        #endregion
    }
}
