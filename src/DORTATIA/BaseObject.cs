/*
 * Holds the shared state and overridable behaviour of the game's character objects. BaseStatusInfo
 * carries hit and mana points, CharObjectInfo describes a character's setup and skill loadout, and
 * SkillReserveInfo pairs a skill slot with an order value. BaseObject is a Unity component split
 * across partial classes. It keeps its combat stats in anti-cheat obscured types, holds references
 * to its helper components (skill, animation, slots, weapon, AI, process, battle) and tracks the
 * selected target. Most of its methods are empty or neutral virtual hooks that derived classes
 * override; the game-action methods forward to PROCESS, and the HP properties read and write
 * through aspBase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Packet;
using Packet.DataType;

namespace DORTATIA {
	/// <summary>
	/// Keeps current and maximum HP and MP in ObscuredInt fields, which the anti-cheat library
	/// stores encoded in memory, and exposes them as plain int properties through implicit
	/// conversion; ACCEPT_DAMAGE is an ordinary int.
	/// </summary>
	public  class BaseStatusInfo
	{
        public ObscuredInt		  _currentHP;
		public ObscuredInt        _maxHP;
		public ObscuredInt        _currentMP;
		public ObscuredInt	      _maxMP;

        private int _AcceptDamage;

		/// <summary>
		/// Starts HP and MP equal to their maximums of 100 with no accepted damage, so a fresh
		/// instance reads as full until real stats are assigned.
		/// </summary>
		public BaseStatusInfo() 
        {
            HP = 100;
            MAXHP = 100;
            MP = 100;
            MAXMP = 100;
            _AcceptDamage = 0;
        }

        /// <summary>
        /// Reading decodes the obscured value to int and writing encodes it again; no clamping is
        /// done here, so HP can exceed MAXHP or go negative if it is set that way.
        /// </summary>
        public int HP 
        {
            get { return _currentHP; }
            set { _currentHP = value; }
        }

        public int MAXHP 
        {
            get { return _maxHP; }
            set { _maxHP= value; }
        }

        public int MP
        {
            get { return _currentMP; }
            set { _currentMP = value; }
        }

        public int MAXMP
        {
            get { return _maxMP; }
            set { _maxMP = value; }
        }

        public int ACCEPT_DAMAGE
        {
            get { return _AcceptDamage; }
            set { _AcceptDamage = value; }
        }
	}

    /// <summary>
    /// Describes one character's setup (identity, kind, appearance, level, friendliness and team)
    /// together with its skill loadout, as plain public fields.
    /// </summary>
    public class CharObjectInfo
    {
        public int KeyNum;
        public CharacterObject CharObj;         // 게임내의 캐릭터 Object Instance
        public string NickName;                 // 캐릭터명
        public OBJECT_KIND ObjKind;             // 유저 or 몬스터팀
        public CHARACTER_TYPE CharType;         // 캐릭터 타입
        public eCharacterGrade CharGrade;       // 캐릭터 등급
        public eCharacterGender CharGender;     // 캐릭터 성별
        public WEAPON_TYPE BaseWeapon;          // 캐릭터 기본 무기
        public int CostumeIndex;                // 코스튬 Index

        /// <summary>
        /// The skill arrays are parallel: index i of SkillIndex, SkillReinforce and SkillIndexLV
        /// describes the same one of six active skills, and the three Passive arrays do the same
        /// for four passives.
        /// </summary>
        public int[] SkillIndex = new int[6];           // 스킬 Index
        public int[] SkillReinforce = new int[6];       // 스킬 강화 단계
        public int[] SkillIndexLV = new int[6];         // 스킬 레벨

        public int[] PassiveIndex = new int[4];         // 패시브 스킬 Index
        public int[] PassiveReinforce = new int[4];     // 패시브 스킬 강화 단계
        public int[] PassiveIndexLV = new int[4];       // 패시브 스킬 레벨

        public int CharLv;                      // 캐릭터 레벨

        public bool isFriend;                   // 우호적이냐?
        public int TeamCode;

        /// <summary>
        /// NickName and the skill arrays are left as they are, so the name stays null and every
        /// skill entry starts at 0; grade and gender start at each enum's Max member and the level
        /// at 1.
        /// </summary>
        public CharObjectInfo()
        {
            KeyNum = 0;
            CharObj = null;
            ObjKind = OBJECT_KIND.NONE;
            CharType = CHARACTER_TYPE.None;
            CostumeIndex = 0;
            CharGrade = eCharacterGrade.Max;
            CharGender = eCharacterGender.Max;
            BaseWeapon = WEAPON_TYPE.None;
            CharLv = 1;
            isFriend = false;
            TeamCode = 0;
        }
    }

    /// <summary>
    /// Pairs a skill slot with an ordering value; a new instance has no slot (NONE) and an
    /// OrderSequence of -1, below any non-negative sequence number.
    /// </summary>
    public class SkillReserveInfo
    {
        public SKILL_SLOT Slot;
        public int OrderSequence;

        public SkillReserveInfo()
        {
            Slot = SKILL_SLOT.NONE;
            OrderSequence = -1;
        }
    }

    public partial class BaseObject : MonoBehaviour
    {
        public const float LImitSpeed = 5.0f;

        #region AnotherCheater
        /// <summary>
        /// Combat stats held in obscured types so they are not kept as plain numbers in memory: the
        /// base stats come first, then separate contributions from skill base, items, talents,
        /// costume and guild buff.
        /// </summary>
        public ObscuredInt 		HealthPoint;         
        public ObscuredInt 		AttackPoint;         
        public ObscuredInt 		DefencePoint;        
        public ObscuredInt 		Accuracy;            
        public ObscuredInt 		Critical;            
        public ObscuredInt 		Critical_Damage;     
        public ObscuredInt 		Effect_Accuracy;     
        public ObscuredInt 		Evasion;             
        public ObscuredInt 		Block;               
        public ObscuredInt 		Effect_Resist;       
        public ObscuredInt      Justice_Resist;      
        public ObscuredInt      Proprieties_Resist;  
        public ObscuredInt      Benevolence_Resist;  
        public ObscuredInt      Wisdom_Resist;       
        public ObscuredFloat 	Dmg_Resilience;      
        public ObscuredFloat 	Heal_Dmg_Resilience; 
        public ObscuredFloat 	HP_Resilience;       
        public ObscuredFloat    DEF_Resilience;
        public ObscuredFloat 	HealthPointForSkillBase;
        public ObscuredFloat 	AttackPointForSkillBase;
        public ObscuredFloat 	DefencePointForSkillBase;
        public ObscuredFloat 	HealthPointForItem;
        public ObscuredFloat 	AttackPointForItem;
        public ObscuredFloat 	DefencePointForItem;
        public ObscuredInt 		AccuracyForItem;
        public ObscuredInt 		CriticalForItem;
        public ObscuredInt 		CriticalDamageForItem;
        public ObscuredInt 		EffectAccuracyForItem;
        public ObscuredInt 		EvasionForItem;
        public ObscuredInt 		BlockForItem;
        public ObscuredInt 		EffectResistForItem;
        public ObscuredInt 		JusticeResistForItem;
        
        public ObscuredInt 		ProprietiesResistForItem;
        public ObscuredInt 		BenevolenceResistForItem;
        public ObscuredInt 		WisdomResistForItem;
        public ObscuredFloat 	HealthPointForTalent;
        public ObscuredFloat 	AttackPointForTalent;
        public ObscuredFloat 	DefencePointForTalent;

        public ObscuredFloat 	AccuracyForTalent;
        public ObscuredFloat 	CriticalForTalent;
        public ObscuredFloat 	EffectAccuracyForTalent;


        public ObscuredFloat HealthPointForCostume;
        public ObscuredFloat AttackPointForCostume;
        public ObscuredFloat DefencePointForCostume;

        public ObscuredFloat HealthPointForGuildBuff;
        public ObscuredFloat AttackPointForGuildBuff;
        public ObscuredFloat DefencePointForGuildBuff;

        #endregion
		private OBJECT_STATE currentState;
		private GameObject 			_targetMonster;
		protected Camera 			camMain;

		/// <summary>
		/// Backing field for SELECT_TARGET, which is declared in the monster part of this partial
		/// class and shares the selection-effect handling with TARGET.
		/// </summary>
		private GameObject 			_selectTargetObj;
		

        public NORMAL_ATTACK_PHASE normalAttackPhase;

        /// <summary>
        /// Not allocated here; it stays null until something assigns an array.
        /// </summary>
        public SkillReserveInfo[] SKILL_RESERVE_INFO;

        /// <summary>
        /// Read and written through NORMAL_ATTACK_INDEX and advanced by NORMAL_ATTACK_NEXT_INDEX.
        /// </summary>
        private int NormalAttackIndex = 100;
		public float MoveSpeed = 1.0f;
		/// <summary>
		/// HP, MAXHP and ACCEPT_DAMAGE on BaseObject read and write through this instance, so
		/// replacing it replaces what those properties return.
		/// </summary>
		public BaseStatusInfo aspBase = new BaseStatusInfo();
		public cItemData data = new cItemData();

        //--------------------------------------------
        // 면역 정보
        //--------------------------------------------
        public AIR_BORN_IMMUNE AirboneImmune { get; set; }
        public KNOCKBACK_IMMUNE KnockBackImmune { get; set; }
        public KNOCKDOWN_IMMUNE KnockDownImmune { get; set; }
        public STUN_IMMUNE StunImmune { get; set; }
        public PARALYSIS_IMMUNE ParalsysImmune { get; set; }
        public SLEEP_IMMUNE SleepImmune { get; set; }
        public SILENCE_IMMUNE SlienceImmune { get; set; }
        public ALL_DEBUFF_IMMUNE AllDebuffImmune { get; set; }
        public BLOCKADE_IMMUNE BlockadeImmune { get; set; }

        //--------------------------------------------

        public int CharDataIndex { get; set; }

        //--------------------------------------------
		//해당xml
        //--------------------------------------------
        public int DEAD_EXP { get; set; }

        public int DROP_GOLD_MIN { get; set; }

        public int DROP_GOLD_MAX { get; set; }

        public string Name { get; set; }

        public int Level { get; set; }

        //--------------------------------------------
		//타겟위치
        //--------------------------------------------
        public GameObject TARGET_POS { get; set; }

        /// <summary>
        /// Reads TARGET_POS without a null check, so TARGET_POS must be assigned before this is
        /// read; TARGET_TRANS, by contrast, returns null when there is no target.
        /// </summary>
        public Transform TARGET_POS_TRANS 
        {
            get { return TARGET_POS.transform; }
        }

        public Vector3 DEST_POS { get; set; }

        /// <summary>
        /// The setter switches the selection effect off on the old target before replacing it and
        /// on for the new one, so the effect follows the target; assigning null just clears it. Any
        /// object assigned here must carry a BaseObject component, since
        /// GetComponent&lt;BaseObject&gt;() is used without a check, and assigning the same object
        /// again turns its effect off and back on.
        /// </summary>
        public GameObject TARGET
		{
			get{return _targetMonster;}
			set{
				if (_targetMonster != null)
				{
					_targetMonster.GetComponent<BaseObject> ().ShowSelectFX(false);
				}

				_targetMonster = value;

				if( _targetMonster != null)
				{
					_targetMonster.GetComponent<BaseObject> ().ShowSelectFX(true);
				}
			}
		}

		public Transform TARGET_TRANS
		{
			get
			{
				if ( TARGET == null)
					return null;
				return TARGET.transform;
			}
		}

		/// <summary>
		/// Cycles 0, 1, 2, 0. Any value that reaches 3 or more wraps to 0, so the starting value of
		/// 100 becomes 101 on the first call and wraps to 0; later calls give 1, 2, then 0 again.
		/// </summary>
		public void NORMAL_ATTACK_NEXT_INDEX()
		{
			NormalAttackIndex += 1;
            if (NormalAttackIndex >= 3)
            {
				NormalAttackIndex = 0;
			}
		}

		public int NORMAL_ATTACK_INDEX
		{
			get{return NormalAttackIndex; }
			set{NormalAttackIndex = value;}
		}

		public OBJECT_KIND OBJECTKIND { get; set; }

		public ObjectKey OBJECTKEY { get; set; }

		/// <summary>
		/// Reads and writes KEY on the OBJECTKEY instance, so OBJECTKEY must be set before this
		/// property is used.
		/// </summary>
		public int UNIQUE_KEY
		{
			get{return OBJECTKEY.KEY;}
			set{OBJECTKEY.KEY = value;}
		}

		public ObjectSkill SKILL { get; set; }

		public ObjectAnimation ANI { get; set; }

		public ObjectSkillSlot SLOT { get; set; }

		public ObjectWeapon WEAPON { get; set; }	

		public ObjectAI AI { get; set; }

		public Rigidbody RIGID_BODY { get; set; }

		public ObjectProcess PROCESS { get; set; }

		public NavMeshAgent NAVIAGENT { get; set; }

		public ObjectBattle BATTLE { get; set; }

		public bool IS_MY_CHARACTER { get; set; }

		/// <summary>
		/// Uses Unity's overloaded == on the component, so a destroyed component also counts as not
		/// enabled; the component's enabled flag is not consulted.
		/// </summary>
		private bool IsEnable(MonoBehaviour input)
		{
			if( input == null)
				return false;

			return true;
		}

        /// <summary>
        /// The base implementations from here on either do nothing or return a neutral value (null,
        /// 0, false or none), while the move, skill and passive-skill starters report true; derived
        /// classes supply the real behaviour.
        /// </summary>
        public virtual void InitShaderOptions()
        {
        }

        public virtual void InitActionProcess()
        {
        }

        public virtual void SetInitWayPoint(List<GameObject> inputWayPointObject)
        {
        }

        public virtual void AddAttackableTarget(GameObject Obj)
        {
        }

        public virtual void RemoveAttackableTarget(GameObject Obj)
        {
        }

        public virtual void RemovAllAttackableTarget()
        {
        }

        /// <summary>
        /// Returns null rather than an empty list unless overridden, so callers have to test for
        /// null before iterating.
        /// </summary>
        public virtual List<GameObject> GetAttackableTargets()
        {
            return null;
        }

        public virtual GameObject GetNearestDistanceAttackerObject(GameObject basepos)
        {
            return null;
        }

        public virtual GameObject GetNearestMaxRangeAttackerObject(GameObject basepos)
        {
            return null;
        }

		public virtual void NextTarget()
		{
		}

		public virtual OBJECT_STATE GetState()
		{
			return OBJECT_STATE.none;
		}

		public virtual float GetSpeed()
		{
			return 0.0f;
		}

        public virtual float GetSpeedForRigdbody()
        {
            return 0.0f;
        }

		/// <summary>
		/// Unlike the other getters, this default is non-zero: 2.0 unless a derived class overrides
		/// it.
		/// </summary>
		public virtual float GetKnockBackTime()
		{
			return 2.0f;
		}

		public virtual bool IsBattle()
		{
			return false;
		}

		public virtual bool IsSkillBattle()
		{
			return false;
		}

		public virtual int GetSkillforSkillSlot(SKILL_SLOT slotindex)
		{
			return 0;
		}

		/// <summary>
		/// This default does real work: it asks SLOT for the weapon bound to the slot, so SLOT must
		/// be assigned before it is called.
		/// </summary>
		public virtual WEAPON_TYPE GetSkillClassforSkillSlot(SKILL_SLOT slotindex)
		{
			return SLOT.GetSkillWeapon(slotindex);
		}

		public virtual bool StartMove(Vector3 pos, bool bNormalAttackCancel = false, bool bTowardBattleField = false )
		{
			return true;
		}

        public virtual bool StartSuperMove(Vector3 pos)
        {
            return true;
        }

		public virtual void StartNormalAttack()
		{

		}

		public virtual bool StartSkill(SKILL_SLOT skillSlot)
		{
			return true;
		}

		public virtual bool StartSkill(MON_SKILL_SLOT skillSlot)
		{
			return true;
		}

		public virtual bool StartPassiveSkill(MON_SKILL_SLOT skillSlot)
		{
			return true;
		}

		public virtual bool EndPassiveSkill(MON_SKILL_SLOT skillSlot)
		{
			return true;
		}

		public virtual void StartSpell(int iSpellIndex, float delayTime, int buffkey)
		{
		}

		public virtual void EndSpell(int iSpellIndex, int buffkey)
		{
		}

		public virtual void ClearSpell()
		{
		}

		public virtual void UpdateSpell(int iSpellIndex, float delayTime, int buffkey)
		{
		}

        public virtual void SetSkillCamera(CAMERA_POSITION camerapos)
        {
        }

        /// <summary>
        /// These three methods forward to the object's ObjectProcess; when PROCESS is not yet set,
        /// the action is dropped without any error.
        /// </summary>
        public void AddSequenceGameAction(ProcessBlock inputBlock)
        {
            if (PROCESS != null)
            {
                PROCESS.AddSequenceGameAction(inputBlock);
            }
        }

        public void AddImmediateGameAction(IGameAction inputAction, bool successFlag = true)
        {
            if (PROCESS != null)
            {
                PROCESS.AddImmediateGameAction(inputAction, successFlag);
            }
        }

        public void AddPassiveGameAction(IGameAction inputAction)
        {
            if (PROCESS != null)
            {
                PROCESS.AddPassiveGameAction(inputAction);
            }
        }

		public virtual void PlayCameraShake(int IEventID, float fDelay = 0.0f)
		{
		}

		public virtual void PlayDropAction()
		{
		}

		public virtual void SetColisionON_OFF(bool inputbool)
		{
		}

		public virtual bool GetNavAgent_ONOFF()
		{
			return false;
		}

		public virtual void SetNavAgent_ONOFF(bool inputbool)
		{
		}

		protected virtual void SetReflectDamage(float damaege, float act_value, BaseObject AtttackBaseObject)
		{
		}

		public virtual float GetSkillCoolTime(int _slot)
		{
			return 0.0f;
		}

		public virtual void SetSkillCoolTime_PassiveReduceTime (SKILL_SLOT slot, float fReduceTime = 0.0f)
		{
		}

		public virtual float GetSkillCoolTime_PassiveReduceTime (SKILL_SLOT slot)
		{
			return 0.0f;
		}

		public virtual void Insert_AddTime_To_SkillInfo(SPELL_TYPE_INDEX SpellIndex, float PercentValue, bool bRunningSkill = true)
		{
		}

		public virtual void Release_AddTime_InSkillInfo()
		{
		}

		public virtual void Insert_ReduceTime_To_SkillInfo(SPELL_TYPE_INDEX SpellIndex, float PercentValue, bool bRunningSkill = true)
		{
		}

		public virtual void Release_ReduceTime_InSkillInfo()
		{
		}

        public virtual void playSpellTextUI(string SpellName, Color inputcolor)
        {
        }

        public virtual void playSpellTextUI_ForBeneficial(int index, string SpellName)
        {
        }

        public virtual void playSpellTextUI_ForHarm(int index, string SpellName)
        {
        }


		public virtual void playSpellTextUI_ACC(int index, string AccName)
		{
		}

		public virtual void playSpellTextUI_Resist(int index, string AccName)
		{
		}

		public virtual void playSpellTextUI_Immune(int index, string AccName)
		{
		}

		public virtual void UpdateState()
		{
		}

        public virtual void PlayKnockback( float damage, Vector3 vDirection, float fStrength )
        {
        }

		/// <summary>
		/// HP, MAXHP and ACCEPT_DAMAGE only pass values through to aspBase, so reads and writes
		/// here and on aspBase see the same values; MP has no pass-through on BaseObject and is
		/// reached through aspBase directly.
		/// </summary>
		public int HP
		{
			get{ return aspBase.HP; }
			set{ aspBase.HP = value;}
		}

		public int MAXHP
		{
			get{ return aspBase.MAXHP; }
			set{ aspBase.MAXHP = value;}
		}

		public int ACCEPT_DAMAGE
		{
			get{ return aspBase.ACCEPT_DAMAGE; }
			set{ aspBase.ACCEPT_DAMAGE = value;}
		}

		/// <summary>
		/// 보스전에서 뭔가 이런저런 이유로 HP 공개를 전면 허용할 필요가 생겼다.
		/// 근데 대리자를 호출하다보니 타이밍이 영... 타이밍이 맞지 않으니 갑자에 경직에 빠지는 현상이 있다.
		/// 그래서 보스 타입의 액션이 적용되었을 때 어떤 액션을 취할지 여기서 선택하도록 하자.
		/// </summary>
		public virtual void SetDamageReAction()
		{
		}

		/// <summary>
		/// Both SetDamage overloads return false unless overridden; the amount arrives as an
		/// ObscuredFloat, so it stays encoded while it is passed along.
		/// </summary>
		public virtual bool SetDamage(ObscuredFloat damage, bool IsCritical = false)
		{
			return false;
		}

		public virtual bool SetDamage(ObscuredFloat damage, float act_value, BaseObject AttackerObject, bool IsCritical = false)
		{
            return false;
		}

		public virtual void SetHeal(float damage, bool IsCritical = false)
		{
		}

		public virtual void StartHitted(Vector3 vDirection, float fStrength)
		{
		}

		public virtual void EndHitted()
		{
		}

		public virtual void StartKnockBack(Vector3 vDirection, float fStrength)
		{
		}

		public virtual void MidKnockBack()
		{
		}

		public virtual void EndKnockBack()
		{
		}

		public virtual void StartStun(float stunTime, bool updateFlage)
		{
		}

		public virtual void SetDeath()
		{
		}

		public virtual void SetDeathDirect()
		{
		}

		public virtual void SetRebirth()
		{
		}

        public virtual void SetRebirth_ForArena()
        {
        }

		public virtual void SetMoveSpeed(float move)
		{
		}

		/// <summary>
		/// The Reset_All_Skill_CoolTime and Set_All_Skill_CoolTime overloads differ only in their
		/// parameters (a count, a slot or a weapon group); all of them are empty here, so the
		/// overload a caller picks matters only to the derived class.
		/// </summary>
		public virtual void Reset_All_Skill_CoolTime()
		{
		}

        public virtual void Set_All_Skill_CoolTime()
        {
        }

		public virtual void Set_All_Skill_CoolTime(int Count )
		{
		}

        /// <summary>
        /// A call with a single int argument, such as Reset_All_Skill_CoolTime(2), binds here
        /// rather than to the eWeaponGroup overload, because the int parameter is an identity
        /// match.
        /// </summary>
        public virtual void Reset_All_Skill_CoolTime(int SkillSlot)
        {
        }

        public virtual void Reset_All_Skill_CoolTime(eWeaponGroup inputWeaponGroup,int Count = 1, SKILL_SLOT SkillSlot = SKILL_SLOT.NONE)	// 지정된 무기의 쿨타임을 초기화시켜준다
        {
		}

        public virtual void Reset_All_Skill_CoolTime(int Count, SKILL_SLOT _SkillSlot)
        {
        }

		public virtual void SetColliderActive(bool flag)
		{
		}
    }
}
