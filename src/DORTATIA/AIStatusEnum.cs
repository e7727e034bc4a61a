namespace DORTATIA
{
	// The AI state enums of the source-shaped AI files (CharHeroAI, CharPvpAI, CharCoopAI,
	// MonBossAI, MonMinionBossAI, MonIsolateAI), written from their callers.
	// ObjectAI.SetActiveAIStatus hands one int to whichever AI the object has, so the numbers
	// shared across files agree: CharacterObject sets AI_STATUS.DEATH_STATUS and REACT_STATUS on
	// hero, pvp and coop AIs alike, StageController sets 4 (battle) on the friend's coop AI, and
	// MonsterObject sets ENEMY_ACTION_STATUS.PreviousDeath on every monster AI, which ObjectSkill
	// reads back as 1.

	/// <summary>
	/// Hero AI states (CharHeroAI); CharPvpAI reads STATUS_BEGIN..STATUS_END, STATUS_IDLE and
	/// STATUS_DEATH from it beside eCharAI.
	/// </summary>
	public enum AI_STATUS : int
	{
		NONE = 0,
		STATUS_BEGIN = 0,
		STATUS_IDLE = 1,
		MOVE = 2,
		RESPAWN = 3,
		SEARCH_N_SKILL_ATTACK = 4,
		TRACE_FOR_SEARCH = 5,
		SKILL_ATTACK_PROCESS = 6,
		WAITING_RELEASE_KNOCKBACK = 7,
		REACT_STATUS = 7,
		REVIVAL = 8,
		GOTO_BATTLE_FIELD = 9,
		DEATH = 10,
		DEATH_STATUS = 10,
		STATUS_DEATH = 10,
		GOTO__FREE_FIELD = 11,
		MAX = 12,
		STATUS_END = 16,
	}

	/// <summary>
	/// PvP opponent AI states (CharPvpAI), between AI_STATUS.STATUS_BEGIN and STATUS_END.
	/// </summary>
	public enum eCharAI : int
	{
		IDLE = 2,
		SEARCH = 4,
		TRACE = 5,
		SKILL_ATTACK = 6,
		STATUS_KNOCKBACK = 7,
		STATUS_CHANGE = 8,
		ATTACK_ACTIVE = 9,
		ATTACK_PASSIVE = 11,
		PATROL = 12,
		RETURN = 13,
		PVP_IDLE = 14,
		STEALTH = 15,
	}

	public class Define_Battle
	{
		/// <summary>
		/// Cooperating friend AI states (CharCoopAI).
		/// </summary>
		public enum AIStatus : int
		{
			None = 0,
			Start_Wait = 1,
			Stop = 2,
			Pause = 3,
			Search_N_NormalAttack = 4,
			Trace_For_Search = 5,
			Skill_Attack = 6,
			Wait_Release_KnocbackStatus = 7,
			Wait_Fainting_Release = 8,
			Wait_Fear_Release = 9,
			PVP_Dead = 10,
			Victory_Dance = 11,
			Max
		}
	}

	/// <summary>
	/// Status every monster AI shares with MonsterObject.
	/// </summary>
	public enum ENEMY_ACTION_STATUS : int
	{
		None = 0,
		PreviousDeath = 1,
	}

	/// <summary>
	/// Boss AI states and extended-AI condition slots (MonBossAI). The slots index arrays of
	/// Extend_Array_Num entries, [0] being the unused initial one.
	/// </summary>
	public static class GS
	{
		public const int AI_NONE = 0;
		public const int AI_DEAD = 1;
		public const int AI_WAITING = 2;
		public const int AI_TRACE = 3;
		public const int AI_INCOMMINGBATTLE = 4;
		public const int AI_ATTACK = 5;
		public const int AI_UI_SPELL = 6;
		public const int AI_UI_CHAT = 7;
		public const int AI_SETTING = 8;
		public const int AI_SYSTEM_WAITING = 9;
		public const int AI_REACTION = 10;
		public const int AI_UNITTALK = 11;
		public const int MAX_AI_COUNT = 12;

		public const int Extend_Time_Index = (int)MONSTER_AI_CONDITION_TYPE.Time_Appoint;
		public const int Extend_Action_Index = (int)MONSTER_AI_CONDITION_TYPE.Action_EachTime;
		public const int Extend_BeHit_Index = (int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime;
		public const int Extend_Death_Index = (int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime;
		public const int Extend_Array_Num = (int)MONSTER_AI_CONDITION_TYPE.Max;
	}

	/// <summary>
	/// Minion AI states (MonMinionBossAI).
	/// </summary>
	public enum MINION_AI_STATUS : int
	{
		NONE = 0,
		DEATH = 1,
		IDLE_DECIDE,
		IDLE_WAIT,
		WANDERING_WAIT,
		CLOSESEST_WAIT,
		FOLLOW,
		TRACING,
		TRACING_LEADER,
		TRACING_BOSS,
		TRACING_ATTACK,
		ATTACKING,
		SKILL_ATTACKING,
		REACTION_WAIT,
		THREATED,
		SLAVE_DETECT,
		SEDUCE,
		ISOLATE,
		BERSERK,
		MAX
	}

	/// <summary>
	/// Isolated monster AI states (MonIsolateAI).
	/// </summary>
	public enum MON_ISOLATE_AI_STATUS_TYPE : int
	{
		NONE = 0,
		DEATH = 1,
		SPAWN,
		IDLE,
		TRACE_DEST,
		TRACE_TARGET,
		ATTACK,
		COMBAT,
		DIE,
		ONLIEN,
		REVIVE,
		REACTION,
		END,
		MAX
	}
}
