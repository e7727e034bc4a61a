/*
 * Holds fixed settings in three static classes of constants: admin progress defaults and a
 * generated account-name template, arena paging, season times, ranking key names and score rules,
 * and authentication expiry. Nothing here runs. C# copies const values into the code that reads
 * them, so any assembly using a changed value must be rebuilt to see it.
 */
namespace Packet.Define
{
	// Admin DataTable define.
	public static class AdminDefine
	{
		public const int PROGRESS_TARGET_NULL = 0;
		public const int PROGRESS_ENUM_CAST_NULL = -1;
		public const int PROGRESS_DEFAULT_COUNT = 1;

		/// <summary>
		/// Placeholders are named in braces and split by '#', so they must be replaced by name;
		/// string.Format's numbered slots would not fill them.
		/// </summary>
		public const string GEN_ACCOUNT_FORMAT = "{WorldId}#{ServerId}#{TimeMS}{Year}{Days}#{Rand1}{Rand2}{Rand3}{Rand4}";
		public const int MAX_GEN_ACCOUNT_WORLD_ID_LENGTH = 3;
		public const int MAX_GEN_ACCOUNT_SERVER_ID_LENGTH = 16;
	}

	// Arena DataTable define.
	public static class ArenaDefine
	{
		public const int MaxPageRowCount = 50;
		public const int SynchronizationSecondTime = 3600;
		public const int MinBattleScore = 500;
		public const System.DayOfWeek UpdateDayOfWeek = System.DayOfWeek.Monday;

		public const string SeasonOpenDatetime = "yyyy-MM-dd 04:00:00";
		public const string SeasonCloseDatetime = "yyyy-MM-dd 02:00:00";
		public const string SeasonCalculateStartDatetime = "yyyy-MM-dd 02:10:00";
		public const int SeasonInterval = 7;

		public const string HOFKey = "HOF";
		public const string ArenaSeasonInfoKey = "ArenaSeasonInfo";
		public const string CalculateTempKey = "CalculateTempKey";

		public const string KEY_BATTLE_RANK = "ArenaBattleRank";
		public const string KEY_PLAY_RANK = "ArenaPlayRank";
		public const string KEY_HOF_RANK = "ArenaHOFRank";

		public const string KEY_PREV_BATTLE_RANK = "Prev_ArenaBattleRank";
		public const string KEY_PREV_PLAY_RANK = "Prev_ArenaPlayRank";

		/// <summary>
		/// This is a composite format string, so string.Format(TEMP_KEY_FORMAT, KEY_BATTLE_RANK)
		/// gives "Temp_ArenaBattleRank".
		/// </summary>
		public const string TEMP_KEY_FORMAT = "Temp_{0}";

		public const string KEY_VICTORY_COUNT = "Victory";
		public const string KEY_SUCCESSIVE_VICTORY_COUNT = "SuccessiveVictory";
		public const string KEY_BEST_SUCCESSIVE_VICTORY_COUNT = "BestSuccessiveVictory";

		public const string KEY_BATTLE_HIGH_RANKER = "BattleHighRanker";
		public const string KEY_PLAY_HIGH_RANKER = "PlayHighRanker";

		public const long TopRankerStart = 0;
		/// <summary>
		/// The range from 0 to 199, inclusive at both ends, holds 200 entries, which matches
		/// MaxRankerListLength.
		/// </summary>
		public const long TopRankerEnd = 199;
		public const int MaxRankerListLength = 200;
		public const int MaxHighRankerTempListLength = 1990;
		public const int MaxPrevSeasonHighRanker = 50;

		public const int CalculateChunks = 1000;

		// ArenaRule
		public const float CumulativeValue = 0.10f;

		public const int InitScore = 1000;
		public const float BaseVictoryScore = 20f;

		public const float LowestVictoryScore = 10f;
		public const float highestVictoryScore = 39f;

		public const float BaseDefeatScore = -10f;
		
		public const float LowestDefeatScore = -5f;
		/// <summary>
		/// Defeat bounds are negative, so highestDefeatScore (-19) is the smaller number and
		/// LowestDefeatScore (-5) the larger. A clamp must take -19 as its minimum and -5 as its
		/// maximum.
		/// </summary>
		public const float highestDefeatScore = -19f;

		public const float LimitScore = 80f;
		public const float RangeOfMatching = 0.005f;
		public const float StatsWeight = 0.06f;

		public const int SelectMatchingCount = 4;
		public const int LowestPlayLevel = 14;

		public const int AbuserCheckRecvClearSeconds = 10;
		public const int AbuserCheckSecurityClearSeconds = 20;
		public const int ArenaAbusingMaxCount = 5;
	}
	
	// Authentication DataTable define.
	public static class AuthenticationDefine
	{
		public const int AuthKeyExpireTime = 3600;
		/// <summary>
		/// 7 * 24 * 60 * 60 is 604800 seconds, and the 14-day delay below is 1209600; both fit
		/// easily in an int.
		/// </summary>
		public const int MAX_DROPOUT_CANCEL_TIME = 7 * 24 * 60 * 60; // 7 day.
		public const int MAX_DROPOUT_ACCOUNT_DELETE_DELAY_TIME = 14 * 24 * 60 * 60; // 14 day
    }
}
