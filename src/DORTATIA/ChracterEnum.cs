namespace DORTATIA
{
	/// <summary>
	/// 이동 타입
	/// </summary>
	public enum ACTION_TYPE : int
	{
		Melee = 0, /// <summary> 근접 </summary>
		Range, /// <summary> 원거리 </summary>
		Rush, /// <summary> 돌진 </summary>
		Max
	};

	/// <summary>
	/// 에어본 면역
	/// </summary>
	public enum AIR_BORN_IMMUNE : int
	{
		/// <summary>
		/// Every *_IMMUNE enum uses Apply = 0 and Immune = 1, so a zero or default value means the
		/// effect applies.
		/// </summary>
		Apply = 0, /// <summary> 걸림 </summary>
		Immune, /// <summary> 면역 </summary>

		Max
	}

	/// <summary>
	/// 올킬연출 방위 타입
	/// </summary>
	public enum ALLKILL_DIRECTION : int
	{
		NONE = 0,
		SKILL_USE, /// <summary> 스킬 사용시 발동 </summary>
		ENEMY_DOWN, /// <summary> 마지막 몬스터 죽을때 발동 </summary>
		MAX
	};

	/// <summary>
	/// 디버프등 면역 (타임스톱, 스크립트 스턴으로 사용)
	/// </summary>
	public enum ALL_DEBUFF_IMMUNE : int
	{
		Apply = 0, /// <summary> 걸림 </summary>
		Immune, ///<summary> 면역 </summary>
		Max,
	}

	/// <summary>
	/// 애니메이션 클립 종류
	/// </summary>
	public enum ANIMAION_CLIP : int
	{
		/// <summary>
		/// Clip members run in alphabetical order, except IdleMove, which comes after Stand; the
		/// order does not follow playback order.
		/// </summary>
		None = 0,
		Attack01, /// <summary> 기본공격 연타 Clip </summary>
		Attack02, /// <summary> 기본공격 연타 Clip </summary>
		Attack03, /// <summary> 기본공격 연타 Clip </summary>
		Damage, /// <summary> 피격 Clip </summary>
		Death, /// <summary> 죽음 Clip </summary>
		IdleAct, /// <summary> 대기 액션 Clip </summary>
		KBBounce, /// <summary> 넉백 루프후 착지 Clip </summary>
		KBLoop, /// <summary> 넉백 루프 Clip </summary>
		KBStand, /// <summary> 넉백 착지후 일어나기 Clip </summary>
		Move, /// <summary> 이동 Clip </summary>
		PreSkill_A, /// <summary> 스킬 준비 Clip A </summary>
		PreSkill_B, /// <summary> 스킬 준비 Clip B </summary>
		PreSkill_C, /// <summary> 스킬 준비 Clip C </summary>
		PreSkill_D, /// <summary> 스킬 준비 Clip D </summary>
		PreSkill_E, /// <summary> 스킬 준비 Clip E </summary>
		PreSkill_F, /// <summary> 스킬 준비 Clip F </summary>
		Skill_A, /// <summary> 스킬 Clip A </summary>
		Skill_B, /// <summary> 스킬 Clip B </summary>
		Skill_C, /// <summary> 스킬 Clip C </summary>
		Skill_D, /// <summary> 스킬 Clip D </summary>
		Skill_E, /// <summary> 스킬 Clip E </summary>
		Skill_F, /// <summary> 스킬 Clip F </summary>
		Spawn, /// <summary> 등장 Clip </summary>
		Stand, /// <summary> 기본 대기 Clip </summary>

		IdleMove, /// <summary> 기본 대기 후 이동 Clip </summary>

		Max,
	};

	/// <summary>
	/// 애니메이션 종류
	/// </summary>
	public enum ANIMATION : int
	{
		none = 0,
		Speed, /// <summary> 재생속도 </summary>
		Attack, /// <summary> 공격 여부 </summary>
		PreSkill_A, /// <summary> 스킬 준비 A 여부 </summary>
		PreSkill_B, /// <summary> 스킬 준비 B 여부 </summary>
		PreSkill_C, /// <summary> 스킬 준비 C 여부 </summary>
		PreSkill_D, /// <summary> 스킬 준비 D 여부 </summary>
		PreSkill_E, /// <summary> 스킬 준비 E 여부 </summary>
		PreSkill_F, /// <summary> 스킬 준비 F 여부 </summary>
		Skill_A, /// <summary> 스킬 A 여부 </summary>
		Skill_B, /// <summary> 스킬 B 여부 </summary>
		Skill_C, /// <summary> 스킬 C 여부 </summary>
		Skill_D, /// <summary> 스킬 D 여부 </summary>
		Skill_E, /// <summary> 스킬 E 여부 </summary>
		Skill_F, /// <summary> 스킬 F 여부 </summary>
		Knockback, /// <summary> 넉백 여부 </summary>
		KnockbackBounce, /// <summary> 넉백 바운스 여부 </summary>
		KnockbackStand, /// <summary> 넉백 스텐드 여부 </summary>
		IdleAct, /// <summary> 대기 액션 여부 </summary>
		Damage, /// <summary> 피격 여부 </summary>
		Death, /// <summary> 사망 여부 </summary>
		Stun, /// <summary> 스턴 여부 </summary>
		/// <summary>
		/// Holds a skill action ID rather than a yes/no flag like the members around it.
		/// </summary>
		AttackID, /// <summary> 공격시 스킬액션 ID </summary>
		Max
	};

	/// <summary>
	/// 애니메이션 전이 종류
	/// </summary>
	public enum ANIMATION_TRANSITION : int
	{
		/// <summary>
		/// Transitions named Any__X can be entered from any state; X__Y transitions go only from X
		/// to Y.
		/// </summary>
		Spawn__Idle = 0, /// <summary> 등장 - 대기 </summary>
		Idle__Attack01, /// <summary> 대기 - 기본공격 연타1 </summary>
		Attack01__Idle, /// <summary> 기본공격 연타1 - 대기 </summary>
		Attack02__Idle, /// <summary> 기본공격 연타2 - 대기 </summary>
		Attack03__Idle, /// <summary> 기본공격 연타3 - 대기 </summary>
		Attack01__Attack02, /// <summary> 기본공격 연타1 - 기본공격 연타2 </summary>
		Attack02__Attack03, /// <summary> 기본공격 연타2 - 기본공격 연타3 </summary>
		Any__Damage, /// <summary> 모든상태 - 피격 </summary>
		Damage__Idle, /// <summary> 피격 - 대기 </summary>
		Any__Death, /// <summary> 모든상태 - 사망 </summary>
		Idle__IdleAct, /// <summary> 대기 - 대기액션 </summary>
		IdleAct__Idle, /// <summary> 대기액션 - 대기 </summary>
		Any__KBLoop, /// <summary> 모든상태 - 넉백루프 </summary>
		Any__KBBounce, /// <summary> 모든상태 - 넉백착지 </summary>
		KBLoop__KBBounce, /// <summary> 넉백루프 - 넉백착지 </summary>
		KBBounce__KBStand, /// <summary> 넉백착지 - 넉백 일어나기 </summary>
		KBStand__Idle, /// <summary> 넉백 일어나기 - 대기 </summary>
		Any__PreSkillA, /// <summary> 모든상태 - 스킬 준비 A </summary>
		PreSkillA__SkillA, /// <summary> 스킬 준비 A - 스킬 A </summary>
		Any__SkillA, /// <summary> 모든상태 - 스킬 A </summary>
		SkillA__Idle, /// <summary> 스킬 A - 대기 </summary>
		Any__PreSkillB, /// <summary> 모든상태 - 스킬 준비 B </summary>
		PreSkillB__SkillB, /// <summary> 스킬 준비 B - 스킬 B </summary>
		Any__SkillB, /// <summary> 모든상태 - 스킬 B </summary>
		SkillB__Idle, /// <summary> 스킬 B - 대기 </summary>
		Any__PreSkillC, /// <summary> 모든상태 - 스킬 준비 C </summary>
		PreSkillC__SkillC, /// <summary> 스킬 준비 C - 스킬 C </summary>
		Any__SkillC, /// <summary> 모든상태 - 스킬 C </summary>
		SkillC__Idle, /// <summary> 스킬 C - 대기 </summary>
		Any__PreSkillD, /// <summary> 모든상태 - 스킬 준비 D </summary>
		PreSkillD__SkillD, /// <summary> 스킬 준비 D - 스킬 D </summary>
		Any__SkillD, /// <summary> 모든상태 - 스킬 D </summary>
		SkillD__Idle, /// <summary> 스킬 D - 대기 </summary>
		Any__PreSkillE, /// <summary> 모든상태 - 스킬 준비 E </summary>
		PreSkillE__SkillE, /// <summary> 스킬 준비 E - 스킬 E </summary>
		Any__SkillE, /// <summary> 모든상태 - 스킬 E </summary>
		SkillE__Idle, /// <summary> 스킬 E - 대기 </summary>
		Any__PreSkillF, /// <summary> 모든상태 - 스킬 준비 F </summary>
		PreSkillF__SkillF, /// <summary> 스킬 준비 F - 스킬 F </summary>
		Any__SkillF, /// <summary> 모든상태 - 스킬 F </summary>
		SkillF__Idle, /// <summary> 스킬 F - 대기 </summary>
		Max
	};

	/// <summary>
	/// 아레나 모드
	/// </summary>
	public enum ARENA_GAMEMODE : int
	{
		NONE = 0,
		ARENA_MODE, /// <summary> 아레나 모드 </summary>
		TEAM_SMASH_MODE, /// <summary> 팀 스매쉬 모드 </summary>
		FREE_FOR_ALL, /// <summary> 난투전 모드 </summary>

		MAX
	}

	/// <summary>
	/// 아레나 페이즈
	/// </summary>
	public enum ARENA_PHASE : int
	{
		NONE = 0,
		INTRO, /// <summary> 준비 </summary>
		GOTO_ARENA,

		START_FIGHT,
		FIGHT,
		END_FIGHT,

		SHOW_RESULT,
		MAX

	};

	/// <summary>
	/// 배틀필드 오브젝트 종류
	/// </summary>
	public enum BATTLE_FIELD_OBJECTTYPE : int
	{
		WayPoint = 0, /// <summary> 웨이포인트 </summary>
		BF_Triger, /// <summary> 트리거 </summary>

		Max
	};

	/// <summary>
	/// 전투 요약 태그
	/// </summary>
	public enum BATTLE_SUM_TAG : int
	{
		ACC = 0, /// <summary> 명중 </summary>
		EVA, /// <summary> 회피 </summary>

		ATK, /// <summary> 공격력 </summary>
		DEF, /// <summary> 방어력 </summary>

		JUS_RES, /// <summary> 정의 저항 </summary>
		PRO_RES, /// <summary> 용맹 저항 </summary>
		BEN_RES, /// <summary> 인자 저항 </summary>
		WIS_RES, /// <summary> 지혜 저항 </summary>

		CRI, /// <summary> 치명타 확률 </summary>
		CRI_DMG, /// <summary> 치명타 데미지 </summary>
		BLK, /// <summary> 블럭킹 </summary>

		EFF_ACC, /// <summary> 효과 명중 </summary>
		EFF_RES, /// <summary> 효과 저항 </summary>

		CRI_normal, /// <summary> 크리티컬 </summary>
		RESIL_Damage, /// <summary> 피격시 줄어드는 데미지 </summary>
		HEAL_RESIL_Damage,/// <summary> 힐량 감소 </summary>
		Max
	};

	/// <summary>
	/// 블록 면역
	/// </summary>
	public enum BLOCKADE_IMMUNE : int
	{
		Apply = 0, /// <summary> 걸림 </summary>
		Immune, /// <summary> 면역 </summary>

		Max
	}

	/// <summary>
	/// 버프 가능 처리 정보
	/// </summary>
	public enum BUFF_RETURN : int
	{
		/// <summary>
		/// Fail is 0 and Success is 1; every value from Already up to Block is a specific reason
		/// for failure.
		/// </summary>
		Fail = 0, /// <summary> 반환 실패 </summary>
		Success, /// <summary> 반환 성공 </summary>
		Already, /// <summary> 실패 이미 버프 </summary>
		Immune, /// <summary> 실패 면역 처리 </summary>
		Resist, /// <summary> 실패 저항 처리 </summary>
		Block, /// <summary> 실패 블럭 처리 </summary>

		Max
	};

	/// <summary>
	/// 카메라 상대위치
	/// </summary>
	public enum CAMERA_POSITION : int
	{
		Root = 0, /// <summary> 루트 </summary>
		Bip001, /// <summary> Bip001 </summary>

		Max
	};

	/// <summary>
	///  캐릭터 상태
	/// </summary>
	public enum CHARACTER_STATUS : int
	{
		NONE = 0,
		DEATH, /// <summary> 죽음 상황 </summary>
		REBIRTH, /// <summary> 부활 상황 </summary>
		STANDBY, /// <summary> 대기 상황 </summary>
		SEARCH, /// <summary> 탐색 상황 </summary>
		RECALL, /// <summary> 귀환 상황 </summary>
		SKILL_ATTACK, /// <summary> 스킬 공격 상황 </summary>
		CASTING, /// <summary> 전조 상황 </summary>
		DEFEAT, /// <summary> 제압 상황 </summary>
		KNOCKBACK, /// <summary> 넉백 상황 </summary>
		BLOOD, /// <summary> 출혈 상황 </summary>
		STUN, /// <summary> 기절 상황 </summary>
		AIR, /// <summary> 에어본 상황 </summary>

		MAX,
	};

	/// <summary>
	///  캐릭터 종류
	/// </summary>
	public enum CHARACTER_TYPE : int
	{
		None = 0,
		Ed, /// <summary> 주인공 - 에드 </summary>
		Siren, /// <summary> 주인공 - 사이렌 </summary>
		Cain, /// <summary> 주인공 - 카인 </summary>
		Rena, /// <summary> 주인공 - 레나 </summary>

		Max,
	};

	/// <summary>
	/// 캐릭터에 사용하는 값들 
	/// </summary>
	public static class CHARACTER_VALUE
	{
		public const float BASE_CHARACTER_SCALE_X = 1f; /// <summary> 캐릭터 기본 크기 x </summary>
		public const float BASE_CHARACTER_SCALE_Y = 1f; /// <summary> 캐릭터 기본 크기 y </summary>
		public const float BASE_CHARACTER_SCALE_Z = 1f; /// <summary> 캐릭터 기본 크기 z </summary>

		public const float BASE_CHARACTER_HEIGHT = 2f; /// <summary> 캐릭터 기본 캡슐콜라이더 길이 </summary>
		public const float BASE_CHARACTER_RADIUS = 0.8f; /// <summary> 캐릭터 기본 캡슐콜라이더 반지름 </summary>

		public const float NAVIAGENT_RADIUS = 0.3f;
		public const float NAVIAGENT_SPEED = 6f;
		public const float NAVIAGENT_ACCELERATION = 500f;
		public const float NAVIAGENT_ANGULARSPEED = 600f;
		public const float NAVIAGENT_STOPPINGDISTANCE = 0f;
		public const float NAVIAGENT_HEIGHT = 2f;
		public const int NAVIAGENT_AVOIDANCE = 1;

		/// <summary>
		/// Six active slots, the same as the SKILL_SLOT members SLOT_0 through SLOT_5.
		/// </summary>
		public const int ACTIVE_SKILL_MAXSLOT = 6; /// <summary> 액티브 스킬 슬롯 최대 개수 </summary>
		public const int PASSIVE_SKILL_MAXSLOT = 4; /// <summary> 패시브 스킬 슬롯 최대 개수 </summary>
		/// <summary>
		/// Given in thousandths of a second, since REVERSE_TIME_VALUE is 0.001: 1000 times 0.001
		/// gives 1 second.
		/// </summary>
		public const float SKILL_COOLTIME_MIN_TIME = 1000f;  /// <summary> 스킬 쿨타임 최소 time </summary>

		/// <summary>
		/// Multiplying by this converts milliseconds to seconds; for example, 1500 times 0.001
		/// gives 1.5.
		/// </summary>
		public const float REVERSE_TIME_VALUE = 0.001f; /// <summary> 1초를 1000등분했을때의 값 </summary>

		/// <summary>
		/// Team codes are separate bit values, 0x01 and 0x02, so each one can be tested on its own.
		/// </summary>
		public const int HERO_TEAM_CODE = 0x01; /// <summary> 주인공 team code </summary>
		public const int PVP_TEAM_CODE = 0x02; /// <summary> 적 pvp team code </summary>

		public const float FRIENDS_ALIVE_TIME = 20f; /// <summary> 우정 캐릭터 살아있는 시간 </summary>
		public const float ONE_SECOND_TIME = 1f; /// <summary> 1초  time </summary>
		/// <summary>
		/// The two sides start mirrored about 0 on one axis, so the gap between them is 35 units.
		/// </summary>
		public const float ARENA_HERO_START_POS = -17.5f; /// <summary> 아레나 아군 초기 위치 </summary>
		public const float ARENA_PVP_START_POS = 17.5f; /// <summary> 아레나 적군 초기 위치 </summary>
		public const float TRANS_CHARACTER_Y_STABILIZER = 0.5f; /// <summary> 목표 캐릭터와 위치 할때 y축 보정용 </summary>

		/// <summary>
		/// Same value as BASE_CHARACTER_RADIUS (0.8); the flexible radius of 0.3 below equals
		/// NAVIAGENT_RADIUS.
		/// </summary>
		public const float CHARACTER_ORIGIN_RADIUS = 0.8f; /// <summary> 캐릭터의 원래 반지름 </summary>
		public const float CHARACTER_FLEXIBLE_RADIUS = 0.3f;/// <summary> 캐릭터의 유연 반지름 </summary>

		public const float NORMALATTACK_ADDITION_TIME = 0.4f; /// <summary> 노말 어택시 여유값 추가시간 </summary>
		public const float SKILLATTACK_ADDITION_TIME = 0.4f; /// <summary> 스킬 사용시 여유값 추가시간 </summary>

		public const int ALLKILL_SKILLUSE_CHECKCOUNT = 20; /// <summary> 올킬 타입이 스킬 발동일때 체크하는 탐색갯수 </summary>
		public const int ALLKILL_ENEMYDOWN_CHECKCOUNT = 10; /// <summary> 올킬 타입이 적처치 일때 체크하는 탐색갯수 </summary>
		public const float BASE_MAINCAM_FIELDOFVIEW = 34f; /// <summary> 기본 시야값 </summary>
		/// <summary>
		/// Five degrees narrower than BASE_MAINCAM_FIELDOFVIEW (34), which gives a tighter framing
		/// during the all-kill sequence.
		/// </summary>
		public const float ALLKILL_MAINCAM_FIELDOFVIEW = 29; /// <summary> 올킬때 시야값 </summary>

		public const float ALLKILL_DIRECTION_RANDOMNUM = 50f; /// <summary> 올킬방향 구분값 </summary>

		public const float HERO_GOTO_BATTLEFIELD_DELAYTIME = 1f; /// <summary> 주인공 전투필드로 이동후 딜레이타임 </summary>

		/// <summary>
		/// SKILL_ONE_RESERVECOUNT is the step for a single use and SKILL_MAX_RESERVECOUNT is the
		/// ceiling, so at most 3 uses can be queued.
		/// </summary>
		public const int SKILL_ONE_RESERVECOUNT = 1; /// <summary> 스킬썻 숫자 </summary>
		public const int SKILL_MAX_RESERVECOUNT = 3; /// <summary> 스킬사용 제한 숫자 </summary>

		public const float ED_NORMALATTACK_INTERVAL_TIME = 0.15f; /// <summary> 에드 노말 인터벌 </summary>
		public const float SIREN_NORMALATTACK_INTERVAL_TIME = 0.15f; /// <summary> 사이렌 </summary>
		public const float CAIN_NORMALATTACK_INTERVAL_TIME = 0.15f; /// <summary> 카인 </summary>
		public const float RENA_NORMALATTACK_INTERVAL_TIME = 0.15f; /// <summary> 레나 </summary>
		public const float GOTO_BATTLEFIELD_TIME_AFTER_NORMALSKILLUSE = 0.5f; /// <summary>  스킬 사용후 다시 돌아가기 딜레이 </summary>

		/// <summary>
		/// Thresholds rise in ascending order (50, 100, 1000, 10000, 100000) and pick which score
		/// effect to show; keep them sorted.
		/// </summary>
		public const int SCORE_AMOUNT_50_SIZE = 50; /// <summary> 50 이펙트 수량  </summary>
		public const int SCORE_AMOUNT_100_SIZE = 100; /// <summary> 100 이펙트 수량  </summary>
		public const int SCORE_AMOUNT_1000_SIZE = 1000; /// <summary> 1000 이펙트 수량  </summary>
		public const int SCORE_AMOUNT_10000_SIZE = 10000; /// <summary> 10000 이펙트 수량  </summary>
		/// <summary>
		/// The value is 100000 even though the member comment says 10000 or more.
		/// </summary>
		public const int SCORE_AMOUNT_UPPER_SIZE = 100000; /// <summary> 10000 이펙트 수량 이상  </summary>


		/// <summary>
		/// 300 seconds, which is five minutes.
		/// </summary>
		public const float GUILDRACE_LIMIT_TIME = 300f;  /// <summary> 길드레이드 시간 제한 </summary>

		public const float CHECK_BATTLEGATE_FREQUENCY_TIME = 0.1f; /// <summary> 배틀게이트 체크 프래임 시간 </summary>
		public const float SEARCH_BATTLEGATE_RAY_LENGTH = 1f; /// <summary> 배틀게이트 체크 레이길이 </summary>

		public const int TEAM_SMASH_MAX_TEAMCOUNT = 3; /// <summary> 팀스매쉬 최대 팀수 </summary>
	}

	/// <summary>
	/// 콜라이더 활성화
	/// </summary>
	public enum COLLIDER_ACTIVE : int
	{
		/// <summary>
		/// Yes = 0, so a default value means the collider is active.
		/// </summary>
		Yes = 0, /// <summary> 활성화 </summary>
		No, /// <summary> 비활성화 </summary>

		Max
	};

	/// <summary>
	/// 요일 종류
	/// </summary>
	public enum DAY_TYPE : int
	{
		/// <summary>
		/// none takes 0, so Monday is 1 and Sunday is 7, unlike Packet.Define.eWeek, where Mon is
		/// 0.
		/// </summary>
		none = 0,
		Monday, /// <summary> 월 </summary>
		Tuesday, /// <summary> 화 </summary>
		Wednesday, /// <summary> 수 </summary>
		Thursday, /// <summary> 목 </summary>
		Friday, /// <summary> 금 </summary>
		Saturday, /// <summary> 토 </summary>
		Sunday, /// <summary> 일 </summary>

		Max
	};

	/// <summary>
	/// 기본공격 타격 방향
	/// </summary>
	public enum DIRECTION_POSITION : int
	{
		Pre = 0, /// <summary> 현재 위치 </summary>
		Skill, /// <summary> 사용중인 스킬 </summary>
		Target, /// <summary> 목표 캐릭터의 위치 </summary>
		Act01, /// <summary> 기본공격 연속타1 위치 </summary>
		Act02, /// <summary> 기본공격 연속타2 위치 </summary>
		Act03, /// <summary> 기본공격 연속타3 위치 </summary>
		Act0102, /// <summary> 기본공격 연속타1,2 위치 </summary>
		Act0103, /// <summary> 기본공격 연속타1,3 위치 </summary>
		Act0203, /// <summary> 기본공격 연속타2,3 위치 </summary>
		Act010203, /// <summary> 기본공격 연속타1,2,3 위치 </summary>

		Max
	};

	/// <summary>
	/// 던젼 연출
	/// </summary>
	public enum DUNGEON_PLAY : int
	{
		NONE = 0,
		PLAY_START,
		PLAY,
		CALL_FRIEND,
		CHANGE_HERO_TO_FRIEND,
		SET_FRIEND_AI,
		CALL_FRIEND_COMPLETE,

		RETURN_HERO,
		CHANGE_FRIEND_TO_HERO,
		SET_HERO_AI,
		RETURN_HERO_COMPLETE,

		INCOMING_BOSS,
		FINALE_STATUS,

		HERO_DEATH_STATUS,
		TARGET_DEATH_STATUS,
		ALLKILL_DEATH_STATUS,
		HERO_WIN_DIRECTION,
		PLAY_END,


		GUILDRACE_ADDSCORE,
		GUILDRACE_TIMEOVER,

		RAID_OPENING,
		RAID_PHASE_0,
		RAID_PHASE_1,
		RAID_PHASE_2,
		RAID_BOSS_DEATH,
		RAID_CLOSING,

		ALLKILL_DIRECTION,

		MAX
	};

	/// <summary>
	/// FX 데이터 종류
	/// </summary>
	public enum EFFECT_POOL_DATA_TYPE : int
	{
		NORMAL = 0, /// <summary> 보통 이펙트 </summary>
		PRELOAD, /// <summary> 미리 로드 시켜놓을 이펙트 </summary>

		MAX
	};

	/// <summary>
	///  FiveRocks 타입
	/// </summary>
	public enum FIVEROCKS_CATEGORY : int
	{
		/// <summary>
		/// Only the NONE = -1 placeholder exists, so MAX is 0 and there are no real members.
		/// </summary>
		NONE = -1,

		MAX
	};

	/// <summary>
	///  FiveRocks 타입
	/// </summary>
	public enum FIVEROCKS_EVENT : int
	{
		/// <summary>
		/// Only the NONE = -1 placeholder exists, so MAX is 0.
		/// </summary>
		NONE = -1,

		MAX
	};

	/// <summary>
	///  FiveRocks 타입
	/// </summary>
	public enum FIVEROCKS_FUNCTION : int
	{
		/// <summary>
		/// NONE is -1, so the first real function is 0 and MAX equals the number of functions.
		/// </summary>
		NONE = -1,
		SET_APP_DATA_VERSION,
		SET_USER_ID,
		SET_USER_LEVEL,
		SET_USER_FRIENDCOUNT,
		SET_USER_COHORT_VARIABLE,
		SET_USER_INFO,
		REQUEST_PLACEMENT_CONTENT,
		SHOW_PLACEMENT_CONTENT,
		TRACK_EVENT_2_VALUE,
		TRACK_EVENT_3_VALUE,
		TRACK_EVENT_5_VALUE,
		TRACK_EVENT_10_VALUE,
		TRACK_PURCHASE,

		MAX
	};

	/// <summary>
	/// 로그 타입
	/// </summary>
	public enum GAMEPLAY_KIND : int
	{
		NONE = 0,
		AUTH, /// <summary> 로그인 </summary>

		UI_CLICK, /// <summary> UI 클릭 </summary>

		QUEST_START, /// <summary> 퀘스트 참여 </summary>
		QUEST_END, /// <summary> 퀘스트 결과 </summary>
		QUEST_REWARD,

		BUY_NON_CASHITEM, /// <summary> 유료 재화 구매 </summary>
		BUY_CASHITEM, /// <summary> 아이템 구매 </summary>
		EVENT_REWARD, /// <summary> 보상 획득 이밴트 </summary>
		STAMP_REWARD, /// <summary> 스템프 보상 </summary>
		MAIL_REWARD, /// <summary> 우편함 보상 </summary>

		GAMEOFF, /// <summary> 게임 종료 </summary>

		ADVENTURE_START,
		ADVENTURE_END,
		STORYDUNGEON_START,
		STORYDUNGEON_END,
		UNLIMITED_DUNGEON_START,
		UNLIMITED_DUNGEON_END,
		EXAM_TOWER_END,
		ORDEAL_TOWER_END,
		HONOR_TOWER_END,
		ARENA_START,
		ARENA_END,
		GUILDWAR_START,
		GUILDWAR_END,
		GUILD_WARS_WEEKDAYS_START,
		GUILD_WARS_WEEKDAYS_END,
		GUILD_WARS_WEEKEND_START,
		GUILD_WARS_WEEKEND_END,
		WEEKLYMAZE_START,
		WEEKLYMAZE_END,
		COLLECTING_DUNGEON_START,
		COLLECTING_DUNGEON_END,
		RAID_START,
		RAID_END,
		SIEGE_CASTLE_START,
		SIEGE_CASTLE_END,
		CUTSCENE_START,
		CUTSCENE_END,
		TEAMSMASH_START,
		TEAMSMASH_END,

		GAME_START, /// <summary> 게임 시작 </summary>

		HERO_DEATH, /// <summary> 주인공 사망 </summary>
		COOP_DEATH, /// <summary> 동료 사망 </summary>
		PVP_DEATH, /// <summary> 상대 사망 </summary>
		MON_DEATH, /// <summary> 몬스터 사망 </summary>

		HERO_NORMALSKILL_USE, /// <summary> 주인공 평타 사용 </summary>
		HERO_SKILL_USE, /// <summary> 주인공 스킬 사용 </summary>
		COOP_NORMALSKILL_USE, /// <summary> 동료 평타 사용 </summary>
		COOP_SKILL_USE, /// <summary> 동료 스킬 사용 </summary>
		PVP_NORMALSKILL_USE, /// <summary> 상대 평타 사용 </summary>
		PVP_SKILL_USE, /// <summary> 상대 스킬 사용 </summary>

		MON_NORMALSKILL_USE, /// <summary> 몬스터 평타 사용 </summary>
		MON_SKILL_USE, /// <summary> 몬스터 스킬 사용 </summary>

		HERO_DAMAGE_TO_MON, /// <summary> 주인공이 몬스터에게 데미지 입힘 </summary>
		HERO_DAMAGE_TO_CHAR, /// <summary> 주인공이 캐릭터에게 데미지 입힘 </summary>
		COOP_DAMAGE_TO_MON, /// <summary> 동료가 몬스터에게 데미지 입힘 </summary>
		COOP_DAMAGE_TO_CHAR, /// <summary> 동료가 캐릭터에게 데미지 입힘 </summary>
		PVP_DAMAGE_TO_MON, /// <summary> 상대가 몬스터에게 데미지 입힘 </summary>
		PVP_DAMAGE_TO_CHAR, /// <summary> 상대가 캐릭터에게 데미지 입힘 </summary>
		MON_DAMAGE_TO_MON, /// <summary> 몬스터가 몬스터에게 데미지 입힘 </summary>
		MON_DAMAGE_TO_CHAR, /// <summary> 몬스터가 캐릭터에게 데미지 입힘 </summary>

		BATTLE_RESULT, /// <summary> 전투 결과 </summary>
		MON_SPAWN, /// <summary> 몬스터 등장 </summary>
		MON_SPAWN_FAIL, /// <summary> 몬스터 등장 </summary>

		LEVEL_UP, /// <summary> 레벨업 </summary>
		EARN_MONEY, /// <summary> 골드 획득 </summary>
		EARN_ITEM, /// <summary> 아이템 획득 </summary>
		GET_REWARD, /// <summary> 보상 획득 </summary>
		CALL_FRIEND, /// <summary> 우정 캐릭터 부르기 </summary>
		FREIND_DEATH, /// <summary> 우정 캐릭터 사망 </summary>
		/// <summary>
		/// Per the comment, this is logged when a friend character times out, matching
		/// FRIENDS_ALIVE_TIME of 20 seconds.
		/// </summary>
		DISAPPEAR_FRIEND, //  20초가 지나서 자연사

		GUILD_RACE_TIMEOVER, /// <summary> 길드레이드 제한 시간 초과 </summary>
		Tutorial,
		MAX
	};

	/// <summary>
	/// 스킬 액션 타입
	/// </summary>
	public enum GAME_ACTION_TYPE : int
	{
		/// <summary>
		/// Uses COUNT as the terminator, as SKILL_PROCESS does, where most enums here use Max.
		/// </summary>
		SEQUENECE = 0,
		IMMEDIATE,
		BUFF,

		COUNT
	};

	/// <summary>
	/// 옵션 푸시 알람
	/// </summary>
	public enum GAME_OPTION_AGREEMENT_NOTIFY : int
	{
		/// <summary>
		/// NOT_YET is 0, so a default value means the user has not agreed.
		/// </summary>
		NOT_YET = 0,
		AGREE,
		MAX
	};
	public enum GAME_OPTION_BASE_CAMERA : int
	{
		FAR = 0,
		NEAR,

		MAX
	};

	/// <summary>
	/// 옵션 전투 종료 진동
	/// </summary>
	public enum GAME_OPTION_BATTLE_END_VIBRATE : int
	{
		/// <summary>
		/// Every GAME_OPTION ON/OFF enum puts ON at 0, so a default or zeroed option reads as ON.
		/// </summary>
		ON = 0,
		OFF,

		MAX
	};

	/// <summary>
	/// 옵션 카메라 흔들기
	/// </summary>
	public enum GAME_OPTION_CAMERA_SHAKE : int
	{
		ON = 0,
		OFF,

		MAX
	};

	/// <summary>
	/// 옵션 연금 및 탐사 보상 알림
	/// </summary>
	public enum GAME_OPTION_COLLECTING_DUNGEON_ALARM : int
	{
		ON = 0,
		OFF,

		MAX
	};

	/// <summary>
	/// 옵션 화면 꺼짐 방지
	/// </summary>
	public enum GAME_OPTION_DONT_SLEEP : int
	{
		ON = 0,
		OFF,

		MAX
	};

	/// <summary>
	/// 옵션 게임 품질
	/// </summary>
	public enum GAME_OPTION_FRAME_RATE : int
	{
		/// <summary>
		/// HIGH is 0, so a zeroed setting selects the highest level.
		/// </summary>
		HIGH = 0, /// <summary> 높음 </summary>
		MIDDLE, /// <summary> 중간 </summary>
		LOW, /// <summary> 낮음 </summary>

		MAX
	};

	/// <summary>
	/// 옵션 푸시 알람
	/// </summary>
	public enum GAME_OPTION_GAME_ALARM : int
	{
		ON = 0,
		OFF,
		MAX
	};

	/// <summary>
	/// 옵션 게임 품질
	/// </summary>
	public enum GAME_OPTION_GRAPHIC_QUALITY : int
	{
		HIGH = 0, /// <summary> 높음 </summary>
		MIDDLE, /// <summary> 중간 </summary>
		LOW, /// <summary> 낮음 </summary>

		MAX
	};
	public enum GAME_OPTION_NIGHT_PUSH_NOTY : int
	{
		ON = 0,
		OFF,
		MAX
	};

	/// <summary>
	/// 옵션 푸시 알람
	/// </summary>
	public enum GAME_OPTION_PUSH_NOTY : int
	{
		ON = 0,
		OFF,
		MAX
	};

	/// <summary>
	/// 옵션 화면 해상도
	/// </summary>
	public enum GAME_OPTION_RESOLUTION : int
	{
		RECOMMAND = 0, /// <summary> 권장 </summary>
		BEST, /// <summary> 최고 </summary>

		MAX
	};

	/// <summary>
	/// Guild Matchup Entry Toggle UI List
	/// </summary>
	public enum GUILDMATCHUP_ENTRY_TOGGLE_MODE : int
	{
		/// <summary>
		/// NONE is -1, so the first toggle is 0 and each value can index a UI list directly; the
		/// same pattern holds for the other GUILDMATCHUP toggles.
		/// </summary>
		NONE = -1, /// <summary> invalid value </summary>
		SEASON_RANK, /// <summary> Season Ranking </summary>
		DAILY_RANK, /// <summary> Daily Ranking </summary>

		MAX
	};

	/// <summary>
	/// Guild Matchup HallOfFame Toggle UI List
	/// </summary>
	public enum GUILDMATCHUP_HOF_TOGGLE_MODE : int
	{
		NONE = -1, /// <summary> invalid value </summary>
		LAST_SEASON, /// <summary> Last Season Score </summary>
		ENTIRE_SEASON, /// <summary> This Season Score </summary>

		MAX
	};

	/// <summary>
	/// Guild Matchup Reward Rank Type
	/// </summary>
	public enum GUILDMATCHUP_RANKREWARD_TYPE : int
	{
		/// <summary>
		/// Unlike the other GUILDMATCHUP enums, NONE here is 0, so Rank is 1.
		/// </summary>
		NONE = 0, /// <summary> invalid value </summary>
		Rank, /// <summary> rank </summary>
		Percentage,

		MAX
	};

	/// <summary>
	/// Guild Matchup Daily/Season Reward UI List
	/// </summary>
	public enum GUILDMATCHUP_REWARD_TOPTOGGLE : int
	{
		NONE = -1, /// <summary> invalid value </summary>
		DAILY_REWARD, /// <summary> Daily Reward </summary>
		SEASON_REWARD, /// <summary> Season Reward </summary>

		MAX
	};

	/// <summary>
	/// Guild Matchup Season Reward UI List
	/// </summary>
	public enum GUILDMATCHUP_SEASON_REWARD_TOGGLE : int
	{
		NONE = -1, /// <summary> invalid value </summary>
		SEASON_RANK, /// <summary> Season Ranking Reward </summary>
		SEASON_HONOR, /// <summary> Season Honor Reward </summary>

		MAX
	};

	public enum GUILDMATCHUP_TOGGLE : int
	{
		NONE = -1, /// <summary> invalid value </summary>
		ENTRY_STATUS, /// <summary> Entry Status UI List </summary>
		GUILD_RANK, /// <summary> Guild Rank UI List </summary>
		HALLOFAME, /// <summary> Hall of Fame UI List </summary>

		MAX
	};

	public enum GUILDRACE_BUTTON : int
	{
		/// <summary>
		/// NONE is -1, so GUILDRACE_BTN_0..6 are 0..6 and MAX is 7.
		/// </summary>
		NONE = -1,
		GUILDRACE_BTN_0,
		GUILDRACE_BTN_1,
		GUILDRACE_BTN_2,
		GUILDRACE_BTN_3,
		GUILDRACE_BTN_4,
		GUILDRACE_BTN_5,
		GUILDRACE_BTN_6,
		MAX
	}

	/// <summary>
	/// 길드레이드 화면 보여주기
	/// </summary>
	public enum GUILDRACE_READY_UIFORM : int
	{
		NONE = -1,

		GUILDRACE_READY,
		GUILDRACE_RECORD,

		MAX
	}

	/// <summary>
	/// 길드레이드 
	/// </summary>
	public enum GUILDRACE_REWARD_POPUP_MODE : int
	{
		NONE = -1,

		UPPER_REWARD_DISPLAY,
		DETAIL_REWARD_DISPLAY,

		MAX
	}

	/// <summary>
	/// 길드레이드 토글 타입
	/// </summary>
	public enum GUILDRACE_TOPTOGGLE : int
	{
		NONE = -1,

		ENTIRE_GUILDRANK,	/// <summary> 전체 길드 순위 </summary>
		GUILDMEMBER,	/// <summary> 길드원 </summary>
		LASTSEASON_GUILDRANK,	/// <summary> 지난 시즌 순위 </summary>

		MAX
	}

	/// <summary>
	/// 아이거웍스 연동함수
	/// </summary>
	public enum IGAWORKS_FUNCTIONS : int
	{
		/// <summary>
		/// NONE is -1, so SET_USER_ID is 0 and MAX equals the number of functions.
		/// </summary>
		NONE = -1,

		SET_USER_ID,
		OPEN_OFFER_WALL,
		SET_AGE,
		SET_GENDER,
		FIRST_TIME_EXPERIENCE,
		RETENTION,
		BUY_GAME_DATA,
		SHOW_AD,
		HIDE_AD,
		SHOW_COUPON_DIALOG,
		CHECK_CUSTOM_COUPON,
		LIVEOPER_RESUME,
		SET_NORMAL_CLIENT_PUSHEVENT,
		SET_BIG_TEXT_CLIENT_PUSHEVENT,
		ENABLE_SERVICE,

		MAX
	};

	/// <summary>
	/// 넉백니 면역
	/// </summary>
	public enum KNOCKBACK_IMMUNE : int
	{
		Apply = 0, /// <summary> 걸림 </summary>
		Immune, /// <summary> 면역 </summary>
		Max
	}

	/// <summary>
	/// 넉다운 면역
	/// </summary>
	public enum KNOCKDOWN_IMMUNE : int
	{
		Apply = 0, /// <summary> 걸림 </summary>
		Immune, /// <summary> 면역 </summary>

		Max
	}

	/// <summary>
	/// 강화재료 타입
	/// </summary>
	public enum MATERRIAL_TYPE : int
	{
		making_Material = 0, /// <summary> 신규 제작 재료 </summary>
		Reinforce_Material, /// <summary> 강화 재료 </summary>
		Evolvement_Material, /// <summary> 진화 재료 </summary>
		Transcend_Material, /// <summary> 초월 재료 </summary>

		Max
	}

	/// <summary>
	/// 몬스터 사용 조건 타입
	/// </summary>
	public enum MONSTER_AI_CONDITION_TYPE : int
	{
		none = 0,
		Time_Appoint, /// <summary> 지정 시간당 </summary>
		Action_EachTime, /// <summary> 지정 행동시 마다 </summary>
		BeHit_EachTime, /// <summary> 지정 피격시 마다 </summary>
		Friendly_Death_EachTime, /// <summary> 지정 우정캐릭 사망시 마다 </summary>

		Max
	};

	/// <summary>
	/// 자동 스킬 사용 대상 타입
	/// </summary>
	public enum MONSTER_AUTO_SPELL_TARGET : int
	{
		none = 0,
		Player, /// <summary> 플레이어 주인공 </summary>
		Friendly_All, /// <summary> 모든 아군 </summary>
		Target, /// <summary> 목표 대상 </summary>
		Enemy_All, /// <summary> 모든 적군 </summary>

		Max
	};

	/// <summary>
	/// 몬스터 이동 종류
	/// </summary>
	public enum MONSTER_MOVE_TYPE : int
	{
		Move = 0, /// <summary> 이동 </summary>
		Fixed, /// <summary> 고정 </summary>

		Max
	};

	/// <summary>
	/// 몬스터 페이즈
	/// </summary>
	public enum MONSTER_PHASE : int
	{
		/// <summary>
		/// NONE is -1, so PHASE_0 is 0 and MAX is 3, the number of real phases.
		/// </summary>
		NONE = -1,
		PHASE_0,
		PHASE_1,
		PHASE_2,

		MAX
	}

	/// <summary>
	/// 몬스터 데이터 종류
	/// </summary>
	public enum MONSTER_POOL_DATA_TYPE : int
	{
		NORMAL = 0, /// <summary> 보통 몬스터 </summary>
		PRELOAD, /// <summary> 미리 로드 시켜놓을 몬스터 </summary>

		MAX
	};

	/// <summary>
	/// 쉐이더 종류
	/// </summary>
	public enum MONSTER_SHADER_TYPE : int
	{
		Monster = 0, /// <summary> 몬스터 쉐이더 </summary>
		Boss, /// <summary> 보스 몬스터 쉐이더 </summary>

		MAX
	};

	/// <summary>
	///  몬스터 상태
	/// </summary>
	public enum MONSTER_STATUS : int
	{
		NONE = 0,
		DEATH, /// <summary> 죽음 상황 </summary>
		REBIRTH, /// <summary> 부활 상황 </summary>
		FADEOUT, /// <summary> 사라짐 상황 </summary>
		STANDBY, /// <summary> 대기 상황 </summary>
		SEARCH, /// <summary> 탐색 상황 </summary>
		ROLLBACK, /// <summary> 롤백 상황 </summary>
		SKILL_ATTACK, /// <summary> 스킬 공격 상황 </summary>
		CASTING, /// <summary> 전조 상황 </summary>
		DEFEAT, /// <summary> 제압 상황 </summary>
		KNOCKBACK, /// <summary> 넉백 상황 </summary>
		BLOOD, /// <summary> 출혈 상황 </summary>
		STUN, /// <summary> 기절 상황 </summary>
		/// <summary>
		/// Has no match in CHARACTER_STATUS; FADEOUT and ROLLBACK are also monster-only states.
		/// </summary>
		INDICATE_TARGET, /// <summary> 타겟만 표시 상황 </summary>
		AIR, /// <summary> 에어본 상황 </summary>

		MAX
	};

	/// <summary>
	/// 몬스터에 사용하는 값들 
	/// </summary>
	public static class MONSTER_VALUE
	{
		public const float BASE_MONSTER_SCALE_X = 1f; /// <summary> 몬스터 기본 크기 x </summary>
		public const float BASE_MONSTER_SCALE_Y = 1f; /// <summary> 몬스터 기본 크기 y </summary>
		public const float BASE_MONSTER_SCALE_Z = 1f; /// <summary> 몬스터 기본 크기 z </summary>

		public const float BASE_MONSTER_HEIGHT = 2f; /// <summary> 몬스터 기본 캡슐콜라이더 길이 </summary>
		public const float BASE_MONSTER_RADIUS = 0.8f; /// <summary> 몬스터 기본 캡슐콜라이더 반지름 </summary>

		public const float NAVIAGENT_RADIUS = 0.3f;
		public const float NAVIAGENT_SPEED = 6f;
		public const float NAVIAGENT_ACCELERATION = 500f;
		public const float NAVIAGENT_ANGULARSPEED = 600f;
		public const float NAVIAGENT_STOPPINGDISTANCE = 0f;
		public const float NAVIAGENT_HEIGHT = 2f;
		public const int NAVIAGENT_AVOIDANCE = 1;

		public const int NORMAL_SKILL_MAXSLOT = 2; /// <summary> 일반 스킬 슬롯 최대 개수 </summary>
		/// <summary>
		/// Seven active, two normal and three passive slots, matching the MON_SKILL_SLOT members.
		/// </summary>
		public const int ACTIVE_SKILL_MAXSLOT = 7; /// <summary> 액티브 스킬 슬롯 최대 개수 </summary>
		public const int PASSIVE_SKILL_MAXSLOT = 3; /// <summary> 패시브 스킬 슬롯 최대 개수 </summary>

		public const float REVERSE_TIME_VALUE = 0.001f; /// <summary> 1초를 1000등분했을때의 값 </summary>

		/// <summary>
		/// Used with MON_BOSSHEIGHT_ADD; for example, a height of 2 gives 2 / 2 + 0.5 = 1.5.
		/// </summary>
		public const int MON_BOSSHEIGHT_DIVIDE = 2; /// <summary> 보스 마커 판별시 사용하는 값 </summary>
		public const float MON_BOSSHEIGHT_ADD = 0.5f; /// <summary> 보스 마커 판별시 사용하는 값 </summary>

		public const float MONSTER_SKILL_ADDITION_TIME = 0.4f; /// <summary> 액션 여유값 추가시간 </summary>
	}

	/// <summary>
	/// 몬스터 스킬 슬롯
	/// </summary>
	public enum MON_SKILL_SLOT : int
	{
		/// <summary>
		/// NONE is -1, so NORMAL_0 is 0 and the members run NORMAL_0..1 = 0..1, SLOT_0..6 = 2..8,
		/// PSV_0..2 = 9..11, and MAX = 12.
		/// </summary>
		NONE = -1,
		NORMAL_0,
		NORMAL_1,
		/// <summary>
		/// The seven SLOT_n members match MONSTER_VALUE.ACTIVE_SKILL_MAXSLOT = 7, the two NORMAL_n
		/// match NORMAL_SKILL_MAXSLOT = 2 and the three PSV_n match PASSIVE_SKILL_MAXSLOT = 3;
		/// inserting a member shifts every later value.
		/// </summary>
		SLOT_0, /// <summary> 액티브 스킬 슬롯  </summary>
		SLOT_1, /// <summary> 액티브 스킬 슬롯  </summary>
		SLOT_2, /// <summary> 액티브 스킬 슬롯  </summary>
		SLOT_3, /// <summary> 액티브 스킬 슬롯  </summary>
		SLOT_4, /// <summary> 액티브 스킬 슬롯  </summary>
		SLOT_5, /// <summary> 액티브 스킬 슬롯  </summary>
		SLOT_6, /// <summary> 액티브 스킬 슬롯  </summary>
		PSV_0, /// <summary> 패시브 스킬 슬롯  </summary>
		PSV_1, /// <summary> 패시브 스킬 슬롯  </summary>
		PSV_2, /// <summary> 패시브 스킬 슬롯  </summary>

		MAX
	}

	/// <summary>
	/// 네트워크 상태
	/// </summary>
	public enum NETWORK_STATUS : int
	{
		NONE = 0,
		/// <summary>
		/// Ordered 4G, 3G, then WIFI; the values do not rank by connection speed.
		/// </summary>
		STATUS_4G,
		STATUS_3G,
		STATUS_WIFI,
		MAX

	}

	/// <summary>
	/// 일반 공격 Phase
	/// </summary>
	public enum NORMAL_ATTACK_PHASE : int
	{
		/// <summary>
		/// NONE is -1, so PHASE_0..PHASE_2 are 0..2 and line up one to one with NORMAL_ATTACK_SLOT
		/// SLOT_0..SLOT_2.
		/// </summary>
		NONE = -1,
		PHASE_0, /// <summary> 기본공격 연타1 </summary>
		PHASE_1, /// <summary> 기본공격 연타2 </summary>
		PHASE_2, /// <summary> 기본공격 연타3 </summary>

		MAX
	}

	/// <summary>
	/// 일반 공격 Phase
	/// </summary>
	public enum NORMAL_ATTACK_SLOT : int
	{
		/// <summary>
		/// Values are set explicitly to 0..2, so Max is 3, the number of hits in the basic attack
		/// combo.
		/// </summary>
		SLOT_0 = 0, /// <summary> 기본공격 연타1 </summary>
		SLOT_1 = 1, /// <summary> 기본공격 연타2 </summary>
		SLOT_2 = 2, /// <summary> 기본공격 연타3 </summary>

		Max
	}

	/// <summary>
	/// 리소스 종류
	/// </summary>
	public enum OBJECT_KIND : int
	{
		NONE = 0,
		HERO, /// <summary> 주인공 </summary>
		OTHER_PVP, /// <summary> pvp 타겟 상대 </summary>
		OTHER_COOP, /// <summary> pve 우정 동료 </summary>
		MON_BOSS, /// <summary> 몬스터 보스 </summary>
		MON_MINION, /// <summary> 몬스터 일반</summary>
		MON_ISOLATE, /// <summary> 몬스터 고립 </summary>
		ELITE, /// <summary> 정예 몬스터 </summary>
		PET, /// <summary> 펫 전용 </summary>

		MAX
	};

	/// <summary>
	/// 캐릭터 행동 상태
	/// </summary>
	public enum OBJECT_STATE : int
	{
		none = 0,
		Normal,
		Battle,
		SkillPre,
		SkillBattle,
		ImMovable,
		SuperNormal,
		ReAction,
		Death,
		Max
	}

	/// <summary>
	/// 마비 면역
	/// </summary>
	public enum PARALYSIS_IMMUNE : int
	{
		Apply = 0, /// <summary> 걸림 </summary>
		Immune, /// <summary> 면역 </summary>

		Max
	}

	/// <summary>
	/// 패시브 스킬 슬롯
	/// </summary>
	public enum PASSIVE_SKILL_SLOT : int
	{
		/// <summary>
		/// Three slots, so Max is 3; this does not equal CHARACTER_VALUE.PASSIVE_SKILL_MAXSLOT,
		/// which is 4.
		/// </summary>
		SLOT_0 = 0, /// <summary> 스킬 슬롯 </summary>
		SLOT_1, /// <summary> 스킬 슬롯 </summary>
		SLOT_2, /// <summary> 스킬 슬롯 </summary>

		Max
	}

	/// <summary>
	///  펫 상태
	/// </summary>
	public enum PET_STATUS : int
	{
		NONE = 0,
		DEATH, /// <summary> 죽음 상황 </summary>
		STANDBY, /// <summary> 대기 상황 </summary>
		SEARCH, /// <summary> 탐색 상황 </summary>
		AIR, /// <summary> 에어본 상황 </summary>

		MAX,
	};

	/// <summary>
	/// 구름 종류
	/// </summary>
	public enum PLAYCLUSTER_KIND
	{
		/// <summary>
		/// AUTH is the login and loading state, per its member comment.
		/// </summary>
		NONE = 0,
		AUTH, /// <summary> LOGIN_LOADING </summary>
		CHARACTER_CREATE,
		LOBBY,
		CUTSCENE,
		ADVENTURE,
		STORY_DUNGEON,
		UNLIMITE_DUNGEON,
		ARENA,
		GUILD_WARS,
		GUILD_WARS_WEEKDAYS,
		GUILD_WARS_WEEKEND,
		WEEKLYMAZE,
		COLLECTING_DUNGEON,
		RAID,
		SIEGE_CASTLE,

		MAX
	};

	/// <summary>
	/// 전투 발동 타이밍
	/// </summary>
	public enum PLAY_TIMING : int
	{
		Start = 0, /// <summary> 사용시 </summary>
		Damaged, /// <summary> 방어시 </summary>

		Max
	};

	/// <summary>
	/// 원거리 공격 종류
	/// </summary>
	public enum PROJECTILE_TYPE : int
	{
		Normal = 0,
		RoamingBulletReach, /// <summary> 도달 종류 </summary>

		/// <summary>
		/// RoamingBulletPiercing has the same member comment as DirectionBulletPiercing, but they
		/// are separate values.
		/// </summary>
		DirectionBulletPiercing, /// <summary> 방향설정 관통 종류 </summary>
		RoamingBulletPiercing, /// <summary> 방향설정 관통 종류 </summary>

		Max
	}

	/// <summary>
	/// 리액션 종류
	/// </summary>
	public enum REACTION_TYPE : int
	{
		Hitted_M = 0,
		Hitted_R,
		KnockDown,
		KnockBack,
		AirBorne,
		Hitted_M_L,
		KnockBack_L,
		AirBorne_L,

		Max
	}

	/// <summary>
	/// 리소스 잠금 여부
	/// </summary>

	public enum RESOURCE_LOCK : int
	{
		/// <summary>
		/// No = 0, so a default value means the resource is not locked.
		/// </summary>
		No = 0,
		Yes,

		Max
	}

	/// <summary>
	/// 리소스 생성 위치
	/// </summary>
	public enum RESOURCE_POSITION : int
	{
		Root = 0, /// <summary> 모델 바닥 </summary>
		FX_01,
		FX_DMG,
		FXHandL_01, /// <summary> 노드 </summary>
		FXHandR_01, /// <summary> 노드 </summary>
		FX_Selected, // 캐릭터 발  모델 Root
		FXBladeL_01, /// <summary> 노드 </summary>
		FXBladeR_01, /// <summary> 노드 </summary>
		FXBow_01, /// <summary> 노드 </summary>
		FXGauntletL_01, /// <summary> 노드 </summary>
		FXGauntletR_01, /// <summary> 노드 </summary>
		FXPistolL_01, /// <summary> 노드 </summary>
		FXPistolR_01, /// <summary> 노드 </summary>
		FXStaff_01, /// <summary> 노드 </summary>
		FXSword_01,/// <summary> 노드 </summary>
		FXHead_01,
		FXWeaponL_01,
		FXWeaponR_01,
		FXLegL_01,
		FXLegR_01,
		FXWingL_01,
		FXWingR_01,


		Max
	};

	/// <summary>
	/// 리소스 종류
	/// </summary>
	public enum RESOURCE_TYPE : int
	{
		Ani = 0, /// <summary> 애니메이션 </summary>
		FX, /// <summary> FX </summary>
		Sound, /// <summary> 사운드 </summary>
		Voice, /// <summary> 음성 </summary>
		Bullet, /// <summary> 원거리 물체 </summary>
		Action, /// <summary> skill animation (ObjectSkillSlot) </summary>
		Action_Non_Loop,
		CameraMove,
		Max
	};

	/// <summary>
	/// 회전 재보정
	/// </summary>
	public enum ROTATE_FIX : int
	{
		/// <summary>
		/// Yes = 0, so a default value means the rotation is corrected again.
		/// </summary>
		Yes = 0,
		No,

		Max
	};

	/// <summary>
	/// The only enum in this file with no explicit underlying type; it still defaults to int, with
	/// SIGN_IN = 0 and SIGN_OUT = 1.
	/// </summary>
	public enum SIGN_TYPE
	{
		SIGN_IN,
		SIGN_OUT
	};

	/// <summary>
	/// 침묵 면역
	/// </summary>
	public enum SILENCE_IMMUNE : int
	{
		Apply = 0, /// <summary> 걸림 </summary>
		Immune, /// <summary> 면역 </summary>

		Max
	}

	/// <summary>
	/// 스킬 속성
	/// </summary>
	public enum SKILL_ATTRIBUTE : int
	{
		NormalAttack = 0, /// <summary> 일반 공격 스킬 속성 </summary>
		Skill, /// <summary> 스킬 속성 </summary>

		Max
	};

	/// <summary>
	/// 스킬 진행 단계
	/// </summary>
	public enum SKILL_PROCESS : int
	{
		NONE = 0,
		PRE,
		MAIN,
		END,

		COUNT
	};

	/// <summary>
	/// 스킬 셋 종류
	/// </summary>
	public enum SKILL_SET_TYPE : int
	{
		/// <summary>
		/// No Max member, unlike most enums in this file, so there is no count value to loop
		/// against; the valid values are 0 through 2.
		/// </summary>
		SET_1 = 0, /// <summary> 스킬 셋 </summary>
		SET_2, /// <summary> 스킬 셋 </summary>
		SET_3, /// <summary> 스킬 셋 </summary>
	}

	/// <summary>
	/// 몬스터 슬롯
	/// </summary>
	public enum SKILL_SLOT : int
	{
		/// <summary>
		/// NONE is -1 and SLOT_0 is set to 0 explicitly, so the six active slots map to indices 0
		/// through 5, NORMAL_ATTACK is 6 and Max is 7.
		/// </summary>
		NONE = -1,

		SLOT_0 = 0, /// <summary> 스킬 슬롯 </summary>
		SLOT_1, /// <summary> 스킬 슬롯 </summary>
		SLOT_2, /// <summary> 스킬 슬롯 </summary>
		SLOT_3, /// <summary> 스킬 슬롯 </summary>
		SLOT_4, /// <summary> 스킬 슬롯 </summary>
		SLOT_5, /// <summary> 스킬 슬롯 </summary>
		/// <summary>
		/// NORMAL_ATTACK comes after the six active slots, so its value depends on how many SLOT_n
		/// members precede it; adding a slot shifts it.
		/// </summary>
		NORMAL_ATTACK, /// <summary> 일반 공격 스킬 슬롯 </summary>

		Max
	};

	/// <summary>
	/// 몬스터 스킬 타입
	/// </summary>
	public enum SKILL_USING_TYPE : int
	{
		Active = 0, /// <summary> 액티브 </summary>
		Passive, /// <summary> 패시브 </summary>

		Max
	};

	/// <summary>
	/// 수면 면역
	/// </summary>
	public enum SLEEP_IMMUNE : int
	{
		Apply = 0, /// <summary> 걸림 </summary>
		Immune, /// <summary> 면역 </summary>

		Max
	}
}
