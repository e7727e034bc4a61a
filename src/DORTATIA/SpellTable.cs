
namespace DORTATIA
{
	/// <summary>
	/// The four members take the values 0 to 3, so Max equals the group count (4) and can size
	/// arrays indexed by this enum.
	/// </summary>
	public enum SPELL_WEAPON_GROUP
	{
		/// <summary> 포용 </summary>
		Benevolence = 0,
		/// <summary> 정의 </summary>
		Justice,
		/// <summary> 예의 </summary>
		Proprieties,
		/// <summary> 지혜 </summary>
		Wisdom,
		Max,
	}

	/// <summary>
	/// Member names carry spell ids, but the values are dense positions from 0; Spell_1001 is 0 and
	/// Spell_1002 is 1, so a name's digits are not its value.
	/// </summary>
	public enum SPELL_TYPE_INDEX
	{
		Spell_1001 = 0,
		Spell_1002,
		Spell_1003,
		Spell_1004,
		Spell_1005,
		Spell_1006,
		Spell_1007,
		Spell_1008,
		Spell_1009,
		Spell_1010,
		Spell_1101,
		Spell_1102,
		Spell_1201,
		Spell_1202,
		Spell_1301,
		Spell_1302,
		Spell_1303,
		Spell_1304,
		Spell_1305,
		Spell_1306,
		Spell_1401,
		Spell_1402,
		Spell_1403,
		Spell_1404,
		Spell_1405,
		Spell_1406,
		Spell_1407,
		Spell_1408,
		Spell_1409,
		Spell_1410,
		Spell_1411,
		Spell_1412,
		Spell_1413,
		Spell_1501,
		Spell_1502,
		Spell_4001,
		Spell_4002,
		Spell_4003,
		Spell_4101,
		Spell_4102,
		Spell_4201,
		Spell_4202,
		Spell_4301,
		Spell_4302,
		Spell_4303,
		Spell_4304,
		Spell_4305,
		Spell_4306,
		Spell_4307,
		Spell_4308,
		Spell_4309,
		Spell_4310,
		Spell_4311,
		Spell_4312,
		Spell_4313,
		Spell_4314,
		Spell_4401,
		Spell_4402,
		Spell_4403,
		Spell_4404,
		Spell_4405,
		Spell_4406,
		Spell_4407,
		Spell_4408,
		Spell_4409,
		Spell_4410,
		Spell_4411,
		Spell_4412,
		Spell_4413,
		Spell_4501,
		Spell_7001,
		Spell_7002,
		Spell_7003,
		Spell_7004,
		Spell_7005,
		Spell_7101,
		Spell_7102,
		Spell_7103,
		Spell_7104,
		Spell_7201,
		Spell_7202,
		Spell_7203,
		Spell_7301,
		Spell_7302,
		Spell_7303,
		Spell_7304,
		Spell_7305,
		Spell_7306,
		Spell_7401,
		Spell_10001,
		Spell_10002,
		Spell_10003,
		Spell_10004,
		Spell_10005,
		Spell_10006,
		Spell_10007,
		Spell_10008,
		Spell_10009,
		Spell_10010,
		Spell_10011,
		Spell_11001,
		Spell_11101,
		Spell_11102,
		Spell_11103,
		Spell_11104,
		Spell_11105,
		Spell_11106,
		Spell_11107,
		Spell_11108,
		Spell_11109,
		Spell_11110,
		Spell_11201,
		Spell_11202,
		Spell_11203,
		Spell_11204,
		Spell_11205,
		Spell_11301,
		Spell_11302,
		Spell_11303,
		Spell_11304,
		Spell_11401,
		Spell_11402,
		Spell_11403,
		Spell_11404,
		/// <summary>
		/// Max equals the number of listed spells, so inserting a member anywhere but just before
		/// it shifts the value of every later member.
		/// </summary>
		Max
	}

	public enum SPELL_ACT_USE
	{
		Main = 0,
		Sub,
		Max
	}

	public enum SPELL_EFFECT_TYPE
	{
		Beneficial = 0,
		Harm,
		Max
	}

	public enum SPELL_DAMAGE_TYPE
	{
		/// <summary> 방무 </summary>
		ArmorPenetration = 0,
		/// <summary> 방어막 관통 </summary>
		ShieldPenetration,
		/// <summary> 약점 강화 </summary>
		EnemyHPLessCritical,
		/// <summary> 생존 강화 </summary>
		SelfHPLessCritical,
		/// <summary> 휘두르기 </summary>
		SleepCritical,
		/// <summary> 디버프 개수에 따른 공격력 증가 </summary>
		DebuffCount,
		Max,
	}

	/// <summary>
	/// DD is 0 and DOT is 1 explicitly; every later member follows on from 1, so DDT is 2.
	/// </summary>
	public enum SPELL_CATEGORY_TYPE
	{
		/// <summary> 주피해(단일) </summary>
		DD = 0,
		/// <summary> 지속피해 </summary>
		DOT = 1,
		/// <summary> 지연피해 </summary>
		DDT,
		/// <summary> 행동불가(속박, 수면 등) </summary>
		NoAction,
		/// <summary> 행동제한(침묵) </summary>
		LimitAction,
		/// <summary> 약화 </summary>
		Weaken,
		/// <summary> 제한(기절) </summary>
		Restriction,
		/// <summary> 주회복(단일) </summary>
		DH,
		/// <summary> 지속회복 </summary>
		HOT,
		/// <summary> 지연회복 </summary>
		HDT,
		/// <summary> 보전 </summary>
		Preserve,
		/// <summary> 강화 </summary>
		Strong,
		/// <summary> 특수 </summary>
		Special,
		ClearBUF,
		ClearDEB,
		/// <summary> 이동 </summary>
		Smove,
		/// <summary> 쿨타임 조작 </summary>
		CoolD, 
        /// <summary> 종속개체 </summary>
        Summon,
		/// <summary> passive skill spell: GameActionBuffBase shows no start for it </summary>
		Passive,
		Max
	}

	/// <summary>
	/// This enum has no Max member and its last value is CoolTime_Reset, so code cannot size arrays
	/// from it the way it does for the sibling enums.
	/// </summary>
	public enum SPELL_CLASS_TYPE
	{
		/// <summary>
		/// 버프 / 디버프
		/// </summary>
		Normal = 0,

		/// <summary> 반사 
		/// 
		/// DD 일 경우 적용 대상자에 따라 디버프 
		/// DH 일 경우 적용 대상자에 따라 버프
		/// 버프 디버프에 따라 소모 
		/// </summary>
		Damage,

		/// <summary> 반사 
		/// 
		/// TargetType 	Player 	DD 	self 	Smove : 반사 -> 이동무시 
		/// TargetType 	Player 	DD 	Target 	출연타겟공격(월광검) 
		/// otherwise Damage 로 변경 <--- 490 소스 기준 Default
		/// </summary>
		Reflect,
        

		/// <summary> 스턴, 기절 </summary>
		Stun,
		/// <summary> (마비) -ATK(%) </summary>
		Weaken,
		/// <summary> 제한(침묵) </summary>
		Retriction,
		/// <summary>
		/// 회복
		/// 최대 Hp 초과 시 최대 Hp 까지 </summary>
		Heal,

		/// <summary>
		/// 사념파 : 해제
		/// </summary>
		Absolution,
		/// <summary>
		/// 사념파 : 보호막
		/// </summary>
		Protect,
		/// <summary>
		/// 사념파 : 실드
		/// </summary>
		Shield,

		Immune,         //면역
		Stun_Immune,    //기절 면역
		Paralysis_Immune, //행동불가 면역
		Sleep_Immune,   //취침 면역
		Silence_Immune, //침묵 면역

		Stroung,	//강화
		Buff_Steal,	//버프가로채기
		Buff_Clear,
		DeBuff_Clear, 
        /// <summary>
        /// 외부값조작
        /// </summary>
        CoolTime_Force,
        /// <summary>
        /// 다 같이 스턴풀림.
        /// </summary>
        CoolTime_Reset, 
	}

	public enum STUN_IMMUNE
	{
		// 적용
		Apply = 0,

		// 면역
		Immune,

		Max
	}

	/// <summary>
	/// None takes 0 so the six weapons keep the values 1 to 6; Max is 7, one past the last weapon,
	/// not a count of weapons.
	/// </summary>
	public enum WEAPON_TYPE
	{
		None = 0,

		/// <summary> 알케인 소드 </summary>
		ArcaneSword = 1,
		/// <summary> 사이킥 보우 </summary>
		PsychicBow = 2,
		/// <summary> 멘탈 스태프 </summary>
		MentalStaff = 3,
		/// <summary> 듀얼블레이드 </summary>
		DualBlade = 4,
		/// <summary> 블레이즈 피스톨 </summary>
		BlazePistol = 5,
		/// <summary> 에너지 건틀렛 </summary>
		EnergyGauntlet = 6,

		Max,
	}

	public enum SPELL_APPLY_TYPE
	{
		Equip = 0,
		ActiveSkill,
		PassiveSkill,
		Max
	}

	public enum SPELL_RELEASE_TYPE
	{
		Possible = 0,
		ImPossible,
		Max
	}

	public enum SPELL_CALCULATE_TYPE
	{
		Integer = 0,
		Percent,
		Max
	}

	public enum TARGET_TYPE
	{
		Player = 0,
		Target,
		Ground,	// 땅에 박힌 스펠
		Max,
	}

	public enum TARGET_AREA_TYPE
	{
		Target = 0,
		Circle,
		Square,
		Max,
	}

	public enum TARGET_FIX
	{
		Yes = 0,
		No,
		Max,
	}

	/// <summary>
	/// UltimateReinforce is fixed at 1, directly after Noraml at 0, so Max is 2.
	/// </summary>
	public enum ULTIMATE_REINFORCE
	{
		Noraml = 0,
		/// <summary> Ultimate plus </summary>
		UltimateReinforce = 1,
		Max,
	}

	public enum TARGET_APPLY_TYPE
	{
		Player = 0,
		Enemy,
		Friendly,
		Max,
	}
}
